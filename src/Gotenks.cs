/*
 * Every 10 s it plays a sound and jumps 5 units along x from one of four randomly picked spots;
 * Update turns it to face that spot and moves it by speed along its own local axes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gotenks : MonoBehaviour {

	public Vector3 speed;
	public Transform spot1, spot2, spot3, spot4;
	public Transform target;

	IEnumerator Start () {
		while (true) {
			yield return new WaitForSeconds (10f); 
			GetComponent<AudioSource> ().Play ();
			// The upper bound is exclusive, giving 1 to 4, so the default case never runs.
			int rand = Random.Range (1, 5);
			switch (rand) {
			case 1:
				transform.position = spot1.position + new Vector3 (5f, 0f, 0f);
				target = spot1;
				break;
			case 2:
				transform.position = spot2.position + new Vector3 (5f, 0f, 0f);
				target = spot2;
				break;
			case 3:
				transform.position = spot3.position + new Vector3 (5f, 0f, 0f);
				target = spot3;
				break;
			case 4:
				transform.position = spot4.position + new Vector3 (5f, 0f, 0f);
				target = spot4;
				break;
			default:
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
		transform.Translate (speed * Time.deltaTime);
	}
}
