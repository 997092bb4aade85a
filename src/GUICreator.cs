/*
 * On Start, spawns the GUI prefab that exactly matches the screen size, or guiUnknown when no size
 * matches. It then deactivates, with their children, each scene object named in objectsToDisable.
 */
using UnityEngine;

// Creates specific GUI based on resolution AND disables specified objects
public class GUICreator : MonoBehaviour {
  public GameObject gui1024x768;
  public GameObject gui960x640;
  public GameObject gui480x320;
  public GameObject guiUnknown;
	
  public string[]   objectsToDisable;
	
  public void Start() {
    // Width and height must both match. For example, 1136x640 matches no case and falls through to
    // guiUnknown.
    if( 480 == Screen.width && 320 == Screen.height ) {
      Instantiate( gui480x320, Vector3.zero, Quaternion.identity );
    } else if( 960 == Screen.width && 640 == Screen.height ) {
      Instantiate( gui960x640, Vector3.zero, Quaternion.identity );
    } else if( 1024 == Screen.width && 768 == Screen.height ) {
      Instantiate( gui1024x768, Vector3.zero, Quaternion.identity );
    } else {
      Instantiate( guiUnknown, Vector3.zero, Quaternion.identity );
    }
	  
    for( int ii = 0; ii < objectsToDisable.Length; ++ii ) {
      // Names that find no object are skipped.
      GameObject o = GameObject.Find( objectsToDisable[ii] );
      if( o ) {
        o.SetActiveRecursively( false );
      }
    }
  }
}
