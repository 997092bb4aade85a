/*
 * Runs an archer unit's attacks. Once the target is within horizontal attack range and
 * m_attackTime is below zero, handleAttack resets the timer and starts fireWeapon as a coroutine.
 * The coroutine plays a four-step bow sequence and fires the weapon at the target at the end.
 * m_canAttack blocks a second sequence until the running one finishes. Out of range, the unit
 * switches to ADVANCE, and with no target it looks for one.
 */
using UnityEngine;
using System.Collections;

public class Archer2 : BaseUnit
{
	// bow n' arrows
	public int badWeaponLayer;
	public AnimationClip arrowAnimationClip;
	public AnimationClip chargeAnimatioClip;
	public AnimationClip aimAnimationClip;
	
	public GameObject mainArrowGO;
	public float arrowAnimationWaitTime 	= .75f;
	public float chargeAnimatioWaitTime 	= .75f;
	public float aimAnimationWaitTime 	= 1;
	public float attackAnimationWaitTime	= 0.5f;
	
	
	public Weapon weapon;
	
	/// <summary>
	/// Stays false for the whole run of fireWeapon, so handleAttack cannot start an overlapping
	/// sequence while the timer is already below zero.
	/// </summary>
	private bool m_canAttack = true;
	
	public override void Start()
	{
		mainArrowGO.SetActiveRecursively( false );
		base.Start();
	}
	
	public override void changeLayer( int layer )
	{
		base.changeLayer( layer );
		// The weapon object gets badWeaponLayer rather than the layer passed in.
		weapon.gameObject.layer = badWeaponLayer;
	}
	
	public override void handleAttack( float dt )
	{
		if( m_target && m_canAttack )
		{
			// Only horizontal distance counts: a target at x=12 and an archer at x=5 give |7|,
			// which is in range when attackRange is 8.
			float dx = m_target.transform.position.x - transform.position.x;
			if( Mathf.Abs( dx ) < attackRange )
			{
				if( m_attackTime < 0 )
				{
					StartCoroutine( fireWeapon() );
					m_attackTime = attackTime;
				}
			}
			else
			{
				if( m_attackTime < 0 )
				{
					setState( State.ADVANCE );
				}
			}
		}
		else if( m_target == null && m_attackTime < 0 )
		{
			findTarget();
		}
	}

	private IEnumerator fireWeapon()
	{
		m_canAttack = false;
		
		if( m_target )
		{
			mainArrowGO.SetActiveRecursively( true );
			lookAt2( m_target.getPosition() );
		}
		
		if( isAlive() )
		{
			playAnimation( arrowAnimationClip );
			m_state = State.ATTACK;
		}
		
		// With the default waits the whole sequence takes .75 + .75 + 1 + .5 = 3 seconds; each
		// step checks isAlive again because the unit can die during a wait.
		yield return new WaitForSeconds( arrowAnimationWaitTime );
		
		if( isAlive() )
		{
			playAnimation( chargeAnimatioClip );
		}
		yield return new WaitForSeconds( chargeAnimatioWaitTime);
		
		if( isAlive() )
		{
			playAnimation( aimAnimationClip );
		}
		yield return new WaitForSeconds( aimAnimationWaitTime );
		
		if( isAlive() )
		{
			mainArrowGO.SetActiveRecursively( false );
			playAnimation( attackAnimationClip[0] );
			if( m_target )
			{
				transform.LookAt( m_target.getPosition() );

				weapon.fireWeapon( m_target.transform );
			}
		}
		yield return new WaitForSeconds( attackAnimationWaitTime );
		
		if( isAlive() )
		{
			m_state = State.IDLE;
		}
		
		// Runs even if the unit died, so the flag is always restored when the coroutine completes.
		m_canAttack = true;
	}
}
