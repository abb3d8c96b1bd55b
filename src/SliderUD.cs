/*
 * The object named SliderUp plays the start screen's open animation and SliderDown plays its
 * closing animation. Objects with other names do nothing.
 */
using UnityEngine;

public class SliderUD : MonoBehaviour {
    public Animation startScreen;
    void OnMouseDown() {
		if (gameObject.name == "SliderUp") 
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
            startScreen.Play("StartScreenOpen");
		}
		if (gameObject.name == "SliderDown") 
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
            startScreen.Play("StartScreenClosure");
		}
    
    }
}
