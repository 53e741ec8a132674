/*
 * Applies damage to this enemy through its EnemyStats. Once health reaches zero or below, it plays
 * the death animation, marks the enemy dead and counts the kill in BattleStats.
 */
using UnityEngine;


public class EnemyDamageHandler : MonoBehaviour {


    void Start()
    {
    }

    void Update()
    {
    }

	public void applyDamage(int damageDealt){

		EnemyStats stats = GetComponent<EnemyStats> ();
		int health = stats.getCurrentHealth ();
		health -= damageDealt;
		stats.setCurrentHealth (health);
        if (health <= 0)
        {
            die();
        }
	}

	public void die(){
		GetComponent<Animator> ().SetBool ("die", true);
		GetComponent<EnemyStats> ().setDead ();
        GameObject.FindGameObjectWithTag("GameController").GetComponent<BattleStats>().enemyKilled();
	}
}
