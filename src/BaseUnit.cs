/*
 * Runs a battlefield unit that moves only along x, fights the nearest unit on another layer, and
 * steps through IDLE, ADVANCE, ATTACK and HIT states. Start gives the unit a unique name and
 * caches its Damagable and Animation. It decides the unit's side from an EnemyTag, applies level
 * bonuses and faces the unit toward +x (player) or -x (enemy). Each Update ticks the timers, picks
 * a new target through SoldierHelper and runs the state handler while the unit is alive. It then
 * runs global spells on enemies and turns the unit toward m_lookTarget. Health, mana and damage
 * all go through the Damagable component.
 */
using UnityEngine;

public class BaseUnit : MonoBehaviour {

		public int unitIndex;
	    /// <summary>
	    /// Base damage, or the heal amount for a Healer, before level bonuses. getActionVal adds
	    /// m_unitLevelIndex * bonusValuePerLevel: actionVal 10 at index 2 with the default bonus of
	    /// 2 gives 14.
	    /// </summary>
	    public float actionVal;

		public float bonusHealthRegen;
		public float bonusMana;
		public float bonusManaRegen;
		/// <summary>
		/// Found in Start. The guarded accessors below return false, empty or zero when the unit
		/// has no Damagable.
		/// </summary>
		protected Damagable m_damagable;

		/// <summary>
		/// EnemyTag reads these flags to keep per-type counts, and findClosestAlly skips units with
		/// isHealer set.
		/// </summary>
		public bool isHealer;
		public bool isKnight;
		public bool isMountedKnight;
		public bool isWizard;
		public bool isCatapult;

		/// <summary>
		/// handleStates has cases only for the first four states, so DIE does nothing each frame.
		/// </summary>
		public enum State {
			IDLE,
			ADVANCE,
			ATTACK,
			HIT,
			DIE
		}

		protected Vector3 m_vDir;
		
		protected UnitLevels m_unitLevels;
		/// <summary>
		/// Zero-based level: getUnitLevel's value minus one, so level 1 adds no bonus. It stays 0
		/// when no UnitLevels object exists.
		/// </summary>
		protected int m_unitLevelIndex;
		/// <summary>
		/// Set once in Start. It flips facing, the end-point edge, spell handling and movement
		/// clamping.
		/// </summary>
		protected bool m_isEnemy;
		protected Animation m_animation0;
		public State m_state = State.IDLE;
		protected BaseUnit m_target;
		/// <summary>
		/// Cooldowns that updateTimers counts down with no floor. A negative value means the wait
		/// is over.
		/// </summary>
		protected float m_attackTime;
		protected float m_hitTime;
		
		public float  bonusHealthPerLevel = 1;
		public float bonusStartMana = 5;
		public float bonusValuePerLevel = 2;
		public float bonusGoldPerLevel = 2.5f;
		public float bonusManaPerLevel = 0.75f;
		public float lookSlerp = 5.0f;
		/// <summary>
		/// Scales only the advance step in handleAdvance; setMoveScalar changes it.
		/// </summary>
		protected float m_moveScalar = 1;
		
	    public float manaBonus = 2;
		/// <summary>
		/// Widens the clamp in restrictMovement past MIN_X and MAX_X for player units.
		/// </summary>
		public float xOffset;
		
		public float moveSpeed = 3.0f;
		public float attackRange = 3;
		public float attackTime = 4;
		public float hitTime = 0.5f;
		
		public Animation animation0;
		public AnimationClip runAnimation;
		public AnimationClip idleAnimation;
		
		public AnimationClip [] attackAnimationClip;
		public AnimationClip deadAnimationClip;
		public AnimationClip hitAnimationClip;
		
		public bool sameHeight = false;
		public bool useStun = true;
		/// <summary>
		/// Name of the last clip played, so playAnimation can pick a special fade from run to heal.
		/// </summary>
		private string m_prevAnimation = string.Empty;
		protected float m_dir = 1;
		/// <summary>
		/// Battlefield x bounds shared by every unit. atEndPoint, isInRangeX, isInRangeX2 and
		/// restrictMovement all read them.
		/// </summary>
		private static float MIN_X = -3;
		private static float MAX_X = 48;

