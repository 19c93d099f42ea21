using System;
using UnityEngine;

/// <summary>
/// The once flag limits this object to one lose screen, on the first Player entry.
/// </summary>
public class GameOverCollider : MonoBehaviour
{
	// Az ütközés.
	private void OnTriggerEnter(Collider other)
	{
		// Ha az objektumnak van Player taggje és once igaz.
		if (other.gameObject.tag == "Player" && this.once)
		{
			// Csak egyszer fusson le.
			this.once = false;
			// A ShowLoseScreen függvény meghívása az uimanagerből.
			UIManager.instance.ShowLoseScreen();
		}
	}

	// Single.
	private bool once = true;
}
