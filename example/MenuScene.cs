// Scene 0: the main menu with its shop, level select, unit select, credits and graphics screens.
// Screens other than the main one start inactive; button names are the ids their handlers compare.
using UnityEngine;

public static class MenuScene
{
	/// <summary>
	/// Unit names in roster order. Index i matches unitPrefabs[i] in BattleScene, which uses the
	/// name as the texture of unit slot i, and buildUnitSelect names the selectable button for unit
	/// i after it.
	/// </summary>
	public static string[] unitNames = { "commoner", "archer", "knight", "healer", "mountedKnight", "wizard", "catapult" };

	public static void build()
	{
		MenuGoldBug goldBug = new GameObject( "MenuGoldBug" ).AddComponent<MenuGoldBug>();
		// itemID and goldBonus are parallel arrays: item i gives goldBonus[i], so Gold500 gives
		// 5000.
		goldBug.itemID = new string[] { "gold1000", "gold5000", "gold15000", "Gold100", "Gold500" };
		goldBug.goldBonus = new int[] { 1000, 5000, 15000, 1000, 5000 };
		new GameObject( "Rateme" ).AddComponent<RatemeScript>();

		GameObject music = new GameObject( "Music" );
		Build.audio( music, "menuMusic", true ).Play();
		AudioSetter setter = music.AddComponent<AudioSetter>();
		setter.constant = GlobalShop.Constants.MUSIC;
		setter.destroyOnDisable = false;

		GameObject main = new GameObject( "Main" );
		GameObject shop = new GameObject( "Shop" );
		GameObject levelSelect = new GameObject( "LevelSelect" );
		GameObject credits = new GameObject( "Credits" );
		GameObject graphics = new GameObject( "Graphics" );

		Menu menu = main.AddComponent<Menu>();
		main.AddComponent<AudioToggleCBF>();
		menu.shopGO = shop;
		menu.levelSelectGO = levelSelect;
		menu.creditsGO = credits;
		menu.graphicsGO = graphics;
		menu.goldGT = Build.text( "gold", main, 0.8f, 0.9f, string.Empty );
		// The main buttons stack downward by 0.1 from y 0.8, so start sits at 0.8 and quit at 0.3.
		// Only start blinks.
		string[] ids = { "start", "shop", "credits", "graphics", "gamecenter", "quit" };
		for( int i = 0; i < ids.Length; i++ ) {
			TouchButton2 b = Build.button( ids[i], main, 0.5f, 0.8f - i * 0.1f );
			if( i == 0 ) {
				b.gameObject.AddComponent<BlinkScript>();
			}
		}
		ToggleButton toggle = Build.button<ToggleButton>( "soundToggle", main, 0.1f, 0.1f );
		toggle.constant = GlobalShop.Constants.MUSIC;
		toggle.onTexture = Build.texture( "soundOn" );
		toggle.offTexture = Build.texture( "soundOff" );

		ShoppingMenu shopping = shop.AddComponent<ShoppingMenu>();
		shop.AddComponent<GoldBug>();
		shopping.mainGO = main;
		shopping.goldGT = Build.text( "gold", shop, 0.8f, 0.9f, string.Empty );
		// These button names are the same as the first three gold item ids above.
		Build.button( "gold1000", shop, 0.5f, 0.8f );
		Build.button( "gold5000", shop, 0.5f, 0.7f );
		Build.button( "gold15000", shop, 0.5f, 0.6f );
		Build.button( "back2Main", shop, 0.1f, 0.1f );

		GameObject unitSelect = buildUnitSelect( levelSelect, shop );

		LevelSelect select = levelSelect.AddComponent<LevelSelect>();
		select.toShow = unitSelect;
		select.mainMenuGO = main;
		for( int i = 0; i < 2; i++ ) {
			// The two level buttons sit at x 0.3 and 0.7. The button named level1 gets levelToLoad
			// 0, and level2 gets 1.
			LevelLoadCBF load = Build.button( "level" + ( i + 1 ), levelSelect, 0.3f + i * 0.4f, 0.6f ).gameObject.AddComponent<LevelLoadCBF>();
			load.levelToLoad = i;
			load.lockedTex = Build.texture( "levelLocked" );
			load.unlockedTex = Build.texture( "levelPlayable" );
			load.beatenTex = Build.texture( "levelBeaten" );
		}
		Build.button( "back", levelSelect, 0.1f, 0.1f );

		credits.AddComponent<CreditsMenu>().mainGO = main;
		Build.text( "credits", credits, 0.5f, 0.6f, "Credits" );
		Build.button( "back2Main", credits, 0.1f, 0.1f );

		GraphicsMenu graphicsMenu = graphics.AddComponent<GraphicsMenu>();
		graphicsMenu.mainGO = main;
		graphicsMenu.qualityGT = Build.text( "quality", graphics, 0.5f, 0.8f, string.Empty );
		Build.button( "qualityMinus", graphics, 0.3f, 0.6f );
		Build.button( "qualityPlus", graphics, 0.7f, 0.6f );
		Build.button( "back2Main", graphics, 0.1f, 0.1f );

		// Every screen but Main is turned off only at the end, after all its children and
		// references are set, so the menu opens on Main.
		foreach( GameObject screen in new GameObject[] { shop, levelSelect, unitSelect, credits, graphics } ) {
			screen.SetActiveRecursively( false );
		}
	}

