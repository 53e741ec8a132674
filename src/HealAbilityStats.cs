/*
 * Computes one heal as a base amount plus bonuses per flower and per light from BattleStats on the
 * GameController, a fixed ten percent, and a chance to double.
 */
using UnityEngine;

/// <summary>
/// Heal amount of the defensive ability. applyHealToPlayer reads it through calculateHeal.
/// </summary>
public class HealAbilityStats : MonoBehaviour
{

    public int BaseHeal = 3000;
    public float RandomizedHeal = 0.1f;
    public float criticalHitChance = 0.05f;

    public string type = "Defensive";

    public int attackDamagePerFlower = 13;
    public int attackDamagePerLight = 56;

    void Start()
    {
    }

    void Update()
    {
    }

    public void playInstigatorParticles(Transform location){

	}

    public void playReceiverParticles(Transform location)
    {

    }

    public int calculateHeal()
    {
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");

        int flowers = controller.GetComponent<BattleStats>().flowers;
        int lights = controller.GetComponent<BattleStats>().lights;

        // With defaults, 2 flowers and 1 light give 3000 + 26 + 56 + 300 = 3382, or 6764 on a
        // doubled roll.
        int calculatedHeal = BaseHeal + (attackDamagePerFlower * flowers) + (attackDamagePerLight * lights) + (int)(BaseHeal * RandomizedHeal);
        // At 0.05 this doubles on 5 of 100 rolls.
        if (Random.Range(0, 100) < criticalHitChance * 100)
        {
            calculatedHeal = calculatedHeal * 2;
        }

        return calculatedHeal;
    }
}
