/*
 * Each frame moves the object sideways while it keeps aiming at the point given to
 * setTargetLookAt, so it swings around that point.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private Vector3 _targetLookAt;

    void Start()
    {
    }

    void Update()
    {

        this.transform.LookAt(_targetLookAt);
        this.transform.Translate(Vector3.right*Time.deltaTime);
        this.transform.LookAt(_targetLookAt);

    }

    public void setTargetLookAt(Vector3 target)
    {
        _targetLookAt = target;
    }
}