		/// <summary>
		/// Static counter shared by every unit type. Each Start takes the next value.
		/// </summary>
		private static int UNIT_UNIQUE_INDEX;
		public float runHealFadeTime;
		protected GlobalSpells m_globalSpells;

	
		// Use this for initialization
		public virtual void Start () {
	     	// For example, the first unit named "Knight" becomes "Knight0" and a later one gets a
	     	// higher number.
	     	name += (UNIT_UNIQUE_INDEX++).ToString();

			UnitManager.unitEnterExit();
	
			// Must be fetched before hanldeUpgrades, which applies the level bonuses to this
			// component.
			m_damagable = gameObject.GetComponent<Damagable>();
			
			m_animation0 = gameObject.GetComponentInChildren<Animation>();
			
			
	     	EnemyTag tag = gameObject.GetComponent<EnemyTag>();
			// The side is fixed here. An EnemyTag added after Start does not change m_isEnemy.
			m_isEnemy = tag != null;
			
			// Runs after m_isEnemy is set, because the level lookup is kept separately for each
			// side.
			hanldeUpgrades();
			
			float dir = 1.0f;
			
			if ( m_isEnemy ) {
				dir = -1.0f;
			}
			
			// Setting m_lookTarget to the same point keeps updateLookAt from turning the unit back
			// on the next frame.
			transform.LookAt(transform.position + new Vector3(dir,0,0));
			m_lookTarget = transform.position + new Vector3(dir,0,0);
			
			setState(BaseUnit.State.IDLE);
			
			// May be null. Every spell call checks it first.
			m_globalSpells = (GlobalSpells)FindObjectOfType(typeof(GlobalSpells));
		}
		
		// Spells act on live enemies only: each frame while on, and once as each starts and ends.
		void OnEnable() {
			// Static events hold a reference to each handler, so the handlers are removed in
			// OnDisable to stop disabled units from getting spell events.
			GlobalSpellsCBF.onSpellStart += onSpellStart;
			GlobalSpellsCBF.onSpellEnd += onSpellEnd;
		}
		
		void OnDisable() {
			GlobalSpellsCBF.onSpellStart -= onSpellStart;
			GlobalSpellsCBF.onSpellEnd -= onSpellEnd;
		}
		
		void onSpellStart(GlobalSpells.SpellType spellType) {
			if ( m_isEnemy && m_globalSpells && isAlive() ) {
				m_globalSpells.startSpell(spellType, this);
			}
		}
		
		void onSpellEnd(GlobalSpells.SpellType spellType) {
			if ( m_isEnemy && m_globalSpells && isAlive() ) {
				m_globalSpells.endSpell(spellType, this);
			}
		}
		
		public void setZPos(float zPos) {
		}

		/// <summary>
		/// A negative value drains health; LateUpdate uses it that way.
		/// </summary>
		public void heal(float val) {
			if ( m_damagable ) {
				m_damagable.heal(val);
			}
		}
		
		public bool isInvincible() {
			bool invincible = false;
			
			if ( m_damagable) {
				invincible = m_damagable.isInvincible();
			}
			return invincible;
		}
		
		/// <summary>
		/// Makes a reused unit fresh again. m_damagable must already be set by Start.
		/// </summary>
		public  void OnSpawned() {
			
			m_damagable.reset();
			
			setState(BaseUnit.State.IDLE);
		}
		
		public void setState(State state) {
			m_state = state;
		}
		
		/// <summary>
		/// Uses the public animation0 field, not m_animation0, and does nothing if either that
		/// field or the clip is missing. The fade is 0.3 seconds, except that runHealFadeTime is
		/// used when a clip whose name contains "heal" follows one containing "run".
		/// </summary>
		public void playAnimation(AnimationClip ac) {
			if ( animation0 && ac != null ) {
				float fade = 0.3f;
				
				if ( ac.name.Contains("heal") && m_prevAnimation.Contains("run")) {
					fade = runHealFadeTime;
				}
				
				m_prevAnimation = ac.name;
				
				animation0.CrossFade(ac.name, fade);
			}
		}
		
