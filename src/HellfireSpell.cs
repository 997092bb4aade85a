/*
 * Hellfire burns every unit passed to updateSpell while on. m_spellType is left at its enum
 * default, HELL_FIRE (0).
 */
using UnityEngine;

public class HellfireSpell : BaseSpell
{
	public float fireDamage = 10;
	public float fireBonusPerLevel = 2;

	public override void enterSpell()
	{
		base.enterSpell();

		playSound();
	}
	
	public override void exitSpell()
	{
		base.exitSpell();

		stopSound();
	}
	
	public override void updateSpell( BaseUnit u )
	{
		if( u )
		{
			// At level 2 this is 10 + 2 * 2 = 14 damage per second, spread across frames by
			// deltaTime.
			float fire = fireDamage + getLevel() * fireBonusPerLevel;
			u.damage( fire * Time.deltaTime );
		}
	}

}
