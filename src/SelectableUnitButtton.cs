/*
 * A pickable unit button. Pressing it marks it placed, disables it and asks UnitSelectMaster to
 * put it into the first empty slot. m_canUse gates enable, fill and clear, so a locked button
 * stays disabled and cannot be placed.
 */
using UnityEngine;

// one of the possible units to put in the unit slots

public class SelectableUnitButtton : TouchButton2 
{
	private UnitSelectMaster m_master;
	private bool m_placed = false;
	
	public int unitIndex;
	private bool m_canUse = true;
	
	public override void Start()
	{
		base.Start();

		m_master = (UnitSelectMaster)FindObjectOfType( typeof(UnitSelectMaster) );
		if( !m_canUse )
		{
			disable();
		}
		else
		{
			enable();
		}
	}

	public override void enable()
	{
		// Doing nothing on a locked button is what keeps locked picks off when the containers
		// re-enable unplaced buttons.
		if( m_canUse )
		{
			base.enable();
		}
	}


	public void setCanUse( bool canUse )
	{
		m_canUse = canUse;
		if( !m_canUse )
		{
			disable();
			
		}
		else
		{
			enable();
			
		}
	}

	
	public void clear()
	{
		if( m_canUse )
		{
			m_placed = false;
			enable();
		}
	}
	
	protected override void onPress()
	{
		fill();
	}
	
	public void fill()
	{
		if( m_canUse )
		{
			m_placed = true;
			disable();
			// Uses the master found in Start.
			m_master.fillSlot( this );
		}
	}
	
	public Texture getGUITexture()
	{
		return guiTexture.texture;	
	}
	
	public bool isPlaced()
	{
		return m_placed;	
	}
	
}
