/*
 * Loads one OmniVirt VR ad at startup and reacts to each status change it reports. While the ad
 * shows, the music tagged "Music" is muted and Move.canMove is cleared; when it completes or
 * fails, music returns, movement resumes, SpawnBalls.ESFERAS[5] becomes 1, roshi's "ESF6" child is
 * hidden, its dialogue changes and this object's sound plays. Escape quits the app unless the ad
 * is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OmniVirt;

public class AdNetworkControl : MonoBehaviour
{
    public VRAd vrAd;
    AudioSource music;
    public GameObject roshi;


    // Start is called before the first frame update
    void Start()
    {
        vrAd = new VRAd(1438);
        vrAd.AdStatusChanged += OnAdStatusChanged;
        vrAd.LoadAd();
    }

    void OnAdStatusChanged()
    {
        // The branches below run only once the ad is neither ready nor loading.
        if (!vrAd.IsReady() && !vrAd.IsLoading())
        {
            if(vrAd.IsShowing())
            {
                music = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
                music.volume = 0.0f;
                Move.canMove = false;
            } else if(vrAd.IsCompleted()) {
                music = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
                music.volume = 1.0f;
                SpawnBalls.ESFERAS[5] = 1;
                roshi.transform.Find("ESF6").gameObject.SetActive(false);
                roshi.GetComponent<Dialogo>().text = "You truly are a patient person.";
                GetComponent<AudioSource>().Play();
                Move.canMove = true;

            } else if (vrAd.IsFailed()) {
                music = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
                music.volume = 1.0f;
                Move.canMove = true;
                SpawnBalls.ESFERAS[5] = 1;
                roshi.transform.Find("ESF6").gameObject.SetActive(false);
                roshi.GetComponent<Dialogo>().text = "You truly are a patient person.";

                GetComponent<AudioSource>().Play();
            }
        }
    }

    /// Some Apps may implement close button or have a function to dismiss
    // the video. Use this method in such cases for dismissing
    IEnumerator ReloadAd()
    {
        // Waits one frame, then replaces the ad and hooks the handler onto the new instance.
        yield return null;
        if (vrAd != null)
        {
            vrAd.Unload();
            vrAd = null;
        }
        vrAd = new VRAd(1438);
        vrAd.AdStatusChanged += OnAdStatusChanged;
        vrAd.LoadAd();
    }

    //Optional function to handle back (Android) and Escape (desktop)
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the ad plays, so the app never quits mid-ad.
            if(vrAd.IsShowing()) {
                return;
            }
            Application.Quit();
        }
    }
}
