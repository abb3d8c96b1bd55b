/*
 * Two buttons, LeftSlider and RightSlider, rotate which one of three parts is active. The button
 * greys while held and plays its sound when sound is on.
 */
using UnityEngine;

public class SliderLR : MonoBehaviour {
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
	private bool pressed;
	
	void OnMouseDown() {
		// SoundBoolean 0 means sound on, which is how SoundButton stores it.
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		gameObject.GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
		pressed = true;
    }
	/// <summary>
	/// The pressed flag allows one step per press. Without it, enabling a part would let its own
	/// check below fire in the same release. Left cycles 1, 3, 2; right cycles 1, 2, 3.
	/// </summary>
	void OnMouseUp() {
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		// The branches rely on exactly one part being active. With none active, nothing changes
		// and pressed stays true.
		if (gameObject.name == "LeftSlider") 
		{
			if (part1.activeSelf == true && pressed == true)
			{
				part1.SetActive(false);
                part3.SetActive(true);
				pressed = false;
			}
			if (part2.activeSelf == true && pressed == true)
			{
				part2.SetActive(false);
                part1.SetActive(true);
				pressed = false;
			}
			if (part3.activeSelf == true && pressed == true)
			{
				part3.SetActive(false);
                part2.SetActive(true);
				pressed = false;
			}
		}
		// Any other object name only recolours the button on release.
		if (gameObject.name == "RightSlider") 
		{
			if (part1.activeSelf == true && pressed == true)
			{
				part1.SetActive(false);
                part2.SetActive(true);
				pressed = false;
			}
			if (part2.activeSelf == true && pressed == true)
			{
				part2.SetActive(false);
                part3.SetActive(true);
				pressed = false;
			}
			if (part3.activeSelf == true && pressed == true)
			{
				part3.SetActive(false);
                part1.SetActive(true);
				pressed = false;
			}
		}
    }
}
