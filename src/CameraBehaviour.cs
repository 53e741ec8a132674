/*
 * Switches which of five scene cameras renders. Each activate method disables the camera passed
 * in, enables its target and records the target as active, so callers pass getActiveCamera() to
 * hand over from the current one. Start fills the enemy array and records the overview camera as
 * active, so it has to run before activateEnemyCamera or getActiveCamera are used.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{

    public Camera OverLookCamera;
    public Camera PlayerCamera;
    public Camera Enemy1Camera;
    public Camera Enemy2Camera;
    public Camera Enemy3Camera;

    Camera _activeCamera;

    Camera[] _enemyCameras = new Camera[3];

    void Start()
    {
        _enemyCameras[0] = Enemy1Camera;
        _enemyCameras[1] = Enemy2Camera;
        _enemyCameras[2] = Enemy3Camera;

        _activeCamera = OverLookCamera;
    }

    void Update()
    {
    }

    public void activateOverLookCamera(Camera toDeactivate)
    {
        toDeactivate.GetComponent<Camera>().enabled = false;
        OverLookCamera.GetComponent<Camera>().enabled = true;

        _activeCamera = OverLookCamera;
    }

    public void activatePlayerCamera(Camera toDeactivate)
    {
        toDeactivate.GetComponent<Camera>().enabled = false;
        PlayerCamera.GetComponent<Camera>().enabled = true;

        _activeCamera = PlayerCamera;
    }

    /// <summary>
    /// index picks one of the three enemy cameras, 0 to 2, in the order Start stored them.
    /// </summary>
    public void activateEnemyCamera(int index, Camera toDeactivate)
    {
        toDeactivate.GetComponent<Camera>().enabled = false;
        _enemyCameras[index].GetComponent<Camera>().enabled = true;

        _activeCamera = _enemyCameras[index];
    }

    public Camera getActiveCamera()
    {
        return _activeCamera;
    }
}
