/*
 * Drives scene 0's menu through text commands and checks the screen text and the saved values.
 * run() sends each command line to Host.command with one shared writer and returns Host.show()
 * followed by that writer's output, so assertions can match screen lines and command output alike.
 * Most tests call Host.start, then read or write GlobalShop and PlayerPrefs directly to set up
 * progress before a load 0 rebuilds the menu. The assembly-level attribute turns off parallel runs
 * for every test class, since all of them share the host, the prefs and static fields.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>The menu, driven through the host's commands on scene 0.</summary>
public class MenuTests
{
	public static string run( params string[] lines )
	{
		StringWriter output = new StringWriter();
		foreach( string line in lines ) { Host.command( line, output ); }
		// The screen text comes first and command output after it; Host.command's result is
		// ignored here, unlike in quitEndsTheHost.
		return Host.show() + output;
	}

	[Fact]
	public void navigationOpensEachScreenAndComesBack()
	{
		Host.start();
		// A tap straight after start must not open the level list.
		Host.tapAt( new Vector3( 480, 540, 0 ), 0 );
		Assert.DoesNotContain( "button level1", Host.show() );
		string shown = run( "tap start" );
		Assert.Contains( "button level1", shown );
		Assert.DoesNotContain( "button start", shown );
		// Each back button returns to the main screen, which shows start.
		Assert.Contains( "button start", run( "tap back" ) );
		Assert.Contains( "button gold1000", run( "tap shop" ) );
		Assert.Contains( "button start", run( "tap back2Main" ) );
		Assert.Contains( "text credits: Credits", run( "tap credits" ) );
		Assert.Contains( "button qualityPlus", run( "tap back2Main", "tap graphics" ) );
		Assert.Contains( "button start", run( "tap back2Main" ) );
	}

	[Fact]
	public void goldIsShownOnMainShopAndUnitSelect()
	{
		Host.start();
		GlobalShop.addGold( 120 );
		Assert.Contains( "text gold: Gold: 120", run( "wait 0.1" ) );
		Assert.Contains( "text gold: Gold: 120", run( "tap shop" ) );
		Assert.Contains( "text gold: 120", run( "tap back2Main", "tap start", "tap level1" ) );
	}

	[Fact]
	public void qualityMovesUpAndDownWithItsName()
	{
		Host.start();
		Assert.Contains( "text quality: Quality: Good", run( "tap graphics" ) );
		Assert.Contains( "text quality: Quality: Beautiful", run( "tap qualityPlus" ) );
		// Quality goes from Good to Beautiful, then down twice through Good to Simple, which is
		// level index 2.
		Assert.Contains( "text quality: Quality: Simple", run( "tap qualityMinus", "tap qualityMinus" ) );
		Assert.Equal( 2, QualitySettings.GetQualityLevel() );
	}

	[Fact]
	public void soundToggleFlipsMusicAndEffectsAndHoldsAfterALoad()
	{
		Host.start();
		string shown = run( "tap soundToggle" );
		Assert.False( GlobalShop.isEnabled( GlobalShop.Constants.MUSIC ) );
		Assert.False( GlobalShop.isEnabled( GlobalShop.Constants.SFX ) );
		Assert.Contains( "button soundToggle: enabled, soundOff", shown );
		Assert.DoesNotContain( "audio Music", shown );

		// Reloading scene 0 must keep both the soundOff icon and the silence.
		shown = run( "load 0" );
		Assert.Contains( "soundOff", shown );
		Assert.DoesNotContain( "audio Music", shown );

		shown = run( "tap soundToggle" );
		Assert.True( GlobalShop.isEnabled( GlobalShop.Constants.SFX ) );
		Assert.Contains( "audio Music: menuMusic", shown );
	}

	[Fact]
	public void levelButtonsFollowProgressAndSaveTheLevelToLoad()
	{
		Host.start();
		string shown = run( "tap start" );
		Assert.Contains( "button level1: enabled, levelPlayable", shown );
		Assert.Contains( "button level2: disabled, levelLocked", shown );
		// Tapping the locked level2 leaves the level list on screen.
		Assert.Contains( "button level1", run( "tap level2" ) );

		GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, 1 );
		shown = run( "load 0", "tap start" );
		Assert.Contains( "button level1: enabled, levelBeaten", shown );
		Assert.Contains( "button level2: enabled, levelPlayable", shown );
		Assert.Contains( "button startX", run( "tap level2" ) );
		// Tapping the playable level2 opens unit select and saves 1 under LEVEL_TO_LOAD.
		Assert.Equal( 1, PlayerPrefs.GetInt( "LEVEL_TO_LOAD" ) );
	}

	[Fact]
	public void unitSelectFillsEmptiesSavesAndStarts()
	{
		Host.start();
		GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, 12 );
		string shown = run( "load 0", "tap start", "tap level1" );
		Assert.Contains( "button slot3: enabled, healer", shown );
		Assert.Contains( "picture slot1Icon", shown );
		Assert.Contains( "button wizard: disabled", shown );

		shown = run( "tap slot1" );
		// Tapping a filled slot empties it to -1 and frees its unit's button.
		Assert.Equal( -1, PlayerPrefs.GetInt( "UNIT_SLOT1" ) );
		Assert.DoesNotContain( "slot1Icon", shown );
		Assert.Contains( "button wizard: enabled", shown );
		Assert.Contains( "button archer: enabled", shown );

		shown = run( "tap wizard" );
		// Tapping the wizard puts unit 5 into the empty slot1.
		Assert.Equal( 5, PlayerPrefs.GetInt( "UNIT_SLOT1" ) );
		Assert.Contains( "button slot1: enabled, wizard", shown );
		Assert.Contains( "picture slot1Icon", shown );
		Assert.Contains( "button catapult: disabled", shown );

		shown = run( "load 0", "tap start", "tap level1" );
		Assert.Contains( "button slot1: enabled, wizard", shown );
		Assert.Contains( "button gold1000", run( "tap buyGold" ) );

		GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, 0 );
		// With progress back at 0 the archer is locked again, and slot1's wizard icon is no longer
		// shown.
		shown = run( "load 0", "tap start", "tap level1" );
		Assert.Contains( "button archer: disabled", shown );
		Assert.DoesNotContain( "slot1Icon", shown );
		Assert.Contains( "button level1", run( "tap back" ) );
		run( "tap level1", "tap startX" );
		Assert.Equal( 1, Application.loadedLevel );
	}

	[Fact]
	public void shopAddsGoldAndBillingCreditsOnlyAPaidPurchase()
	{
		Host.start();
		run( "tap shop", "tap gold1000" );
		// An unpaid purchase adds nothing; a paid gold5000 adds 5000, and a repeat tap adds
		// nothing more.
		Assert.Equal( 0, GlobalShop.getGold() );
		IABAndroid.setPaid( "gold5000" );
		run( "tap gold5000" );
		Assert.Equal( 5000, GlobalShop.getGold() );
		run( "tap gold5000" );
		Assert.Equal( 5000, GlobalShop.getGold() );
		IABAndroid.setPaid( "Gold100" );
		run( "click Buy 1000 Gold" );
		// The Buy 1000 Gold button uses the Gold100 product and adds 1000, for 6000.
		Assert.Equal( 6000, GlobalShop.getGold() );
	}

	[Fact]
	public void gamecenterOpensTheDashboard()
	{
		Host.start();
		int opened = OpenFeintFacade.dashboardOpened;
		run( "tap gamecenter" );
		Assert.Equal( opened + 1, OpenFeintFacade.dashboardOpened );
	}

	[Fact]
	public void rateMeAsksForAReview()
	{
		// Cleared first, so the request checked comes from this start.
		EtceteraAndroid.lastRequest = null;
		Host.start();
		Assert.Contains( "3 launches, 1h then every 2h: 480 BC", EtceteraAndroid.lastRequest );
	}

	[Fact]
	public void quitEndsTheHost()
	{
		Host.start();
		Assert.False( Host.command( "tap quit", new StringWriter() ) );
	}

	[Fact]
	public void goldBugResetClearsAndSetUpKeeps()
	{
		Host.start();
		GlobalShop.addGold( 500 );
		GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, 3 );
		run( "load 0" );
		Assert.Equal( 500, GlobalShop.getGold() );

		GameObject.Find( "MenuGoldBug" ).AddComponent<MenuGoldBug>().reset = true;
		run( "wait 0.1" );
		Assert.Equal( 0, GlobalShop.getGold() );
		Assert.Equal( 0, GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL ) );
		// The reset writes zero rather than deleting the key, so GOLD still exists.
		Assert.True( PlayerPrefs.HasKey( "GOLD" ) );
	}
}