		/// <summary>
		/// All three counters keep falling every frame. For example, after an attack m_attackTime
		/// is 4, and about 4 seconds later it goes negative and the unit may attack again.
		/// </summary>
		public void updateTimers(float dt) {
			m_hitTime -= dt;
			m_lookTime -= dt;
			m_attackTime -= dt;
		
		}
		// Update is called once per frame

		private float m_lookTime = -1.0f;
		/// <summary>
		/// The target is re-found every frame, so it is always the nearest one. The state handler
		/// and spells run only while the unit is alive, but turning still runs after death.
		/// </summary>
		public virtual void Update() {

			float dt = Time.deltaTime;
			
			updateTimers(dt);
			
			findTarget();
			
			if ( isAlive()) {
				handleStates(dt);
				
				if ( m_isEnemy && m_globalSpells ) {
					m_globalSpells.updateSpell(this);
				}
			}
			
			updateLookAt();
		}
		
		/// <summary>
		/// Rotates part of the way each frame with a factor of deltaTime * lookSlerp. At 60 fps
		/// with lookSlerp 5 that is about 8% per frame. The zero check keeps LookRotation from
		/// getting a zero vector.
		/// </summary>
		public void updateLookAt() {	
			Vector3 lookDir = m_lookTarget;
			Vector3 relativePos = lookDir - transform.position;
			if (relativePos != Vector3.zero ) {
				Quaternion lookr = Quaternion.LookRotation(relativePos,Vector3.up );
				transform.rotation = Quaternion.Slerp(transform.rotation, lookr, Time.deltaTime * lookSlerp);
			}	
		}
		
		public virtual void LateUpdate() {
			// A unit advancing outside the open range (MIN_X, MAX_X) loses 0.125 health per
			// second.
			if ( m_state == State.ADVANCE && !isInRangeX() ) {
				heal( -0.125f * Time.deltaTime);
			}
			
		}	
		
		public void handleStates(float dt) {
			switch( m_state ) {
			case State.IDLE:
				handleIdle();
				break;
			case State.ADVANCE:
				 handleAdvance(dt);
				break;
			case State.ATTACK:
				 handleAttack(dt);
				break;
			case State.HIT:
				 handleHit(dt);
				break;
			}
		}
		
		/// <summary>
		/// A live unit is either stunned for hitTime with the hit clip playing, or sent back to
		/// IDLE so it decides again on the next frame.
		/// </summary>
		public virtual void damageUnitCBF() {
			if ( isAlive() ) {
				if ( useStun ) {
					m_state = State.HIT;
					m_hitTime = hitTime;
					playAnimation(hitAnimationClip);
				} else {
					m_state = State.IDLE;
				}
			}
		}
		
		
		public void handleHit(float dt) {
			// Once the stun runs out the unit goes to ATTACK, which checks the range again.
			if ( m_hitTime < 0 ) {
				m_state = State.ATTACK;
			}
		}
		/// <summary>
		/// Range is checked on the x difference only. Damage is dealt at once when the cooldown has
		/// run out. Out of range, the unit waits for the cooldown before it advances, so it does
		/// not walk off in the middle of a swing.
		/// </summary>
		public virtual void handleAttack(float dt){
			if ( m_target ) {
				
				float dx = m_target.transform.position.x - transform.position.x;
	
				if ( Mathf.Abs (dx) < attackRange ) {
						if ( m_attackTime < 0 ) {
						
							// Random.Range with ints leaves out the upper bound, so the index is 0
							// to Length-1. At least one clip is required.
							int index = Random.Range(0, attackAnimationClip.Length);
							playAnimation(attackAnimationClip[index]);
							
							Vector3 vHitDir = m_target.getPosition();
							if ( sameHeight ) {
								// Keeps the unit from tilting up or down toward targets at other
								// heights.
								vHitDir.y = transform.position.y;
							}
							lookAt2(vHitDir);
							m_target.damage( getActionVal());
							
							m_attackTime = attackTime;
						}
				} else {
					if ( m_attackTime < 0 ) {
						setState(State.ADVANCE);
					}
				}
			} else {
				
				//wait until the unit has lost its target
				if ( m_target == null && m_attackTime < 0) {
					findTarget();
				} else {
					if ( m_target ) {
						lookAt2(m_target.getPosition());
					}
					
					playAnimation(idleAnimation);
				}
			}
		}
		
