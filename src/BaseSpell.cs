/*
 * Shared timing and helpers for timed spells. enterSpell announces the start through
 * GlobalSpellsCBF, shows the effect and starts a countdown. Update counts it down each frame and
 * calls exitSpell once it drops below zero, which hides the effect and announces the end. Duration
 * and cooldown scale with the shop level read at Start. Subclasses set m_spellType before calling
 * base.Start, so the lookup uses their type. The per-unit and per-projectile hooks do nothing
 * here.
 */
using UnityEngine;

public class BaseSpell : MonoBehaviour
{
	public GameObject effect; // Set to inverse active while spell is off
	public float baseSpellTime 		= 5;
	public float bonusSpellTime 	= 2;
	public float baseCooldown 		= 45;
	public float bonusCooldown 		= 5;
	
	private int m_spawnLevel;

	private bool m_spellOn;
	private float m_time;

	protected GlobalSpells.SpellType m_spellType;

	public void stopSound()
	{
		if( audio )
		{
			audio.Stop();
		}
	}
	public void playSound()
	{
		if( audio )
		{
			audio.Play();
		}
	}
	
	public virtual void Start()
	{
		// One below the shop level, so shop level 1 gives level 0 and the plain base values.
		m_spawnLevel = GlobalShop.getCurrentLevel( m_spellType ) - 1;
	}
	
	public GlobalSpells.SpellType getSpellType()
	{
		return m_spellType;	
	}
	
	public void Update()
	{
		// m_time keeps falling while the spell is off; only m_spellOn gates the exit, so exitSpell
		// runs once per cast.
		m_time -= Time.deltaTime;
		if( m_time < 0 )
		{
			if( m_spellOn )
			{
				m_spellOn = false;
				exitSpell();
			}
		}
		
	}

	public virtual void enterSpell()
	{
		GlobalSpellsCBF.spellStart( m_spellType );
		if( effect )
		{
			effect.SetActiveRecursively( true );
		}
		m_spellOn = true;
		m_time = getSpellTime();
		Debug.Log("enterSpell: " + m_spellType + " spellTime " + m_time );
	}
	
	public int getLevel()
	{
		return m_spawnLevel;
	}
	
	public float getCooldownTime()
	{
		// For example, at level 2 this is 45 - 2 * 5 = 35 seconds.
		return baseCooldown - getLevel() * bonusCooldown;
	}
	public float getSpellTime()
	{
		// For example, at level 2 this is 5 + 2 * 2 = 9 seconds.
		return baseSpellTime + getLevel() * bonusSpellTime;
	}
	
	public virtual void exitSpell()
	{
		if( effect )
		{
			effect.SetActiveRecursively( false );
		}
		GlobalSpellsCBF.spellEnd( m_spellType );

	}
	
	public virtual void updateSpell( Projectile p )
	{
	}
	
	public virtual void startSpell( BaseUnit u )
	{
	}
	
	public virtual void updateSpell( BaseUnit u )
	{
	}
	
	public virtual void endSpell( BaseUnit u )
	{
	}
	
	public bool isSpellOn()
	{
		return m_spellOn;
	}
	public void enableSpellButtons( bool state )
	{
		// Acts on every SpellButton in the scene, not only this spell's.
		SpellButton[] sb = (SpellButton[])GameObject.FindObjectsOfType(typeof(SpellButton));
		
		for( int i = 0; i < sb.Length; i++ )
		{
			sb[i].setEnabled( state );
		}
	}
	
	public void enableButton( bool state )
	{
		TouchButton2[] sb = (TouchButton2[])GameObject.FindObjectsOfType(typeof(TouchButton2));
		
		for( int i = 0; i < sb.Length; i++ )
		{
			sb[i].setEnabled( state );
		}	
	}
	
	public void setLightColor( Color col )
	{
		// Only the first Light found is tinted, fading to the new colour over one second through
		// iTween.
		Light l = (Light)GameObject.FindObjectOfType( typeof( Light ) );
		if( l )
		{
			iTween.ColorTo (l.gameObject, col, 1);
		}
	}

}
