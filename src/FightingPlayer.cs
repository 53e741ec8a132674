/*
 * While HandlePlayerTurn on the assigned controller is choosing an attack, holding Submit sets the
 * animator to attack with the index FightInterface currently holds. Releasing Submit clears the
 * attack flag.
 */
using UnityEngine;

public class FightingPlayer : MonoBehaviour
{
    private Animator animator;
    private bool moving;

    public GameObject controller;

    private int nextIdle;

    private int lightCount;
    private int flowerCount;

    void Start()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void OnGUI()
	{ 

	}

	void Update () 
	{
		if (controller.GetComponent<HandlePlayerTurn> ().chooseAttack) 
		{
            if (Input.GetAxis("Submit") > 0)
            {
                animator.SetBool("doAttack", true);
                animator.SetInteger("attack", controller.GetComponent<FightInterface>().attackIndex);
            }
            else
            {
                animator.SetBool("doAttack", false);
            }			
		}
	
	}
}
