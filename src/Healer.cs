/*
 * A BaseUnit that targets the most wounded live ally on its own layer instead of an enemy. Because
 * Update calls findTarget every frame, the patient can change from frame to frame. handleAdvance
 * walks the healer to a spot attackRange away from the patient along x. handleAttack starts healX
 * when the cooldown is over and m_canHeal is set. healX waits healDelayTime, heals by
 * getActionVal, plays sound and smoke, restarts the cooldown, and allows healing again after
 * healAnimationTime.
 */
using UnityEngine;
using System.Collections;


public class Healer : BaseUnit {

	public GameObject smokeGO;
	public AudioClip healAC;

	public float aoe = 3.0f;
	public float healDelayTime = 0.5f;
	public float healEffectTTL = 0.5f;
	public float healAnimationTime = 2.0f;
	/// <summary>
	/// Cleared when a heal starts and set again at the end of healX, so two heal coroutines cannot
	/// overlap.
	/// </summary>
	private bool m_canHeal = true;

	/// <summary>
	/// Player healers aim for target.x - attackRange and enemy healers for target.x + attackRange,
	/// keeping their own y and z so they only move along x. A target at x=10 with range 3 gives a
	/// player healer the spot x=7. m_target must be non-null.
	/// </summary>
	public Vector3 getDir() {
		
		Vector3 vHealPos = m_target.getPosition();

		float xdir = 1.0f;
		if ( !m_isEnemy ) {
			xdir = -1.0f;
		}
		
		
		vHealPos.x += attackRange * xdir;
		vHealPos.y = transform.position.y;
		vHealPos.z = transform.position.z;
		
		Vector3 dir = vHealPos - transform.position;
		return dir;
	}
	
	
	public override void handleAdvance( float dt) {
	
		float xdir = 1.0f;
		if ( !m_isEnemy ) {
			xdir = -1.0f;
		}
		
		float moveSpeedProj = moveSpeed * m_moveScalar * dt * xdir;
	
		print("atEndPoint" + atEndPoint(moveSpeedProj));
		if ( m_target && !atEndPoint()) {
		
			
			
			
			Vector3 dir = getDir();
			float dx = dir.magnitude;
				// The healer stops walking once it is within 0.1 of the spot and goes to ATTACK.
				if ( Mathf.Abs(dx) > 0.1f ) {

					
					
					Vector3 runDir = dir.normalized;
				
					Vector3 vPos = transform.position + runDir * moveSpeed * m_moveScalar * dt;
					
					lookAt2(transform.position + dir);
					
					transform.position = vPos;
			
					playAnimation(runAnimation);
					restrictMovement();
				} else {
				setState(BaseUnit.State.ATTACK);
			}
		} else if ( !atEndPoint()) {
				setState(BaseUnit.State.IDLE);
			} else {
				setState(BaseUnit.State.ATTACK);
			}
	}
	
	/// <summary>
	/// With the defaults, the heal lands after 0.5 s and m_canHeal comes back after another 2 s.
	/// </summary>
	public IEnumerator healX(float healDelayTime) {
		yield return new WaitForSeconds(healDelayTime);
		
		// The target may have been destroyed during the wait, so it is checked again.
		if ( m_target ) {
			m_target.heal(getActionVal());
		}
		
		if ( audio) {
			audio.PlayOneShot(healAC);
		}
		
		if ( smokeGO && m_target ) {
			Vector3 pos = m_target.getPosition();
			pos.y += 1;
			GameObject smokeInstance = (GameObject)Instantiate(smokeGO, pos, smokeGO.transform.rotation );
			Destroy(smokeInstance, healEffectTTL);
		}
			
		// Restarts the cooldown from the moment the heal lands, not from when the swing started.
		m_attackTime = attackTime;
		
		yield return new WaitForSeconds(healAnimationTime);
		m_canHeal = true;
	}
	public override void handleAttack(float dt){
		if ( m_target && m_canHeal) {
			Vector3 dir = getDir();
			float dx = dir.magnitude;
			// The distance is measured to the standing spot, not to the patient. While m_canHeal
			// is false, nothing happens here.
			if ( Mathf.Abs (dx) < attackRange ) {
					if ( m_attackTime < 0 ) {
						m_canHeal = false;
						m_attackTime = attackTime;
						playAnimation(attackAnimationClip[0]);
						
	
						lookAt2(m_target.getPosition());
						
						m_attackTime = attackTime;

						StartCoroutine(healX(healDelayTime));
					} else {
						playAnimation(idleAnimation);
					}
			} else {
				setState(BaseUnit.State.ADVANCE);
			}
		} else if ( m_target == null && m_attackTime < 0) {
			findTarget();
			setState(BaseUnit.State.IDLE);
		}
	}
	
	public override void findTarget() {
		m_target = SoldierHelper.findClosestAlly(this, transform.position, getLayer());
	}
}
