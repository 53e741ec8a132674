/*
 * Places one battle's enemies at three fixed spawn points, each a random pick from three enemy
 * prefabs, and keeps them by index for the other battle components. spawnEnemy sets the spawned
 * count and reports it to BattleStats. getEnemyFromIndex returns instances in spawn-point order,
 * so index 0 is the enemy at enemySpawn1.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    public int numberOfInstanciatedEnemies = 0;
    public bool spawnBoss = false;

    private PlayMakerFSM _playmaker;
    private Object[] _enemies;
    private GameObject[] _enemyTypes;
    private Transform[] _spawnPoints;
    public GameObject enemySpawn1;
    public GameObject enemySpawn2;
    public GameObject enemySpawn3;
    public GameObject enemyType0;
    public GameObject enemyType1;
    public GameObject enemyType2;

    private int _numberOfAliveEnemies;

    public int maxNumberOfEnemies = 3;

    void Start()
    {
    }

    void Update()
    {
    }

    void spawnEnemy(int enemyCounter)
    {
        numberOfInstanciatedEnemies = enemyCounter;
        // A boss battle spawns exactly one enemy, whatever count was passed.
        if(spawnBoss)
        {
            numberOfInstanciatedEnemies = 1;
        }

        GetComponent<BattleStats>().setEnemiesSpawned(numberOfInstanciatedEnemies);

        _spawnPoints = new Transform[maxNumberOfEnemies];

        _enemies = new Object[numberOfInstanciatedEnemies];

        _spawnPoints[0] = enemySpawn1.transform;
        _spawnPoints[1] = enemySpawn2.transform;
        _spawnPoints[2] = enemySpawn3.transform;

        _enemyTypes = new GameObject[maxNumberOfEnemies];
        _enemyTypes[0] = enemyType0; 
        _enemyTypes[1] = enemyType1;
        _enemyTypes[2] = enemyType2;

        for (int i = 0; i < numberOfInstanciatedEnemies; i++)
        {
    
            //Spawn the prefab on the specified spawnpoint with corresponding rotation:
            _enemies[i] = Instantiate(_enemyTypes[Random.Range(0,maxNumberOfEnemies)], _spawnPoints[i].position, _spawnPoints[i].rotation);
        }

        // Mark all Spawned Enemies as Alive
        _numberOfAliveEnemies = numberOfInstanciatedEnemies;

    }

    public int getAliveEnemiesCount()
    {
        return _numberOfAliveEnemies;
    }

    public int getInstanciatedEnemiesCount()
    {
        return numberOfInstanciatedEnemies;
    }

    public Object getEnemyFromIndex(int index)
    {
        return _enemies[index];
    }
}
