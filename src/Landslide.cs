using UnityEngine;

public class Landslide : MonoBehaviour
{
	/// <summary>
	/// Every Rocks entry needs a Rigidbody. Later Player entries only make the rocks non-kinematic
	/// again.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		// Ha az objektumnak Player taggje van.
		if (other.gameObject.tag == "Player")
		{
			// Végigmegy a rocks objektumokon.
			for (int i = 0; i < this.Rocks.Length; i++)
			{
				// A Rigidbody kinematikusságának kikapcsolása mindegyiken.
				this.Rocks[i].GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}

	public GameObject[] Rocks;
}
