/*
 * Resumes from pause by reversing PauseButton. It re-enables the pause button's sprite and
 * collider, hides the pause controls including this button, and sets timeScale back to 1.
 */
using UnityEngine;

public class SmallPlayButton : MonoBehaviour {

	public GameObject restartButton;
    public GameObject pauseButton;
	public GameObject menuButton;
	public GameObject blackLine;

	void OnMouseUp() {
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
        pauseButton.GetComponent<SpriteRenderer>().enabled = true;
        pauseButton.GetComponent<CircleCollider2D>().enabled = true;
		restartButton.SetActive(false);
		gameObject.SetActive(false);
		menuButton.SetActive(false);
		blackLine.SetActive(false);
		Time.timeScale = 1f;
	}
}
