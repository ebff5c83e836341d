/*
 * Drives the first-person player with a CharacterController and holds the static progress flags
 * other scripts share across scene loads: POS (spawn choice, set by Entrar), COMPLETAS (all balls
 * placed, set by PonerEsferas) and FINAL (ending done, set by DragonSpawn). Start places the
 * player and applies the post-wish skybox; Update handles gaze-toggled auto-walk, input movement,
 * jumping and gravity, and keeps the footsteps marker under the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Move : MonoBehaviour {
	
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	private Vector3 moveDirection = Vector3.zero;
	public Transform spawn0, spawn1, spawn2, spawn3;
	private bool hasLookedAway = true;
	public Material skybox;
	public AudioClip groundHit, jump;
	public Transform rotationGO;
	private bool hasLanded = false;
	public Transform footsteps;
	private Vector3 footstepsDiff;
	public Color black, green;
	private bool isFootsteps = false;
	private Transform cam;
	public GameObject poster;
	public static bool dragSpawn = false;
	public static int POS = 0;
	public static bool COMPLETAS = false;
	public static bool FINAL = false;
	public static bool canMove = true;
	/// <summary>
	/// Static and cleared only where a poster exists, so the poster shows once per run, in the
	/// first scene that has one.
	/// </summary>
	public static bool isFirst = true;

	void Start() {
		QualitySettings.antiAliasing = 2;
		canMove = true;
		// This offset, captured once, lets Update keep the footsteps marker at the same place
		// relative to the player.
		footstepsDiff = transform.position - footsteps.position;
		cam = transform.Find ("Camera");
		if (COMPLETAS && !FINAL) {
			RenderSettings.skybox = skybox;
			if (SceneManager.GetActiveScene ().name == "Inside") {
				GameObject.Find ("Inside").GetComponent<AudioSource> ().Play ();
			}
		}
		if(spawn0){
			if (SceneManager.GetActiveScene ().name == "Out") {
				GetComponent<AudioSource>().Play();
			}
			switch (POS) {
				case 0:
					transform.position = spawn0.position;
					break;
				case 1:
					transform.position = spawn1.position;
					break;
				case 2:
					transform.position = spawn2.position;
					break;
				case 3:
					transform.position = spawn3.position;
					break;
				// POS 4 to 6 reuse spawn1 to spawn3; any other value leaves the position set in
				// the scene.
				case 4:
					transform.position = spawn1.position;
					break;
				case 5:
					transform.position = spawn2.position;
					break;
				case 6:
					transform.position = spawn3.position;
					break;
				default:
					break;
			}
		}

		//Show poster
		if(isFirst && poster){
			StartCoroutine (ShowAdvice ());
			isFirst = false;
		}
	}

	IEnumerator ShowAdvice(){
		poster.SetActive (true);
		yield return new WaitForSeconds (6f);
		poster.SetActive (false);
	}

	void Update() {
		
		if (canMove) {
			rotationGO.eulerAngles = new Vector3 (0f, cam.eulerAngles.y, 0f);
			RaycastHit hit;
			if (Physics.Raycast (cam.position, cam.TransformDirection (Vector3.forward), out hit, Mathf.Infinity)) {
				if (hit.transform && hit.transform.gameObject.name == "footsteps") {
					// hasLookedAway makes the toggle fire once per look: the gaze must leave the
					// marker and land on it again to flip auto-walk.
					if (hasLookedAway) {
						hasLookedAway = false;
						if (isFootsteps) {
							footsteps.GetComponent<SpriteRenderer> ().color = black;
							isFootsteps = false;
						} else {
							footsteps.GetComponent<SpriteRenderer> ().color = green;
							isFootsteps = true;
						}
					}
				} else {
					hasLookedAway = true;
				}
			}
			CharacterController controller = GetComponent<CharacterController> ();
			// Horizontal velocity is set only on the ground, so in the air the last direction is
			// kept and only y changes.
			if (controller.isGrounded) {
				if (!isFootsteps) {
					moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));
				} else {
					// Auto-walk moves straight ahead at 0.6 of speed, for example 3.6 units per
					// second with speed 6.
					moveDirection = new Vector3 (0, 0, 0.6F);
				}
				moveDirection = rotationGO.TransformVector(moveDirection);
				moveDirection *= speed;
				if (Input.GetKeyDown (KeyCode.Keypad0) || Input.GetKeyDown (KeyCode.Space) || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3") || Input.GetButtonDown("Jump")) {
					GetComponent<AudioSource> ().clip = jump;
					GetComponent<AudioSource> ().Play ();
					moveDirection.y = jumpSpeed;
				}
				for (int i = 0; i < Input.touchCount; i++) {

					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						GetComponent<AudioSource> ().clip = jump;
						GetComponent<AudioSource> ().Play ();
						moveDirection.y = jumpSpeed;
					}
				}
			}
			// Gravity builds on y each frame; with jumpSpeed 8 and gravity 20 the rise lasts 8/20
			// = 0.4 s. On the ground y restarts at zero, and this small downward step keeps the
			// controller against the floor.
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move (moveDirection * Time.deltaTime);

			footsteps.eulerAngles = new Vector3 (90f, rotationGO.eulerAngles.y, 0f);
			footsteps.position = transform.position - footstepsDiff;
		}
	}

	void OnControllerColliderHit (ControllerColliderHit hit){
		// hasLanded limits the ground-hit sound to the first landing on a Piso-tagged surface for
		// this instance.
		if (hit.gameObject.tag == "Piso" && !hasLanded) {
			hasLanded = true;
			GetComponent<AudioSource> ().clip = groundHit;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void turnFootOff(){
		footsteps.GetComponent<SpriteRenderer> ().color = black;
		isFootsteps = false;
	}
}
