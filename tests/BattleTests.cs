/*
 * Drives the battle scenes and checks them through the text Host.show() returns and through the
 * live units. battle() starts the host, runs an optional hook, loads a level, keeps the master
 * spawner's SpawnBase in a static field and takes one step. enemy() depends on that field, so it
 * must follow a battle() call in the same test, while ally() instantiates prefabs directly. Time
 * passes only through Engine.step, Engine.run, playUntil or MenuTests.run commands, so each
 * assertion sees exactly the time the test advanced. The static field and the scene state are
 * shared, so these tests rely on the assembly-wide ban on parallel runs declared in MenuTests.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The battle, through the host's battle scenes.</summary>
public class BattleTests
{
	/// <summary>
	/// Set by every battle() call and read by enemy(); it keeps pointing at the last loaded level's
	/// spawner, so calling enemy() before any battle() dereferences null.
	/// </summary>
	private static SpawnBase s_spawnBase;

	/// <summary>A battle level; without waves its spawners never start.</summary>
	public static void battle( int level, bool waves, System.Action before = null )
	{
		Host.start();
		// The hook runs after Host.start but before Engine.load, so PlayerPrefs it writes, such as
		// unit slots and shop levels, are already in place when the level loads.
		if( before != null ) { before(); }
		Engine.load( level );
		GameObject master = GameObject.Find( "MasterSpawner" );
		s_spawnBase = master.GetComponent<SpawnBase>();
		// Deactivating the master with its children stops the waves, yet s_spawnBase stays in
		// hand, so enemy() can still spawn through it.
		if( !waves ) { master.SetActiveRecursively( false ); }
		Engine.step();
	}

	public static BaseUnit enemy( int unitIndex, float x )
	{
		// Spawning through the level's SpawnBase gives the unit the spawner's path, and
		// killEnemies later finds such units by EnemyTag; the position is overwritten afterwards,
		// so x alone decides where the unit stands.
		GameObject go = s_spawnBase.spawn( BattleScene.unitPrefabs[unitIndex] );
		go.transform.position = new Vector3( x, 0, 0 );
		Engine.step();
		return go.GetComponent<BaseUnit>();
	}

	public static BaseUnit ally( int unitIndex, float x )
	{
		// Allies bypass the spawner: the prefab is placed at (x, 0, 0) with no rotation and
		// stepped once.
		GameObject go = (GameObject)Object.Instantiate( BattleScene.unitPrefabs[unitIndex], new Vector3( x, 0, 0 ), Quaternion.identity );
		Engine.step();
		return go.GetComponent<BaseUnit>();
	}

	public static King king() { return (King)Object.FindObjectOfType( typeof( King ) ); }
	public static GameScript game() { return (GameScript)Object.FindObjectOfType( typeof( GameScript ) ); }
	public static float health( BaseUnit u ) { return u.GetComponent<Damagable>().getHealth(); }

	public static void killEnemies()
	{
		foreach( EnemyTag tag in (EnemyTag[])Object.FindObjectsOfType( typeof( EnemyTag ) ) )
		{
			BaseUnit u = tag.GetComponent<BaseUnit>();
			// Dead units are skipped; 1000 damage is far above any health these tests see, the
			// largest shown being 31.
			if( u.isAlive() ) { u.damage( 1000 ); }
		}
	}

	private static void playUntil( string text )
	{
		// At most 300 one-second runs, clearing enemies after each so the waves can finish; if the
		// text never shows, the loop just ends and the caller's next assertion fails.
		for( int i = 0; i < 300 && !Host.show().Contains( text ); i++ )
		{
			Engine.run( 1 );
			killEnemies();
		}
	}

	[Fact]
	public void startShowsTheHudOpensTheGateAndStartsTheWaves()
	{
		battle( 1, true );
		string shown = Host.show();
		// The king starts at 30 of 30, steel at 20 of 50, and level 1 has two waves ahead.
		Assert.Contains( "text health: Health: 030 / 030", shown );
		Assert.Contains( "text steel: Steel: 20 / 50", shown );
		Assert.Contains( "text round: Waves ahead: 2", shown );
		Assert.Equal( 52, GameObject.Find( "MasterSpawner" ).transform.position.x );
		Engine.run( 3.5f );
		// The last argument is a precision, so both gate angles are compared rounded to one
		// decimal after 3.5 s.
		Assert.Equal( 90, GameObject.Find( "gateA" ).transform.eulerAngles.y, 1 );
		Assert.Equal( 270, GameObject.Find( "gateB" ).transform.eulerAngles.y, 1 );
		Assert.True( EnemyManager.getEnemyCount() > 0 );
	}

	[Fact]
	public void kingMovesAndStrikesTheNearestEnemyInRange()
	{
		battle( 1, false );
		King k = king();
		MenuTests.run( "press A 1" );
		// Precision 0 rounds to whole units: a one-second press of A moves the king 5 along x, and
		// the 0.4 s tap right takes it back 2, from 5 to 3, the same 5 per second.
		Assert.Equal( 5, k.transform.position.x, 0 );
		MenuTests.run( "tap right 0.4" );
		Assert.Equal( 3, k.transform.position.x, 0 );
		MenuTests.run( "press LeftArrow 0.4", "press D 3" );
		Assert.Equal( -3, k.transform.position.x, 1 );

		// The king ends at -3, so near stands 2 away and far 8 away; only near dies, and far keeps
		// its 5 health.
		BaseUnit near = enemy( 0, -1 );
		BaseUnit far = enemy( 0, 5 );
		// Two spawns of the same prefab must get distinct names.
		Assert.NotEqual( near.name, far.name );
		MenuTests.run( "wait 0.3" );
		float steel = k.getMana();
		MenuTests.run( "press X", "wait 0.6", "tap attack", "wait 0.1" );
		Assert.True( near.isDead() );
		Assert.Equal( 5, health( far ) );
		// Steel, read through getMana, must rise by at least 2 from the strike.
		Assert.True( k.getMana() >= steel + 2 );
	}

	[Fact]
	public void dragonFliesUpAndDown()
	{
		battle( 2, false );
		Assert.IsType<Dragon>( king() );
		MenuTests.run( "press W 1" );
		// Flying is on y: W for 1 s gives +5, and DownArrow for 2 s covers 10, ending at -5.
		Assert.Equal( 5, king().transform.position.y, 0 );
		MenuTests.run( "press DownArrow 2" );
		Assert.Equal( -5, king().transform.position.y, 0 );
	}

	[Fact]
	public void wavesSpawnMarkedCountedEnemiesAndTheChainMovesOn()
	{
		int created = 0;
		EnemyManager.OnEnemyCreate counter = () => created++;
		battle( 1, true );
		// EnemyManager's event is static, so the handler is always removed in finally; otherwise
		// it would keep counting in later tests.
		EnemyManager.onEnemyCreate += counter;
		try
		{
			Engine.run( 2 );
			EnemyTag[] enemies = (EnemyTag[])Object.FindObjectsOfType( typeof( EnemyTag ) );
			// In the first 2 s the first wave makes two enemies, a commoner and then an archer,
			// each named with the _bad suffix and put on layer 10; the event count, the EnemyTag
			// count and EnemyManager's count must agree.
			Assert.Equal( 2, created );
			Assert.Equal( 2, enemies.Length );
			Assert.Equal( enemies.Length, EnemyManager.getEnemyCount() );
			Assert.Contains( "Commoner(Clone)_bad", enemies[0].name );
			Assert.Contains( "Archer(Clone)_bad", enemies[1].name );
			Assert.Equal( 10, enemies[0].gameObject.layer );

			playUntil( "Waves ahead: 1" );
			Engine.run( 1.5f );
			// Once round one is over and 1.5 s pass, SpawnerA is gone and SpawnerB is on.
			Assert.False( GameObject.Find( "SpawnerA" ) );
			Assert.True( GameObject.Find( "SpawnerB" ).GetComponent<Spawner2>().isOn() );
		}
		finally
		{
			EnemyManager.onEnemyCreate -= counter;
		}

		SpawnerWave wave = GameObject.Find( "WaveB" ).GetComponent<SpawnerWave>();
		wave.maxKnights = 0;
		EnemyManager.addKnight();
		// With both bounds at 3, the reset wave yields exactly three units in the order checked,
		// and a fourth call returns null.
		wave.minToSpawn = wave.maxToSpawn = 3;
		wave.resetWave();
		Assert.Equal( "Commoner", wave.spawn().name );
		Assert.Equal( "Commoner", wave.spawn().name );
		Assert.Equal( "Archer", wave.spawn().name );
		Assert.Null( wave.spawn() );
	}

	[Fact]
	public void unitButtonsShowTheSavedSlotsAndSpendSteel()
	{
		battle( 1, false, () =>
		{
			// Slot values are unit indexes and -1 is empty: units 1 and 0 are saved, and each
			// button is named by its unit index, so GUI_slot0 shows the commoner, GUI_slot1 the
			// archer, and no GUI_slot2 exists.
			int[] slots = { 1, -1, 0, -1 };
			for( int i = 0; i < 4; i++ ) { PlayerPrefs.SetInt( "UNIT_SLOT" + i, slots[i] ); }
		} );
		string shown = Host.show();
		Assert.Contains( "button GUI_slot0: enabled, commoner", shown );
		Assert.Contains( "button GUI_slot1: enabled, archer", shown );
		Assert.DoesNotContain( "GUI_slot2", shown );
		Assert.Equal( 246 + 240, GameObject.Find( "GUI_slot0" ).GetComponent<GUITexture>().GetScreenRect().x );

		King k = king();
		// A tap at the very start spawns nothing; after 3 s of waiting, two quick taps give only
		// one soldier, at (-4, 0, 2), and steel drops by exactly 5.
		MenuTests.run( "tap GUI_slot0" );
		Assert.Empty( Object.FindObjectsOfType( typeof( Solider ) ) );
		MenuTests.run( "wait 3" );
		float steel = k.getMana();
		MenuTests.run( "tap GUI_slot0", "tap GUI_slot0" );
		BaseUnit[] units = (BaseUnit[])Object.FindObjectsOfType( typeof( Solider ) );
		Assert.Single( units );
		Assert.Equal( new Vector3( -4, 0, 2 ), units[0].transform.position );
		Assert.Equal( steel - 5, k.getMana(), 0 );

		// After 100 steel is drained, the next tap, even 3 s later, brings no second soldier.
		k.minusMana( 100 );
		MenuTests.run( "wait 3", "tap GUI_slot0" );
		Assert.Single( Object.FindObjectsOfType( typeof( Solider ) ) );

		// A saved unit whose button is not found is skipped; the next saved slot still shows.
		Host.start();
		PlayerPrefs.SetInt( "UNIT_SLOT0", 6 );
		PlayerPrefs.SetInt( "UNIT_SLOT1", 1 );
		Engine.load( 1 );
		GUICreator creator = (GUICreator)Object.FindObjectOfType( typeof( GUICreator ) );
		// The rename happens between Engine.load and the first Engine.step, the step battle()
		// would otherwise take right after loading; index 6 matches the unit index saved in
		// UNIT_SLOT0.
		creator.gui960x640.GetComponentsInChildren<SpellButton>()[6].name = "GUI_spare";
		Engine.step();
		Assert.Contains( "button GUI_slot1: enabled, archer", Host.show() );
	}

	[Fact]
	public void meleeUnitsAdvanceStrikeStunDieAndPayGold()
	{
		battle( 1, false );
		BaseUnit knight = ally( 2, 4 );
		BaseUnit foe = enemy( 0, 10 );
		bool stunned = false;
		// Up to 300 steps until the foe dies, recording whether it was ever in the HIT state on
		// the way.
		for( int i = 0; i < 300 && foe.isAlive(); i++ )
		{
			Engine.step();
			stunned |= foe.m_state == BaseUnit.State.HIT;
		}
		Assert.True( stunned );
		Assert.True( foe.isDead() );
		Assert.True( foe.animation0.IsPlaying( "dead" ) );
		Assert.True( knight.transform.position.x > 4 );
		// One commoner kill pays 5 gold.
		Assert.Equal( 5, game().getGold() );
		Assert.StartsWith( "death", foe.audio.lastOneShot.name );
		Engine.run( 1.6f );
		// UnityEngine.Object overloads ==, so this is true once the corpse is destroyed 1.6 s
		// later, even though the C# reference is still held.
		Assert.True( foe == null );
	}

	[Fact]
	public void archerShootsAnArrowThatHitsItsTargetOnce()
	{
		battle( 1, false );
		BaseUnit archer = ally( 1, 2 );
		BaseUnit foe = enemy( 0, 12 );
		foe.moveSpeed = 0;
		bool flew = false;
		// Loop until the foe's health first leaves 5, noting whether an arrow object existed on
		// any step.
		for( int i = 0; i < 150 && health( foe ) == 5; i++ )
		{
			Engine.step();
			flew |= GameObject.Find( "ArrowShot(Clone)" ) != null;
		}
		Assert.True( flew );
		// One arrow took 2 of 5; a step later no arrow remains, so it hit once, and neither the
		// king (30) nor the archer (4) was touched.
		Assert.Equal( 3, health( foe ), 1 );
		Engine.step();
		Assert.Null( GameObject.Find( "ArrowShot(Clone)" ) );
		Assert.Equal( 30, health( king() ) );
		Assert.Equal( 4, health( archer ) );
	}

	[Fact]
	public void healerHealsTheMostWoundedAlly()
	{
		battle( 1, false );
		BaseUnit healer = ally( 3, 0 );
		BaseUnit knight = ally( 2, 3 );
		BaseUnit commoner = ally( 0, 2 );
		Engine.step();
		// The knight drops to 4, while the commoner's 5 is the full health seen elsewhere; after 3
		// s the knight gains about 2 and the commoner at most 0.5.
		knight.GetComponent<Damagable>().setHealth( 4 );
		commoner.GetComponent<Damagable>().setHealth( 5 );
		Engine.run( 3 );
		Assert.InRange( health( knight ), 6, 6.5f );
		Assert.InRange( health( commoner ), 5, 5.5f );
		Assert.True( healer.audio.lastOneShot.name == "heal" );
	}

	[Fact]
	public void mountedKnightFightsWithItsHorse()
	{
		battle( 1, false );
		MountedKnight mounted = (MountedKnight)ally( 4, 0 );
		BaseUnit foe = enemy( 2, 15 );
		foe.moveSpeed = 0;
		Engine.run( 1 );
		Assert.True( mounted.horseAnimation.IsPlaying( "horseRun" ) );
		// Steps until the stationary foe first loses health from 10; the hit leaves 7.
		for( int i = 0; i < 150 && health( foe ) == 10; i++ ) { Engine.step(); }
		Assert.True( mounted.horseAnimation.IsPlaying( "horseShake" ) );
		Assert.Equal( 7, health( foe ), 1 );
	}

	[Fact]
	public void launchersKeepTheirMinimumRangeAndHitWithArcsAndSeekers()
	{
		battle( 1, false );
		ally( 6, 0 );
		BaseUnit close = enemy( 0, 8 );
		close.moveSpeed = 0;
		// At x 8 the stationary foe still has 5 after 6 s, inside the launcher's minimum range.
		Engine.run( 6 );
		Assert.Equal( 5, health( close ) );

		close.transform.position = new Vector3( 20, 0, 0 );
		BaseUnit beside = enemy( 0, 21 );
		beside.moveSpeed = 0;
		for( int i = 0; i < 300 && health( close ) == 5; i++ ) { Engine.step(); }
		// Moved to 20 with a second foe at 21, both drop from 5 to 2 under the same strikes, while
		// the king keeps 30.
		Assert.Equal( 2, health( close ), 1 );
		Assert.Equal( 2, health( beside ), 1 );
		Assert.Equal( 30, health( king() ) );

		battle( 1, false );
		ally( 5, 0 );
		BaseUnit target = enemy( 2, 12 );
		target.moveSpeed = 0;
		for( int i = 0; i < 300 && health( target ) == 10; i++ ) { Engine.step(); }
		// Launcher unit 5 takes a distant foe from 10 to 8.
		Assert.Equal( 8, health( target ), 1 );

		// Level 2's second round brings a wizard and a catapult, which hurt the king from afar.
		battle( 2, true );
		playUntil( "Waves ahead: 1" );
		// On level 2 the king starts at 31.
		Assert.Equal( 31, health( king() ) );
		for( int i = 0; i < 30; i++ )
		{
			Engine.run( 1 );
			foreach( EnemyTag tag in (EnemyTag[])Object.FindObjectsOfType( typeof( EnemyTag ) ) )
			{
				// Only non-launcher enemies are killed each second, so the wizard and catapult
				// survive the 30 s and must bring the king below 31.
				if( !tag.GetComponent<Launcher>() ) { tag.GetComponent<BaseUnit>().damage( 1000 ); }
			}
		}
		string shown = Host.show();
		Assert.Contains( "unit Wizard(Clone)_bad", shown );
		Assert.Contains( "unit Catapult(Clone)_bad", shown );
		Assert.True( health( king() ) < 31 );
	}

	[Fact]
	public void unitLevelsComeFromTheDataFilesAndTheShop()
	{
		battle( 2, false );
		BaseUnit foe = enemy( 2, 20 );
		PlayerPrefs.SetInt( GlobalShop.ShopID.KNIGHT.ToString(), 3 );
		BaseUnit mine = ally( 2, 0 );
		Engine.step();
		Assert.Equal( "11 / 11", foe.getHealthAsString( "0" ) );
		Assert.Equal( "12 / 12", mine.getHealthAsString( "0" ) );
		Assert.Equal( 6, mine.getActionVal() );
	}

	[Fact]
	public void victoryAfterTheLastRoundPaysAndUnlocksTheNextLevel()
	{
		battle( 1, true );
		playUntil( "VICTORY!" );
		string shown = Host.show();
		Assert.Contains( "text round: Waves ahead: 0", shown );
		Assert.Contains( "audio VictoryMusic: victoryMusic", shown );
		Assert.DoesNotContain( "audio Music", shown );
		Assert.Contains( "button quit", shown );
		Assert.DoesNotContain( "button pause", shown );
		Assert.Null( GameObject.Find( "guardian" ) );
		// MAX_LEVEL progress becomes 1, which the last line shows as level2 turning playable in
		// the menu.
		Assert.Equal( 1, GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL ) );
		// Victory adds 100 to the battle's gold; the score is ten times the stored gold and is
		// posted under SCORE.
		int gold = game().getGold() + 100;
		Assert.Equal( gold, GlobalShop.getGold() );
		Assert.Equal( gold * 10, GlobalShop.getScore() );
		Assert.Equal( gold * 10, OpenFeintFacade.scores["SCORE"] );
		Assert.Contains( "button level2: enabled, levelPlayable", MenuTests.run( "tap quit", "tap start" ) );
	}

	[Fact]
	public void defeatWhenTheKingDiesPaysHalfTheKillGold()
	{
		battle( 1, false );
		enemy( 0, 20 ).damage( 100 );
		Engine.step();
		king().damage( 1000 );
		string shown = MenuTests.run( "wait 0.1" );
		Assert.Contains( "text gameover: DEFEATED!", shown );
		Assert.Contains( "audio DefeatMusic: defeatMusic", shown );
		// The single kill paid 5 gold, as in the melee test; defeat stores half, 2.
		Assert.Equal( 2, GlobalShop.getGold() );
	}

	[Fact]
	public void pauseHoldsTimeAndGraysTheScreen()
	{
		battle( 1, true );
		Engine.run( 2 );
		Assert.DoesNotContain( "button resume", Host.show() );
		string shown = MenuTests.run( "tap pause" );
		Assert.Contains( "text pausedText: Paused", shown );
		Assert.Contains( "button retry", shown );
		Assert.DoesNotContain( "button pause", shown );
		GrayscaleEffect gray = Camera.main.GetComponent<GrayscaleEffect>();
		Assert.True( gray.enabled );
		// Pausing sets timeScale to 0, so neither the enemy nor the king moves during a one-second
		// press.
		Assert.Equal( 0, Time.timeScale );
		BaseUnit foe = ( (EnemyTag)Object.FindObjectOfType( typeof( EnemyTag ) ) ).GetComponent<BaseUnit>();
		float x = foe.transform.position.x;
		MenuTests.run( "press A 1" );
		Assert.Equal( x, foe.transform.position.x );
		Assert.Equal( 0, king().transform.position.x );
		shown = MenuTests.run( "tap resume", "wait 1" );
		Assert.DoesNotContain( "Paused", shown );
		Assert.Contains( "button pause", shown );
		Assert.False( gray.enabled );
		Assert.True( foe.transform.position.x < x );
	}

	[Fact]
	public void retryResetAndQuitReloadWithTimeRunning()
	{
		battle( 1, true );
		GameScript first = game();
		MenuTests.run( "tap pause", "tap retry" );
		Assert.Equal( 1, Application.loadedLevel );
		// Retry reloads scene 1, destroying the first GameScript, which Unity's == then reports as
		// null.
		Assert.True( first == null );
		MenuTests.run( "tap pause", "tap reset" );
		Assert.Equal( 0, Application.loadedLevel );

		battle( 1, false );
		MenuTests.run( "tap pause" );
		king().damage( 1000 );
		MenuTests.run( "wait 0.1", "tap quit" );
		Assert.Equal( 0, Application.loadedLevel );
		// Quitting from a paused, lost battle must leave timeScale back at 1.
		Assert.Equal( 1, Time.timeScale );
	}

	[Fact]
	public void bloodAndHeartbeatFollowTheKingsHealth()
	{
		battle( 1, false );
		AudioSource beat = GameObject.Find( "Heartbeat" ).GetComponent<AudioSource>();
		Assert.True( beat.isPlaying && beat.loop );
		// 18 damage leaves the king 12 of 30.
		king().damage( 18 );
		string shown = MenuTests.run( "wait 0.1" );
		Assert.Contains( "picture BloodSplatter: blood2", shown );
		Assert.InRange( GameObject.Find( "BloodSplatter" ).GetComponent<GUITexture>().color.a, 0.4f, 0.5f );
		Assert.Equal( 0.94f, beat.pitch, 2 );
		Assert.Equal( 0.96f, beat.volume, 2 );
		Assert.DoesNotContain( "BloodSplatter", MenuTests.run( "wait 1" ) );
		king().damage( 100 );
		Engine.step();
		Assert.False( beat.isPlaying );
	}

	[Fact]
	public void spaceWritesTheScreenshots()
	{
		battle( 1, false );
		// Both paths are cleared first so a leftover file cannot pass either check; only the path
		// with the slash after dataPath must be written.
		File.Delete( Application.dataPath + "screen.png" );
		File.Delete( Application.dataPath + "/screen.png" );
		MenuTests.run( "press Space" );
		Assert.False( File.Exists( Application.dataPath + "screen.png" ) );
		Assert.True( File.Exists( Application.dataPath + "/screen.png" ) );
	}
}
