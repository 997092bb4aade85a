using UnityEngine;

/// <summary>
/// Where enemies come onto the field. A spawned copy becomes an enemy before its Start runs.
/// </summary>
public class SpawnBase : MonoBehaviour {

	public int enemyLayer = 10;

	public GameObject spawn( GameObject prefab ) {
		GameObject go = (GameObject)Instantiate( prefab, transform.position, Quaternion.identity );
		BaseUnit unit = go.GetComponent<BaseUnit>();
		if( unit ) {
			unit.addEnemyTag();
			unit.changeLayer( enemyLayer );
			unit.changeMaterail();
		}
		return go;
	}
}
