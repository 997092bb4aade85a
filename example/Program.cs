// The host's part: starts scene 0 and runs frames.
using UnityEngine;

public static class Program
{
	public static void Main( string[] args )
	{
		Engine.load( 0 );
		Engine.step();
	}
}
