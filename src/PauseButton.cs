/*
 * Pauses the game. It hides this button's sprite and collider, shows restart, resume, menu and the
 * black line, and sets timeScale to 0. SmallPlayButton undoes each step.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject restartButton;
    public GameObject smallPlayButton;
	public GameObject menuButton;
	public GameObject blackLine;
	
	void OnMouseUp() {
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;

		restartButton.SetActive(true);
        smallPlayButton.SetActive(true);
		menuButton.SetActive(true);
		blackLine.SetActive(true);
		Time.timeScale = 0f;
		
    }
}
