/*
 * Shows a speech panel with this object's face sprite and text while the player stands in the
 * trigger, and stops the player's auto-walk on entry; both are skipped once Move.FINAL is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialogo : MonoBehaviour {
	public GameObject diag;
	public Sprite face;
	public string text;

	void OnTriggerEnter (Collider other){
		if (other.tag == "Player" && !Move.FINAL) {
			other.GetComponent<Move> ().turnFootOff ();
		}
	}
	void OnTriggerStay (Collider other){
		if (other.tag == "Player" && !Move.FINAL) {
			diag.SetActive (true);
			diag.transform.Find ("Image").GetComponent<Image> ().sprite = face;
			diag.transform.Find ("Text").GetComponent<Text> ().text = text;
		}
	}
	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			diag.SetActive (false);
		}
	}
}
