/*
 * Resolves the player's chosen action on the battle controller. applyDamageToEnemy reads the enemy
 * and attack indices from HandlePlayerTurn and looks them up through EnemySpawner and PlayerStats.
 * It then scales and reduces the damage, applies it to the enemy, checks BattleStats for a won
 * battle and spawns a hurt effect. applyHealToPlayer asks the player's defensive ability for a
 * heal amount and gives it to the player with a heal effect.
 */
using UnityEngine;

public class DamageHandler : MonoBehaviour
{

    public GameObject hurtEffect;
    public GameObject healEffect;

    void Start()
    {
    }

    void Update()
    {
    }

    void applyDamageToEnemy()
    {
        //Handling Damage Calculation
        int enemyToAttackIndex = GetComponent<HandlePlayerTurn>().enemyIndex;
        int chosenAttackIndex = GetComponent<HandlePlayerTurn>().attackIndex;
        
        GameObject enemyToAttack = (GameObject)GetComponent<EnemySpawner>().getEnemyFromIndex(enemyToAttackIndex);
        GameObject chosenAttack = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>().getAttackFromIndex(chosenAttackIndex);

        int damageDealt = chosenAttack.GetComponent<AttackStats>().calculateDamage();
        string enemyType = enemyToAttack.GetComponent<EnemyStats>().Type;
        string attackType = chosenAttack.GetComponent<AttackStats>().type;

        // An attack whose type differs from the enemy's type deals double, so a Special attack of
        // 150 on a Melee enemy becomes 300.
        if(!enemyType.Equals(attackType))
        {
            damageDealt = damageDealt * 2;
        }
        // Defence above the damage leaves no damage, never a heal.
        damageDealt = damageDealt - GetComponent<BattleStats>().enemyDefense;
        if(damageDealt < 0)
        {
            damageDealt = 0;
        }

        enemyToAttack.GetComponent<EnemyDamageHandler>().applyDamage(damageDealt);

        Debug.Log("Damaged Enemy " + enemyToAttack + " at Index " + enemyToAttackIndex + " for " + damageDealt + " Damage!");
        Debug.Log("His HP now count "+enemyToAttack.GetComponent<EnemyStats>().getCurrentHealth());

        // A lethal hit makes applyDamage call BattleStats.enemyKilled, so the count checked here
        // already includes this enemy and the killing blow can end the battle.
        if(GetComponent<BattleStats>().getEnemiesKilled() >= GetComponent<BattleStats>().getEnemiesSpawned())
        {
            GetComponent<BattleEndBehaviour>().BattleWon();
        }

        Instantiate(hurtEffect, enemyToAttack.transform.position, enemyToAttack.transform.rotation);
    }

    void applyHealToPlayer()
    {
        //Handling Heal Calculation
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        GameObject healAbility = player.GetComponent<PlayerStats>().defensiveAbility;

        player.GetComponent<PlayerDamageController>().applyHeal(healAbility.GetComponent<HealAbilityStats>().calculateHeal());

        Instantiate(healEffect, player.transform.position,Quaternion.Euler(0, -22.83643f, 0));
    }
}
