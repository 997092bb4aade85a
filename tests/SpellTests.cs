/*
 * Checks the spell buttons and the hit and death effects in battle level 1. Shop levels and unit
 * slots are written in battle()'s hook so the level reads them on load, and most targets are made
 * stationary so that health and position changes come from the spell alone.
 */
using UnityEngine;
using Xunit;

/// <summary>Spells and the hit effects, through the host's scenes.</summary>
public class SpellTests
{

	[Fact]
	public void hellfireBurnsEnemiesForItsShopLevelsTime()
	{
		BattleTests.battle( 1, false, () => PlayerPrefs.SetInt( "HELL_FIRE", 2 ) );
		BaseUnit foe = BattleTests.enemy( 2, 20 );
		BaseUnit mine = BattleTests.ally( 2, 0 );
		foe.moveSpeed = 0;
		mine.moveSpeed = 0;
		MenuTests.run( "tap HELL_FIRE" );
		Assert.True( GameObject.Find( "HellfireEffect" ) );
		Assert.Contains( "audio Hellfire", Host.show() );
		MenuTests.run( "wait 0.5" );
		// Shop level 2 burns 12 a second: about 0.57 s of it so far.
		Assert.InRange( BattleTests.health( foe ), 3, 4.5f );
		// The ally of the same unit type loses nothing: only enemies burn.
		Assert.Equal( 10, BattleTests.health( mine ) );

		// The effect is still there 4 s after the second tap and is gone 0.6 s later.
		MenuTests.run( "wait 2", "tap HELL_FIRE", "wait 4" );
		Assert.True( GameObject.Find( "HellfireEffect" ) );
		MenuTests.run( "wait 0.6" );
		Assert.False( GameObject.Find( "HellfireEffect" ) );
		Assert.DoesNotContain( "audio Hellfire", Host.show() );
	}

	[Fact]
	public void frostSlowsEnemiesAndProjectilesAndTintsTheLight()
	{
		BattleTests.battle( 1, false );
		BaseUnit foe = BattleTests.enemy( 0, 30 );
		MenuTests.run( "wait 1", "tap FROST_BANE" );
		float x = foe.transform.position.x;
		MenuTests.run( "wait 1" );
		// Frozen, the foe covers 0.7 to 0.8 a second and its animations play at a quarter speed;
		// the light's green and blue match (.25, .5, 1).
		Assert.InRange( x - foe.transform.position.x, 0.7f, 0.8f );
		foreach( AnimationState state in foe.animation0 ) { Assert.Equal( 0.25f, state.speed ); }
		Assert.Equal( new Color( .25f, .5f, 1f ).b, GameObject.Find( "Light" ).GetComponent<Light>().color.b, 2 );
		Assert.Equal( 0.5f, GameObject.Find( "Light" ).GetComponent<Light>().color.g, 2 );

		ProjectileWeapon bow = (ProjectileWeapon)( (Archer2)BattleTests.ally( 1, 0 ) ).weapon;
		bow.fireWeapon( foe.transform );
		MenuTests.run( "wait 0.1" );
		Rigidbody arrow = GameObject.Find( "ArrowShot(Clone)" ).GetComponent<Rigidbody>();
		// A frozen arrow flies at a quarter of the speed: 0.5 × 30 × 0.25 = 3.75.
		Assert.Equal( 0.5f * 30 * 0.25f, arrow.velocity.magnitude, 1 );

		MenuTests.run( "wait 4", "wait 1" );
		x = foe.transform.position.x;
		MenuTests.run( "wait 1" );
		// Five seconds later the frost is over: the foe covers about 3 a second, and the light's
		// red is back at 1.
		Assert.InRange( x - foe.transform.position.x, 2.9f, 3.1f );
		Assert.Equal( 1, GameObject.Find( "Light" ).GetComponent<Light>().color.r, 2 );
	}

	[Fact]
	public void bloodlustLocksTheOtherButtonsUntilItEnds()
	{
		BattleTests.battle( 1, false, () => PlayerPrefs.SetInt( "UNIT_SLOT0", 0 ) );
		string shown = MenuTests.run( "tap BLOOD_LUST" );
		// During bloodlust, pause and HELL_FIRE are disabled while the unit button stays enabled,
		// and tapping pause leaves timeScale at 1.
		Assert.Contains( "button pause: disabled", shown );
		Assert.Contains( "button HELL_FIRE: disabled", shown );
		Assert.Contains( "button GUI_slot0: enabled", shown );
		Assert.Equal( 1, Time.timeScale );
		MenuTests.run( "tap pause" );
		Assert.Equal( 1, Time.timeScale );
		shown = MenuTests.run( "wait 5" );
		// After 5 s pause is enabled again and the bloodlust audio has stopped.
		Assert.Contains( "button pause: enabled", shown );
		Assert.DoesNotContain( "audio Bloodlust", shown );
	}

	[Fact]
	public void hitsAndDeathsLeaveTheirEffectsForTheirTime()
	{
		BattleTests.battle( 1, false );
		BaseUnit foe = BattleTests.enemy( 2, 20 );
		foe.damage( 1 );
		GameObject hit = GameObject.Find( "HitEffect(Clone)" );
		// The hit effect appears at the foe's x at once; the death effect only comes with the
		// killing damage.
		Assert.Equal( 20, hit.transform.position.x );
		Assert.Null( GameObject.Find( "DeadEffect(Clone)" ) );
		foe.damage( BattleTests.health( foe ) );
		Assert.True( foe.isDead() );
		Assert.True( GameObject.Find( "DeadEffect(Clone)" ) );
		Engine.run( 2.1f );
		// hit still holds the destroyed object; Unity's bool conversion makes it false 2.1 s
		// later.
		Assert.False( hit );
		Assert.Null( GameObject.Find( "DeadEffect(Clone)" ) );
	}
}
