/*
 * Runs one level. Start resets the shared managers and finds the Castle, King and DeathSounds
 * objects. The class then reacts to GameManager, UnitManager and EnemyManager events that OnEnable
 * subscribes to. Button commands arrive through onPressCBF as one-frame input flags, which Update
 * passes to the king and then clears. Rounds count down through onNextRound. A count of zero, or a
 * dead king, ends the game through onGameover, which pays gold and score into GlobalShop once per
 * level load.
 */
using UnityEngine;

// Main game script controls the big picture
public class GameScript : MonoBehaviour {
  public GUIText steelGT;
  public GUIText healthGT;
  public GUIText roundGT;
  public GUIText gameoverGT;
	
  public King    king;

  public GameObject	resultsGO;
  public GameObject  pauseButtonGO;
  public GameObject  continueButtonGO;
	
  public string victoryText = "VICTORY!";
  public string defeatText = "DEFEATED!";
	
  protected bool    m_gameOver;
  private int 	m_initalRounds;
  private int     m_roundsRemaining;
  private int     m_goldVal;
	
  private int     m_realRound;
	
  public Castle   m_castle;

  private int			m_unitUpdate		= 1;
  private float 	        m_unitUpdateTime 	= 0;
	
  public string 	healthFormat = "000";

  public GrayscaleEffect grayscaleObj;
  public SepiaToneEffect sepiaObj;
	
  private GrayscaleEffect m_grayscale;

  private int         m_kills;
  private DeathSounds m_deathSounds;

  public void Start() {
    m_castle = (Castle) FindObjectOfType(typeof(Castle));
    m_deathSounds = (DeathSounds) FindObjectOfType(typeof(DeathSounds));
		
    // Resets the time scale in case the previous scene was left paused. togglePause uses a scale
    // of 0 as its paused state.
    Time.timeScale = 1.0f;
    GameManager.reset();
    EnemyManager.reset();
		
    SoldierHelper.clearUnits();

    GameObject go = GameObject.Find( "SkyPlanes" );
    if( go ) {
      go.transform.parent = null;
    }
		
    go = GameObject.Find( "MasterSpawner" );
    if( go ) {
      go.transform.position = new Vector3( 52, 0, 0 );
    }
		
    // The effect is added disabled and copies its ramp and shader from grayscaleObj. It is turned
    // on only while the game is paused.
    m_grayscale = Camera.main.gameObject.AddComponent<GrayscaleEffect>();
    m_grayscale.textureRamp = grayscaleObj.textureRamp;
    m_grayscale.shader     = grayscaleObj.shader;
    if( m_grayscale ) {
      m_grayscale.enabled = false;
    }
		
    king = (King) FindObjectOfType(typeof(King));
  }
	
  public void openGate() {
    if( m_castle ) {
      m_castle.openGate();
    }
  }
	
  public void closeGate() {
    // Once GameManager reports game over, close requests are dropped, so the gate opened on
    // victory stays open.
    if( m_castle && !GameManager.isGameOver() ) {
      m_castle.closeGate();
    }
  }
	
  void OnEnable() {
    GameManager.onGameover  += onGameover;
    UnitManager.onUnitEnterExit += onUnitEnterExit;
    GameManager.onNextRound += onNextRound;
    EnemyManager.onEnemyDie += onEnemyDie;
  }
	
  void OnDisable() {
    GameManager.onGameover  -= onGameover;
    UnitManager.onUnitEnterExit -= onUnitEnterExit;
    GameManager.onNextRound -= onNextRound;
    EnemyManager.onEnemyDie -= onEnemyDie;
  }
	
  public void handleReset() {
    Time.timeScale = 1.0f;
    GameManager.reset();
    EnemyManager.reset();
    Application.LoadLevel(0);
  }

  private bool m_right = false;
  private bool m_left = false;
  private bool m_attack = false;
  /// <summary>
  /// All three movement flags are cleared first, so only the latest command is held. Update
  /// consumes and clears them again, so each press lasts one frame.
  /// </summary>
  public void onPressCBF( string commandID ) {
    m_right  = false;
    m_left   = false;
    m_attack = false;
		
    if( commandID.Equals( "right" ) ) {
      m_right  = true;
    }
		
    if( commandID.Equals( "left" ) ) {
      m_left   = true;
    }
		
    if( commandID.Equals( "attack" ) ) {
      m_attack = true;
    }
		
    if( commandID.Equals( "retry" ) ) {
      Application.LoadLevel( Application.loadedLevel );
    }
    if( commandID.Equals( "reset" ) ) {
      handleReset();
    }
		
    if( commandID.Equals( "pause" ) || commandID.Equals( "resume" ) ) {
      togglePause();
    }
  }
	
  public void togglePause() {
    if( 0 == Time.timeScale ) {
      if( m_grayscale ) {
        m_grayscale.enabled = false;
      }
      Time.timeScale = 1.0f;
    } else {
      if( m_grayscale ) {
        m_grayscale.enabled = true;
      }
      Time.timeScale = 0;
    }
  }

  public void minusMana( float manaMod ) {
    if( king ) {
      king.minusMana( manaMod );
    }
  }

  public int getMana() {
    float mana = 0;
    if( king ) {
      mana = king.getMana();
    }

    return (int)mana;
  }
	
  public void setRounds( int rounds ) {
    // The display counts the waves after the current one. For example, setRounds(3) shows 2, and
    // two onNextRound calls reach 0 and end the game as a victory.
    m_roundsRemaining = rounds-1;
    updateRoundGT();
  }
	
