/*
 * Counts Ball hits on the target. The third hit unlocks the next level in PlayerPrefs, recolours
 * the rhombus and closes the curtain, then shows an interstitial and loads nameNextLevel.
 */
using UnityEngine;

public class TargetController : MonoBehaviour {
    public int score;
    public GameObject rhombus;
    public Animation curtain;
    public string nameNextLevel;
    private float time;

    void OnCollisionEnter2D(Collision2D collider) {
        if ((collider.gameObject.tag == "Ball")) {
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			score = score+1;
			rhombus.GetComponent<Animation>().Play();
		
		}
	}

	void Update () {
		if (score == 3) 
		{
            PlayerPrefs.SetInt(nameNextLevel, 1);
            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				rhombus.GetComponent<AudioSource>().Play();
			}

            rhombus.GetComponent<SpriteRenderer>().color = new Color(0.44f, 0.69f, 0.11f, 1f);
            curtain.Play("CurtainClosure");
			time = 1f;
			// Jumping to 20 makes the win block run only once. Later hits raise score past 3, so
			// it never equals 3 again.
			score = 20;
		}
		// time starts at 0. After a win it drops 0.02 per unpaused frame, so the ad and next level come
		// about 50 frames later.
		if (time > 0 && Time.timeScale>0) 
		{
			time-=0.02f;
		}
		if (time < 0) 
		{
            AdHelper.instance.ShowInterstitial();
            Application.LoadLevel(nameNextLevel);
        }

	}
	
}
