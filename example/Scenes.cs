// The host's part that Unity's scene files play in the game: each builder makes one scene's
// objects and sets the inspector fields its scripts read. Art and audio are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Splash", BuildSplash);
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("Story", BuildStory);
		Engine.RegisterScene("LevelSelection", BuildLevelSelection);
		Engine.RegisterScene("Gameplay", BuildGameplay);
	}

	/// <summary>
	/// What the physics engine delivers when the player's collider enters a trigger or hits a
	/// collider: only an active object whose collider is on receives it.
	/// </summary>
	public static void Touch(GameObject target, Collider player, bool collision = false)
	{
		if (target.activeInHierarchy && target.GetComponent<Collider>().enabled)
		{
			target.SendMessage(collision ? "OnCollisionEnter" : "OnTriggerEnter", collision ? new Collision(player) : player);
		}
	}

	/// <summary>
	/// The sound manager that the splash hands on to every later scene.
	/// </summary>
	public static SoundManager MakeSoundManager()
	{
		SoundManager sound = Add<SoundManager>("SoundManager");
		Fill(sound);
		return sound;
	}

	static void BuildSplash()
	{
		SplashLoadNext splash = Add<SplashLoadNext>("SplashLoadNext");
		Add<PlayerPrefsManager>("PlayerPrefsManager");
		splash.soundManager = MakeSoundManager().gameObject;
	}

	static void BuildMainMenu()
	{
		MainMenu menu = Add<MainMenu>("MainMenu");
		Fill(menu);
		Add<Text>("Label", menu.SoundButton);
		menu.Logo.transform.localPosition = new Vector3(0, 400, 0);
		menu.PlayButtonAnim.transform.localPosition = new Vector3(900, -200, 0);
		Hide(menu.LoadingDailog.gameObject);
	}

	static void BuildStory()
	{
		StoryPlayer story = Add<StoryPlayer>("StoryPlayer");
		story.Cameras = new[] { Make("Camera 1", story.gameObject, false), Make("Camera 2", story.gameObject, false) };
		story.Times = new[] { 3f, 4f };
		story.Subtitles = new[] { "Subtitle 1", "Subtitle 2" };
		Fill(story);
		Hide(story.LoadingDailog.gameObject);
	}

	static void BuildLevelSelection()
	{
		LevelSelection showroom = Add<LevelSelection>("LevelSelection");
		showroom.CarViewer = Make("CarViewer", showroom.gameObject);
		showroom.Cars = Enumerable.Range(1, 3).Select(i => ShowroomCar(i, showroom.CarViewer)).ToArray();
		showroom.levelBtns = Enumerable.Range(1, 10).Select(i => Add<Button>("Level " + i, showroom.gameObject).gameObject).ToArray();
		foreach (GameObject button in showroom.levelBtns)
		{
			button.GetComponent<Button>().interactable = false;
		}
		showroom.CarSelectionButton = Add<Button>("CarSelectionButton", showroom.gameObject).gameObject;
		showroom.BuyDialogueText = Add<Text>("BuyDialogueText", showroom.gameObject).gameObject;
		Fill(showroom);
		showroom.SpeedSlider.maxValue = showroom.HandlingSlider.maxValue = showroom.StrengthSlider.maxValue = 100;
		Hide(showroom.LevelSelectionBox, showroom.LeftCarButton, showroom.BuyButton, showroom.Price, showroom.BuyDialog, showroom.NoMoneyDialog,
			showroom.UnlockAllDialogCars, showroom.UnlockAllDialogLevels, showroom.LoadingDailog.gameObject);
	}

	static GameObject ShowroomCar(int index, GameObject parent)
	{
		CarStats car = Add<CarStats>("Car " + index, parent);
		car.gameObject.AddComponent<CarRotator>();
		car.SelectedCarIndex = index;
		car.Speed = 40 + 15 * index;
		car.Handling = 80 - 10 * index;
		car.Strength = 30 + 20 * index;
		car.Price = 1000 * (index - 1);
		car.IsUnLocked = index == 1;
		car.CameraHeight = 2 + index;
		car.CameraDistance = 5 + index;
		car.BuyText = "Buy car " + index + " for " + car.Price + "?";
		return car.gameObject;
	}

	static void BuildGameplay()
	{
		Add<MapCanvasController>("Minimap");
		GameManager game = Add<GameManager>("GameManager");
		UIManager ui = Add<UIManager>("UIManager");
		game.Cars = Make("Cars");
		for (int i = 1; i <= 3; i++)
		{
			GameObject car = Make("Car " + i, game.Cars, false);
			car.tag = "Player";
			car.AddComponent<Rigidbody>();
			car.AddComponent<BoxCollider>();
		}
		game.Levels = Make("Levels");
		Level(game.Levels, 1, 60, false);
		Level(game.Levels, 2, 20, true);
		game.MusicPlayer = game.GamePlayBackgroundMusic = Add<AudioSource>("GamePlayMusic", game.gameObject);
		Fill(game);
		Fill(ui);
		game.LevelNumberText.text = "Level ";
		Hide(game.LevelBox, ui.PauseScreen, ui.LoadingScreen, ui.WinScreen, ui.WinScreenB, ui.LoseScreen, ui.DialogueBox, ui.GameCompleteScreen);
		PlayerHealthFunctionality health = Add<PlayerHealthFunctionality>("PlayerHealth");
		health.PlayerHealth = 100;
		health.once = true;
		Fill(health);
		health.HealthSlider.maxValue = health.HealthSlider.value = 100;
		Hide(health.HealthRewardedVideoBox, health.HealthNotAvailableText);
	}

	/// <summary>
	/// A level, inactive until GameManager picks it: its start, four checkpoints (a Checkpoint, a
	/// chain of two UpdateCheckpoints whose next starts inactive, and a last Checkpoint), a
	/// game-over zone, a landslide with two rocks and an obstacle. A story level's clips lie
	/// outside it, as they play before it shows.
	/// </summary>
	static void Level(GameObject levels, int number, float time, bool story)
	{
		LevelPoints level = Add<LevelPoints>("Level " + number, levels, false);
		level.NumberOfCheckPoints = 4;
		level.TimeToComplete = time;
		level.LevelText = "Level " + number + ": drive through every checkpoint";
		level.LevelNo = number.ToString();
		level.WinPoints = 100 * number;
		level.StartingPositionPlayer = Make("Start", level.gameObject).transform;
		level.StartingPositionPlayer.position = new Vector3(100 * number, 0, 20);
		level.StartingPositionPlayer.rotation = Quaternion.Euler(0, 90 * number, 0);
		if (story)
		{
			level.IsStory = true;
			level.AnimationClips = new[] { Make("Clip 1", levels, false), Make("Clip 2", levels, false) };
			level.AnimationTimes = new[] { 2f, 3f };
		}
		Trigger<Checkpoint>("Checkpoint 1", level.gameObject);
		UpdateCheckpoint second = Trigger<UpdateCheckpoint>("Checkpoint 2", level.gameObject);
		UpdateCheckpoint third = Trigger<UpdateCheckpoint>("Checkpoint 3", level.gameObject, false);
		second.NextCheckpoint = third.gameObject;
		third.NextCheckpoint = Trigger<Checkpoint>("Checkpoint 4", level.gameObject, false).gameObject;
		Trigger<GameOverCollider>("GameOverZone", level.gameObject);
		Trigger<Landslide>("Landslide", level.gameObject).Rocks = new[] { Rock(level.gameObject), Rock(level.gameObject) };
		Trigger<ObstacleCollision>("Obstacle", level.gameObject);
	}

	static GameObject Rock(GameObject level)
	{
		Rigidbody rock = Add<Rigidbody>("Rock", level);
		rock.isKinematic = true;
		return rock.gameObject;
	}

	static T Trigger<T>(string name, GameObject parent, bool active = true) where T : MonoBehaviour, new()
	{
		GameObject trigger = Make(name, parent, active);
		trigger.AddComponent<BoxCollider>();
		trigger.AddComponent<MeshRenderer>();
		return trigger.AddComponent<T>();
	}

	/// <summary>
	/// Gives each engine-typed inspector field of the script that is still empty a blank
	/// placeholder named after the field, under the script's object: an object, an object with
	/// that component, or a clip.
	/// </summary>
	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null && f.FieldType.Assembly == typeof(Engine).Assembly))
		{
			Type type = field.FieldType;
			if (type == typeof(AudioClip))
			{
				field.SetValue(script, new AudioClip { name = field.Name });
			}
			else if (type == typeof(GameObject) || type == typeof(Transform))
			{
				GameObject placeholder = Make(field.Name, script.gameObject);
				field.SetValue(script, type == typeof(Transform) ? placeholder.transform : placeholder);
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name, script.gameObject), null));
			}
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent?.transform);
		gameObject.SetActive(active);
		return gameObject;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject gameObject in objects)
		{
			gameObject.SetActive(false);
		}
	}
}
