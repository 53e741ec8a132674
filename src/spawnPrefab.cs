/*
 * Drops the prefab onto the terrain below this object, and deletes the enemies entry whose key
 * matches this object's name.
 */
using UnityEngine;

public class spawnPrefab : MonoBehaviour {
	public GameObject prefab;

	void Start () {
	
	}

	void Update () {
	
	}

	public void spawnAtMyPosition() {

		Vector3 position = transform.position;
		position.y = Terrain.activeTerrain.SampleHeight (position) + Terrain.activeTerrain.GetPosition().y;
		Instantiate (prefab, position, transform.rotation);

	}

	public void deleteMe() {
			DataContainer.Instance.enemies.Remove (name);
	}
}
