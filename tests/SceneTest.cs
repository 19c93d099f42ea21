using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each test starts on a fresh engine with the example's scenes registered.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		Scenes.Register();
	}

	/// <summary>
	/// Loads the scene and runs its first frame, Awake and Start.
	/// </summary>
	protected static T Open<T>(string scene) where T : Object
	{
		SceneManager.LoadScene(scene);
		Engine.Run(Engine.FrameTime);
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// The sound manager as the splash leaves it: started and kept across loads.
	/// </summary>
	protected static SoundManager KeepSoundManager()
	{
		SoundManager sound = Scenes.MakeSoundManager();
		Object.DontDestroyOnLoad(sound.gameObject);
		Engine.Run(Engine.FrameTime);
		return sound;
	}
}
