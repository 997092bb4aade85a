using UnityEngine;

/// <summary>
/// Follows its target along x.
/// </summary>
public class SimpleCamera : MonoBehaviour {

	public Transform target;

	void LateUpdate() {
		if( target ) {
			Vector3 pos = transform.position;
			pos.x = target.position.x;
			transform.position = pos;
		}
	}
}
