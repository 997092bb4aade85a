/*
 * Base weapon that fires through a three-state cycle. fireWeapon acts only in IDLE: it spends one
 * bullet and calls the subclass _fire hook. It then enters COOLDOWN while bullets remain, or
 * RELOAD once the magazine is empty. Update runs _update, then counts down the active timer.
 * Reload, cooldown and bullet count scale with weaponLevel through the bonus fields.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	
	public float cooldownTime = 0.1f;
	public float reloadTime = 0.1f;
	public float damage = 5;
	
	public enum WeaponType {
		NORMAL, LASER, WATER, EXPLOSIVE, ARROW, NUCLEAR
	}
	
	public enum State {
		IDLE, COOLDOWN, RELOAD
	}
	
	public WeaponType weaponType;
	
	public State initalState = State.IDLE;
	
	
	private State m_state;
	#region Target
	protected BaseUnit m_target;
	
	#endregion
	
	public int nomBullets = 1;
	/// <summary>
	/// Shots left in the current magazine; Start seeds it from nomBullets, and each finished reload
	/// refills it from the level-scaled getNomBullets.
	/// </summary>
	private int m_nomBullets;
	
	private float m_cooldownTime;
	private float m_reloadTime;
	
	public int bonusBullets = 1;
	public float bonusCooldown = 0;
	public float bonusReloadTime = 0;
	
    /// <summary>
    /// Example: damage 5, 3 bullets, cooldown 0.1 and reload 0.5 give "15 every 0.7", because only
    /// the two gaps between bullets cost cooldown.
    /// </summary>
    public string getDPS() {
        float dps = getDamage() * getNomBullets();
        float duration = (getCooldownTime() * (getNomBullets() - 1)) + getReloadTime();

        return dps.ToString() + " every " + duration.ToString();
    }

	public virtual void Start() {
		
		
		m_state = initalState;
		m_nomBullets = nomBullets;
	}
	
	
	public void setDamage(float dmg) {
		damage = dmg;
	}
	
	
	public void Update() {
		
		float dt = Time.deltaTime;
		
		_update();
		
		updateStates(dt);
	}
	
	public virtual void _update() {
		
	}
	
	public virtual void _fire(Transform target) {
		
	}
	
	public virtual void _reload() {
		
	}
	
	private void baseFire() {
		
	}
	
	public bool isReloading() {
		return m_state == State.RELOAD;
	}
	
	public void fireWeapon(Transform target) {
		
		if (m_state == State.IDLE) {
			
			// The bullet is spent before the check below, so the shot that empties the magazine
			// goes straight to RELOAD.
			m_nomBullets--;
			
			baseFire();
			
			_fire(target);
				
			if (m_nomBullets > 0) {
				
				m_cooldownTime = getCooldownTime();
				m_state = State.COOLDOWN;
			} else {
				
				_reload();
				
				m_reloadTime = getReloadTime();
				m_state = State.RELOAD;
			}
			
		}
		
	}
	
	public void updateStates(float dt) {
		
		switch (m_state) {
			
		case State.RELOAD:
			
			handleReload(dt);
			
			break;
			
		case State.COOLDOWN:
			
			handleCooldown(dt);
			
			break;
			
		}
	}
	
	public void handleCooldown(float dt) {
		
		m_cooldownTime -= dt;
		
		// The test is strictly below zero, so the state ends on the first update after the timer
		// passes zero.
		if (m_cooldownTime < 0.0f) {
			m_state = State.IDLE;
		}
	}
	
	public void handleReload(float dt) {
		
		m_reloadTime -= dt;
		
		if (m_reloadTime < 0.0f) {
			m_state = State.IDLE;
			
			m_nomBullets = getNomBullets();
		}
	
	}
	
	public int weaponLevel = 0;
	
	public virtual void setLevel(int level) {
		
		weaponLevel = level;	
			
	}
	
	public GameObject baseGO;
	
	/// <summary>
	/// Example: reloadTime 1, bonusReloadTime 0.2 and level 2 give 0.6.
	/// </summary>
	public float getReloadTime() {
		
		return reloadTime - weaponLevel * bonusReloadTime;
	}
	
	public float getCooldownTime() {
		return cooldownTime - weaponLevel * bonusCooldown;
	}
	
	/// <summary>
	/// Example: nomBullets 1, bonusBullets 1 and level 3 give 4 bullets per magazine.
	/// </summary>
	public int getNomBullets() {
		return nomBullets + weaponLevel * bonusBullets;
	}
	
	public float getDamage() {
		return damage;
	}
	
	public AudioClip onFireAC;
	
	public void setTarget(BaseUnit target) {
		m_target = target;
	}
	
	public GameObject effectOnHIt;
	
}
