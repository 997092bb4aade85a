/*
 * Checks the tween sample scene, the battle scenery, the GUI prefabs chosen by screen size,
 * several GUI helper scripts and PickOnceList. Scenes are loaded through battle() or the host's
 * load command and advanced with MenuTests.run waits; at() reads a named object's position and
 * throws if no object has that name.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tween samples, the scenery and the GUI helpers, through the host's scenes.</summary>
public class OtherTests
{
	private static Vector3 at( string name ) { return GameObject.Find( name ).transform.position; }

	[Fact]
	public void tweenSamplesMoveTurnAndLink()
	{
		Host.start();
		// After 1.2 s the move sample has passed x 1.5 and the rotate sample has turned; a second
		// later the mover is back under 0.5.
		MenuTests.run( "load 3", "wait 1.2" );
		Assert.True( at( "MoveSample" ).x > 1.5f );
		Assert.True( GameObject.Find( "RotateSample" ).transform.rotation.w < 0.99f );
		MenuTests.run( "wait 1" );
		Assert.True( at( "MoveSample" ).x < 0.5f );

		string shown = Host.show();
		Assert.Contains( "gui label: iTween works with C#", shown );
		Assert.Contains( "gui button: http://itween.pixelplacement.com", shown );
		TextWriter err = Console.Error;
		// Console.Error is swapped for a StringWriter to catch the OpenURL line and restored in
		// finally, even if the click throws.
		StringWriter log = new StringWriter();
		Console.SetError( log );
		try { MenuTests.run( "click http://itween.pixelplacement.com" ); } finally { Console.SetError( err ); }
		Assert.Contains( "OpenURL: http://itween.pixelplacement.com", log.ToString() );
	}

	[Fact]
	public void skyWrapsFogScrollsWindmillTurns()
	{
		BattleTests.battle( 1, false );
		GameObject sky = GameObject.Find( "SkyPlanes" );
		Assert.Null( sky.transform.parent );
		Quaternion mill = GameObject.Find( "Windmill" ).transform.rotation;
		MenuTests.run( "wait 2" );
		// After 2 s the sky is at x 0 and the fog offset at 0.2; after 3 s more the sky is between
		// 59 and 60.
		Assert.Equal( 0, at( "SkyPlanes" ).x, 0 );
		Assert.Equal( 0.2f, GameObject.Find( "Fog" ).GetComponent<Renderer>().material.mainTextureOffset.x, 2 );
		Assert.NotEqual( mill.w, GameObject.Find( "Windmill" ).transform.rotation.w );
		MenuTests.run( "wait 3" );
		Assert.InRange( at( "SkyPlanes" ).x, 59, 60 );
	}

	[Fact]
	public void guiFollowsTheScreenSize()
	{
		Host.start();
		MenuTests.run( "screen 480 320", "load 1" );
		Assert.True( GameObject.Find( "GUI480x320(Clone)" ) );
		Assert.Null( GameObject.Find( "EditorGrid" ) );
		GUIText health = GameObject.Find( "health" ).GetComponent<GUIText>();
		Assert.Equal( "Arial_smaller", health.font.name );
		// At 480x320 the smaller GUI prefab, the smaller font and a 50 by 16 pause inset are used.
		Assert.Equal( new Rect( -25, -8, 50, 16 ), GameObject.Find( "pause" ).GetComponent<GUITexture>().pixelInset );
		MenuTests.run( "press A 1", "tap left 1" );
		// One second of A and one second of tap left together move the king about 10.
		Assert.InRange( BattleTests.king().transform.position.x, 9.5f, 10.5f );

		Assert.True( GameObject.Find( "GUI1024x768(Clone)" ) == null );
		MenuTests.run( "screen 1024 768", "load 1" );
		Assert.True( GameObject.Find( "GUI1024x768(Clone)" ) );
		Assert.Equal( "Arial", GameObject.Find( "health" ).GetComponent<GUIText>().font.name );
		MenuTests.run( "screen 800 600", "load 1" );
		// A size with no prefab of its own gets GUIUnknown.
		Assert.True( GameObject.Find( "GUIUnknown(Clone)" ) );
	}

	[Fact]
	public void helpersPlaceHideSpawnRemoveAndLock()
	{
		BattleTests.battle( 1, false, () => PlayerPrefs.SetInt( "UNIT_SLOT0", 6 ) );
		Assert.True( GameObject.Find( "playingGUI" ) );
		Assert.Null( GameObject.Find( "pausedText" ) );
		Assert.Equal( new Vector3( -8, 0, 3 ), at( "Torch(Clone)" ) );
		Assert.True( GameObject.Find( "BannerDroid(Clone)" ) );
		Assert.Null( GameObject.Find( "Banner(Clone)" ) );
		Assert.True( GameObject.Find( "Grass" ) );

		Assert.Contains( "button GUI_slot6: enabled, catapult", Host.show() );
		// minusMana with -50 adds 50 steel.
		BattleTests.king().minusMana( -50 );
		string shown = MenuTests.run( "wait 3.2", "tap GUI_slot6" );
		// The catapult slot button turns locked, and no Launcher appears.
		Assert.Contains( "button GUI_slot6: enabled, locked", shown );
		Assert.Null( UnityEngine.Object.FindObjectOfType( typeof( Launcher ) ) );

		// Three steps down in quality, then a reload, remove the grass.
		QualitySettings.DecreaseLevel();
		QualitySettings.DecreaseLevel();
		QualitySettings.DecreaseLevel();
		MenuTests.run( "load 1" );
		Assert.Null( GameObject.Find( "Grass" ) );
	}

	[Fact]
	public void blinkScriptBlinksUntilSwitchedOff()
	{
		Host.start();
		GameObject start = GameObject.Find( "start" );
		GUITexture tex = start.GetComponent<GUITexture>();
		start.GetComponent<TouchButton2>().disable();
		start.GetComponent<BlinkScript>().setOn( true );
		MenuTests.run( "wait 0.1" );
		// The tint alternates every 0.1 s: white, gray, white.
		Assert.Equal( Color.white.r, tex.color.r, 2 );
		MenuTests.run( "wait 0.1" );
		Assert.Equal( Color.gray.r, tex.color.r, 2 );
		MenuTests.run( "wait 0.1" );
		Assert.Equal( Color.white.r, tex.color.r, 2 );

		start.GetComponent<BlinkScript>().setOn( false );
		MenuTests.run( "wait 0.3" );
		// Once switched off, no iTween component remains on the button after 0.3 s, and the button
		// is enabled again.
		Assert.Empty( start.GetComponents<iTween>() );
		Assert.Contains( "button start: enabled", Host.show() );
	}

	[Fact]
	public void pickOnceListGivesEachIndexOnceBeforeRepeating()
	{
		PickOnceList list = new PickOnceList();
		list.init( 5 );
		int[] picked = new int[6];
		for( int i = 0; i < 6; i++ ) { picked[i] = list.getRandom(); }
		// picked[..5] holds the first five picks, which must be 0 to 4 in some order; the sixth
		// repeats the first.
		Assert.Equal( new[] { 0, 1, 2, 3, 4 }, new System.Collections.Generic.SortedSet<int>( picked[..5] ) );
		Assert.Equal( picked[0], picked[5] );
	}
}