	/// <summary>
	/// The master is made after its buttons, so their Start has found it before it fills the saved slots.
	/// </summary>
	private static GameObject buildUnitSelect( GameObject levelSelect, GameObject shop )
	{
		GameObject selectableGO = new GameObject( "Selectable" );
		SelectableUnitButttons selectable = selectableGO.AddComponent<SelectableUnitButttons>();
		selectable.buttons = new SelectableUnitButtton[unitNames.Length];
		for( int i = 0; i < unitNames.Length; i++ ) {
			// Seven selectable buttons spaced 0.13 apart from x 0.1, the last at 0.88.
			selectable.buttons[i] = Build.button<SelectableUnitButtton>( unitNames[i], selectableGO, 0.1f + i * 0.13f, 0.7f );
		}

		GameObject selectedGO = new GameObject( "Selected" );
		SelectedUnitButtons selected = selectedGO.AddComponent<SelectedUnitButtons>();
		// Four chosen-unit slots at x 0.2, 0.4, 0.6 and 0.8, each with an icon child at the same x
		// and y and a z of 1.
		selected.m_buttons = new SelectedUnitButton[4];
		for( int i = 0; i < 4; i++ ) {
			SelectedUnitButton slot = Build.button<SelectedUnitButton>( "slot" + i, selectedGO, 0.2f + i * 0.2f, 0.4f );
			slot.g0 = slot.guiTexture;
			GameObject icon = Build.obj( "slot" + i + "Icon", slot.gameObject, 0.2f + i * 0.2f, 0.4f, 1 );
			slot.iconGuiTexture = icon.AddComponent<GUITexture>();
			slot.iconGuiTexture.texture = Build.texture( "slotFilled" );
			selected.m_buttons[i] = slot;
		}

		GameObject unitSelect = new GameObject( "UnitSelect" );
		UnitSelectMaster master = unitSelect.AddComponent<UnitSelectMaster>();
		master.mapSelectGO = levelSelect;
		master.buyGoldGO = shop;
		master.goldGT = Build.text( "gold", unitSelect, 0.8f, 0.9f, string.Empty );
		Build.parent( unitSelect, selectableGO, selectedGO );
		Build.button( "startX", unitSelect, 0.9f, 0.1f );
		Build.button( "back", unitSelect, 0.1f, 0.1f );
		Build.button( "buyGold", unitSelect, 0.5f, 0.1f );
		return unitSelect;
	}
}
