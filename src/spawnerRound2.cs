/*
 * Runs one round as a fixed list of waves played in order. SPAWN asks the current wave for an
 * enemy and hands it to Spawner2. COOLDOWN waits cooldownTime and until at most 9 enemies remain.
 * When a wave returns no enemy, RELOAD waits reloadTime and until at most 5 remain, then moves to
 * the next wave. After the last wave, isFinished turns true and the round stays in RELOAD.
 * Spawner2 calls init before reset and update.
 */
using UnityEngine;

public class SpawnerRound2 : MonoBehaviour {

	public static int MAX_ENEMIES = 7; // for a given round of this time, only allow MAX_ENEMIES into the game.

	private SpawnerWave[] m_waves;
	private int m_waveIndex;
	private bool m_finishedRound;

	private Castle m_caslte;
	private State m_state;

	public enum State
	{
		SPAWN,
		COOLDOWN,
		RELOAD,
	}
	private float m_reloadTime;
	private float m_cooldownTime;

	public float reloadTime = 2; // wait before going to the next wave
	public float cooldownTime = 2; // time between spawns

	public void setElephantWave( SpawnerWave[] waves )
	{
		int index = Random.Range( 0, waves.Length );
		// Replaces only the first wave, so the elephant wave plays first; it needs init to have
		// built m_waves.
		m_waves[0] = waves[index];
	}
	public void init( SpawnerWave[] waves, int nomWavesPerRound )
	{
		m_waves = new SpawnerWave[nomWavesPerRound];
		for( int i = 0; i < m_waves.Length; i ++ )
		{
			int index = Random.Range( 0, waves.Length);
			// The int Random.Range excludes its upper bound, so any entry can be picked, more than
			// once; repeated picks refer to the same SpawnerWave object and share its counters.
			m_waves[i] = waves[index];
		}
	}
	
	public void reset()
	{
		m_state = State.SPAWN;
		m_waveIndex = 0;
		m_finishedRound = false;
		
		for( int i = 0; i < m_waves.Length; i ++ )
		{
			if( m_waves[i] )
			{
				m_waves[i].resetWave();
			}
		}
		m_cooldownTime = cooldownTime;
		m_reloadTime = reloadTime;
	}

	public void update( float dt, Spawner2 spawner )
	{
		switch( m_state )
		{
		case State.COOLDOWN:
			handleCooldown( dt );
			break;
		case State.RELOAD:
			handleReload( dt );
			break;
		case State.SPAWN:
			handleSpawn( spawner );
			break;
		}
	}
	
	public void handleCooldown( float dt )
	{
		m_cooldownTime -= dt;
		if( m_cooldownTime < 0 && EnemyManager.getEnemyCount() <= 9 )
		{
			m_state = State.SPAWN;
		}
	}
	
	public void handleReload( float dt )
	{
		m_reloadTime -= dt;
		if( m_reloadTime < 0 && EnemyManager.getEnemyCount() <= 5 )
		{
			nextWave();
			// Once finished, the state stays RELOAD until Spawner2 moves on and calls reset.
			if( !isFinished() )
			{
				m_state = State.SPAWN;
			}
		}
	
	}
	public void handleSpawn( Spawner2 spawner )
	{
		// A null result means this wave has reached its quota.
		GameObject go = m_waves[m_waveIndex].spawn();
		if( go != null )
		{
			spawner.spawn( go );
			m_state = State.COOLDOWN;
			// With the defaults, enemies in a wave come at least 2 seconds apart.
			m_cooldownTime = cooldownTime;
		}
		else
		{
			m_state = State.RELOAD;
			m_reloadTime = reloadTime;
		}
	}
	
	public void nextWave()
	{
		m_waveIndex ++;
		
		// done with this round
		if( m_waveIndex >= m_waves.Length )
		{
			// we done kiddo.
			m_finishedRound = true;
		}
		else
		{
			// reset the new waves enemies
			m_waves[m_waveIndex].resetWave();
		}
	}
	
	public bool isFinished()
	{
		return m_finishedRound;
	}
}
