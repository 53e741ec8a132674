/*
 * Runs the roaming player: movement relative to the camera, footstep sounds, and a frozen state
 * after returning from battle that waits for the player to choose an action. State is shared
 * through DataContainer.Instance. On a return from battle, Start restores the saved position and
 * turns on the freeze. While frozen, negative ActionSelect plants a recorded flower. Positive
 * ActionSelect plays a cast animation whose light effect fades in, then fades out while rising,
 * and the freeze ends once that animation stops. switchToBattle saves the pose before loading the
 * battle scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	public Camera theCamera;
	public float moveSpeed = 10f, turnSpeed = 2f;
	private Animator animator;
	private bool moving = false;
	/// <summary>
	/// Alternates between 0 and 2 each time walking starts and is passed to the animator's nextIdle
	/// parameter.
	/// </summary>
	private int nextIdle = 0;
	/// <summary>
	/// Seconds until the next footstep sound; it counts down only while moving.
	/// </summary>
	private float footstepDelta = 0.3f;

	public Image overlay;
	private Color visible = new Color(1f, 1f, 1f, 1f),
		invisible = new Color(1f, 1f, 1f, 0f);

	public GameObject flowerPrefab;

	[HideInInspector]
	public int health = 0;
	/// <summary>
	/// lightAnimPlaying marks that the cast was started, so the first frame outside the cast state
	/// ends the freeze instead of reading input again.
	/// </summary>
	private bool postFightFreeze = false,
		lightAnimPlaying = false;

	public SpriteRenderer lightEffect;
	private bool lightEffectDecrease = false;
	private Vector3 lightEffectTarget;

	void Start () {
		Debug.Log (DataContainer.Instance.initialRoamingState);
		lightEffect.color = invisible;
		if (!DataContainer.Instance.initialRoamingState) {
			transform.position = DataContainer.Instance.playerRoamingPosition;
			postFightFreeze = true;
			overlay.color = visible;
		} else {
			overlay.color = invisible;
		}
		nextIdle = 0;
		animator = GetComponentInChildren<Animator> ();
	}

	void FixedUpdate () {
		if (postFightFreeze) {
			// Outside the cast state the code either finishes the cast or reads the choice; inside
			// it, the two branches below fade the light in, then out.
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("standing_1H_cast_spell_01 0")) {
				if (lightAnimPlaying) {
					lightAnimPlaying = false;
					postFightFreeze = false;
					lightEffect.color = invisible;

				} else {
					float axAction = Input.GetAxis("ActionSelect");
					if (axAction < 0) {
						Vector3 position = transform.position;
						// SampleHeight is relative to the terrain's origin, so the terrain's own y
						// is added to get a world height.
						position.y = Terrain.activeTerrain.SampleHeight (position) + Terrain.activeTerrain.GetPosition ().y;
						GameObject obj = Instantiate (flowerPrefab, position, Quaternion.Euler (new Vector3 (0, Random.Range (0, 360), 0))) as GameObject;
						// The count suffix keeps names distinct as keys in flowers.
						obj.name += DataContainer.Instance.flowers.Count;
						DataContainer.Instance.flowers.Add (obj.name, obj.transform.position);
						DataContainer.Instance.playerFlowers++;
						overlay.color = invisible;
						postFightFreeze = false;
					} else if(axAction > 0) {
						DataContainer.Instance.playerLight++;
						overlay.color = invisible;
						animator.Play ("standing_1H_cast_spell_01 0");
						lightAnimPlaying = true;
						lightEffect.color = invisible;
						// The light drifts toward a point 1.5 units above where it starts while it
						// fades out.
						lightEffectTarget = lightEffect.transform.position + new Vector3(0f, 1.5f, 0f);
						Debug.Log(transform.position);
						Debug.Log(lightEffectTarget);
					}
				}
			}
			else if(!lightEffectDecrease) {
				// Each step closes a fixed share of the gap to full alpha, which only approaches
				// 1, so a 0.85 threshold is used; with a 0.02 s step, 6% per step reaches 0.85 in
				// about 31 steps.
				lightEffect.color = Color.Lerp (lightEffect.color, visible, (Time.fixedDeltaTime * 3f));
				Debug.Log (lightEffect.color.a);
				if (lightEffect.color.a >= 0.85f) {
					lightEffectDecrease = true;
				}
			}
			else {
				lightEffect.color = Color.Lerp (lightEffect.color, invisible, (Time.fixedDeltaTime * 2f));
				lightEffect.transform.position = Vector3.Lerp(lightEffect.transform.position, lightEffectTarget, Time.fixedDeltaTime);
			}
		}
		else {
			float horizMove = Input.GetAxis ("Horizontal");
			float vertiMove = Input.GetAxis ("Vertical");

			if (horizMove != 0 || vertiMove != 0) {
				if (!moving) {
					animator.SetBool ("move", true);
					moving = true;
					nextIdle ^= 2; // XOR 2 so it will toggle
					animator.SetInteger ("nextIdle", nextIdle);
				}
				Vector3 position = transform.position;
				horizMove *= moveSpeed * Time.deltaTime;
				vertiMove *= moveSpeed * Time.deltaTime;
				// Input is mapped onto the camera's facing, and the vertical part is dropped so a
				// tilted camera does not lift or sink the player.
				Vector3 forward = theCamera.transform.forward * vertiMove + theCamera.transform.right * horizMove;
				forward.y = 0;
				transform.position += forward;
				// The player turns gradually toward the direction just moved, using this step's
				// displacement.
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (transform.position - position), Time.deltaTime * turnSpeed);

			} else {
				moving = false;
				animator.SetBool ("move", false);
			}

			// The counter is not reset on stopping, so a footstep sound comes every 0.3 s of
			// accumulated walking.
			if (moving && footstepDelta <= 0) {
				AudioSource audioSource = gameObject.GetComponent<AudioSource>();
				audioSource.volume = 0.1f;
				audioSource.Play();
				footstepDelta = 0.3f;
			} else if (moving) {
				footstepDelta -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Clearing initialRoamingState makes Start in this class, the camera and the spawner restore
	/// the saved state when the roaming scene reloads.
	/// </summary>
	public void switchToBattle() {
		DataContainer.Instance.initialRoamingState = false;
		DataContainer.Instance.playerRoamingPosition = gameObject.transform.position;
		DataContainer.Instance.playerRoamingRotation = gameObject.transform.rotation;
		Application.LoadLevel ("Battle");
	}
}
