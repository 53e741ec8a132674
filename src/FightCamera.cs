/*
 * Camera component whose Start and Update run no code.
 */
using UnityEngine;

public class FightCamera : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
    }
}
