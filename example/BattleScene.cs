// Scenes 1 and 2: a battle level. The king (the Dragon on level 2) and the units bought with steel
// fight a short chain of spawners; the GUI is a prefab that GUICreator instantiates.
using System.IO;
using UnityEngine;

public static class BattleScene
{
	/// <summary>
	/// Layer numbers for the two sides and their weapons. unit puts every roster unit and the king
	/// on PLAYER_LAYER, weapon puts guns on PLAYER_WEAPON_LAYER, and the archer, wizard and
	/// catapult name ENEMY_WEAPON_LAYER as badWeaponLayer.
	/// </summary>
	public const int PLAYER_LAYER = 8;
	public const int PLAYER_WEAPON_LAYER = 9;
	public const int ENEMY_LAYER = 10;
	public const int ENEMY_WEAPON_LAYER = 11;

	// The unit roster: index = unitIndex = unit button index = data file.
	public static GameObject[] unitPrefabs;
	/// <summary>
	/// Mana price per roster index, read by buildGUI as s_manaCost[i] for every slot i below
	/// unitPrefabs.Length, so the seven entries must follow the roster: slot 1 (Archer) costs 8 and
	/// slot 6 (Catapult) costs 20. A new unit needs a price here as well.
	/// </summary>
	private static int[] s_manaCost = { 5, 8, 12, 10, 15, 15, 20 };

	/// <summary>
	/// Builds a whole battle level. Level 2 gives the Dragon and the harder waves, and any other
	/// value gives the King and the level 1 waves. The order matters: buildUnits must fill
	/// unitPrefabs before the resources, the GUIs and the spawners read it, and the layer pairs are
	/// set before any weapon exists.
	/// </summary>
	public static void build( int level )
	{
		// Five pairs are ignored: each side with its own weapons, and weapons with weapons. Player
		// units with enemy units, player units with enemy weapons, enemy units with player
		// weapons, and units of one side with each other still collide.
		Physics.IgnoreLayerCollision( PLAYER_LAYER, PLAYER_WEAPON_LAYER );
		Physics.IgnoreLayerCollision( ENEMY_LAYER, ENEMY_WEAPON_LAYER );
		Physics.IgnoreLayerCollision( PLAYER_WEAPON_LAYER, PLAYER_WEAPON_LAYER );
		Physics.IgnoreLayerCollision( PLAYER_WEAPON_LAYER, ENEMY_WEAPON_LAYER );
		Physics.IgnoreLayerCollision( ENEMY_WEAPON_LAYER, ENEMY_WEAPON_LAYER );

		buildUnits();
		// Roster slots 0 and 1 are also handed to Engine.resource under the names Commoner and
		// Archer.
		Engine.resource( "Commoner", unitPrefabs[0] );
		Engine.resource( "Archer", unitPrefabs[1] );
		Engine.resource( "Materials/Cloth_bad", new Material( "Cloth_bad" ) );
		Engine.resource( "Fonts/Arial_smaller", new Font( "Arial_smaller" ) );

		GameObject cam = Build.obj( "Main Camera", null, 0, 5, -20 );
		cam.AddComponent<Camera>();
		cam.AddComponent<SimpleCamera>();
		Build.obj( "Light", null ).AddComponent<Light>();
		buildScenery( cam );

		// One GUI is built per screen size and given to the creator. Each buildGUI call makes a
		// full, separate copy with its own buttons, unit slots and spells.
		GUICreator creator = Build.obj( "GUICreator", null ).AddComponent<GUICreator>();
		creator.gui960x640 = buildGUI( "GUI960x640" );
		creator.gui1024x768 = buildGUI( "GUI1024x768" );
		creator.gui480x320 = buildGUI( "GUI480x320" );
		creator.guiUnknown = buildGUI( "GUIUnknown" );
		// The name matches the EditorGrid object made in buildScenery.
		creator.objectsToDisable = new string[] { "EditorGrid" };

		buildKing( level == 2 );
		Build.audio( Build.obj( "Heartbeat", null ), "heartbeat", true ).gameObject.AddComponent<KingsHeartbeat>();

		GameObject castle = Build.obj( "Castle", null, -6, 0, 0 );
		Castle c = castle.AddComponent<Castle>();
		c.openAtStart = true;
		c.openTime = 3;
		c.gateA = Build.obj( "gateA", castle, -6, 0, 2 );
		c.gateB = Build.obj( "gateB", castle, -6, 0, -2 );
		// The chained assignment turns both gates 180 degrees about the vertical axis.
		c.gateA.transform.rotation = c.gateB.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up );
		c.guardian = Build.obj( "guardian", castle, -6, 0, 0 );

