/*
 * On the player's first entry, counts a checkpoint, checks for a win and plays the checkpoint
 * sound. It then shows the next checkpoint and destroys itself.
 */
using UnityEngine;

public class UpdateCheckpoint : MonoBehaviour {

    public GameObject NextCheckpoint;
    bool once = true;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" && once)
        {
            GameManager.instance.Checkpoints++;
            GameManager.instance.CheckForWin();
            once = false;
            GameManager.instance.PlayCheckpointSound();
            NextCheckpoint.SetActive(true);
            Destroy(gameObject);
        }
    }
}
