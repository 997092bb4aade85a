/*
 * Loops a quarter-turn rotation on x back and forth with iTween.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	private void Start(){		
		iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
	}
}
