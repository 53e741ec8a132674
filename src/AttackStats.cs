/*
 * Computes one player attack from a base value, bonuses per flower and per light read from
 * BattleStats on the GameController, a random spread and a chance to double.
 */
using UnityEngine;

public class AttackStats : MonoBehaviour {

    public int BaseDamage = 100;
    public float RandomizedDamage = 0.1f;
    public float criticalHitChance = 0.05f;

    public int attackDamagePerFlower = 13;
    public int attackDamagePerLight = 56;

    public string type = "Special";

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

    public int calculateDamage()
    {
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");

        int flowers = controller.GetComponent<BattleStats>().flowers;
        int lights = controller.GetComponent<BattleStats>().lights;

        // Random.Range with ints excludes its max, so the defaults give a spread of 0 to 9; with 2
        // flowers and 1 light the sum is 100 + 26 + 56 + 0..9, from 182 to 191.
        int calculatedDamage = BaseDamage + (attackDamagePerFlower*flowers) + (attackDamagePerLight*lights) + Random.Range(0,(int)(BaseDamage * RandomizedDamage));
        // At the default 0.05 this doubles on 5 of the 100 possible rolls.
        if(Random.Range(0,100)< criticalHitChance*100)
        {
            calculatedDamage = calculatedDamage*2;
        }

        return calculatedDamage;
    }
}
