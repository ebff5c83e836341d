/*
 * Fetches ad metadata for currentGameName from a server, downloads the portrait or landscape image
 * it names, and shows it in AdContainer. Start launches GetData, which on success starts GetImage
 * and stores the store id that OpenStore later uses. The static SEEN flag is shared by every
 * instance, so later scenes skip the fetch once a request completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class CustomAds : MonoBehaviour {
	public string currentGameName;
	public GameObject AdContainer;
	/// <summary>
	/// Set only once a request gets past the network-error check; a network failure exits early and
	/// leaves it false, so the next instance tries again.
	/// </summary>
	public static bool SEEN = false;
	public string url = "http://203.0.113.10:8000/";
	AdData adData;
	public Image image;
	string storeURL;
	public bool isAndroid = true;
	public bool isPortrait;
	void Start()
	{
		StartCoroutine(GetData());
	}

	void Update(){
		//Para el test en PC
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CloseAd ();
		}
	}

	IEnumerator GetData()
	{
		if (!SEEN) {
			UnityWebRequest www = UnityWebRequest.Get (url + "get_ad_data?title=" + currentGameName);
			yield return www.SendWebRequest ();

			// The request is abandoned only when both conditions hold; other failures fall through
			// to parsing, where an unparsable body lands in the catch.
			if (www.isNetworkError && www.error != null) {
				www.Dispose ();
				yield break;
			} else {
				try {
					adData = JsonUtility.FromJson<AdData> (www.downloadHandler.text);
					string imageName = "";
					if (isPortrait) {
						imageName = adData.v_image_name;
					} else {
						imageName = adData.h_image_name;
					}
					// An empty name means no ad for this orientation, so no image is fetched and
					// storeURL stays unset.
					if (imageName != "") {
						StartCoroutine (GetImage (imageName));
						if (isAndroid) {
							storeURL = adData.android_url;
						} else {
							storeURL = adData.ios_url;
						}
					}
				} catch (System.Exception e) {
					Debug.Log (e.Message);
				}
			}
			www.Dispose ();
			www = null;
			SEEN = true;
		}
	}

	IEnumerator GetImage(string imageName){
		UnityWebRequest www = new UnityWebRequest (url + "get_ad_image/" + imageName, "GET");
		www.downloadHandler = new DownloadHandlerTexture ();
		yield return www.SendWebRequest ();

		if (!www.isNetworkError || www.error == null) {
			try {
				var tex = DownloadHandlerTexture.GetContent(www);
				// Sizing the RectTransform to the texture keeps the sprite at its pixel size; the
				// container is shown only after the sprite is set.
				image.GetComponent<RectTransform>().sizeDelta = new Vector2(tex.width, tex.height);
				image.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);
				AdContainer.SetActive (true);
			}catch (System.Exception e) {
				Debug.Log (e.Message);
			}
		}
		www.Dispose ();
		www = null;
	}

	public void OpenStore(){
		// Builds a Play Store or App Store link from the stored id; it stays empty until an ad loads.
		Application.OpenURL (isAndroid ? "market://details?id="+storeURL : "itms-apps://itunes.apple.com/app/"+storeURL);
	}

	public void CloseAd(){
		AdContainer.SetActive (false);
	}
	
	[System.Serializable]
	public class AdData {
		public string v_image_name;
		public string h_image_name;
		public string android_url;
		public string ios_url;
		public string title;
	}
}
