/*
 * Loads the scene named level after the player stays in the trigger about two seconds, and records
 * pos in Move.POS so Move.Start can pick the spawn point.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Entrar : MonoBehaviour {
	public GameObject texto;//TextoIntro;
	public GameObject progressBar;
	public int pos;
	public string level;
	public Image fill;
	bool full = false;

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") {
			if (!full) {
				fill.fillAmount += Time.deltaTime / 2f;
				if (fill.fillAmount >= 0.99f) {
					// full stops OnTriggerStay from calling LoadScene again while the new scene is
					// starting.
					full = true;
					Move.POS = pos;
					SceneManager.LoadScene (level);
				}
			}
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			if (texto) {
				texto.SetActive (true);
			}
			progressBar.SetActive (true);
			fill.fillAmount = 0f;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			if (texto) {
				texto.SetActive (false);
			}
			progressBar.SetActive (false);
		}
	}

}
