/*
 * Runs the enemies' turn for the first enemyCounter spawned enemies, clearing each one's attack
 * flag. A living Defensive enemy raises the shared enemy defence in BattleStats. Any other living
 * enemy plays an attack animation chosen by prefab name and damages the player by its calculated
 * damage.
 */
using UnityEngine;

public class HandleEnemyTurn : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
    }

    public void initializeTurn(int enemyCounter)
    {
        for(int i = 0; i< enemyCounter; i++)
        {

            GameObject enemy = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(i);

            Animator enemyAnimator = enemy.GetComponent<Animator>();


            enemyAnimator.SetBool("doAttack", false);

            
            if (enemy.GetComponent<EnemyStats>().isAlive())
            {
                if (enemy.GetComponent<EnemyStats>().Type == "Defensive")
                {
                    int enemyDefenseIncrease = enemy.GetComponent<EnemyStats>().increaseDefense();
                    GetComponent<BattleStats>().enemyDefense += enemyDefenseIncrease;
                }
                else
                {
                    // Strips the prefab_ prefix and the (Clone) suffix that Instantiate adds, so
                    // prefab_tank(Clone) becomes tank.
                    string enemyName = enemy.name.Replace("prefab_", string.Empty).Replace("(Clone)", string.Empty);
                    Debug.Log("type:["+enemyName+"]");
                    if (enemyName == "tank")
                    {
                        Debug.Log("play tank_spell");
                        enemyAnimator.Play("tank_spell");
                        
                    }
                    else if (enemyName == "fighter")
                    {
                        Debug.Log("play fighter_roaring");
                        enemyAnimator.Play("fighter_roaring");
                        
                    }
                    else if (enemyName == "mage")
                    {
                        Debug.Log("play mage_attack");
                        enemyAnimator.Play("mage_attack");
                        
                    }
                    

                    // Damage is applied even when the name matches none of the three animations.
                    GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDamageController>().applyDamage(enemy.GetComponent<EnemyStats>().calculateDamage());

                }
            }
        }
    }
}
