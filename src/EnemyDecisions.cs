/*
 * Enemy component whose Start, Update and makeMoveDecision run no code.
 */
using UnityEngine;

public class EnemyDecisions : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    void makeMoveDecision()
    {

    }
}
