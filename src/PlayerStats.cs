/*
 * Holds the player's battle health and three actions, indexed 0 special, 1 melee and 2 defensive.
 * Start derives maximum health from the flowers and lights stored in DataContainer. It then
 * resumes the saved health, or starts at full health when that saved value is zero.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{

    public int baseHealth = 500;
    public int healthPerFlower = 98;
    public int healthPerLight = 21;

    public GameObject specialAttack;
    public GameObject meleeAttack;
    public GameObject defensiveAbility;

    private int _currentHealth;
    private int _maxHealth;

    private int _numberOfFlowers;
    private int _numberOfLights;

    private GameObject[] _attackArray = new GameObject[3];

    void Start()
    {
        _numberOfFlowers = DataContainer.Instance.playerFlowers;
        _numberOfLights = DataContainer.Instance.playerLight;

        // With defaults, 2 flowers and 3 lights give 500 + 196 + 63 = 759.
        _maxHealth = baseHealth + (_numberOfFlowers * healthPerFlower) + (_numberOfLights * healthPerLight);

        if (DataContainer.Instance.playerHealth != 0)
        {
            _currentHealth = DataContainer.Instance.playerHealth;
        }
        else
        {
            _currentHealth = _maxHealth;
        }
        _attackArray[0] = specialAttack;
        _attackArray[1] = meleeAttack;
        _attackArray[2] = defensiveAbility;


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
        // Caps healing at the maximum; values below zero are kept.
        if (newHealth > _maxHealth)
        {
            _currentHealth = _maxHealth;
        }
        else
        {
            _currentHealth = newHealth;
        }
    }

    public GameObject getAttackFromIndex(int index)
    {
        return _attackArray[index];
    }

    public float getHealthPercentage()
    {
        // The float division keeps fractions, so 380 of 759 gives about 50.07.
        return (((float)_currentHealth / _maxHealth) *100.00f);
    }

}
