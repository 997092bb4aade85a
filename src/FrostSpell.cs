/*
 * Frost tints the scene light blue and slows units and projectiles to enemyMoveSpeed while it is
 * on; endSpell and the projectile hook's off branch restore a scale of 1.
 */
using UnityEngine;

public class FrostSpell : BaseSpell
{
	
	public Color coldColor = new Color( .25f, .5f, 1f );
	public float enemyMoveSpeed = .25f;

	public override void Start()
	{
		m_spellType = GlobalSpells.SpellType.FROST_BANE;
		base.Start();
	}

	public override void updateSpell( Projectile p )
	{
		if( isSpellOn() )
		{
			// GlobalSpells calls this hook for every spell each time, whether or not the spell is
			// on, so the else branch restores projectile speed after the spell ends.
			p.setSpeedScalar( enemyMoveSpeed );
		}
		else
		{
			p.setSpeedScalar( 1 );	
		}
	}

	public override void enterSpell()
	{
		base.enterSpell();
		setLightColor( coldColor );
		playSound();
	}
	
	public override void exitSpell()
	{
		setLightColor( Color.white );
		base.exitSpell();
		stopSound();
	}
	
	
	public override void updateSpell( BaseUnit u )
	{
		if( u && u.isAlive() )
		{
			// With the default 0.25, units move and animate at a quarter speed.
			u.setMoveScalar( enemyMoveSpeed );
			u.setAnimationSpeed( enemyMoveSpeed );
		}
	}
	
	public override void endSpell( BaseUnit u )
	{
		if( u )
		{
			u.setAnimationSpeed( 1 );
			u.setMoveScalar( 1 );
		}
	}

}
