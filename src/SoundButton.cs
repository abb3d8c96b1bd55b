using UnityEngine;

public class SoundButton : MonoBehaviour {
	private int numberOfTouch;
	/// <summary>
	/// tapDelay drops 0.1 per frame from 1, so taps within about ten frames of start or the last
	/// toggle are ignored.
	/// </summary>
	private float tapDelay = 1f;
    // Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
			numberOfTouch = 0;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
		if (PlayerPrefs.GetInt("SoundBoolean") == 1)
        {
			numberOfTouch = 1;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
        }
	}
	void OnMouseDown () {
		// Each branch resets tapDelay to 1, so both branches can never fire on the same tap.
		if (tapDelay <= 0f && numberOfTouch == 0) 
		{
			tapDelay = 1f;
			numberOfTouch = 1;
			gameObject.GetComponent<AudioSource>().Play();
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
			PlayerPrefs.SetInt("SoundBoolean", 1);
            PlayerPrefs.Save();
		}
		if (tapDelay <= 0f && numberOfTouch == 1) 
		{
			tapDelay = 1f;
			numberOfTouch = 0;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			PlayerPrefs.SetInt("SoundBoolean", 0);
            PlayerPrefs.Save();
		}
    }
    void Update () {
		if (tapDelay >= 0) 
		{
			tapDelay-=0.1f;
		}
    }
}
