/*
 * Shows the splash for five seconds and reports a splash-start progression event. It then keeps
 * the sound manager alive across scenes and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class SplashLoadNext : MonoBehaviour

{

	public static SplashLoadNext instance;
    public GameObject soundManager;

    void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start ()
    {
        Invoke("LoadNextScene", 5f);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Splash Screen");
    }
	
    private void LoadNextScene()
    {
        DontDestroyOnLoad(soundManager);
        SceneManager.LoadScene("MainMenu");
        
    }
}
