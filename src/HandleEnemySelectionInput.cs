/*
 * Moves the enemy selection left and right over the spawned enemies, skipping dead ones, and
 * places the object named SelectionMarker on the chosen enemy. It reads enemies by index through
 * EnemySpawner and kill counts from BattleStats on the same object. enableInput lets one push of
 * the horizontal axis move one step, and it turns back on only when the axis rests between -0.3
 * and 0.3.
 */
using UnityEngine;


public class HandleEnemySelectionInput : MonoBehaviour
{

    public int maxIndices = 3;

    private int _index;

    private bool enableInput = true;

    void Start()
    {
    }

    void Update()
    {
    }

    public void resetEnemySelection()
    {
        _index = 0;
        // The search runs only while some enemy lives, so the loop has one to stop at.
        if(GetComponent<BattleStats>().getEnemiesKilled() < GetComponent<BattleStats>().getEnemiesSpawned())
        {
            // Check if enemy at index is alive. If not, set to next alive
            GameObject enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            
            while (enemyTest.GetComponent<EnemyStats>().isAlive() == false)
            {
                _index = (_index + 1) % maxIndices;
                enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            }
        }
        // maxIndices is set from the spawned count only after the search, so that search wraps
        // with the value left by the previous call, or the default 3.
        maxIndices = GetComponent<EnemySpawner>().getInstanciatedEnemiesCount();
    }

    public int updateEnemySelectionIndex()
    {
        //Check axis
        if (enableInput && Input.GetAxis("Horizontal") >= 0.5)
        {
            _index = (_index + 1) % maxIndices;
            GameObject enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            while(enemyTest.GetComponent<EnemyStats>().isAlive() == false)
            {
                _index = (_index + 1) % maxIndices;
                enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            }
            enableInput = false;
        }

        if (enableInput && Input.GetAxis("Horizontal") <= -0.5)
        {
            _index--;
            if (_index < 0)
            {
                _index = maxIndices - 1;
            }

            // Check if enemy at index is alive. If not, select next alive enemy
            GameObject enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            // Moving left keeps stepping left past dead enemies. With three enemies and index 0
            // dead, pressing left from 1 lands on 2 after wrapping.
            while (enemyTest.GetComponent<EnemyStats>().isAlive() == false)
            {
                _index--;
                if (_index < 0)
                {
                    _index = maxIndices - 1;
                }
                enemyTest = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
            }
            enableInput = false;
        }

        if (Input.GetAxis("Horizontal") >= -0.3 && Input.GetAxis("Horizontal") <= 0.3)
        {
            enableInput = true;
        }

        // Move the Selection Marker to the position of the selected enemy
        GameObject selectionMarker = GameObject.Find("SelectionMarker");
        GameObject enemyToSelect = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(_index);
        selectionMarker.transform.position = enemyToSelect.transform.position;

        return _index;
    }


}
