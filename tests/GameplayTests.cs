/*
 * Drives the Gameplay scene through level start, story clips, the countdown, checkpoints, hazards,
 * the in-game menu and player health, and asserts on scene objects, saved settings and the engine
 * log. Drive, Car, Part and Logged are shared helpers. Drive saves a level and car, opens the
 * scene and dismisses the level box. Car and Part find the player's collider and a level child by
 * name, and Logged counts exact log lines. Each test starts on the fresh engine the base class
 * sets up, so saved settings are written before the scene opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
	/// <summary>
	/// Opens level index currentLevel with car 1 and presses the level box's start.
	/// </summary>
	static GameManager Drive(int currentLevel = 0)
	{
		PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		PlayerPrefs.SetInt("SelectedCar", 1);
		GameManager game = Open<GameManager>("Gameplay");
		// Dismissing the level box lets tests start with time running; the story test shows that
		// an open box holds time at scale 0.
		game.DeactivateLevelBox();
		return game;
	}

	/// <summary>
	/// Indexes the car children by the manager's own SelectedCar field rather than the saved
	/// number, so it returns whichever child the manager treats as selected.
	/// </summary>
	static Collider Car(GameManager game) => game.Cars.transform.GetChild(game.SelectedCar).GetComponent<Collider>();

	static GameObject Part(GameManager game, string name)
	{
		Transform level = game.LevelManager.transform;
		// Searches only the current level's direct children, and First throws if no child has the
		// name, so a renamed part fails the test at the lookup.
		return Enumerable.Range(0, level.childCount).Select(level.GetChild).First(part => part.gameObject.name == name).gameObject;
	}

	/// <summary>
	/// Counts whole-line exact matches, so a test can assert that an event was logged exactly once
	/// rather than merely present.
	/// </summary>
	static int Logged(string line) => Engine.Log.Count(l => l == line);

	[Fact]
	public void LevelStartPlacesTheSavedCarAtTheSavedLevel()
	{
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("SelectedCar", 2);
		PlayerPrefs.SetFloat("CameraHeight", 4);
		PlayerPrefs.SetFloat("CameraDistance", 7);
		GameManager game = Open<GameManager>("Gameplay");
		// The saved car number is one-based: saving 2 must activate child 1 and hide child 0.
		Transform car = game.Cars.transform.GetChild(1);

		// Saved level 1 selects the second child of Levels as the active level.
		Assert.Same(game.Levels.transform.GetChild(1).GetComponent<LevelPoints>(), game.LevelManager);
		Assert.True(car.gameObject.activeSelf);
		Assert.False(game.Cars.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(game.LevelManager.StartingPositionPlayer.position, car.position);
		Assert.Equal(game.LevelManager.StartingPositionPlayer.rotation, car.rotation);
		Assert.Same(car, game.CarCamera._playerCar);
		// Camera height and distance come from the saved values that the showroom's car selection
		// writes.
		Assert.Equal(4, game.CarCamera.TPSHeight);
		Assert.Equal(7, game.CarCamera.TPSDistance);
		Assert.Same(car, MapCanvasController.Instance.playerTransform);
		Assert.EndsWith(game.LevelManager.LevelNo, game.LevelNumberText.text);
		Assert.Equal(game.LevelManager.TimeToComplete, game.TimeSlider.value);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void MusicFollowsTheSoundSetting(int soundOnOff)
	{
		PlayerPrefs.SetInt("SoundOnOff", soundOnOff);
		GameManager game = Drive();

		// A saved 1 activates the music player object, and 0 leaves it inactive.
		Assert.Equal(soundOnOff == 1, game.MusicPlayer.gameObject.activeSelf);
	}

	[Fact]
	public void StoryLevelPlaysItsClipsThenTheLevelBoxStartsTheCountdown()
	{
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("SelectedCar", 1);
		GameManager game = Open<GameManager>("Gameplay");
		GameObject[] clips = game.LevelManager.AnimationClips;
		Assert.True(clips[0].activeSelf);
		Assert.False(game.LevelBox.activeSelf);
		// Clip 0 runs for about two seconds and clip 1 for about three before the level box
		// appears.
		Engine.Run(2);
		Assert.False(clips[0].activeSelf);
		Assert.True(clips[1].activeSelf);
		Engine.Run(3);
		Assert.False(clips[1].activeSelf);
		Assert.True(game.LevelBox.activeSelf);
		Assert.Equal(game.LevelManager.LevelText, game.LevelText.text);
		// The box freezes time. The analytics line counts levels from one, so saved level 1 logs
		// Level 2.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Logged("GameAnalytics Start: Level 2 Start"));

		// After dismissal time resumes at once, yet the box stays up for about a second (active at
		// 0.9, gone at 1.1) while the countdown already runs.
		game.DeactivateLevelBox();
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.9f);
		Assert.True(game.LevelBox.activeSelf);
		Engine.Run(0.2f);
		Assert.False(game.LevelBox.activeSelf);
		Assert.True(game.TimeSlider.value < game.LevelManager.TimeToComplete);
	}

	[Fact]
	public void CountdownFallsWithTimeAndShowsTheLoseScreenOnce()
	{
		GameManager game = Drive();
		// Ten seconds take the slider to 50, so level 0 allows 60 seconds; TimeCheck trails the
		// slider by one frame's delta.
		Engine.Run(10);
		Assert.Equal(50, game.TimeSlider.value, 1);
		Assert.Equal(game.TimeSlider.value - Time.deltaTime, game.TimeCheck, 3);
		// A TimeCheck just under 50 reads 00:49, so partial seconds are not rounded up.
		Assert.Equal("00:49", game.TimeText.text);
		// Another 51 seconds run well past zero, and the lose screen, analytics line and
		// interstitial request must each still appear only once.
		Engine.Run(51);

		Assert.True(UIManager.instance.LoseScreen.activeSelf);
		Assert.Equal(1, Logged("GameAnalytics Start: Level 1 Lose"));
		Assert.Equal(1, Logged("ConsoliAds: interstitial 4 requested, none shown"));
		// Setting TimeCheck directly tests the formatting: 125.7 seconds is 2 minutes 5 seconds,
		// shown as 02:05.
		game.TimeCheck = 125.7f;
		game.TimeToString();
		Assert.Equal("02:05", game.TimeText.text);
	}

	[Fact]
	public void CheckpointsCountOnceAndOnlyForThePlayer()
	{
		GameManager game = Drive();
		Collider stranger = new GameObject("Stranger").AddComponent<BoxCollider>();
		GameObject first = Part(game, "Checkpoint 1");
		GameObject second = Part(game, "Checkpoint 2");
		// A collider that is not the player's car must not count a checkpoint.
		Scenes.Touch(first, stranger);
		Scenes.Touch(second, stranger);
		Assert.Equal(0, game.Checkpoints);

		// Two touches check that a checkpoint counts once; taking it disables its collider and
		// renderer.
		Scenes.Touch(first, Car(game));
		Scenes.Touch(first, Car(game));
		Assert.Equal(1, game.Checkpoints);
		Assert.False(first.GetComponent<BoxCollider>().enabled);
		Assert.False(first.GetComponent<MeshRenderer>().enabled);

		Scenes.Touch(second, Car(game));
		Scenes.Touch(second, Car(game));
		Assert.Equal(2, game.Checkpoints);
		// Across two checkpoints exactly one checkpoint sound is recorded, and taking the second
		// activates the third.
		Assert.Single(game.SFXPLayer.OneShots, game.CheckPointSound);
		Assert.True(Part(game, "Checkpoint 3").activeSelf);
		// The taken checkpoint is destroyed, which only shows once a frame has passed.
		Engine.Run(Engine.FrameTime);
		Assert.Null(GameObject.Find("Checkpoint 2"));
	}

	[Theory]
	[InlineData(2, 0, "1000", 1)]
	[InlineData(12, 3, "0", 3)]
	public void EveryCheckpointWinsAndPaysOut(int obstacleHits, int unlockedLevels, string cleanDriving, int unlockedAfter)
	{
		// Clean driving starts at 1200 and each obstacle hit costs 100, so 2 hits leave 1000 and
		// 12 leave 0. In the first row the total is 100 + 1000 + 50 = 1150, and money becomes
		// 1650.
		PlayerPrefs.SetInt("Money", 500);
		PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
		GameManager game = Drive();
		UIManager ui = UIManager.instance;
		for (int i = 0; i < obstacleHits; i++)
		{
			Scenes.Touch(Part(game, "Obstacle"), Car(game), true);
		}
		// With 60 seconds allowed, about 41 remain after this wait. The expected time bonus of 50
		// matches RoundUp(41) below, which rounds up to the next ten.
		Engine.Run(18.5f);
		foreach (string name in new[] { "Checkpoint 1", "Checkpoint 2", "Checkpoint 3", "Checkpoint 4" })
		{
			Scenes.Touch(Part(game, name), Car(game));
		}
		// The win screen is delayed: it is hidden right after the last checkpoint and shown within
		// 0.12 seconds.
		Assert.False(ui.WinScreen.activeSelf);
		Engine.Run(0.12f);

		Assert.True(ui.WinScreen.activeSelf);
		Assert.Equal("100", ui.LevelPointText.text);
		Assert.Equal(cleanDriving, ui.CleanDrivingText.text);
		Assert.Equal("50", ui.TimeBonusText.text);
		int total = 100 + int.Parse(cleanDriving) + 50;
		Assert.Equal(total.ToString(), ui.TotalPointsText.text);
		Assert.Equal(500 + total, PlayerPrefs.GetInt("Money"));
		// Winning level index 0 raises UnlockedLevels from 0 to 1 but leaves a saved 3 unchanged.
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(1, Logged("GameAnalytics Start: Level 1 Win"));
		Assert.Equal(50, ui.RoundUp(41));
		Assert.Equal(40, ui.RoundUp(40));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(9, true)]
	public void NextWinScreenShowsWinScreenBOrGameComplete(int currentLevel, bool complete)
	{
		Drive();
		// CurrentLevel changes after the scene opens, so NextWinScreen reads the saved value when
		// called; 9 leads to the game complete screen and 1 to WinScreenB.
		PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		UIManager ui = UIManager.instance;
		ui.NextWinScreen();

		Assert.False(ui.WinScreen.activeSelf);
		Assert.Equal(!complete, ui.WinScreenB.activeSelf);
		Assert.Equal(complete, ui.GameCompleteScreen.activeSelf);
	}

	[Fact]
	public void HazardsActOnThePlayerOnly()
	{
		GameManager game = Drive();
		Collider stranger = new GameObject("Stranger").AddComponent<BoxCollider>();
		GameObject landslide = Part(game, "Landslide");
		foreach (GameObject hazard in new[] { Part(game, "GameOverZone"), landslide })
		{
			// Hazards touched by a stranger must do nothing: no lose screen, the rocks stay
			// kinematic and clean driving stays at its starting 1200.
			Scenes.Touch(hazard, stranger);
		}
		Scenes.Touch(Part(game, "Obstacle"), stranger, true);
		Assert.False(UIManager.instance.LoseScreen.activeSelf);
		Assert.All(landslide.GetComponent<Landslide>().Rocks, rock => Assert.True(rock.GetComponent<Rigidbody>().isKinematic));
		Assert.Equal(1200, game.CleanDrivingPoints);

		// The player's touch hands every rock over to physics.
		Scenes.Touch(landslide, Car(game));
		Assert.All(landslide.GetComponent<Landslide>().Rocks, rock => Assert.False(rock.GetComponent<Rigidbody>().isKinematic));
		Scenes.Touch(Part(game, "Obstacle"), Car(game), true);
		Scenes.Touch(Part(game, "Obstacle"), Car(game), true);
		// Two obstacle hits at 100 each take clean driving from 1200 to 1000.
		Assert.Equal(1000, game.CleanDrivingPoints);
		Scenes.Touch(Part(game, "GameOverZone"), Car(game));
		// Two touches on the game over zone still log the loss only once.
		Scenes.Touch(Part(game, "GameOverZone"), Car(game));
		Assert.True(UIManager.instance.LoseScreen.activeSelf);
		Assert.Equal(1, Logged("GameAnalytics Start: Level 1 Lose"));
	}

	[Fact]
	public void InGameMenuPausesResumesReloadsAndLeaves()
	{
		GameManager game = Drive();
		UIManager ui = UIManager.instance;
		// Pausing freezes time and logs one interstitial request.
		ui.Pause();
		Assert.True(ui.PauseScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Logged("ConsoliAds: interstitial 2 requested, none shown"));
		// Disabling the listener first checks that Resume turns it back on.
		game.Listener.enabled = false;
		ui.Resume();
		Assert.False(ui.PauseScreen.activeSelf);
		Assert.True(game.Listener.enabled);
		Assert.Equal(1, Time.timeScale);
		ui.ShowDialogueBox();
		Assert.True(ui.DialogueBox.activeSelf);
		ui.HideDialogueBox();
		Assert.False(ui.DialogueBox.activeSelf);

		// Restart shows the loading screen and reloads the scene on the next frame, replacing the
		// manager instance. The reload stays on saved level 0, and NextLevel then moves to level
		// 1.
		ui.Restart();
		Assert.True(ui.LoadingScreen.activeSelf);
		Engine.Run(Engine.FrameTime);
		Assert.NotSame(game, GameManager.instance);
		Assert.Equal(0, GameManager.instance.LevelNumber);
		UIManager.instance.NextLevel();
		Engine.Run(Engine.FrameTime);
		Assert.Equal(1, GameManager.instance.LevelNumber);

		UIManager.instance.Pause();
		// BackToMenu from a paused game must restore time scale 1 before the menu loads.
		UIManager.instance.BackToMenu();
		Assert.Equal(1, Time.timeScale);
		Engine.Run(Engine.FrameTime);
		Assert.NotNull(Object.FindObjectOfType<MainMenu>());
	}

	[Fact]
	public void FirstZeroHealthOffersReviveAndTheNextKills()
	{
		Drive();
		PlayerHealthFunctionality health = Object.FindObjectOfType<PlayerHealthFunctionality>();
		// 30 damage leaves 70, so health starts at 100.
		health.ReducePlayerHealth(30);
		Assert.Equal(70, health.HealthSlider.value);
		// The first drop to zero offers the revive video and freezes time.
		health.ReducePlayerHealth(70);
		Assert.True(health.HealthRewardedVideoBox.activeSelf);
		Assert.Equal(0, Time.timeScale);

		health.ReviveHealth();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(100, health.PlayerHealth);
		Assert.Equal(100, health.HealthSlider.value);
		Assert.False(health.HealthRewardedVideoBox.activeSelf);

		// After a revive, the next drop below zero kills instead: no offer appears, and Dead fires
		// once despite the extra damage. The lose screen follows about three seconds later.
		health.ReducePlayerHealth(120);
		health.ReducePlayerHealth(10);
		Assert.False(health.HealthRewardedVideoBox.activeSelf);
		Assert.Equal(1, Engine.Log.Count(line => line.EndsWith("trigger Dead")));
		Engine.Run(2.9f);
		Assert.False(UIManager.instance.LoseScreen.activeSelf);
		Engine.Run(0.2f);
		Assert.True(UIManager.instance.LoseScreen.activeSelf);
	}

	[Fact]
	public void DecliningTheReviveLetsTimeRunToTheDeathAndLoseScreen()
	{
		Drive();
		PlayerHealthFunctionality health = Object.FindObjectOfType<PlayerHealthFunctionality>();
		health.ReducePlayerHealth(100);
		// Declining resumes time and kills at once, and the lose screen shows after about three
		// seconds.
		health.DontReviveHealth();
		Assert.False(health.HealthRewardedVideoBox.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Engine.Log.Count(line => line.EndsWith("trigger Dead")));
		Engine.Run(3.1f);
		Assert.True(UIManager.instance.LoseScreen.activeSelf);
	}

	[Fact]
	public void ElectrocutedDeathOnlyBelowZeroAndOnce()
	{
		Drive();
		PlayerHealthFunctionality health = Object.FindObjectOfType<PlayerHealthFunctionality>();
		// Zero health is not enough. Only a negative value triggers electrocution, and a second
		// call is ignored.
		health.PlayerHealth = 0;
		health.ElectrocutedDeath();
		Assert.DoesNotContain(Engine.Log, line => line.EndsWith("trigger Electrocuted"));

		health.PlayerHealth = -1;
		health.ElectrocutedDeath();
		health.ElectrocutedDeath();
		Assert.Equal(1, Engine.Log.Count(line => line.EndsWith("trigger Electrocuted")));
		Engine.Run(3.1f);
		Assert.True(UIManager.instance.LoseScreen.activeSelf);
	}

	[Fact]
	public void NoHealthVideoShowsItsTextForTwoSeconds()
	{
		Drive();
		PlayerHealthFunctionality health = Object.FindObjectOfType<PlayerHealthFunctionality>();
		health.ReducePlayerHealth(100);
		// With no video available, time resumes and a notice shows for about two seconds.
		health.NoHealthVideoAvailable();
		Assert.Equal(1, Time.timeScale);
		Assert.False(health.HealthRewardedVideoBox.activeSelf);
		Assert.True(health.HealthNotAvailableText.activeSelf);
		Engine.Run(1.9f);
		Assert.True(health.HealthNotAvailableText.activeSelf);
		Engine.Run(0.2f);
		Assert.False(health.HealthNotAvailableText.activeSelf);
	}
}
