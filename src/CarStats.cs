using UnityEngine;

public class CarStats : MonoBehaviour
{
	/// <summary>
	/// Only indices 2 to 8 read a saved flag, under the key "CarUnlocked " plus the index, with a
	/// space before the number. A missing key reads as 0, so the car stays locked. Any other index
	/// keeps the IsUnLocked value set on the component. This never sets IsUnLocked back to false.
	/// </summary>
	private void Start()
	{
		// Ha a kiválasztott index 2.
		if (this.SelectedCarIndex == 2)
		{
			// Ha a PlayerPrefs "CarUnlocked 2" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 2") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 3.
		else if (this.SelectedCarIndex == 3)
		{
			// Ha a PlayerPrefs "CarUnlocked 3" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 3") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 4.
		else if (this.SelectedCarIndex == 4)
		{
			// Ha a PlayerPrefs "CarUnlocked 4" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 4") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 5.
		else if (this.SelectedCarIndex == 5)
		{
			// Ha a PlayerPrefs "CarUnlocked 5" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 5") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 6.
		else if (this.SelectedCarIndex == 6)
		{
			// Ha a PlayerPrefs "CarUnlocked 6" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 6") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 7.
		else if (this.SelectedCarIndex == 7)
		{
			// Ha a PlayerPrefs "CarUnlocked 7" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 7") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
		// Ha a kiválasztott index 8.
		else if (this.SelectedCarIndex == 8)
		{
			// Ha a PlayerPrefs "CarUnlocked 8" kulcsa értéke 1.
			if (PlayerPrefs.GetInt("CarUnlocked 8") == 1)
			{
				// IsUnLocked változó igazra állítása.
				this.IsUnLocked = true;
			}
		}
	}

	/// <summary>
	/// Changes only this instance's flag; nothing here writes PlayerPrefs, so the unlock is not
	/// saved by this call.
	/// </summary>
	public void UnlockCar()
	{
		// A feloldás függvény.
		this.IsUnLocked = true;
	}

	// Sebesség.
	public int Speed;
	// Kezelhetőség.
	public int Handling;
	// Erősség.
	public int Strength;
	// Ár.
	public int Price;
	// Az autó sorszáma.
	public int SelectedCarIndex;
	// Igaz, ha az autó fel van oldva.
	public bool IsUnLocked;
	// Kamera magassága.
	public float CameraHeight;
	// Kamera távolsága.
	public float CameraDistance;
	// Vásárlás szövege.
	public string BuyText;
}
