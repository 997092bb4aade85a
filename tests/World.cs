using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>Loads a scene into the one engine world the tests share.</summary>
public static class World
{
	public const int TEST_SCENE = 99;

	public static void load( Action builder )
	{
		Engine.reset();
		Engine.register( TEST_SCENE, builder );
		Engine.load( TEST_SCENE );
		Engine.step();
	}

	public static void tapAt( float x, float y, float seconds = 0 )
	{
		Host.tapAt( new Vector3( x, y, 0 ), seconds );
	}
}

/// <summary>Records the ids that reach it as onPressCBF.</summary>
public class PressRecorder : MonoBehaviour
{
	public System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
	void onPressCBF( string id ) { ids.Add( id ); }
}
