/*
 * Static queries over a snapshot of all BaseUnits that getUnits takes and clearUnits drops. Units
 * created after the snapshot are not seen until getUnits runs again. Sides are told apart by
 * layer: the same layer is an ally and a different one an enemy. Each query skips entries that are
 * null or destroyed, dead, or invincible.
 */
using UnityEngine;

public class SoldierHelper : MonoBehaviour {

	
	/// <summary>
	/// Unity's overloaded null check lets destroyed units still in this array be skipped.
	/// </summary>
	private static BaseUnit []m_baseUnits;
	
	public static void clearUnits() {
		m_baseUnits = null;
	}

	public static void getUnits() {
		m_baseUnits = (BaseUnit []) FindObjectsOfType(typeof(BaseUnit));
	}
	
	/// <summary>
	/// Chooses the ally with the lowest health fraction, not the closest, and leaves out the caller
	/// and all healers. With allies at 0.4 and 0.7 it returns the 0.4 one; on a tie the earlier
	/// entry in the array stays.
	/// </summary>
	public static BaseUnit findClosestAlly(BaseUnit unit, Vector3 currentPos, int layer) {
		
		float lowestHealth = 1000000f;
		BaseUnit mostWounded = null;
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit other in m_baseUnits ) {
				if ( other != null && other != unit && other.isAlive() && other.isHealer == false &&  !other.isInvincible() && other.getLayer() == layer ) {
					float healthScalar = other.getHealthAsScalar();
					
						if ( healthScalar < lowestHealth ) {
							mostWounded = other;
							lowestHealth = healthScalar;
						}
				}
				
			
			}
		}
		
		return mostWounded;
	}
	
	/// <summary>
	/// Distance is flattened to the caller's height and must be strictly under aoe. Every unit on
	/// the layer counts, healers included.
	/// </summary>
	public static void healArea(Vector3 currentPos, float aoe, int layer, float health) {
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit other in m_baseUnits ) {
				if ( other != null  && other.isAlive()  &&  !other.isInvincible() &&  other.getLayer() == layer ) {
					
					Vector3 pos = other.getPosition();
					pos.y = currentPos.y;
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;

					if ( dist < aoe ) {
						
						Debug.Log("heal" + other.name);	
						other.heal(health);
					}
				}
			
			}
		}
		
	}
	
	/// <summary>
	/// The same flattened distance test as healArea, but it hits units on every other layer.
	/// </summary>
	public static void damageArea(Vector3 currentPos, float aoe, int layer, float damage) {
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit other in m_baseUnits ) {
				if ( other != null  && other.isAlive()  &&  !other.isInvincible() &&  other.getLayer() != layer ) {
					
					Vector3 pos = other.getPosition();
					pos.y = currentPos.y;
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;
					
					if ( dist < aoe ) {
						other.damage(damage);
					}
					

				}
			
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Uses the full 3D distance, and strict comparison keeps the earlier unit on a tie. Returns
	/// null if no unit qualifies or the snapshot is empty.
	/// </summary>
	public static BaseUnit findClosestEnemy(Vector3 currentPos, int layer) {
		
		float closestDist = 1000000f;
		BaseUnit closestUnit = null;
			
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit other in m_baseUnits ) {
			
				if ( other != null   && !other.isInvincible() && other.isAlive() &&  other.getLayer() != layer) {
					
					Vector3 pos = other.getPosition();
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;

					if ( dist < closestDist ) {

						closestUnit = other;
						
						closestDist = dist;
					}
				
				
				}
			
			}
		}
		
		return closestUnit;
	}
}
