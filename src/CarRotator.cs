/*
 * Spins its object about the vertical axis at 36 degrees per second, one full turn every ten
 * seconds.
 */
using UnityEngine;

public class CarRotator : MonoBehaviour
{
	private void Update()
	{
		// Az autó forgatása.
		base.transform.Rotate(0f, 360f * Time.deltaTime * 0.1f, 0f);
	}
}
