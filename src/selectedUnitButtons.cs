/*
 * Holds the chosen-unit slots and numbers each slotNom by array position in Awake. fillSlot puts a
 * pick into the first empty slot, isFull reports whether no slot is empty, and empty forwards to
 * the master.
 */
using UnityEngine;

public class SelectedUnitButtons : MonoBehaviour
{
	public SelectedUnitButton[] m_buttons;
	
	private UnitSelectMaster m_master;
	
	private void Awake()
	{
		for( int i = 0; i < m_buttons.Length; i ++ )
		{
			m_buttons[i].slotNom = i;
		}
	}
	
	private void Start()
	{
		m_master = (UnitSelectMaster)FindObjectOfType( typeof(UnitSelectMaster) );
	}
	
	public void canUse( int index )
	{
		for( int i = 0; i < m_buttons.Length; i ++ )
		{
			// For example, index 2 disables slots 2 and up, leaving slots 0 and 1 usable.
			if( i >= index )
			{
				m_buttons[i].disable();
			}
		}
	}
	
	public bool isFull()
	{
		bool retVal = true;
		// The loop stops at the first empty slot found.
		for( int i = 0; i < m_buttons.Length && retVal; i ++ )
		{
			if( m_buttons[i].isEmpty()  )
			{
				retVal = false;
			}
		}
		
		return retVal;
	}
	
	public void empty()
	{
		if( m_master )
		{
			m_master.empty();
		}
	}
	
	public void fillSlot( SelectableUnitButtton button )
	{
		for( int i = 0; i < m_buttons.Length; i ++ )
		{
			if( m_buttons[i].isEmpty() )
			{
				m_buttons[i].fill( button );
				// Setting i to Length ends the loop, so only one slot is filled per call.
				i = m_buttons.Length;
			}
		}
	}
}
