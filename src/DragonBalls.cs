/*
 * Marks a dragon ball as collected in SpawnBalls.ESFERAS when the player touches it, plays its
 * sound, and hides its parent 0.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonBalls : MonoBehaviour {

	public int esfera;

	/// <summary>
	/// Only balls 4 and 5 are checked here; they hide at scene start if already collected.
	/// </summary>
	void Start(){
		if (esfera == 4 && SpawnBalls.ESFERAS [4] == 1) {
			transform.parent.gameObject.SetActive (false);
		}
		if (esfera == 5 && SpawnBalls.ESFERAS [5] == 1) {
			transform.parent.gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			StartCoroutine (catchDragonBall ());
		}
	}
		
	IEnumerator catchDragonBall(){
		SpawnBalls.ESFERAS [esfera] = 1;
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.3f);
		transform.parent.gameObject.SetActive (false);
	}
}
