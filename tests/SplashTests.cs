/*
 * Checks the splash timer on its own engine setup: a minimal Splash scene with a sound manager and
 * a MainMenu scene holding one object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterFiveSecondsKeepingTheSoundManager()
	{
		Engine.Reset();
		Engine.RegisterScene("Splash", () =>
		{
			GameObject sound = new GameObject("SoundManager");
			sound.AddComponent<SoundManager>();
			new GameObject("Splash").AddComponent<SplashLoadNext>().soundManager = sound;
		});
		Engine.RegisterScene("MainMenu", () => new GameObject("Menu"));
		SceneManager.LoadScene("Splash");

		// The menu loads between 4.9 and 5.1 seconds. The splash object goes, the sound manager
		// stays, and analytics logs the splash.
		Engine.Run(4.9f);
		Assert.Null(GameObject.Find("Menu"));
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.Null(GameObject.Find("Splash"));
		Assert.NotNull(GameObject.Find("SoundManager"));
		Assert.Contains("GameAnalytics Start: Splash Screen", Engine.Log);
	}
}
