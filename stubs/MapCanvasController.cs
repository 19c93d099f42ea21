// Stand-in for the minimap renderer's controller: it keeps the player transform it is handed and
// draws nothing.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public static MapCanvasController Instance;
	public Transform playerTransform;

	void Awake()
	{
		Instance = this;
	}
}