		/// <summary>
		/// val is an x offset to test. A positive val checks against MAX_X-1 and a negative one
		/// against MIN_X-1. With 0, enemies check the left edge and players the right. For example,
		/// a player at x=47.5 with val 0 gives 47.5 &gt; 47, which is true.
		/// </summary>
		public bool atEndPoint(float val = 0.0f) {
			bool atEnd = false;
			float xpos = transform.position.x + val;
			if ( val > 0.0f && xpos > MAX_X - 1 ) {
				atEnd = true;
			}
			if ( val < 0.0f && xpos < MIN_X - 1 ) {
				atEnd = true;
			}
			
	
			if ( val == 0.0f ) {
				if ( m_isEnemy ) {
					if ( xpos < MIN_X - 1 ) {
						atEnd = true;
					}
				} else {
					if ( xpos > MAX_X - 1 ) {
						atEnd = true;
					}
				}
			}
			
			return atEnd;
		}
		
		/// <summary>
		/// Moves along x toward the target while |dx| is greater than attackRange. Each frame's
		/// step is moveSpeed * m_moveScalar * dt: 3 * 1 * 0.02 = 0.06 units. It switches to ATTACK
		/// once in range, and to IDLE when there is no target or the unit is at its end point.
		/// </summary>
		public virtual void  handleAdvance( float dt)
		{
			if ( m_target && !atEndPoint())  {
				
			    float dx = m_target.transform.position.x - transform.position.x;
				
				if ( Mathf.Abs(dx) > attackRange ) {
					float xDir = dx > 0 ? 1.0f : -1.0f;
					

					
					
					Vector3 runDir = new Vector3(xDir,0,0);
				
					Vector3 vPos = transform.position + runDir * moveSpeed * m_moveScalar * dt;
				
					lookAt2(transform.position + runDir);
					
					transform.position = vPos;
					
					playAnimation(runAnimation);
					// Clamping happens after the move and only holds back player units.
					restrictMovement();
				} else {
					setState(BaseUnit.State.ATTACK);
				}
			} else {
				setState(BaseUnit.State.IDLE);
			}
		}
		/// <summary>
		/// Uses the full 3D distance, where handleAdvance and handleAttack use only the x
		/// difference. A target within range on x but far off in z goes to ADVANCE, which then
		/// switches straight to ATTACK. A unit at its end point attacks instead of advancing.
		/// </summary>
		public virtual void  handleIdle() { 
			
			if ( noTarget() ) {
				
				playAnimation(idleAnimation);

				if ( m_target == null ) {
					findTarget();
				}
				
				if ( m_target ) {
					float dist = (transform.position - m_target.getPosition()).magnitude;
					if ( dist > attackRange ) {
						setState(State.ADVANCE);
					} else {
						setState(State.ATTACK);
					}
				}
			} else if ( m_target ) {
				float dist = (transform.position - m_target.getPosition()).magnitude;
				if ( dist > attackRange ) {
					if ( !atEndPoint())  {
						setState(State.ADVANCE);
					} else {
						playAnimation(idleAnimation);
						setState(State.ATTACK);
					}
				} else {
					setState(State.ATTACK);
				}
			}
		}
		
		//get the closest unit that is alive, within range, not dying, enemy or player
		public virtual void findTarget() {
			// Opposing means a different layer. This gives null while SoldierHelper's list is
			// empty.
			m_target = SoldierHelper.findClosestEnemy(transform.position, getLayer());

		}
		
		public virtual void removeUnitCBF() {
			
			playAnimation(deadAnimationClip);
			
		}