		// Runs after buildUnits, since wave reads unitPrefabs by roster index.
		buildSpawners( level );

		UnitLevels levels = Build.obj( "UnitLevels", null ).AddComponent<UnitLevels>();
		// One asset per roster unit, read from Data/unit0.txt through Data/unit6.txt, so index i
		// of assets matches unitIndex i.
		levels.assets = new TextAsset[unitPrefabs.Length];
		for( int i = 0; i < levels.assets.Length; i++ ) {
			levels.assets[i] = data( "unit" + i + ".txt" );
		}
		levels.unitsPerLevel = data( "unitsPerLevel.txt" );

		Build.obj( "DeathSounds", null ).AddComponent<DeathSounds>().deathAC = new AudioClip[] { new AudioClip( "death1" ), new AudioClip( "death2" ) };

		GameObject music = Build.obj( "Music", null );
		Build.audio( music, "battleMusic", true ).Play();
		AudioSetter setter = music.AddComponent<AudioSetter>();
		setter.constant = GlobalShop.Constants.MUSIC;
		setter.destroyOnDisable = false;
		// The clip length goes from the default 1 to 10, so with the stub AudioSource these tracks
		// count as playing for ten seconds after Play.
		Build.audio( Build.obj( "VictoryMusic", null ), "victoryMusic", false ).clip.length = 10;
		Build.audio( Build.obj( "DefeatMusic", null ), "defeatMusic", false ).clip.length = 10;

