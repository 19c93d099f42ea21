/*
 * Exercises the splash's settings setup, the main menu, the store and unlock-all purchases in
 * level selection, the story scene and the persistent sound manager. Tests write saved settings
 * before opening a scene, then check saved values, scene objects, audio one-shots and the engine
 * log. Scenes that use the sound manager get one kept across loads first, as the splash would
 * leave it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void FirstStartSavesTheInitialSettings()
	{
		// Stale values are saved first so the test can show that a first start overwrites them.
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		PlayerPrefs.SetInt("CarUnlocked 2", 1);
		PlayerPrefs.SetInt("CarUnlocked 8", 1);
		PlayerPrefs.SetInt("Money", 50);
		Open<PlayerPrefsManager>("Splash");

		// A first start turns sound on, selects car 1 and sets the flag that marks later starts.
		// It also zeroes levels, car unlocks and money.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(0, PlayerPrefs.GetInt("CarUnlocked 2"));
		Assert.Equal(0, PlayerPrefs.GetInt("CarUnlocked 8"));
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeStart"));
	}

	[Fact]
	public void LaterStartChangesNothingSaved()
	{
		// With FirstTimeStart already 1, no saved value is touched.
		PlayerPrefs.SetInt("FirstTimeStart", 1);
		PlayerPrefs.SetInt("SoundOnOff", 0);
		PlayerPrefs.SetInt("CarUnlocked 3", 1);
		PlayerPrefs.SetInt("Money", 700);
		PlayerPrefs.SetInt("SelectedCar", 3);
		Open<PlayerPrefsManager>("Splash");

		Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked 3"));
		Assert.Equal(700, PlayerPrefs.GetInt("Money"));
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedCar"));
	}

	[Fact]
	public void IntroMovesLogoThenPlayButtonIntoPlace()
	{
		MainMenu menu = Open<MainMenu>("MainMenu");
		// The logo holds at 400 for about a second and then moves, while the play button still
		// sits at 900. By about two seconds both reach their places, 0 and 595.
		Engine.Run(0.9f);
		Assert.Equal(400, menu.Logo.transform.localPosition.y);
		Engine.Run(0.2f);
		Assert.NotEqual(400, menu.Logo.transform.localPosition.y);
		Assert.Equal(900, menu.PlayButtonAnim.transform.localPosition.x);
		Engine.Run(1);
		Assert.Equal(0, menu.Logo.transform.localPosition.y, 3);
		Assert.Equal(595, menu.PlayButtonAnim.transform.localPosition.x, 3);
	}

	[Fact]
	public void SoundButtonTogglesSettingMusicAndLabel()
	{
		MainMenu menu = Open<MainMenu>("MainMenu");
		Text label = menu.SoundButton.GetComponentInChildren<Text>();
		// With nothing saved, sound counts as off.
		Assert.Equal("Sound: OFF", label.text);
		Assert.False(menu.MusicPlayer.enabled);

		menu.ClickSoundButton();
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
		Assert.True(menu.MusicPlayer.enabled);
		Assert.Equal("Sound: ON", label.text);
		// The click sound plays once over both clicks: when sound is turned on, not when it is
		// turned off.
		Assert.Single(menu.SFXPlayer.OneShots, menu.ClickSound);

		menu.ClickSoundButton();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));
		Assert.False(menu.MusicPlayer.enabled);
		Assert.Equal("Sound: OFF", label.text);
		Assert.Single(menu.SFXPlayer.OneShots);
	}

	[Fact]
	public void PlayOpensLoadingAndLoadsLevelSelection()
	{
		MainMenu menu = Open<MainMenu>("MainMenu");
		// Play shows the loading dialog, loads level selection on the next frame and requests no
		// ad.
		menu.PlayButton();
		Assert.True(menu.LoadingDailog.gameObject.activeSelf);
		Engine.Run(Engine.FrameTime);

		Assert.NotNull(Object.FindObjectOfType<LevelSelection>());
		Assert.Null(Object.FindObjectOfType<MainMenu>());
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("ConsoliAds"));
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses()
	{
		MainMenu menu = Open<MainMenu>("MainMenu");
		// Each button logs one OpenURL call with its own address.
		menu.MoreGamesButton();
		menu.RateUsButton();

		Assert.Contains("OpenURL https://apps.example/developer/studio/", Engine.Log);
		Assert.Contains("OpenURL https://rating.example/rateus/", Engine.Log);
	}

	[Fact]
	public void PurchasesGoToBillingWhichGrantsNothing()
	{
		// Remove ads, unlock all cars and unlock all levels each go to billing, which logs a
		// refusal. That gives three refusals, with no unlock flag, car or level changed.
		Open<MainMenu>("MainMenu").RemoveAdsButton();
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		Engine.Run(0.1f);

		showroom.UnlockAllCarsButton();
		Assert.True(showroom.UnlockAllDialogCars.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Yes starts billing, and No closes the dialog and restores time.
		showroom.UnlockAllCarsYes();
		showroom.UnlockAllCarsNo();
		Assert.False(showroom.UnlockAllDialogCars.activeSelf);
		Assert.Equal(1, Time.timeScale);

		showroom.UnlockAllLevelsButton();
		Assert.Equal(0, Time.timeScale);
		showroom.UnlockAllLevelsYes();
		showroom.UnlockAllLevelsNo();
		Assert.False(showroom.UnlockAllDialogLevels.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Assert.Equal(3, Engine.Log.FindAll(line => line.StartsWith("Billing") && line.EndsWith("not paid, nothing granted")).Count);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("UnlockCarsUsed") + PlayerPrefs.GetInt("UnlockLevelsUsed"));
		Assert.All(showroom.Cars[1..], car => Assert.False(car.GetComponent<CarStats>().IsUnLocked));
		Assert.All(showroom.levelBtns[1..], button => Assert.False(button.GetComponent<Button>().interactable));
		Assert.True(showroom.UnlockCarsButton.gameObject.activeSelf);
		Assert.True(showroom.UnlockLevelsButton.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("UnlockCarsUsed")]
	[InlineData("UnlockLevelsUsed")]
	public void SavedUnlockAllHidesOnlyItsButton(string key)
	{
		// Each saved flag hides only its own unlock button.
		PlayerPrefs.SetInt(key, 1);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");

		Assert.Equal(key != "UnlockCarsUsed", showroom.UnlockCarsButton.gameObject.activeSelf);
		Assert.Equal(key != "UnlockLevelsUsed", showroom.UnlockLevelsButton.gameObject.activeSelf);
	}

	[Fact]
	public void StoryShowsEachCameraWithItsSubtitleThenLoadsLevelSelection()
	{
		// The story scene is opened with a sound manager kept across loads, as the splash leaves
		// it.
		KeepSoundManager();
		StoryPlayer story = Open<StoryPlayer>("Story");
		Assert.True(story.Cameras[0].activeSelf);
		Assert.Equal("Subtitle 1", story.SubtitleText.text);
		// Camera 0 lasts about three seconds. Camera 1, with the second subtitle, runs until about
		// seven seconds, when level selection loads.
		Engine.Run(2.9f);
		Assert.True(story.Cameras[0].activeSelf);
		Engine.Run(0.2f);
		Assert.False(story.Cameras[0].activeSelf);
		Assert.True(story.Cameras[1].activeSelf);
		Assert.Equal("Subtitle 2", story.SubtitleText.text);
		Engine.Run(3.8f);
		Assert.NotNull(Object.FindObjectOfType<StoryPlayer>());
		Engine.Run(0.2f);

		Assert.Null(Object.FindObjectOfType<StoryPlayer>());
		Assert.NotNull(Object.FindObjectOfType<LevelSelection>());
	}

	[Fact]
	public void StorySkipLoadsLevelSelectionAtOnce()
	{
		PlayerPrefs.SetInt("SoundOnOff", 1);
		SoundManager sound = KeepSoundManager();
		// Skip loads level selection on the next frame and, with sound on, plays the click sound.
		Open<StoryPlayer>("Story").SkipButton();
		Engine.Run(Engine.FrameTime);

		Assert.NotNull(Object.FindObjectOfType<LevelSelection>());
		Assert.Contains(sound.ClickSound, sound.SFXPlayer.OneShots);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void SoundManagerPlaysOnlyWithSoundOn(int soundOnOff)
	{
		PlayerPrefs.SetInt("SoundOnOff", soundOnOff);
		SoundManager sound = KeepSoundManager();
		// Both calls check the setting; with 0, neither the menu music nor the win sound plays.
		sound.PlayMenuBG();
		sound.PlayGameWinSound();

		Assert.Equal(soundOnOff == 1, sound.MenuBackgroundMusicPlayer.isPlaying);
		Assert.Equal(soundOnOff == 1, sound.SFXPlayer.OneShots.Contains(sound.LevelWinMusic));
	}

	[Fact]
	public void StopAllBackgroundMusicStopsTheFourWhateverTheSettingAndLeavesStealth()
	{
		SoundManager sound = KeepSoundManager();
		// SoundOnOff is not set, so stopping does not depend on it; the stealth player is outside
		// the four that get stopped.
		AudioSource[] background = { sound.MenuBackgroundMusicPlayer, sound.LevelSelectionBackgroundMusicPlayer, sound.GameplayBackgroundMusicPlayer, sound.StoryBgMusicPlayer };
		foreach (AudioSource source in background)
		{
			source.Play();
		}
		sound.PlayerStealthMusic.Play();
		sound.StopAllBackgroundMusic();

		Assert.All(background, source => Assert.False(source.isPlaying));
		Assert.True(sound.PlayerStealthMusic.isPlaying);
	}
}
