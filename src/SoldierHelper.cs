using UnityEngine;

/// <summary>
/// Static cache of units. Lookups see only what getUnits last captured, and after clearUnits every
/// query finds nothing.
/// </summary>
public class SoldierHelper : MonoBehaviour {

	
	private static BaseUnit []m_baseUnits;
	
	public static void clearUnits() {
		m_baseUnits = null;
	}

	public static void getUnits() {
		m_baseUnits = (BaseUnit []) FindObjectsOfType(typeof(BaseUnit));
	}
	
	/// <summary>
	/// Picks the ally with the lowest health fraction, not the nearest one. currentPos is ignored.
	/// Healers, the caller itself and invincible units are skipped, so full-health allies can still
	/// be chosen.
	/// </summary>
	public static BaseUnit findClosestAlly(BaseUnit unit, Vector3 currentPos, int layer) {
		
		float closestDist = 1000000f;
		BaseUnit closestUnit = null;
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit tag in m_baseUnits ) {
				if ( tag != null && tag != unit && tag.isAlive() && tag.isHealer == false &&  !tag.isInvincible() && tag.getLayer() == layer ) {
					float healthScalar = tag.getHealthAsScalar();
					
						if ( healthScalar < closestDist ) {
							closestUnit = tag;
							closestDist = healthScalar;
						}
				}
				
			
			}
		}
		
		return closestUnit;
	}
	
	public static void healArea(Vector3 currentPos, float aoe, int layer, float damage) {
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit tag in m_baseUnits ) {
				if ( tag != null  && tag.isAlive()  &&  !tag.isInvincible() &&  tag.getLayer() == layer ) {
					
					Vector3 pos = tag.getPosition();
					// The check uses horizontal distance only, because height is flattened to the
					// caster's y.
					pos.y = currentPos.y;
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;

					if ( dist < aoe ) {
						
						Debug.Log("heal" + tag.name);	
						tag.heal(damage);
					}
				}
			
			}
		}
		
	}
	
	public static void damageArea(Vector3 currentPos, float aoe, int layer, float damage) {
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit tag in m_baseUnits ) {
				// Hits every layer except the caster's own, so friendly units are spared.
				if ( tag != null  && tag.isAlive()  &&  !tag.isInvincible() &&  tag.getLayer() != layer ) {
					
					Vector3 pos = tag.getPosition();
					pos.y = currentPos.y;
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;
					
					if ( dist < aoe ) {
						tag.damage(damage);
					}
					

				}
			
			}
		}
		
	}
	
	
	
	public static BaseUnit findClosestEnemy(Vector3 currentPos, int layer) {
		
		float closestDist = 1000000f;
		BaseUnit closestUnit = null;
			
		
		if ( m_baseUnits != null ) {
			
			foreach( BaseUnit tag in m_baseUnits ) {
			
				// Allies share a layer, so any other layer counts as hostile. Distance is full 3D
				// here, while attack checks use only x.
				if ( tag != null   && !tag.isInvincible() && tag.isAlive() &&  tag.getLayer() != layer) {
					
					Vector3 pos = tag.getPosition();
					
					Vector3 delta = currentPos - pos;
					float dist = delta.magnitude;

					if ( dist < closestDist ) {

						closestUnit = tag;
						
						closestDist = dist;
					}
				
				
				}
			
			}
		}
		
		return closestUnit;
	}
}
