/*
 * On Start, deactivates every direct child, with its children, except objectToEnable.
 */
using UnityEngine;

// Used to show/hide pause GUI contents
public class GUIPaused : MonoBehaviour {
  public GameObject objectToEnable;
	
  void Start () {
    for( int ii = 0; ii < transform.GetChildCount(); ++ii ) {
      GameObject o = transform.GetChild( ii ).gameObject;
      if( o != objectToEnable ) {
        o.SetActiveRecursively( false );
      }
    }
  }
	
  void Update () {
	}
}
