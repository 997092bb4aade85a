/*
 * Adds a GUIRect to every descendant at any depth that has a GUITexture but no GUIRect yet, so
 * each of them can be moved with iTween.
 */
using UnityEngine;

// Used to iTween guiTextures easily
public class GuiRectHelper : MonoBehaviour {
	void Awake () {
    doChild( transform );
	}
	
  void doChild ( Transform t ) {
    for( int ii = 0; ii < t.childCount; ++ii ) {
      Transform child = t.GetChild( ii );
			
      GUITexture gt = child.GetComponent<GUITexture>();
      GUIRect gr    = child.GetComponent<GUIRect>();
			
      if( child && gt && gr == null ) {
        child.gameObject.AddComponent<GUIRect>();
      }
			
      doChild( child );
    }
  }
}
