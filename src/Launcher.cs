/*
 * A ranged BaseUnit that fires its Weapon at targets whose x distance lies between minAttackRange
 * and attackRange. fireWeapon fires bursts of nomToFire shots in a coroutine, and m_canAttack
 * blocks a new burst until the current one ends. Weapon damage is set once in Start from the
 * level-scaled getActionVal.
 */
using UnityEngine;
using System.Collections;

public class Launcher : BaseUnit {

	/// <summary>
	/// The layer given to the weapon when changeLayer moves this unit to the other side.
	/// </summary>
	public int badWeaponLayer;
	public Weapon weapon;
	/// <summary>
	/// Targets closer than this on x are not fired at; the unit idles facing them. attackRange must
	/// be larger than this value or the unit never fires.
	/// </summary>
	public float minAttackRange = 15;
	private bool m_canAttack = true;
	public float waitBeforeFire = 0.5f;
	
	public int nomToFire = 1;
	
	public override void Start() {
		base.Start();
		
		weapon.setDamage(getActionVal());
	}
	
	public override void changeLayer(int layer) {
		base.changeLayer(layer);
		
		weapon.gameObject.layer = badWeaponLayer;
	}
	
	public override void  handleAttack(float dt) {
		if ( m_target && m_canAttack ) {
			
			float dx = m_target.transform.position.x - transform.position.x;

			if ( Mathf.Abs (dx) < attackRange ) {
				if ( m_attackTime < 0 && Mathf.Abs(dx) > minAttackRange) {

					StartCoroutine (fireWeapon());
					
					// The cooldown starts when the burst starts and runs alongside it.
					m_attackTime = attackTime;
				} else {
					if ( m_target ) {
						lookAt2(m_target.getPosition());
					}
					playAnimation(idleAnimation);
				}
			} else {
				if ( m_attackTime < 0 ) {
					setState(State.ADVANCE);
				}
			}
		} else if ( m_target == null && m_attackTime < 0) {
			findTarget();
		}
	}
	
	/// <summary>
	/// Each shot plays the clip, waits waitBeforeFire, fires if the target still exists, then waits
	/// 0.5 s. With the defaults, one shot takes 1.0 s. Setting IDLE at the end makes the unit
	/// decide its next action again.
	/// </summary>
	private IEnumerator fireWeapon() {
		m_canAttack = false;
		int n = nomToFire;
		while(n > 0 ) {
			playAnimation(attackAnimationClip[0]);
			yield return new WaitForSeconds(waitBeforeFire);

		
			if ( m_target ) {
				lookAt2(m_target.getPosition());
					if ( m_target ) {
				
						weapon.fireWeapon(m_target.transform);
					}
				
			}
			n--;
			yield return new WaitForSeconds(0.5f);
		}
		
		if ( isAlive()) {
			m_state = State.IDLE;
		}
		
		m_canAttack = true;
	}
}
