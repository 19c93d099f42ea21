using UnityEngine;



using UnityEngine.UI;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Setup;

public class PlayerPrefsManager : MonoBehaviour {

	void Awake () {

	}

	void Start()
	{
		//If we havent set playerprefs, sound is 1 to start music for every scene cuz we never go back to this scene again
		//here we set first time start prefs and initual values, like sound on, 1 level unlocked, other cars locked, 0 money and selection of first car
		if (PlayerPrefs.GetInt ("FirstTimeStart") == 0) {
			PlayerPrefs.SetInt ("SoundOnOff", 1);
			// 0 enables exactly one level button in LevelSelection.
			PlayerPrefs.SetInt ("UnlockedLevels", 0);

			// Only cars 2–8 get a key. Car 1 is the default SelectedCar.
			PlayerPrefs.SetInt ("CarUnlocked 2", 0);
			PlayerPrefs.SetInt ("CarUnlocked 3", 0);
			PlayerPrefs.SetInt ("CarUnlocked 4", 0);

			PlayerPrefs.SetInt ("CarUnlocked 5", 0);
			PlayerPrefs.SetInt ("CarUnlocked 6", 0);
			PlayerPrefs.SetInt ("CarUnlocked 7", 0);
			PlayerPrefs.SetInt ("CarUnlocked 8", 0);



			PlayerPrefs.SetInt ("Money", 0);
			PlayerPrefs.SetInt ("SelectedCar", 1);


			//First time start is set to 1, so these initial values are written only once.

			PlayerPrefs.SetInt ("FirstTimeStart", 1);

		}
	}


}
