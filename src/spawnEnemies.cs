/*
 * On the first roaming load, places amountEnemies enemies on distinct child spawn points and
 * records each one by name in DataContainer.enemies. After a battle, it recreates the recorded
 * enemies and flowers instead. Either way, the fog then thins by 0.002 for each flower and each
 * light action.
 */
using UnityEngine;

public class spawnEnemies : MonoBehaviour {
	public int amountEnemies;
	public GameObject EnemyPrefab;
	public GameObject FlowerPrefab;
	int[] usedIdx;

	void Start () {
		if (!DataContainer.Instance.initialRoamingState) {
			spawnFlowers ();
			spawnExistingEnemies ();
		} else {
			// usedIdx holds the child chosen for each enemy index.
			usedIdx = new int[amountEnemies];
			for (int i = 0; i < amountEnemies; i++) {
				spawnEnemy (i);
			}
		}
		// Three flowers and two lights subtract 0.01; the density is floored at 0.
		float fogValueChange = (DataContainer.Instance.playerFlowers + DataContainer.Instance.playerLight)*0.002f;
		if (RenderSettings.fogDensity > fogValueChange) {
			RenderSettings.fogDensity -= fogValueChange;		
		} else {
			RenderSettings.fogDensity = 0;		
		}
	}

	void Update () {
	}

	void spawnExistingEnemies() {
		foreach(var item in DataContainer.Instance.enemies){
			Object enemy = Instantiate (EnemyPrefab, item.Value, Quaternion.Euler (new Vector3 (0, Random.Range(0, 360), 0)));
			// Named by its key, so spawnPrefab.deleteMe finds the entry.
			enemy.name = item.Key;
		}
	}

	void spawnFlowers() {
		foreach(var item in DataContainer.Instance.flowers){
			Instantiate (FlowerPrefab, item.Value, Quaternion.Euler (new Vector3 (0, Random.Range(0, 360), 0)));		
		}
	}

	void spawnEnemy(int index) {
		Terrain terrain = Terrain.activeTerrain;
		float xval, zval;
		if (transform.childCount > 0) {
			int t;
			// Redraws until the child is not taken by an earlier enemy, so amountEnemies must not
			// exceed childCount or the loop never ends.
			do {
				t = Random.Range (0, transform.childCount);
			} while (isUsedIdx(t, index));
			Transform child = transform.GetChild(t);
			xval = child.position.x;
			zval = child.position.z;
			usedIdx[index] = t;
		} else {
			xval = transform.position.x;
			zval = transform.position.z;
		}
		Vector3 position = new Vector3 (xval, 0f, zval);
		position.y = terrain.SampleHeight (position) + terrain.GetPosition().y
			+ 0.1f;
		GameObject thisEnemy = Instantiate (EnemyPrefab, position, Quaternion.Euler (new Vector3 (0, Random.Range(0, 360), 0))) as GameObject;
		// The index suffix keeps the names distinct as dictionary keys.
		thisEnemy.name += index;
		DataContainer.Instance.enemies.Add (thisEnemy.name, position);
	}

	/// <summary>
	/// Only the first amount entries are checked, so unfilled zero entries do not block child 0.
	/// </summary>
	bool isUsedIdx(int index, int amount) {
		for (int i = 0; i < amount; i++) {
			if (usedIdx[i] == index) {
				return true;
			}
		}
		return false;
	}
}
