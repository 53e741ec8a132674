/*
 * Orbits the camera around the target. Update accumulates pitch and yaw from stick and mouse input
 * and widens the field of view with pitch; LateUpdate applies them from the offset stored on the
 * first roaming load.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour {
	public GameObject target, container;
	private Vector2 cameraRotation;
	private Camera theCamera;

	void Start () {
		theCamera = GetComponent<Camera>();
		if (DataContainer.Instance.initialRoamingState) {
			DataContainer.Instance.cameraOffset = transform.position - target.transform.position;
		}
	}

	void Update () {
		cameraRotation.y += Input.GetAxis ("RightH") + Input.GetAxis ("Mouse X") * 2;
		cameraRotation.x += Input.GetAxis ("RightV") * 1.7f - Input.GetAxis ("Mouse Y") * 2.6f;
		cameraRotation.x = Mathf.Clamp (cameraRotation.x, 25, 65);
		// Pitch 45 gives (45−25)/40 = 0.5, so the field of view is 60.
		theCamera.fieldOfView = Mathf.Lerp(55, 65, (cameraRotation.x - 25) / 40);
	}

	void LateUpdate () {
		// Starting from the base offset each frame applies the accumulated angles once instead of
		// compounding them.
		Vector3 position = DataContainer.Instance.cameraOffset + target.transform.position;
		transform.position = position;
		transform.RotateAround (target.transform.position, container.transform.right, cameraRotation.x);
		transform.RotateAround (target.transform.position, Vector3.up, cameraRotation.y);
		transform.LookAt (target.transform);
	}
}
