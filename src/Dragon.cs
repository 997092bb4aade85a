using UnityEngine;

/// <summary>
/// King movement with vertical flight. W and Up give moveUp +1, S and Down give -1. Horizontal
/// input is never set, so it is always 0.
/// </summary>
public class Dragon : King {
	
	
	public override void update(bool left, bool right, bool attackIn) {
	
		float moveAroundH = 0;
		float moveUp = 0;
		float dt = Time.deltaTime;
		bool attackNow = false;
		
		updateTimers(dt);
		if ( !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.LeftArrow) && left) {
		}
		if ( !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.RightArrow) && right) {
		}
		if ( Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) ) {
			moveUp = 1.0f;
		}
		if ( Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) ) {
			moveUp = -1.0f;
		}

		if ( Input.GetKeyDown(KeyCode.X) || attackIn ) {
			attackNow = true;
		}
	
		// Input acts only once the attack cooldown has run out, so a swing also locks movement for
		// attackTime seconds.
		if ( m_attackTime < 0 && isAlive()) {
			if ( attackNow ) {
				findTarget();
				handleAttack(dt);
			} else if ( moveAroundH != 0 || moveUp != 0) {
				handleAdvance(moveAroundH, moveUp, dt);
				
			}
			 else {
				handleIdle();
			}
		} 
	
		restrictMovement();
		updateLookAt();
	}
	
	public override void handleAdvance(float dir, float moveUp, float dt) {
		
		Vector3 dir2 = new Vector3(dir,moveUp,0);
		// Normalised so diagonal movement is not faster. The dragon has no lookAt2 call, so it
		// keeps its last facing.
		transform.position += dir2.normalized * moveSpeed * dt;
		playAnimation(runAnimation);
	}
}
