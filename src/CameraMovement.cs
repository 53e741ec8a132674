using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private Vector3 _targetLookat;

    void Start()
    {
    }

    void Update()
    {

        // Re-aiming around the sideways step makes the camera circle the target.
        this.transform.LookAt(_targetLookat);
        this.transform.Translate(Vector3.right*Time.deltaTime);
        this.transform.LookAt(_targetLookat);

    }

    public void setTargetLookAt(Vector3 target)
    {
        _targetLookat = target;
    }
}
