/*
 * Scales a rect's position and size by separate x and y factors.
 */
using UnityEngine;

public class Resizer
{
	public static Rect resizeRect( Rect rect, float scaleX, float scaleY )
	{
		return new Rect( rect.x * scaleX, rect.y * scaleY, rect.width * scaleX, rect.height * scaleY );
	}
}
