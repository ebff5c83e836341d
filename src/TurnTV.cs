/*
 * Shows screen while the player is inside the trigger and hides it on exit.
 */
using UnityEngine;

public class TurnTV : MonoBehaviour {

	public GameObject screen;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			screen.SetActive (true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player") {
			screen.SetActive (false);
		}
	}
}
