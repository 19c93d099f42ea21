using UnityEngine;

/// <summary>
/// AnimationTimes is read by the same index as AnimationClips. NumberOfCheckPoints is how many
/// checkpoints win the level.
/// </summary>
public class LevelPoints : MonoBehaviour
{
	// Az ellenőrzőpontok számát tartalmazó változó.
	public int NumberOfCheckPoints;
	// Szint maximális ideje.
	public float TimeToComplete;
	// Ha Történet szint.
	public bool IsStory;
	// Animációk tára.
	public GameObject[] AnimationClips;
	// Animációk hossza.
	public float[] AnimationTimes;
	// Level szövege.
	public string LevelText;
	// Kezdőpozíció helyzete.
	public Transform StartingPositionPlayer;
	// Győzelmi pontok.
	public int WinPoints;
	// Szint sorszáma.
	public string LevelNo;
}
