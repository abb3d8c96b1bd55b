/*
 * A level-select button that is unlocked when the PlayerPrefs key named by nameLevel is 1.
 * Releasing it closes the curtain and loads that scene about one second later.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public Animation curtain;
	public string nameLevel;
	private float time =1f;
	// Use this for initialization
	void Start () {
		// Level "1" is always marked unlocked. Locked buttons keep their authored colour.
		PlayerPrefs.SetInt ("1", 1);
		if (PlayerPrefs.GetInt (nameLevel) == 1) 
		{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
	}

	void OnMouseDown (){
		if (PlayerPrefs.GetInt (nameLevel) == 1) 
		{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.66f, 0.66f, 0.66f, 1f);
		}
	}

	void OnMouseUp() {
		if (PlayerPrefs.GetInt (nameLevel) == 1) 
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            curtain.Play("CurtainClosure");
            time = 0.1f;
		}
    }
	void Update () {
		if (time <= 0.1f) 
		{
			time-=0.1f*Time.deltaTime;
		}
		if (time <= 0f) 
		{
			Application.LoadLevel (nameLevel);
		}
		// Pressing D clears every PlayerPrefs key.
		if (Input.GetKeyDown(KeyCode.D)) {
			PlayerPrefs.DeleteAll();
		}
	}
}
