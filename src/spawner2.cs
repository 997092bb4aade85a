/*
 * Runs one link of a chain of enemy spawners. Start builds nomRounds SpawnerRound2 children from a
 * prefab, each drawing random waves from waveList. Update then drives a small state machine.
 * UPDATE_ROUND advances the current round until it is finished and at most two enemies remain,
 * then counts the round and reports it or checks for victory. DELAY waits roundDelay, and
 * NEXT_ROUND moves on. After the last round, control passes to nextSpawner, or play loops to the
 * first round when there is none. turnOn resets to the first round and gives GameScript the total
 * round count of the chain.
 */
using UnityEngine;


public class Spawner2 : MonoBehaviour
{
	private SpawnerRound2[] m_rounds;
	private int m_round; // index of the current wave for this round
	public Spawner2 nextSpawner;
	public int nomRounds = 12;
	public int wavesPerRounds = 3;
	private float m_roundDelay; // delay between rounds
	private int m_currentLevel;

	public SpawnerWave[] waveList; // master list of enemies
	public SpawnerWave[] elephantWaveList; // master list of elephant enemies
	public int elephantWaveEveryNWaves;
	/// <summary>
	/// Static, so every spawner waits the same one second.
	/// </summary>
	private static float roundDelay = 1f; // wait between waves in seconds

	public SpawnBase spawner;
	public GameObject spawnerRound2;



	public enum State
	{
		UPDATE_ROUND,
		DELAY,
		NEXT_ROUND,
	}

	private GameScript m_gameScript;
	public bool isLastRoundPossibleEarlyExit;
	public int m_currentRound;
	private bool m_on;
	public bool sendNextRound = true;

	private State m_state;
	
	public void Start()
	{
		m_round = 0;
		m_currentLevel = GlobalShop.getCurrentLevel( GlobalShop.Constants.CURRENT_LEVEL );
	
		m_rounds = new SpawnerRound2[nomRounds];

		for( int i = 0; i < nomRounds; i ++ )
		{
			int roundNom = i + 1; // round numbers start at 1

			if( spawnerRound2 )
			{
				GameObject go = (GameObject)GameObject.Instantiate( spawnerRound2 , Vector3.zero, Quaternion.identity );
				
				m_rounds[i] = go.GetComponent<SpawnerRound2>();
				// Names use the zero-based index, while roundNom is one-based.
				m_rounds[i].name = "Round" + i;
				m_rounds[i].transform.parent = transform;
				m_rounds[i].init( waveList, wavesPerRounds );
				
				// With elephantWaveEveryNWaves at 4, rounds 4, 8 and 12 (indices 3, 7 and 11) get
				// an elephant wave; 0 turns the feature off.
				if( elephantWaveEveryNWaves != 0 && roundNom % elephantWaveEveryNWaves == 0 )
				{
					// this is an elephant wave
					m_rounds[i].setElephantWave( elephantWaveList );
				}
				
			}
		}
	}
	
	public bool isOn()
	{
		return m_on;
	}
	
	public void spawn( GameObject enemyPrefab )
	{
		spawner.spawn(enemyPrefab);
	}

	private void updateRounds()
	{
		m_gameScript = (GameScript)GameObject.FindObjectOfType( typeof( GameScript ) );
		if( m_gameScript )
		{
			int count = 0;
			Spawner2 curSpawner = this;
			// Sums nomRounds along the nextSpawner chain, so spawners of 12 and 8 rounds report
			// 20.
			while( curSpawner != null )
			{
				count += curSpawner.nomRounds;
				curSpawner = curSpawner.nextSpawner;
			}
			
			m_gameScript.setRounds( count );
		}
	}
	
	public void turnOn()
	{
		updateRounds();
		
		// Also reactivates the child round objects made in Start.
		gameObject.SetActiveRecursively( true );
		m_round = 0;
		m_on = true;
		
	}
	
	public void turnOff()
	{
		gameObject.SetActiveRecursively( false );
		m_on = false;
	}
	
	public void Update() 
	{
		if( !m_on )
		{
			return;
		}
		
		// Stops all spawning once the game is over; m_state starts at UPDATE_ROUND, the enum
		// default.
		if( GameManager.isGameOver() )
		{
			return;
		}
		
		float dt = Time.deltaTime;
		switch( m_state )
		{
		case State.UPDATE_ROUND:
			updateRound( dt );
			break;
		case State.DELAY:
			handleDelay( dt );
			break;
		case State.NEXT_ROUND:
			nextRound();
			break;
		}
		
	}//end-update
	
	private bool checkVictory()
	{
		bool isvictory = false;
		// Victory is only possible when the level isn't -1, the current round index is the last
		// one and early exit is allowed; it ends the game as a win.
		if( m_currentLevel != -1 )
		{
			if( isOnFinalRound() )
			{
				if( isLastRoundPossibleEarlyExit )
				{
					isvictory = true;
					GameManager.gameover( true );
				}
			}
		}
		
		return isvictory;
	}
	
	private void updateRound( float dt )
	{
		m_rounds[m_round].update( dt, this );
		
		// done with this round
		if( m_rounds[m_round].isFinished() && EnemyManager.getEnemyCount() <= 2 && m_state != State.DELAY )
		{
			// When false, rounds finish silently: nothing is counted, reported or checked for
			// victory.
			if( sendNextRound )
			{
				// Counts the rounds this spawner has finished; the count is not reset by turnOn.
				m_currentRound ++;
				if (!checkVictory())
				{
					// GameManager hears of the new round only when it did not just end the game.
					GameManager.nextRound( m_currentRound );
				}
			}
			m_state = State.DELAY;
			m_roundDelay = roundDelay;
		}
	}
	
	private void handleDelay( float dt )
	{
		m_roundDelay -= dt;
		if( m_roundDelay < 0 )
		{
			m_state = State.NEXT_ROUND;
		}
	}
	
	private void nextRound()
	{
		bool isLast = false;
		// With 12 rounds, indices 0 to 10 simply advance and index 11 is the last.
		if( m_round < m_rounds.Length - 1 )
		{
			// there are more rounds
			m_round ++;
		}
		else
		{
			// ran out of rounds
			if( !nextSpawner )
			{
				// if there is no next spawner, then cycle back to the beginning
				if( m_rounds.Length > 1 )
				{
					// With only one round, m_round is already 0, and that round is reset and
					// replayed all the same.
					m_round = 0;
				}
			}
			else
			{
				// goto the next spawner
				nextSpawner.turnOn();
				// The next spawner is switched on before this one switches off, and isLast skips
				// the reset below.
				turnOff();
				isLast = true;
			}
		}
		
		if( !isLast )
		{
			// Restarts the round's waves before control returns to UPDATE_ROUND.
			m_rounds[m_round].reset();
			
			m_state = State.UPDATE_ROUND;
		}
	}
	
	private bool isOnFinalRound()
	{
		// For 12 rounds, this is true once m_round reaches 11.
		return m_round >= m_rounds.Length -1;
	}

	private void OnGUI()
	{
	}

}
