/*
 * Loops this object 2 units along x and back with iTween.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {

	
	private void Start(){		
		iTween.MoveBy(gameObject,iTween.Hash("x",2,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}
}
