/*
 * Pressing Space saves a screenshot as screen.png inside Application.dataPath, using the same file
 * name every time.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
	void Update ()
	{
		if( Input.GetKeyDown( KeyCode.Space ) )
		{
			string path = Application.dataPath;
			
			path += "/screen.png";
			Debug.Log("captureScreenshot:" + path );
			Application.CaptureScreenshot( path );
		}
	}
}
