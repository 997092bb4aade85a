/*
 * Spins the object about its local X axis at spinSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
	public float spinSpeed = 45f;
	
	void Update () 
	{
		transform.Rotate(new Vector3( spinSpeed * Time.deltaTime, 0 , 0) );
	}
}