		public bool noTarget() {
			bool noUnits = false;
			if ( m_target == null ) {
				noUnits = true;
			}
			
			return noUnits;
		}
		
		/// <summary>
		/// Targeting compares layers, so a layer change moves the unit to the other side. Only
		/// direct children are changed, not deeper ones.
		/// </summary>
		public virtual void changeLayer(int layer) {
			name += "_bad";
			gameObject.layer = layer;
			for( int i = 0; i < transform.GetChildCount(); i++) {
				transform.GetChild(i).gameObject.layer = layer;
			}
		}
		
		/// <summary>
		/// Reading renderer.material gives an instance whose name has " (Instance)" added, which is
		/// 11 characters, so those are cut off before "_bad" is appended. The old material stays if
		/// Resources has no match.
		/// </summary>
		public void changeMaterail() {
			Renderer []renderers = gameObject.GetComponentsInChildren<Renderer>();
			for( int i = 0; i < renderers.Length; i++) {
				string mname = renderers[i].material.name;
				mname = mname.Substring(0, mname.Length - 11);
				string fn = "Materials/" + mname + "_bad";
				Debug.Log("fn" + fn);
				Material material = (Material)Resources.Load(fn);
				if ( material ) {
					renderers[i].material = material;
				}
			}	
		}
		
		public void addEnemyTag() {
			gameObject.AddComponent<EnemyTag>();
		}
		
		/// <summary>
		/// The band one unit inside the bounds: (-2, 47) with the current constants.
		/// </summary>
		public bool isInRangeX2() {
			bool inRange = false;
			if ( transform ) {
				Vector3 pos = transform.position;
				inRange = pos.x > MIN_X + 1 && pos.x < MAX_X - 1;	
			}
			
			return inRange;
		}
		
		/// <summary>
		/// The open range (-3, 48).
		/// </summary>
		public bool isInRangeX() {
			bool inRange = false;
			if ( transform ) {
				Vector3 pos = transform.position;
				inRange = pos.x > MIN_X  && pos.x < MAX_X ;	
			}
			
			return inRange;
		}
		public void restrictMovement() {
			
			if ( !m_isEnemy ) {
				Vector3 pos = transform.position;
				
				// With xOffset 2, a player is held to [-5, 50].
				pos.x = Mathf.Clamp(pos.x, MIN_X - xOffset, MAX_X + xOffset);
				
				transform.position = pos;
			}
			
		}	
		
		
		private void hanldeUpgrades() {
			
			m_unitLevels = (UnitLevels)FindObjectOfType(typeof(UnitLevels));
			if ( m_unitLevels ) {
	
				// Uses the loaded scene's build index minus one as the level index.
				int levelIndex = Application.loadedLevel - 1;
				
				// For example, level 3 gives index 2, which adds 2 * bonusHealthPerLevel health
				// and 2 * bonusStartMana (10 with the defaults) starting mana.
				m_unitLevelIndex = m_unitLevels.getUnitLevel(m_isEnemy,unitIndex, levelIndex) - 1;
				
				if ( m_damagable ) {
					m_damagable.addHealthBonus( bonusHealthPerLevel * m_unitLevelIndex);
					m_damagable.addHealthRegenRate(bonusHealthRegen * m_unitLevelIndex);
					
					m_damagable.addInitalMana(bonusStartMana * m_unitLevelIndex);	
					
					m_damagable.addManaBonus( bonusMana * m_unitLevelIndex );
					m_damagable.addManaRegenRate( bonusManaRegen * m_unitLevelIndex  );
				}
			}
		}
		/// <summary>
		/// The direction goal that updateLookAt turns toward each frame; lookAt2 is the only
		/// setter.
		/// </summary>
		private Vector3 m_lookTarget;
		
		public void lookAt2(Vector3 pos) {
			m_lookTarget = pos;
		}
		
		public void setMoveScalar(float moveScalar) {
			m_moveScalar = moveScalar;
		}
		
