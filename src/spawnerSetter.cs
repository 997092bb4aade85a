using UnityEngine;

public class SpawnerSetter : MonoBehaviour
{
	public Spawner2[] spawners;

	/// <summary>
	/// Only the first spawner is switched on, and the chain does the rest.
	/// </summary>
	void Start ()
	{
		spawners[0].turnOn();

	}
	
	void Update ()
	{
	}
}
