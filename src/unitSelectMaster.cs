/*
 * Coordinates the unit-selection screen. Start finds the pick and slot containers, unlocks as many
 * of each as getMaxUnits allows, and refills slots from PlayerPrefs. Picks call fillSlot, which
 * fills the first empty slot and disables all picks once the slots are full. Emptying a slot calls
 * empty to re-enable unplaced picks. The gold text refreshes every frame, and onPressCBF switches
 * screens or loads a level.
 */
using UnityEngine;

public class UnitSelectMaster : MonoBehaviour
{
	private SelectableUnitButttons m_selectableButtons;
	private SelectedUnitButtons m_selectedButtons;
	public GUIText goldGT;
	public GameObject mapSelectGO;
	public GameObject buyGoldGO;

    void Update()
	{
		if( goldGT )
		{
			goldGT.text = GlobalShop.getGold().ToString();
		}
	}
	
	private void onPressCBF(string str)
	{
		if( str.Equals( "buyGold" ) )
		{
			buyGoldGO.SetActiveRecursively( true );
			gameObject.SetActiveRecursively( false );
		}
		
		if( str.Equals( "back" ) )
		{
			mapSelectGO.SetActiveRecursively( true );
			gameObject.SetActiveRecursively( false );
		}
		
		if( str.Equals( "startX" ) )
		{
			int levelToLoad = PlayerPrefs.GetInt( "LEVEL_TO_LOAD" );
			// The saved value is offset by one; with no saved value, GetInt gives 0 and scene 1
			// loads.
			Application.LoadLevel( levelToLoad + 1 );
		}
		
	}
	
	private void loadFromPlayerPrefs()
	{
		// The default i means an unsaved slot i requests unit i; requests for locked units do
		// nothing because fill ignores them.
		for( int i = 0; i < 4; i ++ )
		{
			int value = PlayerPrefs.GetInt( "UNIT_SLOT" + i, i );
			if( value != -1 )
			{
				// Saved values other than -1 must be valid indexes into the pick list.
				SelectableUnitButtton sbb = m_selectableButtons.getButtonAtIndex(value);
				if( sbb )
				{
					// fill goes back through fillSlot, so units land in the first empty slot in
					// loop order, not in the slot number they were saved under.
					sbb.fill();
				}
			}
		}
	}
	
	void Start ()
	{
		m_selectableButtons = (SelectableUnitButttons)FindObjectOfType( typeof(SelectableUnitButttons) );
		m_selectedButtons = (SelectedUnitButtons)FindObjectOfType( typeof(SelectedUnitButtons) );
		
		int maxUnits = getMaxUnits();
		// Locking runs before loading, so saved picks that are now locked stay unplaced.
		m_selectableButtons.canUse( maxUnits );
		m_selectedButtons.canUse( maxUnits );
		
		loadFromPlayerPrefs();
		
	}
	
	public void empty()
	{
		if( m_selectableButtons )
		{
			m_selectableButtons.empty();
		}
	}
	
	public void enableButtons( bool enabled )
	{
		if( m_selectableButtons )
		{
			m_selectableButtons.enableButtons( enabled );
		}
	}
	
	public void fillSlot( SelectableUnitButtton button )
	{
		if( m_selectedButtons )
		{
			m_selectedButtons.fillSlot( button );
			if( m_selectedButtons.isFull() )
			{
				enableButtons( false );
			}
		}	
	}
	
	public int getMaxUnits()
	{
		int retVal = 1;
		int level = GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL );
		
		// Max level 0 to 1 allows 1 unit, each further two levels add one, and 12 or more allows
		// 7; level 7 gives 4.
		if( level >= 12 )
		{
			retVal = 7;
		}
		else if( level >= 10 )
		{
			retVal = 6;
		}
		else if( level >= 8 )
		{
			retVal = 5;
		}
		else if( level >= 6 )
		{
			retVal = 4;
		}
		else if( level >= 4 )
		{
			retVal = 3;
		}
		else if( level >= 2 )
		{
			retVal = 2;
		}
		
		return retVal;
	}
}
