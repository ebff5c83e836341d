/*
 * Runs the wish scene once all balls are placed (Move.COMPLETAS). Start moves the characters to
 * their second positions and, unless the ending already happened (Move.FINAL), shows shenLong with
 * thunder. Entering the trigger closes the barrier and plays story, which ends by setting FINAL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragonSpawn : MonoBehaviour {

	public Material skybox;
	public Transform barrera;
	public GameObject dialogs;
	public AudioClip thunder, makeWish, grantWish, dbFlies;
	public GameObject shenLong, krillin, blanco;
	public Transform num18, goku, vegeta;
	public Transform num18Second, gokuSecond, vegetaSecond;
	private AudioSource audioSource;
	public AdNetworkControl adNetworkControl;

	void Start () {
		audioSource = GetComponent<AudioSource> ();
		if (Move.COMPLETAS) {
			Destroy (dialogs);
			goku.position = gokuSecond.position;
			goku.rotation = gokuSecond.rotation;
			vegeta.position = vegetaSecond.position;
			vegeta.rotation = vegetaSecond.rotation;
			num18.position = num18Second.position;
			num18.rotation = num18Second.rotation;
		}
		if (Move.COMPLETAS && !Move.FINAL) {
			shenLong.SetActive (true);
			audioSource.clip = thunder;
			audioSource.Play ();
		}
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			if (Move.COMPLETAS && !Move.FINAL) {
				// Turning the barrier from a trigger into a solid collider keeps the player inside
				// until story destroys it.
				barrera.GetComponent<BoxCollider> ().isTrigger = false;
				StartCoroutine (story ());
			}
		}
	}
	/// <summary>
	/// Clips start at 2 s, 10 s and 18 s; FINAL is set at 18.25 s, after which Start skips the
	/// dragon on later loads.
	/// </summary>
	IEnumerator story(){
		yield return new WaitForSeconds (2f);
		audioSource.clip = makeWish;
		audioSource.Play ();
		yield return new WaitForSeconds (8f);
		audioSource.clip = grantWish;
		audioSource.Play ();
		yield return new WaitForSeconds (8f);
		blanco.SetActive (true);
		audioSource.clip = dbFlies;
		audioSource.Play();
		krillin.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		blanco.SetActive (false);
		RenderSettings.skybox = skybox;
		shenLong.SetActive (false);
		Destroy (barrera.gameObject);
		Move.FINAL = true;
		yield return new WaitForSeconds (3f);
	}
}
