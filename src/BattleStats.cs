/*
 * Holds per-battle counters: flowers and lights are copied from DataContainer when Start runs,
 * while the enemy spawn total and kill count are written and read through the setter, increment
 * and getter methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleStats : MonoBehaviour { 
    
    public int flowers;
    public int lights;
    public int enemyDefense;

    int enemiesSpawned = 0;
    int enemiesKilled = 0;
	// Use this for initialization
	void Start () {
        flowers = DataContainer.Instance.playerFlowers;
        lights = DataContainer.Instance.playerLight;
	} 
	
	// Update is called once per frame
	void Update () {
     
    }
    public void setEnemiesSpawned(int count) {
        enemiesSpawned = count;
    }
    /// <summary>
    /// Adds one per call, with no bound against enemiesSpawned.
    /// </summary>
    public void enemyKilled() {
        enemiesKilled++;
    }
    public int getEnemiesSpawned()
    {
        return enemiesSpawned;
    }
    public int getEnemiesKilled()
    {
        return enemiesKilled;
    }
   
}
