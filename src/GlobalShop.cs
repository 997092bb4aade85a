using UnityEngine;

/// <summary>
/// Progress, gold, score, shop levels and sound settings, all kept in PlayerPrefs.
/// </summary>
public class GlobalShop
{
	public enum Constants {
		MUSIC,
		SFX,
		MAX_LEVEL,
		CURRENT_LEVEL
	}

	// One shop item a unit, in unit index order.
	public enum ShopID {
		COMMONER,
		ARCHER,
		KNIGHT,
		HEALER,
		MOUNTED_KNIGHT,
		WIZARD,
		CATAPULT
	}

	private static string GOLD_KEY = "GOLD";
	private static string SCORE_KEY = "SCORE";
	// LevelLoadCBF saves the level the player picked under this key.
	private static string LEVEL_TO_LOAD_KEY = "LEVEL_TO_LOAD";

	/// <summary>
	/// MAX_LEVEL is the furthest level reached, 0 at first; CURRENT_LEVEL is the level picked, -1
	/// when none was; MUSIC and SFX give 1 when on.
	/// </summary>
	public static int getCurrentLevel( Constants constant ) {
		if( constant == Constants.CURRENT_LEVEL ) {
			return PlayerPrefs.GetInt( LEVEL_TO_LOAD_KEY, -1 );
		}
		return PlayerPrefs.GetInt( constant.ToString(), getDefault( constant ) );
	}

	public static int getCurrentLevel( GlobalSpells.SpellType spellType ) {
		return PlayerPrefs.GetInt( spellType.ToString(), 1 );
	}

	public static int getCurrentLevel( ShopID id, int defaultLevel ) {
		return PlayerPrefs.GetInt( id.ToString(), defaultLevel );
	}

	public static ShopID getShopID( int unitIndex ) {
		return (ShopID)unitIndex;
	}

	public static void setLevel( Constants constant, int level ) {
		PlayerPrefs.SetInt( constant.ToString(), level );
	}

	public static void addGold( int gold ) {
		PlayerPrefs.SetInt( GOLD_KEY, getGold() + gold );
	}

	public static int getGold() {
		return PlayerPrefs.GetInt( GOLD_KEY, 0 );
	}

	public static void addScore( int score ) {
		PlayerPrefs.SetInt( SCORE_KEY, getScore() + score );
	}

	public static int getScore() {
		return PlayerPrefs.GetInt( SCORE_KEY, 0 );
	}

	public static bool isEnabled( Constants constant ) {
		return getCurrentLevel( constant ) == 1;
	}

	public static void setEnabled( Constants constant, bool enabled ) {
		setLevel( constant, enabled ? 1 : 0 );
	}

	/// <summary>
	/// Puts everything back to its default.
	/// </summary>
	public static void reset() {
		store( true );
	}

	/// <summary>
	/// Stores the defaults of what is not stored yet.
	/// </summary>
	public static void setUp() {
		store( false );
	}

	private static void store( bool overwrite ) {
		Constants[] constants = { Constants.MUSIC, Constants.SFX, Constants.MAX_LEVEL };
		for( int i = 0; i < constants.Length; i++ ) {
			if( overwrite || !PlayerPrefs.HasKey( constants[i].ToString() ) ) {
				setLevel( constants[i], getDefault( constants[i] ) );
			}
		}
		if( overwrite || !PlayerPrefs.HasKey( GOLD_KEY ) ) {
			PlayerPrefs.SetInt( GOLD_KEY, 0 );
		}
		if( overwrite || !PlayerPrefs.HasKey( SCORE_KEY ) ) {
			PlayerPrefs.SetInt( SCORE_KEY, 0 );
		}
	}

	private static int getDefault( Constants constant ) {
		if( constant == Constants.MAX_LEVEL ) {
			return 0;
		}
		return 1;
	}
}
