/*
 * Pedestal where the player places collected balls by staying in the trigger about two seconds.
 * The static puestas array remembers placed balls across scene loads so Start can show them again,
 * and placing all seven sets Move.COMPLETAS.
 */
using UnityEngine;
using UnityEngine.UI;

public class PonerEsferas : MonoBehaviour {

	public static int[] puestas = new int[7];
	public Transform[] esferas;
	public GameObject progressBar;
	public Image fill;
	private bool put;

	void Start(){
		for (int i = 0; i < 7; i++) {
			if (puestas [i] == 1) {
				esferas [i].gameObject.SetActive (true);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player" && !put) {
			progressBar.SetActive (true);
			fill.fillAmount = 0f;
		}
	}

	void OnTriggerStay(Collider other){
		if (other.tag == "Player" && !put) {
			fill.fillAmount += Time.deltaTime / 2f;
			if (fill.fillAmount >= 0.99f) {
				// put stops further placing in this instance, so balls collected later can only be
				// placed after the scene loads again.
				put = true;
				progressBar.SetActive (false);
				for (int i = 0; i < 7; i++) {
					if (SpawnBalls.ESFERAS [i] == 1) {
						esferas [i].gameObject.SetActive (true);
						puestas [i] = 1;
					}
				}
				if (puestas [0] == 1 && puestas [1] == 1 && puestas [2] == 1 && puestas [3] == 1 && puestas [4] == 1 && puestas [5] == 1 && puestas [6] == 1 && !Move.COMPLETAS) {
					Move.COMPLETAS = true;
					GetComponent<AudioSource> ().Play ();
				}
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			progressBar.SetActive (false);
		}
	}


}