		public void setAnimationSpeed(float speed) {
			// Uses m_animation0, found with GetComponentInChildren, unlike playAnimation, which
			// uses the public animation0.
			setAnimationSpeed(speed, m_animation0);
		}	
		
		
		public void setAnimationSpeed(float speed, Animation animation0) {
			
			if ( animation0 != null ) {
				// Changes the speed of every state on the Animation, so all clips on it play at
				// the same speed.
				foreach( AnimationState a in animation0) {
				
					a.speed = speed;
				}
			}
		}
		
		public void playAnimation(Animation anim, AnimationClip ac) {
			if ( anim  ) {
				// Crossfades with the default fade time and, unlike the other overload, does not
				// check that ac is non-null.
				anim.CrossFade(ac.name);
			}
		}

		/// <summary>
		/// findClosestAlly ranks allies by this fraction.
		/// </summary>
		public float getHealthAsScalar() {
			return m_damagable.getHealthAsPrecent();
		}
		
		public bool isFullHealth() {
			return m_damagable.isFullHealth();
		}
		
		public int getGold() {
			// The level index is clamped to 0..100, then the bonus is truncated. Index 3 * 2.5 =
			// 7.5 adds 7 gold.
			float levelBonus = Mathf.Clamp(m_unitLevelIndex, 0, 100) * bonusGoldPerLevel ;
			return m_damagable.getGold() + (int)levelBonus;
		}
		
		public void damage(float damage) {
			if ( m_damagable ) {
				// All damage dealt through this method counts as SWORD damage at the unit's own
				// position.
				m_damagable.damage(damage, transform.position, Quaternion.identity, Damagable.DamageType.SWORD);
			}
		}
		
		public Vector3 getPosition() {
			return transform.position;
		}
		
		public int getLayer() {
			return gameObject.layer;
		}
		
		/// <summary>
		/// A unit with no Damagable counts as neither alive nor dead.
		/// </summary>
		public bool isAlive() {
			if ( m_damagable ) {
				return m_damagable.isAlive();
			}
			
			return false;
		}
		public bool isDead() {
			if ( m_damagable ) {
				return m_damagable.isDead();
			}
			
			return false;
		}	
		public string getManaAsString() {
			string mana = string.Empty;
			if ( m_damagable ) {
				mana = m_damagable.getManaAsString();
			}
			return mana;
		}
	
		/// <summary>
		/// The index is raised to at least 1, then the result is truncated. With 0.75 per level,
		/// index 0 or 1 gives 0 and index 4 gives 3. King adds this to its mana when it kills a
		/// unit.
		/// </summary>
		public int getManaBonus() {
			int val = m_unitLevelIndex;
			
			if ( val < 1 ) {
				val = 1;
			}
			
			float bonus = val * bonusManaPerLevel;
			return (int)bonus;
		}
		
		/// <summary>
		/// Previews health for a 1-based level from the raw hitPoints, reading the component
		/// directly so it works before Start. hitPoints 10 at level 3 with bonus 1 gives 12.
		/// </summary>
		public float getHealth(int healthLevel) {
			float val = 0.0f;
			Damagable damagable = gameObject.GetComponent<Damagable>();
			if ( damagable ) {
				val = damagable.hitPoints;
			}
			
			return val + (healthLevel - 1) * bonusHealthPerLevel;
		}
		
		
		public float getMana(int lvl) {
			float val = 0.0f;
			Damagable damagable = gameObject.GetComponent<Damagable>();
			if ( damagable ) {
				val = damagable.mana;
			}
			return val + (lvl - 1) * bonusMana;
		}
		
		/// <summary>
		/// Takes a 1-based level. It matches getActionVal() when unitLevel equals m_unitLevelIndex
		/// + 1.
		/// </summary>
		public float getActionVal(int unitLevel) {
			return actionVal + (unitLevel - 1 ) * bonusValuePerLevel;
		}
		
		public float getActionVal() {
			return actionVal + m_unitLevelIndex* bonusValuePerLevel ;
		}
		
		public string getHealthAsString(string format) {
			string val = string.Empty;
			if ( m_damagable ) {
				val = m_damagable.getHealthAsString(format);
			}
			return val;
		}
	
		
}
