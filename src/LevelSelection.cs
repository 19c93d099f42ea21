using UnityEngine;
using System.Collections;
 
using System;


using static SoundManager;
using UnityEngine.UI;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;

using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Setup;
using GameAnalyticsSDK.State;
using GameAnalyticsSDK.Wrapper;
using GameAnalyticsSDK.Net;

/// <summary>
/// Car browsing, buying and level choice in one scene. Several dialogs pause with Time.timeScale =
/// 0, which also stops FixedUpdate and Invoke until a matching close handler sets it back to 1.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	[HideInInspector]
	public AsyncOperation asyncLevelLoad;
	public Slider LoadingSlider;
	public Transform LoadingDailog;

	public GameObject CarSelection;
	public GameObject LevelSelectionBox;

	/// <summary>
	/// Level Buttons and array of cars plus left and right buttons to switch cars(3 buttons on the canvas)
	/// </summary>
	public GameObject[] levelBtns;

	public GameObject[] Cars;

	public GameObject LeftCarButton;

	public GameObject RightCarButton;

	/// <summary>
	/// Few ints that check how many levels are unlocked, etc..
	/// </summary>
	private int unlocklevels;

	private int CurrentCarIndex;
	private int FinalCarIndex;

	/// <summary>
	/// Sliders for some stats, button that has selection button script on him, a rotator that has rotator script on it and a transform that is a placeholder for the cars
	/// </summary>
	public Slider SpeedSlider;

	public Slider HandlingSlider;
	public Slider StrengthSlider;

	public GameObject CarSelectionButton;

	private float RotatorContinue;

	/// <summary>
	/// Few objects used in the buy options
	/// </summary>
	public GameObject BuyButton;

	public GameObject BuyDialog;
	public GameObject BuyDialogueText;
	public GameObject NoMoneyDialog;
	public Text MoneyText;

	public Text PriceText;
	public GameObject Price;

	public GameObject CarViewer;

	/// <summary>
	/// Listener is attached to camera and it is a object that hears the audio
	/// </summary>
	public AudioListener Listener;


	/// <summary>
	/// Audio for clicking and for background music and setting that clip for clicking
	/// </summary>
	public AudioSource SFXPlayer;

	public AudioClip ClickSound;

	public AudioSource MusicPlayer;

	public GameObject UnlockAllDialogCars;
	public GameObject UnlockAllDialogLevels;
	public Button UnlockLevelsButton;
	public Button UnlockCarsButton;


    private bool callOnce=true;

	private void Start()
	{
        // Reset first because a dialog in an earlier scene may have left time paused. The Invoke
        // in CarMemory would never fire at timeScale 0.
        Time.timeScale = 1;
        // Runs before the rest of Start, so the unlock-all buttons are already hidden for a saved
        // purchase.
        CheckPurchases();
		/// <summary>
		/// This on will turn on music for every other scene after this one and if user doesnt want music it will be turned off
		/// </summary>
		if (PlayerPrefs.GetInt("SoundOnOff") == 1) {
			MusicPlayer.enabled = true;
		} else {
			MusicPlayer.enabled = false;
		}
    
		FinalCarIndex = Cars.Length;

		/// <summary>
		///How many levels are unlocked and for every unlocked level we set a interactable to true on level button, so we have subscription. Interactable = true then we have subsciption
		/// </summary>
		unlocklevels = PlayerPrefs.GetInt("UnlockedLevels");
		// The bound is inclusive, so UnlockedLevels = 0 enables one button and 3 enables four.
		// Winning the last level stores one past the last button, which enables them all.
		for (int i = 0; i <= unlocklevels && i < levelBtns.Length; i++) {
			levelBtns [i].GetComponent<Button> ().interactable = true;
		}
			
        MoneyText.text =PlayerPrefs.GetInt("Money").ToString();
        SpeedSlider.value = Cars[0].GetComponent<CarStats>().Speed;
        HandlingSlider.value = Cars[0].GetComponent<CarStats>().Handling;
        StrengthSlider.value = Cars[0].GetComponent<CarStats>().Strength;


		// This must follow the slider setup: only Cars[0] stays active afterwards, which matches
		// CurrentCarIndex starting at 0 and the stats read from Cars[0].
		CarMemory ();

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level Selection");


        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
		
	
	void FixedUpdate()
	{
        //adding try-catch to avoid 'async' null exception
        try
        {
            /// <summary>
            /// Every loading uses this. So all scenes have same loading
            /// We set to clamp so we dont have to use 0.9f. Sometimes after 90% it loads very slow because its almost loaded then we use 0 and 1 to calm the loading
            /// </summary>
            if (asyncLevelLoad != null)
            {
                // Progress is clamped into 0..1 for the slider range.
                LoadingSlider.value = Mathf.Clamp(asyncLevelLoad.progress, 0, 1);
                if (asyncLevelLoad.progress >= .9f && callOnce)
                {
                    callOnce = false;
                }

            }
        }
        catch (NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
	}

	/// <summary>
	/// Applying the level that eints to level button that was pushed to new int so anywhere in the game, that value can be used
	/// </summary>
	public void SelectLevel(int levelNo)
	{
		// Buttons pass 1-based numbers. Button 1 stores CurrentLevel 0.
		PlayerPrefs.SetInt ("CurrentLevel", levelNo - 1);

        if (PlayerPrefs.GetInt("RemoveAds")==0)
        {
		    ConsoliAds.Instance.ShowInterstitial(1);
        }
		PlayClickSound (); 
		StartCoroutine (Loading ("GamePlay"));
    }

	public void BackToMenu()
	{
		PlayClickSound ();
		StartCoroutine (Loading ("MainMenu"));
	}


	IEnumerator Loading(string LevelName)
	{
		LoadingDailog.gameObject.SetActive (true);
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName, LoadSceneMode.Single);
        yield return asyncLevelLoad;
	}

    public void YesTutorial()
    {
      AudioManagement.PlayClickSound();
	  StartCoroutine (Loading ("Tutorial"));
    }

    public void NoTutorial()
    {

        AudioManagement.PlayClickSound();
        StartCoroutine(Loading("Gameplay"));
       
    }
		

	/// <summary>
	/// Checkin then CurrentCarIndex and in which direction for setting rotation and other important stuff
	/// </summary>
	public void ClickLeft()
	{
		// There is no bounds check here. This relies on LeftCarButton being hidden at index 0.
		Cars [CurrentCarIndex].SetActive (false);

		// The outgoing car's yaw is carried over, so the next car appears at the same angle.
		RotatorContinue = Cars [CurrentCarIndex].transform.rotation.eulerAngles.y;

		CurrentCarIndex--;
		Cars [CurrentCarIndex].transform.rotation = Quaternion.Euler (0, RotatorContinue, 0);

		CheckCarLock ();
		Cars [CurrentCarIndex].SetActive (true);

		SpeedSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Speed;
		HandlingSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Handling;
		StrengthSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Strength;

		PlayClickSound ();

		if (CurrentCarIndex == 0) {
			LeftCarButton.SetActive (false);
		}

		// Leaving the last car, which is the only place the right button was hidden, shows it
		// again.
		if (CurrentCarIndex == Cars.Length - 2) {
			RightCarButton.SetActive (true);
		}


	}

	public void ClickRight()
	{
		// Relies on RightCarButton being hidden at the last index.
		Cars [CurrentCarIndex].SetActive (false);

		RotatorContinue = Cars [CurrentCarIndex].transform.rotation.eulerAngles.y;

		CurrentCarIndex++;
		Cars [CurrentCarIndex].transform.rotation = Quaternion.Euler(0, RotatorContinue, 0);
		CheckCarLock ();

		Cars [CurrentCarIndex].SetActive (true);
		SpeedSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Speed;
		HandlingSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Handling;
		StrengthSlider.value = Cars [CurrentCarIndex].GetComponent<CarStats> ().Strength;

		PlayClickSound ();

		if (CurrentCarIndex == Cars.Length - 1) {
			RightCarButton.SetActive (false);
			Debug.Log ("Disable Right Button");
		}

		// Leaving index 0 shows the left button again.
		if (CurrentCarIndex == 1) {
			LeftCarButton.SetActive (true);
		}

	}

	/// <summary>
	/// Cheking if the car is locked. On every car we have a bool IsUnLocked and we check every car and set things to true
	/// </summary>
	public void CheckCarLock()
	{
		if (Cars [CurrentCarIndex].GetComponent<CarStats> ().IsUnLocked) {
			CarSelectionButton.GetComponent<Button> ().interactable = true;
			BuyButton.SetActive (false);
			Price.SetActive (false);

		} else {
            CarSelectionButton.GetComponent<Button> ().interactable = false;
			Price.SetActive (true);
			PriceText.text = Cars [CurrentCarIndex].GetComponent<CarStats> ().Price.ToString ();
			BuyButton.SetActive (true);
		}
	}

	/// <summary>
	/// When a button is pressed, we check what is currentCarIndex so we know what car is selected
	/// </summary>
	public void SelectionButton()
	{
		
		// Stores the car's own SelectedCarIndex, not CurrentCarIndex, along with its camera
		// settings.
		PlayerPrefs.SetInt ("SelectedCar", Cars [CurrentCarIndex].GetComponent<CarStats> ().SelectedCarIndex);
		PlayerPrefs.SetFloat ("CameraHeight", Cars [CurrentCarIndex].GetComponent<CarStats> ().CameraHeight);
		PlayerPrefs.SetFloat ("CameraDistance", Cars [CurrentCarIndex].GetComponent<CarStats> ().CameraDistance);

		CarSelection.SetActive (false);
		LevelSelectionBox.SetActive (true);
		PlayClickSound ();
	}

	/// <summary>
	/// Buy part. We have dialeog box with yes and no button and a dialog of no money box. We check if user has enough money to buy car.
	/// </summary>
	public void Buy()
	{
		/// <summary>
		/// if he has enough money when we click yes, it will call show buy dialog function, if not then show no money function
		/// </summary>
		int currMoney = PlayerPrefs.GetInt ("Money");
		PlayClickSound ();
		// Money must be strictly greater than the price. With 300 coins and a price of 300, the
		// no-money dialog opens.
		if (currMoney > Cars [CurrentCarIndex].GetComponent<CarStats> ().Price) {

			ShowBuyDialog ();

		} else {
			
			ShowNoMoneyDialog ();
		}
	}

	/// <summary>
	/// Buy dialog. It Shows that we have enough money lets buy and we ask will you buy it?
	/// </summary>
	public void ShowBuyDialog()
	{
		BuyDialogueText.GetComponent<Text> ().text = Cars [CurrentCarIndex].GetComponent<CarStats> ().BuyText;
		BuyDialog.SetActive (true);
		CarViewer.SetActive(false);
		Time.timeScale = 0;
	}

	/// <summary>
	/// When user presses yes, we buy it.
	/// </summary>
	public void YesBuyDialog()
	{
		int currMoney = PlayerPrefs.GetInt ("Money");

		/// <summary>
		/// In this car we have a class car stats, that has price and other things that can be different from each car, so we substract that money from currMoney
		/// </summary>
		currMoney -= Cars [CurrentCarIndex].GetComponent<CarStats> ().Price;

		/// <summary>
		/// And we set this car as unlocked because we bought it, and save that as playerprefs, so when u come back to the game it will stay unlocked
		/// </summary>
		Cars [CurrentCarIndex].GetComponent<CarStats> ().IsUnLocked = true;
		// This key must match the "CarUnlocked N" keys written in PlayerPrefsManager, including
		// the space, and is built from SelectedCarIndex rather than the array position.
		string CarUnlocked = "CarUnlocked " + Cars [CurrentCarIndex].GetComponent<CarStats> ().SelectedCarIndex.ToString ();
		PlayerPrefs.SetInt (CarUnlocked, 1);

		/// <summary>
		/// When we set car unlocked we save to playerprefs, update the money text so its realtime
		/// </summary>

		PlayerPrefs.SetInt ("Money", currMoney);
		UpdateMoney ();
		CarSelectionButton.SetActive (true);
		CarSelectionButton.GetComponent<Button> ().interactable = true;
		BuyButton.SetActive (false);
		CarViewer.SetActive(true);
		BuyDialog.SetActive (false);
		PlayClickSound ();
		// Undoes the pause from ShowBuyDialog. CarViewer is shown again first.
		Time.timeScale = 1;
		
	}

	/// <summary>
	/// Method of showing no money dialog, we set time to 0 so nothing can be clicked, and set it to 1 when yes is pressed so we get normal time back.
	/// </summary>
	public void ShowNoMoneyDialog()
	{
		Time.timeScale = 0;
		CarViewer.SetActive(false);
		NoMoneyDialog.SetActive (true);
	}

	public void NoMoneyDialogOk()
	{
		NoMoneyDialog.SetActive (false);
		Time.timeScale = 1;
		PlayClickSound ();

		CarViewer.SetActive(true);
	}

	public void UpdateMoney()
	{
		MoneyText.text = PlayerPrefs.GetInt ("Money").ToString ();
	}

	public void BackFromLevelSelection()
	{
		PlayClickSound ();
		LevelSelectionBox.SetActive (false);
		CarSelection.SetActive (true);

	}

    //Jest to metoda, która powoduje, że te modele 3D są załadowane np. do pamięci RAM. Potem wyłączamy na pamięć 
    public void CarMemory()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive (true);
        }

        // Invoke uses scaled time, so this needs timeScale above 0 to fire.
        Invoke("CarMemoryFinal",0.03f);
    }

    public void CarMemoryFinal()
    {
        // Stops at i > 0, so Cars[0] is left active.
        for (int i = Cars.Length - 1; i > 0; i--)
        {
            Cars[i].SetActive (false);
        }
    }

	public void PlayClickSound()
	{
		if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			SFXPlayer.PlayOneShot (ClickSound);
		}
	}

	public void UnlockAllLevelsButton()
	{

        UnlockAllDialogLevels.SetActive(true);
        PlayClickSound ();
		Time.timeScale = 0;
	}

	public void UnlockAllLevelsYes()
	{
        PlayClickSound ();
        GSF_InAppController.Instance.BuyInAppProduct(2);

	}

	public void UnlockAllLevelsNo()
	{
		Time.timeScale = 1;
		PlayClickSound ();
		UnlockAllDialogLevels.SetActive(false);
	}

	public void UnlockAllCarsButton()
	{
		CarViewer.SetActive(false);
		UnlockAllDialogCars.SetActive(true);
		Time.timeScale = 0;
		PlayClickSound ();
	}

	public void UnlockAllCarsYes()
	{
        PlayClickSound ();
        GSF_InAppController.Instance.BuyInAppProduct(1);

	}

	public void UnlockAllCarsNo()
	{
		Time.timeScale = 1;
		UnlockAllDialogCars.SetActive (false);
		CarViewer.SetActive(true);
		PlayClickSound ();
	}

	/// <summary>
	/// If unlock cars and levels are used up by purchase , we hide their purchase buttons
	/// </summary>
	public void CheckPurchases()
	{
		// Only the value 1 hides a button. A missing key reads as 0 and keeps it shown.
		if (PlayerPrefs.GetInt ("UnlockCarsUsed") == 1) {
			UnlockCarsButton.gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("UnlockLevelsUsed") == 1) {
			UnlockLevelsButton.gameObject.SetActive (false);
		}
	}


}
