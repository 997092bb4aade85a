using UnityEngine;

// Creates an object at runtime when initiated by other scripts
public class Creator : MonoBehaviour {
  public GameObject prefab;

  /// <summary>
  /// Spawns once at this position with no rotation; an unset prefab spawns nothing.
  /// </summary>
  public void Awake () {
    if( prefab ) {
      Instantiate( prefab, transform.position, Quaternion.identity );
    }
  }
}
