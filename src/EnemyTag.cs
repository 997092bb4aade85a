/*
 * Marks a unit as an enemy and keeps EnemyManager's per-type counts in step with it. Start adds
 * one to the counter for each type flag set on the unit's BaseUnit, so a unit with several flags
 * is counted in each, then calls EnemyManager.create. removeUnitCBF reverses the same counts and
 * reports the unit to EnemyManager.die.
 */
using UnityEngine;

public class EnemyTag : MonoBehaviour {

	
	/// <summary>
	/// Cached in Start, so removeUnitCBF counts correctly only after Start has run.
	/// </summary>
	private BaseUnit m_baseUnit;
	// Use this for initialization
	void Start () {
	
		m_baseUnit = gameObject.GetComponent<BaseUnit>();
		
		if ( m_baseUnit &&  m_baseUnit.isKnight ) {
			EnemyManager.addKnight();
		}
		
		if ( m_baseUnit && m_baseUnit.isHealer ) {
			EnemyManager.addHealer();
		}
		
		if ( m_baseUnit && m_baseUnit.isMountedKnight) {
			EnemyManager.addMounted();
		}
		
		if ( m_baseUnit && m_baseUnit.isWizard ) {
			EnemyManager.addWizard();
		}
		
		if ( m_baseUnit && m_baseUnit.isCatapult ) {
			EnemyManager.addCatapult();
		}
		
		EnemyManager.create();
	}
	
	/// <summary>
	/// The decrements mirror Start one for one. die is called even when no BaseUnit was found.
	/// </summary>
	void removeUnitCBF () {
		if ( m_baseUnit && m_baseUnit.isKnight ) {
			EnemyManager.removeKnight();
		}
		
		if ( m_baseUnit && m_baseUnit.isHealer ) {
			EnemyManager.removeHealer();
		}
		
		if ( m_baseUnit && m_baseUnit.isMountedKnight ) {
			EnemyManager.removeMounted();
		}
		
		if ( m_baseUnit && m_baseUnit.isWizard ) {
			EnemyManager.removeWizard();
		}
		
		if ( m_baseUnit && m_baseUnit.isCatapult ) {
			EnemyManager.removeCatapult();
		}
		
		EnemyManager.die(m_baseUnit);

	}
}
