/*
 * Drives the in-game screens: the pause, win, lose, dialogue and game-complete panels, plus the
 * loading screen for restart, next level and return to menu. Pause, win and lose freeze play by
 * setting Time.timeScale to 0, and Resume or BackToMenu set it back to 1. The win screen unlocks
 * the next level, totals the level, time and clean-driving points, and adds them to the stored
 * Money. Scene loads are asynchronous, and Update mirrors their progress onto the loading slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIManager : MonoBehaviour {

	public static UIManager instance;
    public GameObject PauseScreen;
    public GameObject LoadingScreen;
    /// <summary>
    /// Set by Restart, NextLevel or BackToMenu and null until then, so Update only moves the slider
    /// once a load is underway.
    /// </summary>
    AsyncOperation Loader;
    public Slider LoadingSlider;
    public GameObject WinScreen;
    public GameObject WinScreenB;
    public GameObject LoseScreen;
    public GameObject DialogueBox;
    public GameObject GameCompleteScreen;
    int CurrentLevel;
    int UnlockedLevels;

    #region Level Win Screen Text
    public Text LevelPointText;
    public Text CleanDrivingText;
    public Text TimeBonusText;
    public Text TotalPointsText;
    #endregion

    // Update is called once per frame
    void Update()
    {
       if(Loader !=null)
        {
            LoadingSlider.value = Loader.progress;
        }
    }

    void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start ()
    {
	
	}

    public void Pause()
    {
        GameManager.instance.PlayClickSound();
        PauseScreen.SetActive(true);
        Time.timeScale = 0;
        // A missing RemoveAds key reads as 0, so interstitials show unless the key holds a nonzero
        // value.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
    }


    public void ShowWinScreen()
    {
        WinScreen.SetActive(true);
        GameManager.instance.Listener.enabled = false;
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
        UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        // Unlocks only forward. With CurrentLevel 3 and UnlockedLevels 3 the count becomes 4,
        // while replaying level 1 with 4 unlocked leaves it unchanged.
        if (CurrentLevel >= UnlockedLevels)
        {
            PlayerPrefs.SetInt("UnlockedLevels", CurrentLevel + 1);
        }
        
        Time.timeScale = 0;
        #region Level Win Screen Points Update

        int Points = GameManager.instance.LevelManager.WinPoints;
        LevelPointText.text = GameManager.instance.LevelManager.WinPoints.ToString();


        // TimeCheck is truncated, then rounded up to a multiple of ten: 37.6 becomes 37, then 10 *
        // (46 / 10) = 40.
        int BonusInTens = RoundUp((int)GameManager.instance.TimeCheck);
        TimeBonusText.text = BonusInTens.ToString();
       
        // Clean-driving points count only when positive. Otherwise the label shows 0 and the total
        // is just level points plus time bonus. Example: 100 level points, 25 clean and a 40 bonus
        // give 165, which is added to Money.
        if (GameManager.instance.CleanDrivingPoints > 0)
        {
            CleanDrivingText.text = GameManager.instance.CleanDrivingPoints.ToString();
            
            int totalPoints = Points + GameManager.instance.CleanDrivingPoints + BonusInTens;
           
            TotalPointsText.text = totalPoints.ToString();
            int PlayerPoints = PlayerPrefs.GetInt("Money") + totalPoints;
            PlayerPrefs.SetInt("Money", PlayerPoints);
            
        }
        else
        {
            CleanDrivingText.text = "0";
            
            int totalPoints = Points + BonusInTens;
            
            TotalPointsText.text = totalPoints.ToString();
            
            int PlayerPoints = PlayerPrefs.GetInt("Money") + totalPoints;
            PlayerPrefs.SetInt("Money", PlayerPoints);

        }

        #endregion

        // CurrentLevel is shown one-based, so stored level 0 is reported as Level 1.
        int Level = 1 + PlayerPrefs.GetInt("CurrentLevel");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + Level.ToString() + " Win");

    }

    public void ShowGameCompleteScreen()
    {
        GameCompleteScreen.SetActive(true);
    }

    public void ShowLoseScreen()
    {
        LoseScreen.SetActive(true);
        GameManager.instance.Listener.enabled = false;
        Time.timeScale = 0;
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
        int Level = 1 + PlayerPrefs.GetInt("CurrentLevel");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + Level.ToString() + " Lose");
    }

    public void ShowDialogueBox()
    {
        DialogueBox.SetActive(true);
    }

    public void HideDialogueBox()
    {
        GameManager.instance.PlayClickSound();
        DialogueBox.SetActive(false);
    }

    public void Resume()
    {
        PauseScreen.SetActive(false);
        GameManager.instance.Listener.enabled = true;
        GameManager.instance.PlayClickSound();
        Time.timeScale = 1;
    }

    public void Restart()
    {
        LoadingScreen.SetActive(true);
        GameManager.instance.PlayClickSound();
        

        Loader = SceneManager.LoadSceneAsync("Gameplay");
        
    }

    public void NextLevel()
    {
        LoadingScreen.SetActive(true);
        GameManager.instance.PlayClickSound();
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        
       Loader = SceneManager.LoadSceneAsync("Gameplay");
        

    }

    public void BackToMenu()
    {
        LoadingScreen.SetActive(true);
        GameManager.instance.PlayClickSound();
        // Time.timeScale is global and survives scene loads, so it is restored before leaving a
        // paused or finished level.
        Time.timeScale = 1;

        Loader = SceneManager.LoadSceneAsync("MainMenu");
        

    }

    public int RoundUp(int value)
    {
        return 10 * ((value + 9) / 10); // only works with positive values...
    }

    public void NextWinScreen()
    {
        // Stored level 9 leads to the game-complete screen, and any other level goes to the second
        // win screen. Both branches show the same interstitial.
        if (PlayerPrefs.GetInt("CurrentLevel") == 9)
        {
            WinScreen.SetActive(false);
            GameCompleteScreen.SetActive(true);
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(3);
            }
        }
        else
        {
            WinScreen.SetActive(false);
            WinScreenB.SetActive(true);
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(3);
            }
        }



    }
}
