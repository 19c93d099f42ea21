// The start: does the Unity player's part for the game's scripts. It registers the scenes, opens
// "Splash", runs the frames and presses the buttons a player would, printing the log as it goes.
// A script that throws ends it with a non-zero exit code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("Splash");
Engine.Run(5.2f);

Console.WriteLine("> main menu: sound off, sound on, Play");
MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
Engine.Run(2);
menu.ClickSoundButton();
menu.ClickSoundButton();
menu.PlayButton();
Engine.Run(0.1f);

Console.WriteLine("> showroom: right to a locked car, buy without the money, back left, select car 1, level 1");
LevelSelection showroom = UnityEngine.Object.FindObjectOfType<LevelSelection>();
Engine.Run(0.1f);
showroom.ClickRight();
showroom.Buy();
showroom.NoMoneyDialogOk();
showroom.ClickLeft();
showroom.SelectionButton();
showroom.SelectLevel(1);
Engine.Run(0.1f);

Console.WriteLine("> level 1: start, bump the obstacle, drive through every checkpoint");
GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
game.DeactivateLevelBox();
Engine.Run(1.1f);
Collider car = game.Cars.transform.GetChild(game.SelectedCar).GetComponent<Collider>();
Transform level = game.LevelManager.transform;
foreach (GameObject part in Enumerable.Range(0, level.childCount).Select(i => level.GetChild(i).gameObject).ToList())
{
	if (part.GetComponent<ObstacleCollision>() != null)
	{
		Scenes.Touch(part, car, true);
	}
	else if (part.GetComponent<Checkpoint>() != null || part.GetComponent<UpdateCheckpoint>() != null)
	{
		Scenes.Touch(part, car);
	}
	Engine.Run(0.5f);
}
Engine.Run(0.2f);

Console.WriteLine("> win screen: go on, next level");
UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
ui.NextWinScreen();
ui.NextLevel();
Engine.Run(0.1f);

Console.WriteLine("> level 2: its story clips, start, let the time run out");
game = UnityEngine.Object.FindObjectOfType<GameManager>();
Engine.Run(5.1f);
game.DeactivateLevelBox();
Engine.Run(game.LevelManager.TimeToComplete + 1);

Console.WriteLine("> lose screen: back to the menu");
UnityEngine.Object.FindObjectOfType<UIManager>().BackToMenu();
Engine.Run(0.1f);
Console.WriteLine("> the round is over");
