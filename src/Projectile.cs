/*
 * A Rigidbody projectile. fire sets the launch point, the arc reference distance and the first
 * velocity. Update then keeps the speed fixed each frame, bends ARC shots into a sine arc and
 * steers ARC_SEEK shots toward the closest enemy once their free-flight time ends. When
 * GlobalSpells exists, it gets a per-frame hook on the projectile. A collision either damages the
 * object it hit or deals area damage, and ttl expiry also removes the projectile.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	public Weapon.WeaponType weaponType = Weapon.WeaponType.NORMAL;
	public float moveSpeed = 10.0f;
	public float projectileDamage = 555.0f;
	/// <summary>
	/// -1 marks a single-target shot: _damage hits the collided object only at exactly -1, and
	/// hanldeExplode deals area damage only above -1.
	/// </summary>
	public float aoe = -1.0f;
	public float ttl = 5.0f;
	private float m_speedScalar = 1.0f;
	public float arcAngle = 180.0f;
	public float arcHeight = 10.0f;
    public float freeTime = 1.0f;
	Vector3 m_lastPos = Vector3.zero;
	/// <summary>
	/// Set by removeMe so that any further collision callbacks before destruction do nothing, which
	/// limits each projectile to one hit.
	/// </summary>
	bool m_hit = false;
	public GameObject effectOnHIt;
	
	Vector3 m_targetPos0 = Vector3.zero;
	private Vector3 m_currentPos0 = Vector3.zero;
	private float m_ttl;
    public LayerMask sphereLayerMask;
	private GlobalSpells m_globalSpells;
    private float m_flyTime;
	public enum ProjectileType {
		REGULAR, ARC, ARC_SEEK
	}
	
	public int targetLayer;
	
	public ProjectileType projectileType = ProjectileType.REGULAR;
	
	float m_initalDitance = 0.0f;
	
	private BaseUnit m_target = null;
	
	public void setDamage(float dmg) {
		projectileDamage = dmg;
	}

	public void Start() {
		m_globalSpells = (GlobalSpells)FindObjectOfType(typeof(GlobalSpells));
		
		m_ttl = ttl;
        m_flyTime = freeTime;
	}
	
	public void OnSpanwed() {
		m_ttl = ttl;
		m_hit = false;
		m_speedScalar = 1.0f;
	}   
	
	/// <summary>
	/// Height follows the horizontal distance travelled from launch as a fraction of
	/// m_initalDitance, mapped to an angle up to arcAngle. Example: 5 of 10 units travelled with
	/// arcAngle 180 gives 90 degrees, so the projectile sits a full arcHeight above launch height;
	/// at 10 units the sine returns to zero.
	/// </summary>
	private void handleArc() {
		
		Vector3 p0 = transform.position;
		p0.y = m_currentPos0.y;
		
	
		float d0 = (m_currentPos0 - p0).magnitude;
	
		float arcSpeed = d0 / m_initalDitance;
		
		float alfa = arcSpeed * arcAngle * Mathf.Deg2Rad;
		
		
		p0.y = m_currentPos0.y + Mathf.Sin(alfa) * arcHeight;
		
		transform.position = p0;
		
		
		// Dropping to ground level or below ends the arc with an explosion.
		if (transform.position.y <= 0) {
			hanldeExplode();
			removeMe();
		}
	}
	
	
	public void Update() {
		m_ttl -= Time.deltaTime;
        m_flyTime -= Time.deltaTime;
		
		if (projectileType == ProjectileType.ARC) {
			handleArc();
		}
		   
		
		
		if (m_globalSpells) {
			m_globalSpells.updateSpell(this);
		}		
		
		// Only the magnitude is reset, to moveSpeed * 30 * m_speedScalar; the direction the body
		// already has is kept, so collisions can turn the projectile but not change its speed.
		if (projectileType != ProjectileType.ARC_SEEK) {
			rigidbody.velocity = rigidbody.velocity.normalized * moveSpeed * 30.0f * m_speedScalar;
		}
		
		// Seeking shots fly the arc until m_flyTime, seeded from freeTime in Start, runs out. They
		// then home on the closest enemy on targetLayer, or remove themselves if there is none.
		if (projectileType == ProjectileType.ARC_SEEK) {

			if (m_flyTime > 0.0f) {
				handleArc();
			} else {
			
				// Seek target
				if (m_target == null) {
					m_target = SoldierHelper.findClosestEnemy(transform.position, targetLayer);
				}
			
				if (m_target) {
					Vector3 d = m_target.getPosition() - transform.position;
					rigidbody.velocity =  d.normalized  * moveSpeed * 30.0f * m_speedScalar;
				} else {
					removeMe();
				}
			}
		}
		
		if (m_ttl < 0.0f) {
			removeMe();
		}
		
	}
	
	/// <summary>
	/// target must be non-null because its position sets m_initalDitance, while targetPos sets the
	/// velocity direction. For the non-seeking types both copies of the aim point are flattened to
	/// launch height, so the shot starts level.
	/// </summary>
	public void fire(Vector3 targetPos, Transform target) {
		m_targetPos0 = targetPos;
		m_currentPos0 = transform.position;
		
		if (projectileType != ProjectileType.ARC_SEEK) {
			m_targetPos0.y = m_currentPos0.y;
		}
		
		Vector3 p0 = target.position;
		m_initalDitance = (p0 - m_currentPos0).magnitude;
		
		m_hit = false;
		if (projectileType != ProjectileType.ARC_SEEK) {
			targetPos.y = transform.position.y;
		}
		
		
		Vector3 d = targetPos - transform.position;
		rigidbody.velocity = d.normalized * moveSpeed * 30.0f;
		transform.LookAt(targetPos);
	}
	
	public void setSpeedScalar(float speedScalar) {
		m_speedScalar = speedScalar;
	}
	
	public void removeMe() {

		m_hit = true;
		Destroy(gameObject);
	}
	
	private void hanldeExplode() {
		if (effectOnHIt) {
			Instantiate(effectOnHIt, transform.position, Quaternion.identity);
		}
		
		if (aoe > -1.0f) {
			float dmg = projectileDamage;
			
			SoldierHelper.damageArea(transform.position, aoe, targetLayer, dmg);
		}
	}
	
	
	/// <summary>
	/// Direct damage needs a Damagable component and aoe of exactly -1. hanldeExplode runs either
	/// way, so the hit effect also spawns for direct hits.
	/// </summary>
	void _damage(GameObject go) {
		Transform tr = go.transform;
		if (tr && aoe == -1) {
			Damagable d = tr.GetComponent<Damagable>();
			
			if (d) {
				d.damage(projectileDamage, transform.position, Quaternion.identity, Damagable.DamageType.ARROW);
			}
		}
		
		// Check for area of effect.....
		hanldeExplode();
	}
	
	public void OnCollisionEnter(Collision col) {
	
		if (!m_hit) {
			_damage(col.gameObject);
			removeMe();
	    }
	}
}
