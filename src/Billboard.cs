/*
 * Each frame turns this object to match the main camera's facing and up direction.
 */
using UnityEngine;


public class Billboard : MonoBehaviour
{
    private void Update()
    {
        Camera cam = Camera.main;
        transform.LookAt(transform.position + cam.transform.rotation * Vector3.forward, cam.transform.rotation * Vector3.up);
    }
}
