using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	/// <summary>
	/// Disabling the collider first keeps a second trigger from counting the same checkpoint again.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		// A collider objektumnak van Player taggje.
		if (other.gameObject.tag == "Player")
		{
			// A boxcollider komponens kikapcsolása.
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
			// A meshrenderer komponens kikapcsolása.
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			// A GameManager checkpoints értékének emelése.
			GameManager.instance.Checkpoints++;
			// A CheckForWin függvény meghívása.
			GameManager.instance.CheckForWin();
		}
	}
}
