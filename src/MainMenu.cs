/*
 * Runs the main menu: on start it restores normal time, tweens the logo and play button into view,
 * sends an analytics progression event and syncs the music and sound label with the saved
 * "SoundOnOff" value. The Play button shows the loading dialog, may show an interstitial, and
 * starts an async load of "LevelSelection". FixedUpdate then feeds that load's progress into the
 * slider. ClickSoundButton flips and saves the sound setting, and PlayClickSound reads that
 * setting again on every click.
 */
using UnityEngine;
using System.Collections;

using static SoundManager;
using UnityEngine.UI;

using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Setup;
using GameAnalyticsSDK.State;
using GameAnalyticsSDK.Wrapper;
using GameAnalyticsSDK.Net;

using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public Transform LoadingDailog;
	public Slider LoadingSlider;

	public GameObject SoundButton;
	public AudioSource MusicPlayer;
	public AudioSource SFXPlayer;
	public AudioClip ClickSound;

	public GameObject Logo;
	public GameObject PlayButtonAnim;

	/// <summary>
	/// This is a variable that activateds the loading scene and then the sliders work
	/// </summary>
	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	private void Start()
	{
        // A previous scene may have left time paused at 0, which would freeze the scaled-time
        // waits in showBtns.
        Time.timeScale = 1;
        StartCoroutine(showBtns());


        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Main Menu"); 


        if(PlayerPrefs.GetInt("RemoveAds")==0)
        {
        }

		CheckSoundButton ();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    IEnumerator showBtns()
    {
        yield return new WaitForSeconds(1f);
        // After one second the logo moves to local y 0 with an elastic ease over 0.5 s. The play
        // button follows 0.2 s later, moving to local x 595.
        iTween.MoveTo(Logo, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(PlayButtonAnim, iTween.Hash("x", 595f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
    }


    void FixedUpdate()
	{

        //adding try-catch to avoid 'async' null exception
        try
        {
            /// <summary>
            /// Every loading uses this. So all scenes have same loading
            /// </summary>
            if (asyncLevelLoad != null)
            {
                // The field stays null until Loading assigns it, so the slider only moves after a
                // load has started.
                LoadingSlider.value = asyncLevelLoad.progress;
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
	}
	
	public void PlayButton()
	{
		
		PlayClickSound ();
		LoadingDailog.gameObject.SetActive (true);
        // The interstitial is shown only on Android or iPhone, and only while "RemoveAds" is 0.
        // Without braces, the RemoveAds check guards just the ad call.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if(PlayerPrefs.GetInt("RemoveAds")==0)
                ConsoliAds.Instance.ShowInterstitial(0);
            }
        
        

        StartCoroutine (Loading ("LevelSelection"));
    }

	public void RemoveAdsButton()
	{
		PlayClickSound ();
        // Product 0 is the index passed to the in-app controller for this button.
        GSF_InAppController.Instance.BuyInAppProduct(0);
	}

    public void MoreGamesButton()
    {
        PlayClickSound();
        Application.OpenURL("https://apps.example/developer/studio/");
    }

    public void RateUsButton()
    {
        PlayClickSound();
        Application.OpenURL("https://rating.example/rateus/");
    }

	IEnumerator Loading(string LevelName)
	{
        // The operation is kept in a field so FixedUpdate can poll it. Single mode replaces the
        // current scene.
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName, LoadSceneMode.Single);
		yield return asyncLevelLoad;
	}

	//jeśli poniższe to true to włącza odgłosy  



	public void CheckSoundButton()
	{
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset value shows "Sound: OFF". A
        // value other than 0 or 1 matches neither branch and leaves the label and music unchanged.
        if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			
			MusicPlayer.enabled = true;
			SoundButton.GetComponentInChildren<Text> ().text = "Sound: ON";

		}
		if (PlayerPrefs.GetInt ("SoundOnOff") == 0) {
			MusicPlayer.enabled = false;
			SoundButton.GetComponentInChildren<Text> ().text = "Sound: OFF";

		}
	}

	public void ClickSoundButton()
	{
		// The click plays only when sound is switched on, once the setting is saved.
		if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			SoundButton.GetComponentInChildren<Text> ().text = "Sound: OFF";
			MusicPlayer.enabled = false;

			PlayerPrefs.SetInt ("SoundOnOff", 0);

		} else if (PlayerPrefs.GetInt ("SoundOnOff") == 0) {
			SoundButton.GetComponentInChildren<Text> ().text = "Sound: ON";
			MusicPlayer.enabled = true;
			PlayerPrefs.SetInt ("SoundOnOff", 1);
			PlayClickSound ();
		}
	}

	public void PlayClickSound()
	{
		if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			SFXPlayer.PlayOneShot (ClickSound);
		}
	}
		
}