		Build.obj( "Screenshot", null ).AddComponent<TakeScreenshot>();
	}

	/// <summary>Sky planes that wrap round, scrolling fog, a windmill, and what the creators spawn.</summary>
	private static void buildScenery( GameObject cam )
	{
		// The sky is a child of the camera. Its Mover gets a start x of 60 and an end x of -30.
		Mover sky = Build.obj( "SkyPlanes", cam, 20, 15, 10 ).AddComponent<Mover>();
		sky.startPosX = 60;
		sky.endPosX = -30;
		GameObject fog = Build.obj( "Fog", null, 20, 1, 5 );
		fog.AddComponent<Renderer>().sharedMaterial = new Material( "Fog" );
		fog.AddComponent<FogMover>();
		Build.obj( "Windmill", null, 30, 4, 15 ).AddComponent<Spinner>();
		Build.obj( "EditorGrid", null );
		Build.obj( "Grass", null ).AddComponent<QualityDestroyer>().qualityLevel = 0;

		Build.obj( "TorchCreator", null, -8, 0, 3 ).AddComponent<Creator>().prefab = Engine.prefab( new GameObject( "Torch" ) );
		CreatorEx banner = Build.obj( "BannerCreator", null, -8, 3, 0 ).AddComponent<CreatorEx>();
		banner.prefab = Engine.prefab( new GameObject( "Banner" ) );
		banner.prefabDroid = Engine.prefab( new GameObject( "BannerDroid" ) );
		banner.prefabIOS = Engine.prefab( new GameObject( "BannerIOS" ) );
	}

	/// <summary>
	/// Reads the whole file from the Data folder under AppContext.BaseDirectory. A missing file
	/// makes File.ReadAllText throw, and that stops build.
	/// </summary>
	private static TextAsset data( string file )
	{
		return new TextAsset( File.ReadAllText( Path.Combine( System.AppContext.BaseDirectory, "Data", file ) ) );
	}

	/// <summary>
	/// Adds a clip to the animation under its own name and returns it, so one call both registers
	/// the clip and fills a unit's clip field.
	/// </summary>
	private static AnimationClip clip( Animation anim, string name )
	{
		AnimationClip c = new AnimationClip( name );
		anim.AddClip( c, name );
		return c;
	}

	/// <summary>
	/// Shared hit and death effect prefabs, set at the top of buildUnits. unit copies them into
	/// every Damagable, so a unit built before buildUnits has run would get null effects.
	/// </summary>
	private static GameObject s_hitEffect, s_deadEffect;

	/// <summary>
	/// Builds the part every unit shares. That is a Damagable with the given hit points, a 1.5 s
	/// removal time and base gold 5, then component T with its index, damage as actionVal, range as
	/// attackRange and an attack every 1.5 s. It also adds five clips, a hit sound, a 0.8 sphere
	/// and a cloth material. Callers change what differs afterwards.
	/// </summary>
	private static T unit<T>( string name, int index, float hitPoints, float damage, float range ) where T : BaseUnit
	{
		GameObject go = new GameObject( name );
		go.layer = PLAYER_LAYER;
		Damagable d = go.AddComponent<Damagable>();
		d.onHitEffect = s_hitEffect;
		d.onDeadEffect = s_deadEffect;
		d.hitPoints = hitPoints;
		d.removalTime = 1.5f;
		d.baseGold = 5;
		T u = go.AddComponent<T>();
		u.unitIndex = index;
		u.actionVal = damage;
		u.attackRange = range;
		u.attackTime = 1.5f;
		u.bonusManaPerLevel = 2;
		u.animation0 = go.AddComponent<Animation>();
		u.idleAnimation = clip( u.animation0, "idle" );
		u.runAnimation = clip( u.animation0, "run" );
		// A one-clip array. buildKing later swaps it for a two-clip array that keeps this clip
		// first.
		u.attackAnimationClip = new AnimationClip[] { clip( u.animation0, "attack" ) };
		u.hitAnimationClip = clip( u.animation0, "hit" );
		u.deadAnimationClip = clip( u.animation0, "dead" );
		Build.audio( go, "hit", false );
		go.AddComponent<SphereCollider>().radius = 0.8f;
		go.AddComponent<Renderer>().sharedMaterial = new Material( "Cloth" );
		return u;
	}

	/// <summary>
	/// Makes a projectile prefab that lives 4 s with an arc height of 3. Callers pass an aoe of -1
	/// for the arrow and the fireball and 3 for the rock.
	/// </summary>
	private static GameObject projectile( string name, Projectile.ProjectileType type, float speed, float aoe )
	{
		GameObject go = new GameObject( name );
		Projectile p = go.AddComponent<Projectile>();
		p.projectileType = type;
		p.moveSpeed = speed;
		p.aoe = aoe;
		p.ttl = 4;
		p.arcHeight = 3;
		p.freeTime = 0.5f;
		// The Rigidbody matters: the stub Physics reports a touch only when at least one of the
		// two spheres has a Rigidbody that detects collisions, and units have none.
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 0.5f;
		return Engine.prefab( go );
	}

	/// <summary>
	/// Adds a weapon child to the unit on PLAYER_WEAPON_LAYER, whose collisions with player units
	/// and with all weapons were turned off in build. Damage and a 0.5 s reload go on the
	/// ProjectileWeapon.
	/// </summary>
	private static ProjectileWeapon weapon( BaseUnit u, GameObject shot, float damage )
	{
		GameObject go = Build.obj( "weapon", u.gameObject, 0.5f, 1, 0 );
		go.layer = PLAYER_WEAPON_LAYER;
		ProjectileWeapon w = go.AddComponent<ProjectileWeapon>();
		w.projectileObject = shot;
		w.damage = damage;
		w.reloadTime = 0.5f;
		Build.audio( go, "shot", false );
		return w;
	}

	private static void buildUnits()
	{
		s_hitEffect = Engine.prefab( new GameObject( "HitEffect" ) );
		s_deadEffect = Engine.prefab( new GameObject( "DeadEffect" ) );
		// Seven slots. The index is shared by unitIndex, the GUI slot, Data/unit{i}.txt,
		// MenuScene.unitNames and s_manaCost, so a unit can't be moved in one place alone.
		unitPrefabs = new GameObject[7];
		unitPrefabs[0] = unit<Solider>( "Commoner", 0, 5, 1, 2 ).gameObject;

		// The archer's own damage is 0. Its hits come from the weapon's damage of 2.
		Archer2 archer = unit<Archer2>( "Archer", 1, 4, 0, 14 );
		archer.attackTime = 3.5f;
		archer.badWeaponLayer = ENEMY_WEAPON_LAYER;
		archer.arrowAnimationClip = clip( archer.animation0, "draw" );
		archer.chargeAnimatioClip = clip( archer.animation0, "charge" );
		archer.aimAnimationClip = clip( archer.animation0, "aim" );
		archer.mainArrowGO = Build.obj( "arrow", archer.gameObject, 0.5f, 1, 0 );
		archer.weapon = weapon( archer, projectile( "ArrowShot", Projectile.ProjectileType.REGULAR, 0.5f, -1 ), 2 );
		unitPrefabs[1] = archer.gameObject;

		Solider knight = unit<Solider>( "Knight", 2, 10, 2, 2 );
		knight.isKnight = true;
		unitPrefabs[2] = knight.gameObject;

		Healer healer = unit<Healer>( "Healer", 3, 4, 2, 2 );
		healer.isHealer = true;
		healer.attackTime = 2;
		healer.healAC = new AudioClip( "heal" );
		GameObject smoke = new GameObject( "Smoke" );
		healer.smokeGO = Engine.prefab( smoke );
		unitPrefabs[3] = healer.gameObject;

		MountedKnight mounted = unit<MountedKnight>( "MountedKnight", 4, 12, 3, 2.5f );
		mounted.isMountedKnight = true;
		mounted.moveSpeed = 5;
		mounted.horseAnimation = Build.obj( "horse", mounted.gameObject ).AddComponent<Animation>();
		mounted.horseRunanimation = clip( mounted.horseAnimation, "horseRun" );
		mounted.horseIdleAnimation = clip( mounted.horseAnimation, "horseIdle" );
		mounted.horseDieAnimation = clip( mounted.horseAnimation, "horseDie" );
		mounted.horseShake = clip( mounted.horseAnimation, "horseShake" );
		unitPrefabs[4] = mounted.gameObject;

		Launcher wizard = unit<Launcher>( "Wizard", 5, 5, 2, 16 );
		wizard.isWizard = true;
		wizard.minAttackRange = 5;
		wizard.attackTime = 3;
		wizard.badWeaponLayer = ENEMY_WEAPON_LAYER;
		wizard.weapon = weapon( wizard, projectile( "Fireball", Projectile.ProjectileType.ARC_SEEK, 0.3f, -1 ), 2 );
		unitPrefabs[5] = wizard.gameObject;

		Launcher catapult = unit<Launcher>( "Catapult", 6, 8, 3, 25 );
		catapult.isCatapult = true;
		catapult.minAttackRange = 10;
		catapult.attackTime = 4;
		catapult.moveSpeed = 1.5f;
		catapult.badWeaponLayer = ENEMY_WEAPON_LAYER;
		catapult.weapon = weapon( catapult, projectile( "Rock", Projectile.ProjectileType.ARC, 0.4f, 3 ), 3 );
		unitPrefabs[6] = catapult.gameObject;

		foreach( GameObject prefab in unitPrefabs ) {
			Engine.prefab( prefab );
		}
	}

	private static void buildKing( bool dragon )
	{
		// Indices 7 and 8 lie past the seven roster slots, so the king has no unit button, mana
		// cost or unit data file. Either king gets 30 hit points, damage 3 and range 3.
		King king = dragon ? unit<Dragon>( "Dragon", 8, 30, 3, 3 ) : unit<King>( "King", 7, 30, 3, 3 );
		king.attackTime = 0.5f;
		king.moveSpeed = 5;
		// Keeps the first attack clip from unit and adds attack2.
		king.attackAnimationClip = new AnimationClip[] { king.attackAnimationClip[0], clip( king.animation0, "attack2" ) };
		Damagable d = king.GetComponent<Damagable>();
		d.mana = 50;
		d.initalMana = 20;
		d.manaRegenRate = 1;
		d.removalTime = 3;
	}

	/// <summary>
	/// Makes a wave under parent that spawns from size to size + 1 enemies, picked from roster
	/// indices. For example, wave( "WaveA", p, 3, 2, 3 ) gives a minimum of 3, a maximum of 4, and
	/// the Knight and Healer as enemies.
	/// </summary>
	private static SpawnerWave wave( string name, GameObject parent, int size, params int[] units )
	{
		SpawnerWave w = Build.obj( name, parent ).AddComponent<SpawnerWave>();
		w.minToSpawn = size;
		w.maxToSpawn = size + 1;
		w.enemies = new GameObject[units.Length];
		for( int i = 0; i < units.Length; i++ ) {
			w.enemies[i] = unitPrefabs[units[i]];
		}
		return w;
	}

	/// <summary>A chain of two spawners: one round, then two, so "Waves ahead" starts at 2.</summary>
	private static void buildSpawners( int level )
	{
		GameObject master = Build.obj( "MasterSpawner", null );
		SpawnBase spawnBase = master.AddComponent<SpawnBase>();
		// One round prefab with a 1.5 s cooldown, shared by both spawners.
		SpawnerRound2 round = new GameObject( "SpawnerRound" ).AddComponent<SpawnerRound2>();
		round.cooldownTime = 1.5f;
		Engine.prefab( round.gameObject );

		Spawner2 first = Build.obj( "SpawnerA", master ).AddComponent<Spawner2>();
		Spawner2 second = Build.obj( "SpawnerB", master ).AddComponent<Spawner2>();
		first.nomRounds = 1;
		second.nomRounds = 2;
		// Only first knows the chain. It points at second, second starts inactive, and only first
		// is handed to SpawnerSetter.
		first.nextSpawner = second;
		foreach( Spawner2 s in new Spawner2[] { first, second } ) {
			s.wavesPerRounds = 1;
			s.spawner = spawnBase;
			s.spawnerRound2 = round.gameObject;
		}
		if( level == 2 ) {
			// Level 2 uses knights, healers, wizards, catapults and mounted knights. Any other
			// level uses commoners, knights and archers.
			first.waveList = new SpawnerWave[] { wave( "WaveA", first.gameObject, 3, 2, 3 ) };
			second.waveList = new SpawnerWave[] { wave( "WaveB", second.gameObject, 3, 5, 6, 4, 2 ) };
		} else {
			first.waveList = new SpawnerWave[] { wave( "WaveA", first.gameObject, 4, 0, 1 ) };
			second.waveList = new SpawnerWave[] { wave( "WaveB", second.gameObject, 4, 0, 2, 1 ) };
		}
		second.gameObject.SetActiveRecursively( false );
		master.AddComponent<SpawnerSetter>().spawners = new Spawner2[] { first };
	}

	/// <summary>A spell with its sound and its effect object, which shows while the spell is on.</summary>
	private static void spell<T>( string name, GameObject parent ) where T : BaseSpell
	{
		// Each spell is a child of parent. Its sound is named in lower case, so Hellfire gives
		// hellfire, and its effect child, HellfireEffect, starts inactive.
		GameObject go = Build.obj( name, parent );
		Build.audio( go, name.ToLower(), true );
		T s = go.AddComponent<T>();
		s.effect = Build.obj( name + "Effect", go );
		s.effect.SetActiveRecursively( false );
	}

	/// <summary>A press of the button id hides group and shows other.</summary>
	private static void toggle( GameObject group, string id, GameObject other )
	{
		ToggleGameobjectCBF t = group.AddComponent<ToggleGameobjectCBF>();
		t.id = id;
		t.newGameObject = other;
	}

	/// <summary>
	/// Builds one GUI prefab. The four calls in build give four independent copies that all read
	/// unitPrefabs and s_manaCost, so buildUnits must have run first.
	/// </summary>
	private static GameObject buildGUI( string name )
	{
		GameObject gui = new GameObject( name );
		GameScript game = gui.AddComponent<GameScript>();
		gui.AddComponent<GuiRectHelper>();
		gui.AddComponent<FontResizer>();
		Build.audio( gui, "nextRound", false );
		// All four status texts start empty, and health, steel and round share the top row at y
		// 0.95.
		game.healthGT = Build.text( "health", gui, 0.1f, 0.95f, string.Empty );
		game.steelGT = Build.text( "steel", gui, 0.3f, 0.95f, string.Empty );
		game.roundGT = Build.text( "round", gui, 0.5f, 0.95f, string.Empty );
		game.gameoverGT = Build.text( "gameover", gui, 0.5f, 0.7f, string.Empty );
		game.grayscaleObj = Build.obj( "Grayscale", gui ).AddComponent<GrayscaleEffect>();
		game.grayscaleObj.textureRamp = Build.texture( "grayscaleRamp" );
		game.grayscaleObj.shader = new Shader();

		Build.button( "left", gui, 0.08f, 0.1f ).repeat = true;
		Build.button( "right", gui, 0.22f, 0.1f ).repeat = true;
		Build.button( "attack", gui, 0.9f, 0.1f );

		GameObject cont = Build.obj( "continue", gui );
		cont.AddComponent<QuitCBF>();
		Build.button( "quit", cont, 0.5f, 0.5f );
		game.continueButtonGO = cont;
		// The continue group, which holds the quit button, starts hidden.
		cont.SetActiveRecursively( false );

		GameObject list = Build.obj( "UnitList", gui );
		list.AddComponent<UnitAvaiableList>();
		// One SpellButton per roster unit. Slot i takes its picture from MenuScene.unitNames[i]
		// and its price from s_manaCost[i], so slot 4 shows mountedKnight and costs 15.
		for( int i = 0; i < unitPrefabs.Length; i++ ) {
			SpellButton b = Build.button<SpellButton>( "GUI_slot" + i, list, 0.5f, 0.89f );
			b.guiTexture.pixelInset = new Rect( -234, -20, 100, 40 );
			b.guiTexture.texture = b.unlockedTex = Build.texture( MenuScene.unitNames[i] );
			b.lockedTex = Build.texture( "locked" );
			b.prefabGO = unitPrefabs[i];
			b.manaCost = s_manaCost[i];
			b.cooldownTime = 3;
			GameObject bar = Build.obj( "spellTex", b.gameObject, 0.5f, 0.89f, 1 );
			b.spellTex = bar.AddComponent<GUITexture>();
			b.spellTex.texture = Build.texture( "bar" );
			// The insets stack downward: the button spans y -20 to 20, this 6-pixel bar spans -26
			// to -20 just below it, and the cost text is offset to -30.
			b.spellTex.pixelInset = new Rect( -234, -26, 100, 6 );
			Build.text( "cost", b.gameObject, 0.5f, 0.89f, string.Empty ).pixelOffset = new Vector2( -234, -30 );
			// Only the last slot, the catapult, gets a SpellUnlocker.
			if( i == 6 ) {
				b.gameObject.AddComponent<SpellUnlocker>();
			}
		}

		// In play only pause shows; pause swaps it for the pause menu, and resume swaps back.
		GameObject paused = Build.obj( "PausedGUI", gui );
		GameObject playing = Build.obj( "playingGUI", paused );
		GameObject menu = Build.obj( "pausedMenu", paused );
		// Only playingGUI is named here as the object to enable.
		paused.AddComponent<GUIPaused>().objectToEnable = playing;
		game.pauseButtonGO = Build.button( "pause", playing, 0.95f, 0.8f ).gameObject;
		toggle( playing, "pause", menu );
		Build.text( "pausedText", menu, 0.5f, 0.5f, "Paused" );
		Build.button( "resume", menu, 0.83f, 0.8f );
		Build.button( "retry", menu, 0.71f, 0.8f );
		Build.button( "reset", menu, 0.59f, 0.8f );
		toggle( menu, "resume", playing );

		GameObject spells = Build.obj( "GlobalSpells", gui );
		spells.AddComponent<GlobalSpells>();
		spell<HellfireSpell>( "Hellfire", spells );
		spell<FrostSpell>( "Frost", spells );
		spell<BloodlustSpell>( "Bloodlust", spells );
		Build.button( "HELL_FIRE", spells, 0.38f, 0.1f );
		Build.button( "FROST_BANE", spells, 0.5f, 0.1f );
		Build.button( "BLOOD_LUST", spells, 0.62f, 0.1f );

		GameObject blood = Build.obj( "BloodSplatter", gui );
		GUITexture bloodTex = blood.AddComponent<GUITexture>();
		// The splatter covers 960 by 640 pixels from the corner, starts disabled and has three
		// textures to pick from.
		bloodTex.pixelInset = new Rect( 0, 0, 960, 640 );
		bloodTex.enabled = false;
		blood.AddComponent<KingsBloodSplatter>().bloodTex = new Texture[] { Build.texture( "blood1" ), Build.texture( "blood2" ), Build.texture( "blood3" ) };
		return Engine.prefab( gui );
	}
}
