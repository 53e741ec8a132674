/*
 * Changes the player's health through PlayerStats. Damage subtracts and, at zero or below, asks
 * BattleEndBehaviour on the GameController for game over. Heal adds, and setCurrentHealth caps the
 * result at maximum health.
 */
using UnityEngine;

public class PlayerDamageController : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    public void applyDamage(int damageDealt)
    {

        PlayerStats stats = GetComponent<PlayerStats>();
        int health = stats.getCurrentHealth();
        health -= damageDealt;

        if (health <= 0)
        {
            die();
        }
        stats.setCurrentHealth(health);
    }

    public void die()
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<BattleEndBehaviour>().GameOver();
    }

    public void applyHeal(int healAmount)
    {

        PlayerStats stats = GetComponent<PlayerStats>();
        int health = stats.getCurrentHealth();

        health += healAmount;

        stats.setCurrentHealth(health);
    }
}
