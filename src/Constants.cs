using UnityEngine;

public class Constants
{
	// The GUI is laid out for this screen size.
	public static float LAYOUT_WIDTH = 960;
	public static float LAYOUT_HEIGHT = 640;

	/// <summary>
	/// Screen size over the layout size, e.g. 480 x 320 gives (0.5, 0.5).
	/// </summary>
	public static Vector2 getScreenScalar()
	{
		return new Vector2( Screen.width / LAYOUT_WIDTH, Screen.height / LAYOUT_HEIGHT );
	}
}
