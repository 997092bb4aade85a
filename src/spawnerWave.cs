/*
 * Supplies the enemies of one wave. Each reset picks a count between minToSpawn and maxToSpawn,
 * inclusive. spawn then hands out prefabs from enemies in order, cycling, until that count is
 * reached, and returns null after that. A prefab whose kind is already at its cap in EnemyManager
 * is swapped for the Commoner or Archer prefab loaded from Resources.
 */
using UnityEngine;

public class SpawnerWave : MonoBehaviour 
{
	public int minToSpawn = 3;
	public int maxToSpawn = 5;
	private int m_index;
	
	public GameObject[] enemies;
	private int m_nomToSpawn;
	private int m_nomSpawned;
	
	//limits:
	public int maxHealers		= 2;
	public int maxKnights		= 3;
	public int maxMounted		= 2;
	public int maxWizards		= 2;
	public int maxCatapults		= 2;
	
	private GameObject m_commoner;
	private GameObject m_archer;
	
	public void Start()
	{
		m_commoner = (GameObject)Resources.Load( "Commoner" );
		m_archer = (GameObject)Resources.Load( "Archer" );
		resetWave();
		
	}
	
	public void resetWave()
	{
		m_index = 0;
		m_nomSpawned = 0;
		// The int Random.Range excludes its upper bound, so the +1 makes the defaults give 3, 4 or
		// 5.
		m_nomToSpawn = Random.Range( minToSpawn, maxToSpawn + 1);
	}
	
	public GameObject spawn()
	{
		GameObject spawn = null;
		// Cycles the list: with 2 prefabs and a count of 5, indices 0, 1, 0, 1, 0 are used.
		if( m_index >= enemies.Length)
		{
			m_index = 0;
		}
		
		if( m_nomSpawned < m_nomToSpawn )
		{
			// The index advances even when the prefab is swapped below.
			spawn = enemies[m_index ++];
			
			BaseUnit u = spawn.GetComponent<BaseUnit>();
			if( u )
			{
				if( EnemyManager.getKnightCount() >= maxKnights && u.isKnight )
				{
					// Checks run in order against live counts: with 3 knights alive and maxKnights
					// at 3, a knight becomes a commoner.
					spawn = m_commoner;
				}
				
				if( EnemyManager.getHealerCount() >= maxHealers && u.isHealer )
				{
					spawn = m_archer;	
				}
				
				if( EnemyManager.getMountedCount() >= maxMounted && u.isMountedKnight  )
				{
					spawn = m_commoner;
				}
				
				if( EnemyManager.getWizardCount() >= maxWizards && u.isWizard  )
				{
					spawn = m_archer;
				}
				
				if( EnemyManager.getCatapultCount() >= maxCatapults && u.isCatapult )
				{
					spawn = m_archer;
				}
			}
			
			// Swapped enemies count toward the wave's quota too.
			m_nomSpawned ++;
		}
		
		return spawn;
	}
}
