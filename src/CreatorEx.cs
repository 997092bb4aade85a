/*
 * Spawns at most one prefab at this object's position on Awake. Android gets prefabDroid, iPhone
 * players get prefabIOS, and every other platform gets prefab. Nothing is spawned if the chosen
 * field is unassigned.
 */
using UnityEngine;

// Creates an object at runtime when initiated by other scripts
public class CreatorEx : MonoBehaviour {
  public GameObject prefabDroid;
  public GameObject prefabIOS;
  public GameObject prefab;

  public void Awake () {
    if( Application.platform == RuntimePlatform.Android ) {
        if( prefabDroid ) {
          Instantiate( prefabDroid, transform.position, Quaternion.identity );
        }
    } else if( Application.platform == RuntimePlatform.IPhonePlayer ) {
        if( prefabIOS ) {
          Instantiate( prefabIOS, transform.position, Quaternion.identity );
        }
    } else {
      if( prefab ) {
        Instantiate( prefab, transform.position, Quaternion.identity );
      }
    }
  }
}
