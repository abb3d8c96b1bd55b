/*
 * Returns to the Menu scene after the curtain closes, about one second after release.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
    public Animation curtain;
	private float time = 1f;
	void OnMouseUp() {
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		// Unpauses first, because with timeScale at 0 deltaTime is 0 and the countdown would
		// stall.
		Time.timeScale = 1f;
        curtain.Play("CurtainClosure");
        time = 0.1f;
	}

	void Update () {
		if (time <= 0.1f) 
		{
			time-=0.1f*Time.deltaTime;
		}
		if (time <= 0f) 
		{
			Application.LoadLevel ("Menu");
		}
	}
}
