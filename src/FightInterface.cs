/*
 * Lets the vertical axis step a selection through three attacks and shows the choice by making
 * only the matching focus image opaque. updateAttackSelectionIndex must be called every frame.
 * switched lets one push of the stick move the selection once, and it clears only when the axis
 * returns to exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightInterface : MonoBehaviour {

    public Image attack1focus;
    public Image attack2focus;
    public Image attack3focus;

	[HideInInspector]
	public int attackIndex;
    private Color visible;
    private Color invisible;

    private bool switched;

    void Start()
    {
        switched = false;
		attackIndex = 0;
        // Both colours are a plain white tint that differs only in alpha, so a focus image is
        // either shown untinted or fully transparent.
        visible = new Color(1f, 1f, 1f, 1f);
        invisible = new Color(1f, 1f, 1f, 0f);
    }

    void OnGUI()
    {
    }


	void Update () 
	
	{
		

	}

    public int updateAttackSelectionIndex()
    {
        //Check axis
        if (Input.GetAxis("Vertical") < 0 && !switched)
        {
            // Down steps forward with wrap, so index 2 becomes 0.
            attackIndex = ++attackIndex % 3;
            switched = true;
        } 
        else if (Input.GetAxis("Vertical") > 0 && !switched)
        {
            // Up steps back, wrapping 0 to 2.
            attackIndex--;
            if (attackIndex < 0)
            {
                attackIndex = 2;
            }
            switched = true;
        }
        else if (Input.GetAxis("Vertical") == 0 && switched)
        {
            switched = false;
        }
        switch (attackIndex)
        {
            case 0:
                attack1focus.color = visible;
                attack2focus.color = invisible;
                attack3focus.color = invisible;
                break;

            case 1:
                attack1focus.color = invisible;
                attack2focus.color = visible;
                attack3focus.color = invisible;
                break;

            case 2:
                attack1focus.color = invisible;
                attack2focus.color = invisible;
                attack3focus.color = visible;
                break;
        }
        return attackIndex;
    }
}
