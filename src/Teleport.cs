/*
 * Sends a Ball to the paired teleport and untags it, so the destination's trigger ignores it until
 * BallController restores the tag about ten frames later.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {

    public GameObject otherTeleport;
    void OnTriggerEnter2D (Collider2D collider) {
        if (collider.gameObject.tag == "Ball") {
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			gameObject.GetComponent<Animation>().Play();
			otherTeleport.GetComponent<Animation>().Play();
			collider.transform.position = otherTeleport.transform.position;
			collider.gameObject.tag = "Untagged";
		}
    }
}