  private void onNextRound( int round ) {
    m_roundsRemaining--;
    m_realRound++;
		
    // The count is kept within 0 to 1000, so extra rounds after it reaches zero do not push it
    // negative.
    m_roundsRemaining = Mathf.Clamp( m_roundsRemaining, 0, 1000 );
		
    if( audio ) {
      audio.Play();
    }
		
    updateRoundGT();
		
    if( m_roundsRemaining <= 0 ) {
      GameManager.gameover( true );
      onGameover( true );
      handleGameOver();
    }
  }
	
  bool m_gameOverHard = false;
  /// <summary>
  /// The m_gameOverHard guard makes every later call a no-op. This matters because Update calls
  /// this method on each frame while the king is dead.
  /// </summary>
  private void onGameover( bool victory ) {
    if( m_gameOverHard ) { return; }
    m_gameOverHard = true;
		
    if( gameoverGT ) {
      if( victory ) {
        gameoverGT.text = victoryText;
      } else {
        gameoverGT.text = defeatText;
      }
    }
		
    GameObject go = GameObject.Find( "Music" );
    if( go ) {
      AudioSource audio = go.GetComponent<AudioSource>();
      if( audio ) {
        audio.Stop();
      }
    }

    string musicName = "DefeatMusic";
    if( victory ) {
      musicName = "VictoryMusic";
    }

    go = GameObject.Find( musicName );
    if( go ) {
      AudioSource audio = go.GetComponent<AudioSource>();
      if( audio ) {
        audio.Play();
      }
    }
		
    int gold = 0;
    if( victory ) {
      if( m_castle ) {
        m_castle.openGate();
        m_castle.removeGuardian();
      }
			
      int maxLevel = GlobalShop.getCurrentLevel( GlobalShop.Constants.MAX_LEVEL );
      int gameLevel = Application.loadedLevel;
      if( gameLevel > maxLevel ) {
        GlobalShop.setLevel( GlobalShop.Constants.MAX_LEVEL, gameLevel );
      }

      // Victory pays the collected gold plus 100. Defeat pays half, rounded down, so 45 collected
      // gold pays 22. The score added is ten times the gold paid, for example 220.
      gold = m_goldVal + 100;
      GlobalShop.addGold( gold );
    } else {
      gold = (int)(m_goldVal * 0.5f);
      GlobalShop.addGold( gold );
    }

    int score = gold * 10;
    GlobalShop.addScore( score );

    OpenFeintTest.getInstance().submitScore( "SCORE", GlobalShop.getScore() );
    Debug.Log ("Submit Score" + GlobalShop.getScore());
  }
	
  void Update () {
    m_unitUpdateTime -= Time.deltaTime;
    // A unit refresh runs once, 0.25 seconds after the most recent onUnitEnterExit. Further events
    // within that time restart the delay.
    if( m_unitUpdate == 1  && m_unitUpdateTime < 0) {
			
      SoldierHelper.getUnits();
      m_unitUpdate = 0;
    }

    if( Input.GetKeyDown( KeyCode.Space ) ) {
      string filename = Application.dataPath;
      filename += "/screen.png";
      Debug.Log ("captureScreenshot:" + filename );
      Application.CaptureScreenshot( filename );
    }
		
    updateGUI();
		
    if( king ) {
      // Game over is handled here on every frame while the king is dead. The king stops receiving
      // input from then on.
      if( king.isDead() ) {
        handleGameOver();
        onGameover( false );
      } else {
        king.update( m_left, m_right, m_attack );
      }
    }
		
    m_right  = false;
    m_left   = false;
    m_attack = false;
  }
	
  void updateGUI() {
    updateHealthGT();
    updateSteelGT();
  }
	
  void updateGT( GUIText gt, string str ) {
    if( gt ) {
      gt.text = str;
    }
  }
	
  void updateHealthGT() {
    if( king ) {
      string str = king.getHealthAsString(healthFormat);
      updateGT( healthGT, "Health: " + str );
    }
  }

  void updateSteelGT() {
    if( king ) {
      string str = king.getManaAsString();
      updateGT( steelGT, "Steel: " + str );
    }
  }

  void updateRoundGT() {
    updateGT( roundGT, "Waves ahead: "  + m_roundsRemaining );
  }

  /// <summary>
  /// Hides the pause button, shows the continue button, and turns off the pause grayscale.
  /// </summary>
  void handleGameOver() {
    if( !m_gameOver ) {
      m_gameOver = true;
    }
		
    if( m_grayscale ) {
      m_grayscale.enabled = false;
    }
		
    if( pauseButtonGO ) {
      pauseButtonGO.SetActiveRecursively( false );
    }
		
    if( continueButtonGO ) {
      continueButtonGO.SetActiveRecursively( true );
    }
  }
	
  public void onUnitEnterExit() {
    m_unitUpdate = 1;
    m_unitUpdateTime = 0.25f;
  }

	/// <summary>
	/// Adds the enemy's gold to the level total and plays a random death clip at low volume on the
	/// enemy's own audio source.
	/// </summary>
	public virtual void onEnemyDie( BaseUnit e ) {
    m_goldVal += e.getGold();
    m_kills++;
		
    if( e.audio ) {
      e.audio.volume = 0.125f;
      e.audio.PlayOneShot( m_deathSounds.getAC() );
    }
  }

  public int getGold()     { return m_goldVal; }
  public int getRounds()   { return m_realRound; }
  public int getDistance() { return 0; }
  public int getKills() { return EnemyManager.getKillCount(); }

  public int getScore()	{
    // For example, 4 rounds and 35 gold give a score of 75.
    int val = getRounds() * 10 + getGold();
		
    return val;
  }
	
}
