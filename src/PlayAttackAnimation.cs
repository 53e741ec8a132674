/*
 * Component whose Start, Update and attack methods run no code.
 */
using UnityEngine;

public class PlayAttackAnimation : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
    public void attack()
    {
    }
}
