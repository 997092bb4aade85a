/*
 * GlobalSpellsCBF is a static event hub that BaseSpell calls on enter and exit, so any code can
 * subscribe to spell start and end. GlobalSpells collects the BaseSpell components under its
 * object at Start and routes calls by SpellType. A press whose id names a type casts that spell
 * unless it is already on. Per-unit updates go only to spells that are on, while projectile
 * updates go to every spell.
 */
using UnityEngine;

public class GlobalSpellsCBF
{
	public delegate void OnSpellStart( GlobalSpells.SpellType spellType );
	public delegate void OnSpellEnd( GlobalSpells.SpellType spellType );
	
	public static event OnSpellStart onSpellStart;
	public static event OnSpellEnd onSpellEnd;
	public static void spellStart( GlobalSpells.SpellType spellType )
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if( onSpellStart != null )
		{
			onSpellStart( spellType );	
		}
	}

	public static void spellEnd( GlobalSpells.SpellType spellType )
	{
		if( onSpellEnd != null )
		{
			onSpellEnd( spellType );	
		}
	}


}


public class GlobalSpells : MonoBehaviour 
{
	private BaseSpell[] m_spells;
	public enum SpellType
	{
		HELL_FIRE 	= 0,
		FROST_BANE 	= 1,
		BLOOD_LUST 	= 2,
	}
	
	public void Start()
	{
		// Only components active at Start are collected.
		m_spells = gameObject.GetComponentsInChildren<BaseSpell>();
	}
	
	public void startSpell( SpellType spellType, BaseUnit u )
	{
		BaseSpell bs = getSpell( spellType );
		
		if( bs )
		{
			bs.startSpell( u );
		}
	}
	
	public void endSpell( SpellType spellType, BaseUnit u )
	{
		BaseSpell bs = getSpell( spellType );
		
		if( bs )
		{
			bs.endSpell( u );
		}
	}
	
	public void updateSpell( BaseUnit u )
	{
		for( int i = 0; i < m_spells.Length; i ++ )
		{
			// Only spells that are on affect units.
			if( m_spells[i].isSpellOn() )
			{
				m_spells[i].updateSpell( u );
			}
		}
	}
	
	public void updateSpell( Projectile p )
	{
		for( int i = 0; i < m_spells.Length; i ++ )
		{
			// Every spell gets the projectile, so spells that are off can restore it.
			m_spells[i].updateSpell( p );
		}
	}
	
	/// <summary>
	/// A spell button is named by its SpellType; a press casts that spell unless it is already on.
	/// </summary>
	private void onPressCBF( string id )
	{
		// Matches enum names exactly, such as "FROST_BANE"; a numeric string like "1" or any other
		// id is ignored.
		if( System.Enum.IsDefined( typeof( SpellType ), id ) )
		{
			SpellType spellType = (SpellType)System.Enum.Parse( typeof( SpellType ), id );
			if( !isSpellOn( spellType ) )
			{
				enableSpell( spellType );
			}
		}
	}
	
	public void enableSpell( GlobalSpells.SpellType spellType )
	{
		BaseSpell spell = getSpell( spellType );
		if( spell )
		{
			spell.enterSpell();
		}
	}

	public bool isSpellOn( GlobalSpells.SpellType spellType )
	{
		bool isOn = false;
		BaseSpell spell = getSpell( spellType );
		if( spell )
		{
			isOn = spell.isSpellOn();
		}
		
		return isOn;
	}




	public BaseSpell getSpell( GlobalSpells.SpellType spellType )
	{
		BaseSpell retVal = null;
		
		for( int i = 0; i < m_spells.Length; i ++ )
		{
			// There is no early break, so if two spells share a type the last one wins; none gives
			// null.
			if( spellType == m_spells[i].getSpellType() )
			{
				
				retVal = m_spells[i];
			}
		}
		
		return retVal;
		
	}
}
