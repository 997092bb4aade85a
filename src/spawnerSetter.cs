using UnityEngine;

public class SpawnerSetter : MonoBehaviour
{
	public Spawner2[] spawners;

	/// <summary>
	/// The level is clamped but not used; only the first spawner is switched on, and the chain does
	/// the rest.
	/// </summary>
	void Start ()
	{
		int level = GlobalShop.getCurrentLevel( GlobalShop.Constants.CURRENT_LEVEL );
		if( level < 0 )
		{
			level = 0;	
		}

		spawners[0].turnOn();

	}
	
	void Update ()
	{
	}
}
