/*
 * A player-controlled BaseUnit. Update is left empty, so the unit acts only when update(left,
 * right, attackIn) is called. That method reads keys and flags, moves along x, and attacks when
 * the cooldown has run out. Kills add the victim's getManaBonus to the king's mana. Start makes
 * the camera follow the king and finds the blood splatter effect used when the king is hit.
 */
using UnityEngine;

public class King : BaseUnit {
	
	
	public override void damageUnitCBF() {
		base.damageUnitCBF();
	
		if ( m_kingBloodsplatter ) {
			m_kingBloodsplatter.onHit(this);
		}
	}
	
	private KingsBloodSplatter m_kingBloodsplatter;
	
	public override void Start() {
		base.Start();
		
		m_kingBloodsplatter = (KingsBloodSplatter)FindObjectOfType(typeof(KingsBloodSplatter));
		// Faces +x straight away instead of turning there over time.
		transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
		
		SimpleCamera camera = (SimpleCamera)FindObjectOfType(typeof(SimpleCamera));
		if ( camera ) {
			camera.target = transform;
		}
	} 
	
	
	
	public float getMana() {
		float mana = 0.0f;
		
		if ( m_damagable ) {
			mana = m_damagable.getMana();
		}
		return mana;
	}
	
	/// <summary>
	/// There is no lower limit here, so mana can go negative.
	/// </summary>
	public void minusMana(float manaMod) {
		float mana = m_damagable.getMana() - manaMod;
		m_damagable.setMana(mana);
	}
	
	/// <summary>
	/// A swing plays and restarts the cooldown even with no target. Damage lands only when |dx|
	/// &lt; attackRange, and the mana reward is added only if that hit kills the target.
	/// </summary>
	public override void handleAttack(float dt){
		if ( m_attackTime < 0 ) {
			int index = Random.Range(0, attackAnimationClip.Length);
			playAnimation(attackAnimationClip[index]);
			m_attackTime = attackTime;
			
			if ( m_target ) {
				m_vDir = m_target.getPosition() - transform.position;
				lookAt2(m_target.getPosition());
				
				float dx = m_target.transform.position.x - transform.position.x;
				
				
				if ( Mathf.Abs(dx) < attackRange ) {
				
				m_target.damage(getActionVal());
				if ( m_target.isDead() ) {	
					float mana = m_damagable.getMana();
					m_damagable.setMana( mana + m_target.getManaBonus());
				}
				}
				
			}
	
		
		}
	}
	
	
	/// <summary>
	/// The base per-frame logic is dropped: there is no automatic target search, state handling or
	/// spell update.
	/// </summary>
	public override void Update() {
		
	}
	
	public virtual void update(bool left, bool right, bool attackIn) {
		float moveJoyRight = 0;
		float moveUp = 0;
		float dt = Time.deltaTime;
		bool attackNow = false;
		updateTimers(dt);
		if ( Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || left) {
		// A or Left gives +1 and D or Right gives -1. D's check runs second, so -1 wins when both
		// are held.
		moveJoyRight = 1.0f;
		}
		if ( Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || right) {
		moveJoyRight = -1.0f;
		}
		if ( !Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.UpArrow) ) {
		}
		if ( !Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.DownArrow) ) {
		}
		if ( Input.GetKeyDown(KeyCode.X) || attackIn ) {
			attackNow = true;
		}
		// While the cooldown is running, both moving and attacking are blocked, so a swing freezes
		// the king for attackTime seconds.
		if ( m_attackTime < 0 && isAlive()) {
			if ( attackNow ) {
				findTarget();
				handleAttack(dt);
			} else if ( moveJoyRight != 0 || moveUp != 0 ) {
				handleAdvance(moveJoyRight, moveUp, dt);
			} else {
				handleIdle();
			}
		} 
	
		// Clamping and turning still run when the king is dead or waiting on the cooldown.
		restrictMovement();
		updateLookAt();
	}
	
	/// <summary>
	/// Unlike the base version, this never changes the state.
	/// </summary>
	public override void handleIdle() {
		playAnimation(idleAnimation);
		findTarget();
	}
	
	public virtual void handleAdvance(float dir, float moveUp, float dt) {
		
		// moveUp stays 0 in King, so the move is along x only. The step is normalized and does not
		// use m_moveScalar.
		Vector3 dir2 = new Vector3(dir,moveUp,0);
		lookAt2(transform.position + dir2);
		transform.position += dir2.normalized * moveSpeed * dt;
		playAnimation(runAnimation);
	}
}
