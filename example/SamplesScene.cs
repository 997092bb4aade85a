// Scene 3: the tween library's samples: a mover, a rotator and the info panel with its link.
using UnityEngine;

public static class SamplesScene
{
	public static void build()
	{
		Build.obj( "MoveSample", null, 0, 0, 0 ).AddComponent<MoveSample>();
		Build.obj( "RotateSample", null, 3, 0, 0 ).AddComponent<RotateSample>();
		Build.obj( "SampleInfo", null ).AddComponent<SampleInfo>();
	}
}
