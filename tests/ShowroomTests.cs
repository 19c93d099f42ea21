/*
 * Covers the level selection scene as a car showroom: stat sliders, browsing and rotating cars,
 * buying with saved money, selecting a car and opening levels. Car numbers in saved keys are
 * one-based while the Cars array is zero-based, so CarUnlocked 3 refers to Cars[2]. Stats reads
 * each car's CarStats, which the sliders and the saved camera values must match.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowroomTests : SceneTest
{
	static CarStats Stats(GameObject car) => car.GetComponent<CarStats>();

	[Theory]
	[InlineData(3, 4)]
	[InlineData(10, 10)]
	public void StartShowsMoneyFirstCarAndUnlockedLevelsThenKeepsOnlyFirstCar(int unlockedLevels, int enabledButtons)
	{
		// Level buttons up to the saved UnlockedLevels index are usable: 3 gives 4 usable buttons,
		// and 10 still gives 10.
		PlayerPrefs.SetInt("Money", 1234);
		PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");

		Assert.Equal("1234", showroom.MoneyText.text);
		Assert.Equal(Stats(showroom.Cars[0]).Speed, showroom.SpeedSlider.value);
		Assert.Equal(Stats(showroom.Cars[0]).Handling, showroom.HandlingSlider.value);
		Assert.Equal(Stats(showroom.Cars[0]).Strength, showroom.StrengthSlider.value);
		Assert.Equal(enabledButtons, showroom.levelBtns.Count(b => b.GetComponent<Button>().interactable));
		Assert.True(showroom.levelBtns[3].GetComponent<Button>().interactable);
		Assert.All(showroom.Cars, car => Assert.True(car.activeSelf));
		// All cars start active, and within 0.04 seconds every car but the first is hidden.
		Engine.Run(0.04f);
		Assert.Equal(new[] { true, false, false }, showroom.Cars.Select(car => car.activeSelf));
	}

	[Fact]
	public void RightAndLeftBrowseTheCarsCarryingTheYaw()
	{
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		float yaw = showroom.Cars[0].transform.rotation.eulerAngles.y;
		// Cars turn at 36 degrees per second.
		Engine.Run(1);
		Assert.Equal(yaw + 36, showroom.Cars[0].transform.rotation.eulerAngles.y, 2);

		// Moving right carries the current yaw over and shows the next car's stats and its 1000
		// price. For a locked car it offers Buy instead of Select.
		showroom.ClickRight();
		Assert.False(showroom.Cars[0].activeSelf);
		Assert.True(showroom.Cars[1].activeSelf);
		Assert.Equal(showroom.Cars[0].transform.rotation.eulerAngles.y, showroom.Cars[1].transform.rotation.eulerAngles.y);
		Assert.Equal(Stats(showroom.Cars[1]).Speed, showroom.SpeedSlider.value);
		Assert.Equal("1000", showroom.PriceText.text);
		Assert.True(showroom.Price.activeSelf);
		Assert.True(showroom.BuyButton.activeSelf);
		Assert.False(showroom.CarSelectionButton.GetComponent<Button>().interactable);
		Assert.True(showroom.LeftCarButton.activeSelf);

		showroom.ClickRight();
		// There are three cars: the right arrow hides at the last one and the left arrow at the
		// first.
		Assert.False(showroom.RightCarButton.activeSelf);
		showroom.ClickLeft();
		Assert.True(showroom.RightCarButton.activeSelf);
		showroom.ClickLeft();
		Assert.False(showroom.LeftCarButton.activeSelf);
		Assert.False(showroom.BuyButton.activeSelf);
		Assert.True(showroom.CarSelectionButton.GetComponent<Button>().interactable);
	}

	[Fact]
	public void SavedUnlockStartsThatCarUnlocked()
	{
		// CarUnlocked 3 unlocks only Cars[2].
		PlayerPrefs.SetInt("CarUnlocked 3", 1);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");

		Assert.False(Stats(showroom.Cars[1]).IsUnLocked);
		Assert.True(Stats(showroom.Cars[2]).IsUnLocked);
	}

	[Fact]
	public void BuyingWithMoreThanThePriceUnlocksAndSavesTheCar()
	{
		// With 2500, the third car costs 2000, leaving 500 both saved and shown.
		PlayerPrefs.SetInt("Money", 2500);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		showroom.ClickRight();
		showroom.ClickRight();
		showroom.Buy();
		Assert.True(showroom.BuyDialog.activeSelf);
		Assert.Equal(Stats(showroom.Cars[2]).BuyText, showroom.BuyDialogueText.GetComponent<Text>().text);
		Assert.Equal(0, Time.timeScale);

		showroom.YesBuyDialog();
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Assert.Equal("500", showroom.MoneyText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlocked 3"));
		Assert.True(showroom.CarSelectionButton.GetComponent<Button>().interactable);
		Assert.False(showroom.BuyDialog.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BuyingWithMoneyEqualToThePriceOpensTheNoMoneyDialog()
	{
		// Money equal to the price is not enough, because buying needs more than the price. The no
		// money dialog opens and nothing is spent.
		PlayerPrefs.SetInt("Money", 1000);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		showroom.ClickRight();
		showroom.Buy();
		Assert.True(showroom.NoMoneyDialog.activeSelf);
		Assert.False(showroom.BuyDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);

		showroom.NoMoneyDialogOk();
		Assert.False(showroom.NoMoneyDialog.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void SelectSavesTheCarAndItsCameraAndShowsTheLevelBox()
	{
		PlayerPrefs.SetInt("CarUnlocked 2", 1);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		showroom.ClickRight();
		// Selecting car 2 saves its one-based number and its camera height and distance, which
		// gameplay reads when it places its camera.
		showroom.SelectionButton();

		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
		Assert.Equal(Stats(showroom.Cars[1]).CameraHeight, PlayerPrefs.GetFloat("CameraHeight"));
		Assert.Equal(Stats(showroom.Cars[1]).CameraDistance, PlayerPrefs.GetFloat("CameraDistance"));
		Assert.False(showroom.CarSelection.activeSelf);
		Assert.True(showroom.LevelSelectionBox.activeSelf);

		showroom.BackFromLevelSelection();
		Assert.True(showroom.CarSelection.activeSelf);
		Assert.False(showroom.LevelSelectionBox.activeSelf);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void LevelButtonSavesTheLevelAndLoadsGameplay(int removeAds)
	{
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		PlayerPrefs.SetInt("SelectedCar", 1);
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		// Level button 2 saves CurrentLevel 1, so buttons count from one; an interstitial is
		// requested only when RemoveAds is not set.
		showroom.SelectLevel(2);
		Assert.True(showroom.LoadingDailog.gameObject.activeSelf);
		Engine.Run(Engine.FrameTime);

		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(removeAds == 0, Engine.Log.Contains("ConsoliAds: interstitial 1 requested, none shown"));
		Assert.NotNull(Object.FindObjectOfType<GameManager>());
	}

	[Fact]
	public void BackToMenuLoadsTheMainMenu()
	{
		Open<LevelSelection>("LevelSelection").BackToMenu();
		Engine.Run(Engine.FrameTime);

		Assert.NotNull(Object.FindObjectOfType<MainMenu>());
	}

	[Fact]
	public void TutorialYesAndNoClickThroughTheSoundManagerAndLoad()
	{
		PlayerPrefs.SetInt("SoundOnOff", 1);
		PlayerPrefs.SetInt("SelectedCar", 1);
		SoundManager sound = KeepSoundManager();
		LevelSelection showroom = Open<LevelSelection>("LevelSelection");
		// Yes tries the Tutorial scene, which logs a load error and leaves level selection open.
		// No loads gameplay, and each answer plays one click sound.
		showroom.YesTutorial();
		Engine.Run(Engine.FrameTime);
		Assert.Contains(Engine.Log, line => line.StartsWith("Error: Scene 'Tutorial'"));
		Assert.NotNull(Object.FindObjectOfType<LevelSelection>());

		showroom.NoTutorial();
		Engine.Run(Engine.FrameTime);
		Assert.Equal(2, sound.SFXPlayer.OneShots.Count(clip => clip == sound.ClickSound));
		Assert.NotNull(Object.FindObjectOfType<GameManager>());
	}
}
