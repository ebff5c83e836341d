/*
 * Every half second picks one of three clips at random and plays it on the AudioSource, restarting
 * it even if the previous clip is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrunksSounds : MonoBehaviour {

	public AudioClip sonido1, sonido2, sonido3;

	IEnumerator Start () {
		while (true) {
			yield return new WaitForSeconds (0.5f); 
			int rand = Random.Range (0, 3);
			switch (rand) {
			case 0:
				GetComponent<AudioSource> ().clip = sonido1;
				break;
			case 1:
				GetComponent<AudioSource> ().clip = sonido2;
				break;
			case 2:
				GetComponent<AudioSource> ().clip = sonido3;
				break;
			default:
				break;
			}
			GetComponent<AudioSource> ().Play ();
		}
	}
}
