/*
 * One chosen-unit slot. fill shows the picked button's texture, remembers that button and saves
 * its unitIndex under a key built from UNIT_SLOT and slotNom. Pressing the slot empties it: it
 * saves -1, clears the picked button and has the master re-enable unplaced picks. m_buttonState
 * starts as EMPTY, the enum default, so Start hides the icon.
 */
using UnityEngine;

public class SelectedUnitButton : TouchButton2 
{
	public enum State
	{
		EMPTY, // awaiting a SelectableUnitButtton
		FILLED,
	}
	
	private State m_buttonState;
	
	public GUITexture iconGuiTexture;
	private SelectableUnitButtton m_selectedButton;
	
	public GUITexture g0; // background to the texture maybe
	
	private SelectedUnitButtons m_selectedUnitButtons;
	public int slotNom;
	
	
	
	public override void Start()
	{
		m_selectedUnitButtons = (SelectedUnitButtons)FindObjectOfType( typeof(SelectedUnitButtons) );
		enableGUITexture( isFilled() );
		
		base.Start();
	}
	
	public override void disable()
	{
		if( g0 )
		{
			// Halves the RGB and keeps alpha opaque, so (0.8, 0.6, 0.4) becomes (0.4, 0.3, 0.2);
			// each further call darkens it again.
			Color col = g0.color * .5f;
			col.a = 1;
			g0.color = col;
		}
		base.disable();
	}

	private void enableGUITexture( bool enabled )
	{
		if( iconGuiTexture )
		{
			iconGuiTexture.gameObject.SetActiveRecursively( enabled );
		}
	}
	
	public void fill( SelectableUnitButtton button )
	{
		m_selectedButton = button;
		m_guiTex.texture = button.getGUITexture();
		// For example, slot 2 with unit 5 stores 5 under UNIT_SLOT2.
		PlayerPrefs.SetInt( "UNIT_SLOT"+slotNom, button.unitIndex );
		enableGUITexture( true );
		m_buttonState = State.FILLED;
	}
	
	public void empty()
	{
		if( m_selectedButton )
		{
			// clear re-enables the picked button unless it is locked.
			m_selectedButton.clear();
			m_selectedButton = null;
		}
		PlayerPrefs.SetInt( "UNIT_SLOT"+slotNom, -1 );
		// Goes through the container to UnitSelectMaster.empty, which re-enables every unplaced
		// pick, including those disabled when the slots became full.
		m_selectedUnitButtons.empty();
		enableGUITexture( false );
		m_buttonState = State.EMPTY;
	}

	protected override void onPress()
	{
		empty();
		Debug.Log("EMPTY");
	}

	public bool isEmpty()
	{
		return m_buttonState== State.EMPTY;
	}
	
	public bool isFilled()
	{
		return m_buttonState == State.FILLED;
	}
	
	public bool isDisabled()
	{
		return m_disabled;
	}
}
