/*
 * Holds the pickable unit buttons. Awake numbers them so each unitIndex equals its array position,
 * which is the value slots save and getButtonAtIndex resolves.
 */
using UnityEngine;

// The container for the possible units
// makes sure the correct tapButtons are visible

public class SelectableUnitButttons : MonoBehaviour
{
	public SelectableUnitButtton[] buttons;
	
	private void Awake()
	{
		for( int i = 0; i < buttons.Length; i ++ )
		{
			buttons[i].unitIndex = i;
		}
	}
	
	private void Start()
	{
	}
	
	public void canUse( int index )
	{
		for( int i = 0; i < buttons.Length; i ++ )
		{
			// For example, index 3 unlocks buttons 0 to 2 and locks the rest.
			buttons[i].setCanUse( i < index );
		}
	}
	
	public void enableButtons( bool enabled )
	{
		for( int i = 0; i < buttons.Length; i ++ )
		{
			buttons[i].setEnabled( enabled );
		}
	
	}
	
	public void empty()
	{
		if( buttons != null )
		{
			for( int i = 0; i < buttons.Length; i ++ )
			{
				// Placed buttons stay disabled, and locked ones ignore enable.
				if( !buttons[i].isPlaced() )
				{
					buttons[i].enable();
				}
			}	
		}
	}
	
	public SelectableUnitButtton getButtonAtIndex( int index )
	{
		return buttons[index];
	}
}
