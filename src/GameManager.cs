using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other scripts reach this object through the static instance, which is set in Awake, so they must
/// not use it before then.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Runs before Start, so LevelManager is ready when Start reads TimeToComplete. CurrentLevel is
	/// used directly as a zero-based child index of Levels. SelectedCar is stored one-based: a
	/// saved 1 picks child 0 of Cars, and a missing key gives index -1.
	/// </summary>
	private void Awake()
	{
		// Az instance a gm osztály.
		GameManager.instance = this;
		// Az Időskála mértékének 1 beállítása.
		Time.timeScale = 1f;
		// Ha a soundonoff kulcs értéke 1.
		if (PlayerPrefs.GetInt("SoundOnOff") == 1)
		{
			// Logolás, hogy a play zene before.
			UnityEngine.Debug.Log("MusicPlayBefore");
			// Zene bekapcsolása.
			this.MusicPlayer.gameObject.SetActive(true);
			// Logolás, hogy a play zene after.
			UnityEngine.Debug.Log("MusicPlayAfter");
		}
		else
		{
			// Logolás, hogy a stop zene before.
			UnityEngine.Debug.Log("MusicStopBefore");
			// Zene kikapcsolása.
			this.MusicPlayer.gameObject.SetActive(false);
			// Logolás, hogy a stop zene after.
			UnityEngine.Debug.Log("MusicStopAfter");
		}
		// The countdown stays off through the story clips and the level box until
		// DeactivateLevelBox starts it.
		this.TimerEnable = false;
		this.TimeUp = false;
		// Userinterface kikapcsolása.
		this.UserInterface.SetActive(false);
		// A checkpoints nullázása.
		this.Checkpoints = 0;
		// A levelnumber egyenlő a playerpref "CurrentLevel" értékének lekérésével.
		this.LevelNumber = PlayerPrefs.GetInt("CurrentLevel");
		// A Levelmanager a levels tár LevelNumber elemének LevelPoints componense.
		this.LevelManager = this.Levels.transform.GetChild(this.LevelNumber).gameObject.GetComponent<LevelPoints>();
		// Selectedcar egyenlő a playerpref "SelectedCar" kulcsa csökkentve 1-gyel.
		this.SelectedCar = PlayerPrefs.GetInt("SelectedCar") - 1;
		// A leveltext szövegének hozzáfűzése a levelmanager levelno-jához.
		this.LevelNumberText.text += this.LevelManager.LevelNo;
		// A kiválasztott autó transformjának pozíciója a levelmanager startingpositionplayer transformjává változtatása.
		this.Cars.transform.GetChild(this.SelectedCar).position = this.LevelManager.StartingPositionPlayer.position;
		// A kiválasztott autó transformjának forgatása a levelmenager startingpositionplayer transformjával.
		this.Cars.transform.GetChild(this.SelectedCar).rotation = this.LevelManager.StartingPositionPlayer.rotation;
		// A kiválasztott autó hozzáadóerő Rigidbody komponensének meghívása.
		this.Cars.transform.GetChild(this.SelectedCar).gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 0f));
		// A kiválasztott autó aktiválása.
		this.Cars.transform.GetChild(this.SelectedCar).gameObject.SetActive(true);
		// A kamera engedélyezése.
		this.CarCamera.enabled = true;
		// A kamera playercar a kiválasztott kocsi transformja.
		this.CarCamera._playerCar = this.Cars.transform.GetChild(this.SelectedCar);
		// A map transformja a kiválasztott kocsi transformja.
		MapCanvasController.Instance.playerTransform = this.Cars.transform.GetChild(this.SelectedCar);
		// A missing CameraHeight or CameraDistance key reads as 0, and the camera value is set to
		// 0.
		UnityEngine.Debug.Log("CameraHeight");
		// Logolás, hogy a kamera tpsmagassága a playerpref camera magassága.
		UnityEngine.Debug.Log(PlayerPrefs.GetFloat("CameraHeight"));
		// A kamera tpsmagasság a playerpref "CameraHeight" kulcsa.
		this.CarCamera.TPSHeight = PlayerPrefs.GetFloat("CameraHeight");
		UnityEngine.Debug.Log("CameraDistance");
		// Logolás, hogy a kamera tpstávolság alapértelmezett értéke a playerpref "CameraDistance" kulcsa.
		UnityEngine.Debug.Log(PlayerPrefs.GetFloat("CameraDistance"));
		// A kamera tp távolság a Playerpref "CameraDistance" kulcsa.
		this.CarCamera.TPSDistance = PlayerPrefs.GetFloat("CameraDistance");
	}

	/// <summary>
	/// The slider starts full at the level time and counts down to its minimum.
	/// </summary>
	private void Start()
	{
		// A tiszta vezetés pontszáma 1200.
		this.CleanDrivingPoints = 1200;
		// Level animáció kezdése.
		base.StartCoroutine("StartLevelAnimation");
		// Időcsúszka maximum értéke a Levelmanager idejének lekérdezése.
		this.TimeSlider.maxValue = this.LevelManager.TimeToComplete;
		// Időcsúszka értéke a Levelmanager idejének lekérdezése.
		this.TimeSlider.value = this.LevelManager.TimeToComplete;
	}

	/// <summary>
	/// TimeCheck runs one frame ahead of the slider. With the slider at 0.01 and a delta of 0.016,
	/// TimeCheck is -0.006 and the loss fires.
	/// </summary>
	private void Update()
	{
		// Ha a Timerenable igaz.
		if (this.TimerEnable)
		{
			// A timeslider értéke csökkení a Deltaidővel.
			this.TimeSlider.value -= Time.deltaTime;
			// A timecheck változó a timeslider értéke csökkentve a deltaidővel.
			this.TimeCheck = this.TimeSlider.value - Time.deltaTime;
			// A CheckTimeUp függvény meghívása.
			this.CheckTimeUp();
			// A TimeToString függvény meghívása.
			this.TimeToString();
		}
	}

	/// <summary>
	/// Time stays frozen at scale 0 until DeactivateLevelBox sets it back to 1. Each call sends an
	/// analytics level-start event.
	/// </summary>
	public void ActivateLevel()
	{
		// A Levels tár Leveoldalának aktiválása.
		this.Levels.transform.GetChild(this.LevelNumber).gameObject.SetActive(true);
		// A leveltext szöveget a levelmanageben található szöveg.
		this.LevelText.text = this.LevelManager.LevelText;
		// A levelbox aktiválása.
		this.LevelBox.SetActive(true);
		// Az idő skála nullázása, hogy minden álljon.
		Time.timeScale = 0f;
		// A GameManagerData függvény meghívása.
		this.GameManagerData();
	}

	// Levelanimáció.
	public IEnumerator StartLevelAnimation()
	{
		// Ha a levelmanager isstory igaz.
		if (this.LevelManager.IsStory)
		{
			// Az i változó.
			int i = 0;
			// Amíg az i kisebb mint a levelmanager animationclips hossza.
			while (i < this.LevelManager.AnimationClips.Length)
			{
				// Az animáció aktiválása.
				this.LevelManager.AnimationClips[i].SetActive(true);
				// Az animáció várakozási ideje az animationtimes listában.
				yield return new WaitForSeconds(this.LevelManager.AnimationTimes[i]);
				// Az animáció inaktiválása.
				this.LevelManager.AnimationClips[i].SetActive(false);
				// Az i emelése.
				i++;
			}
			// Level aktiválása.
			this.ActivateLevel();
			// Userinterface aktiválása.
			this.UserInterface.SetActive(true);
		}
		// Ha a levelmanager isstory hamis.
		else
		{
			// Level aktiválása.
			this.ActivateLevel();
			// Userinterface aktiválása.
			this.UserInterface.SetActive(true);
		}
		// The story branch shows each clip for the matching AnimationTimes entry, so
		// AnimationTimes needs at least as many entries as AnimationClips. WaitForSeconds uses
		// scaled time, and Awake set the scale to 1. Both branches end with the level active and
		// the UI shown.
		yield break;
	}

	/// <summary>
	/// A win needs Checkpoints to reach NumberOfCheckPoints; every checkpoint after that schedules
	/// the win screen again. Invoke uses scaled time, so the 0.1 s delay does not pass while the
	/// time scale is 0.
	/// </summary>
	public void CheckForWin()
	{
		// Ha a checkpoints kisebb mint a levelmanager ellenőrzőpontjainak száma.
		if (this.Checkpoints < this.LevelManager.NumberOfCheckPoints)
		{
			// Kilépés a függvényből.
			return;
		}
		// Köztes állapot, a winningscreen meghívása 0.1 másodperccel később.
		base.Invoke("ShowWinningScreen", 0.1f);
	}

	public void ShowWinningScreen()
	{
		// A showwinscreen függvény meghívása az uimanagerből.
		UIManager.instance.ShowWinScreen();
	}

	public void StartTimer()
	{
		// A timerenable igazra állítása.
		this.TimerEnable = true;
	}

	/// <summary>
	/// The time scale must be back at 1 before the Invoke, because a 1 s delay does not elapse at
	/// scale 0. The box stays on screen for that second.
	/// </summary>
	public void DeactivateLevelBox()
	{
		// Logolás, hogy a levelboxkill.
		UnityEngine.Debug.Log("LevelBoxKill");
		// Az időskála 1-re állítása.
		Time.timeScale = 1f;
		// Az 1 másodperccel később a levelboxkill meghívása.
		base.Invoke("LevelBoxKill", 1f);
		// A clicksound lejátszása.
		this.PlayClickSound();
		// A háttérzene engedélyezése a gameplayen.
		this.GamePlayBackgroundMusic.enabled = true;
		// A starttimer függvény meghívása.
		this.StartTimer();
	}

	public void LevelBoxKill()
	{
		// A levelbox inaktiválása.
		this.LevelBox.SetActive(false);
	}

	/// <summary>
	/// TimeUp is set and cleared within the same call, so outside this method it reads false.
	/// </summary>
	public void CheckTimeUp()
	{
		// Ha a timecheck kisebb mint 0.
		if (this.TimeCheck < 0f)
		{
			// timeup igazra állítása.
			this.TimeUp = true;
			// Ha timeup igaz.
			if (this.TimeUp)
			{
				// ShowLoseScreen függvény meghívása.
				UIManager.instance.ShowLoseScreen();
				// Timeup hamisra állítása.
				this.TimeUp = false;
			}
		}
	}

	/// <summary>
	/// The reported level is one-based: CurrentLevel 0 sends "Level 1 Start".
	/// </summary>
	public void GameManagerData()
	{
		// A szint sorszáma 1 + playerpref "CurrentLevel".
		int levelNumber = 1 + PlayerPrefs.GetInt("CurrentLevel");
		// GameAnalytics progression esemény küldése a szint kezdéséről.
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level " + levelNumber.ToString() + " Start");
	}

	public void PlayClickSound()
	{
		// sfxplayer playoneshot a clicksound.
		if (PlayerPrefs.GetInt("SoundOnOff") == 1)
		{
			this.SFXPLayer.PlayOneShot(this.ClickSound);
		}
	}

	public void PlayCheckpointSound()
	{
		// A sfxplayer playoneshot a checkpointsound.
		this.SFXPLayer.PlayOneShot(this.CheckPointSound);
	}

	/// <summary>
	/// A TimeCheck of 125.7 gives 2 minutes and 5 seconds, shown as "02:05". The slightly negative
	/// TimeCheck of the last frame shows as "00:00".
	/// </summary>
	public void TimeToString()
	{
		// A perc változó a timecheck / 60 lefele kerekítése 2 számjegyre formázva.
		string minutes = Mathf.Floor(Mathf.Max(this.TimeCheck, 0f) / 60f).ToString("00");
		// A másodperc változó a timecheck 60-nal vett maradéka lefele kerekítve, 2 számjegyre formázva.
		string seconds = Mathf.Floor(Mathf.Max(this.TimeCheck, 0f) % 60f).ToString("00");
		// Az időszöveg szövege "0:1" formátumban.
		this.TimeText.text = string.Format("{0}:{1}", minutes, seconds);
	}

	// Az instance.
	public static GameManager instance;
	// Ellenőrzőpontok száma.
	public int Checkpoints;
	// Időcsúszka.
	public Slider TimeSlider;
	// Pálybeli szint száma.
	public int LevelNumber;
	// Pálybeli leveles pontbeosztás.
	public LevelPoints LevelManager;
	// A pályákat tartalmazó tár.
	public GameObject Levels;
	// Pálya maximális ideje.
	public float timeToComplete;
	// Időzítés engedélyezése.
	public bool TimerEnable;
	// A szöveg.
	public Text LevelText;
	// A Levelbox.
	public GameObject LevelBox;
	// Igazra válik, ha lejár az idő.
	public bool TimeUp;
	// Timecheck.
	public float TimeCheck;
	// UI.
	public GameObject UserInterface;
	// Az autó kamerája.
	public RCC_Camera CarCamera;
	// Az autókat tartalmazó tár.
	public GameObject Cars;
	// A kiválasztott autó.
	public int SelectedCar;
	// A pályán aktív háttérzene.
	public AudioSource GamePlayBackgroundMusic;
	// Pontszám.
	public int CleanDrivingPoints;
	// Idő Pont.
	public float TimePoints;
	// Audiolistener.
	public AudioListener Listener;
	// Effektek és hangjelzések lejátszása.
	public AudioSource SFXPLayer;
	// Kattintásra lejátszott hang.
	public AudioClip ClickSound;
	// Ellenőrzőpont hangjelzés.
	public AudioClip CheckPointSound;
	// A főoldal háttérzene lejátszója.
	public AudioSource MusicPlayer;
	// Időszöveg.
	public Text TimeText;
	// Actuallevel text.
	public Text LevelNumberText;
}
