/*
 * Holds an enemy's health, type and alive flag and computes its attack and defence values. Start
 * reads flowers and lights from BattleStats on the GameController once, and these scale both
 * maximum health and later damage. setCurrentHealth caps at that maximum but keeps values below
 * zero. setDead is the only way the flag turns false.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{

    public int baseHealth = 500;

    public string Type = "Melee";

    public int baseDamage = 100;
    public float randomizedDamage = 0.1f;
    public float criticalHitChance = 0.05f;

    public float increaseDefenseBy = 20;

    public int healthPerLight = 10;
    public int healthPerFlower = 10;

    public int attackDamagePerFlower = 5;
    public int attackDamagePerLight = 5;

    private int _currentHealth;
    private int _maxHealth;
    private bool _isAlive = true;

    private GameObject _controller;

    private int _numberOfFlowers;
    private int _numberOfLights;

    void Start()
    {
        _controller = GameObject.FindGameObjectWithTag("GameController");
        _numberOfFlowers = _controller.GetComponent<BattleStats>().flowers;
        _numberOfLights = _controller.GetComponent<BattleStats>().lights;

        // With defaults, 3 flowers and 2 lights start both values at 500 + 30 + 20 = 550.
        _currentHealth = _maxHealth = baseHealth + (_numberOfFlowers * healthPerFlower) + (_numberOfLights * healthPerLight);
    }

    void Update()
    {
    }

    public int getCurrentHealth()
    {
        return _currentHealth;
    }

    public void setCurrentHealth(int newHealth)
    {
        if (newHealth > _maxHealth)
        {
            _currentHealth = _maxHealth;
        }
        else
        {
            _currentHealth = newHealth;
        }
    }

    public bool isAlive()
    {
        return _isAlive;
    }

    public void setDead()
    {
        _isAlive = false;
    }

    public int calculateDamage()
    {
        // Unlike the player's attack, the spread here is fixed rather than random: 100 * 0.1 adds
        // exactly 10.
        int calculatedDamage = baseDamage + (attackDamagePerFlower * _numberOfFlowers) + (attackDamagePerLight * _numberOfLights) + (int)(baseDamage * randomizedDamage);

        // Range(0,100) yields 0 to 99; at 0.05 the test passes for 0 to 4, which is five values in
        // a hundred.
        if (Random.Range(0, 100) < criticalHitChance * 100)
        {
            calculatedDamage = calculatedDamage * 2;
        }

        return calculatedDamage;
    }

    public int increaseDefense()
    {
        // With defaults this is 20 + (int)(20 * 0.1) = 22 defence per call.
        int calculatedDefense = (int)increaseDefenseBy + (int)(increaseDefenseBy * randomizedDamage);

        return calculatedDefense;
    }
}
