using UnityEngine;
using Xunit;

public class GameClassesTests
{
	private static TouchButton2 button( string name, Transform parent )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent;
		go.transform.position = new Vector3( 0.5f, 0.5f, 0 );
		go.AddComponent<GUITexture>().pixelInset = new Rect( -50, -20, 100, 40 );
		return go.AddComponent<TouchButton2>();
	}

	[Fact]
	public void globalShopDefaultsResetAndSetUp()
	{
		World.load( () => { } );
		Assert.Equal( 0, GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL ) );
		Assert.Equal( -1, GlobalShop.getCurrentLevel( GlobalShop.Constants.CURRENT_LEVEL ) );
		Assert.True( GlobalShop.isEnabled( GlobalShop.Constants.MUSIC ) );
		Assert.Equal( 1, GlobalShop.getCurrentLevel( GlobalSpells.SpellType.FROST_BANE ) );
		Assert.Equal( 1, GlobalShop.getCurrentLevel( GlobalShop.getShopID( 2 ), 1 ) );

		GlobalShop.addGold( 50 );
		GlobalShop.setEnabled( GlobalShop.Constants.MUSIC, false );
		GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, 2 );
		GlobalShop.setUp();
		Assert.Equal( 50, GlobalShop.getGold() );
		Assert.False( GlobalShop.isEnabled( GlobalShop.Constants.MUSIC ) );
		Assert.Equal( 2, GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL ) );

		GlobalShop.reset();
		Assert.Equal( 0, GlobalShop.getGold() );
		Assert.True( GlobalShop.isEnabled( GlobalShop.Constants.MUSIC ) );
		Assert.Equal( 0, GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL ) );
	}

	[Fact]
	public void currentLevelIsWhatALevelButtonSaves()
	{
		World.load( () =>
		{
			TouchButton2 b = button( "level", null );
			b.gameObject.AddComponent<LevelLoadCBF>().levelToLoad = 0;
		} );
		World.tapAt( 480, 320 );
		Assert.Equal( 0, GlobalShop.getCurrentLevel( GlobalShop.Constants.CURRENT_LEVEL ) );
	}

	[Fact]
	public void touchButtonPressesOnlyInsideItsRectAndWhileEnabled()
	{
		PressRecorder recorder = null;
		TouchButton2 b = null;
		World.load( () =>
		{
			GameObject screen = new GameObject( "screen" );
			recorder = screen.AddComponent<PressRecorder>();
			b = button( "start", screen.transform );
		} );
		World.tapAt( 10, 10 );
		Assert.Empty( recorder.ids );
		World.tapAt( 480, 320, 0.5f );
		Assert.Equal( new[] { "start" }, recorder.ids );

		b.disable();
		World.tapAt( 480, 320 );
		Assert.Single( recorder.ids );

		b.enable();
		b.repeat = true;
		World.tapAt( 480, 320, 0.2f );
		Assert.True( recorder.ids.Count > 3 );
	}

	[Fact]
	public void spawnedCopyIsACountedEnemy()
	{
		SpawnBase spawner = null;
		GameObject prefab = null;
		World.load( () =>
		{
			prefab = new GameObject( "Commoner" );
			prefab.AddComponent<Damagable>();
			prefab.AddComponent<Solider>();
			Engine.prefab( prefab );
			spawner = new GameObject( "MasterSpawner" ).AddComponent<SpawnBase>();
			spawner.transform.position = new Vector3( 52, 0, 0 );
		} );
		EnemyManager.reset();
		GameObject go = spawner.spawn( prefab );
		Engine.step();

		Assert.Equal( 10, go.layer );
		Assert.Contains( "_bad", go.name );
		Assert.Equal( 1, EnemyManager.getEnemyCount() );
		Assert.True( go.transform.forward.x < -0.9f );
		Assert.Null( prefab.GetComponent<EnemyTag>() );
	}

	[Fact]
	public void pickOnceListGivesEachIndexOnceBeforeRepeating()
	{
		PickOnceList list = new PickOnceList();
		list.init( 5 );
		int[] picked = new int[6];
		for( int i = 0; i < 6; i++ ) { picked[i] = list.getRandom(); }
		Assert.Equal( new[] { 0, 1, 2, 3, 4 }, new System.Collections.Generic.SortedSet<int>( picked[..5] ) );
		Assert.Equal( picked[0], picked[5] );
	}
}
