/*
 * Fills a progress bar while the player stands in the trigger and shows an ad when it is full, at
 * most once per scene load. Start changes the Dialogo text and hides db once ball 5 is collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAds : MonoBehaviour {

	public GameObject progressBar;
	public Image fill;
	bool full = false;
	bool adWatched = false;
	public float maxTime;
	public GameObject db;

	void Start(){
		if (SpawnBalls.ESFERAS [5] == 1) {
			GetComponent<Dialogo> ().text = "You truly are a patient person.";
			db.SetActive (false);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player" && !full && !Move.COMPLETAS && !adWatched) {
			// The bar fills in maxTime seconds; with maxTime 5 at 60 fps each frame adds about
			// 0.0033.
			fill.fillAmount += Time.deltaTime / maxTime;
			if (fill.fillAmount >= 0.99f) {
				full = true;
				GameObject.Find ("AdController").GetComponent<AdNetworkControl> ().vrAd.Show (true);
				progressBar.SetActive (false);
				adWatched = true;
			}
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			if (!adWatched && !Move.COMPLETAS) {
				progressBar.SetActive (true);
			}
			fill.fillAmount = 0f;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			full = false;
			progressBar.SetActive (false);
		}
	}
}
