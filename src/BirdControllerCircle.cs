/*
 * Spins its parent about z while alive so the bird circles. A Ball hit shows the dead sprite,
 * makes the body non-kinematic with an upward push, and starts a countdown that closes the curtain
 * and reloads the scene.
 */
using UnityEngine;

public class BirdControllerCircle : MonoBehaviour {

    public GameObject birdAnimation;
    public Sprite deadBird;
    public Animation curtain;
	private Transform parent;
    public float rotationalSpeed = 1f;
	private float time = 1f;
	private bool alive = true;

    void Update()
    {
		if (Time.timeScale>0)
		{
			if (alive == true) 
			{
				parent = transform.parent;
				parent.Rotate (0f, 0f, -rotationalSpeed);
			}
			// time starts at 1, so this countdown only runs after a hit sets it to 0.3. At 0.1 per
			// second the curtain plays about 1 s after the hit and the reload comes about 2.2 s
			// after it.
			if (time <= 0.3f) 
			{
				time-= 0.1f*Time.deltaTime;
			}
			if ((time <= 0.2f) && (time >= 0.19f)) 
			{
				curtain.Play ("CurtainClosure");
			}
			if (time <= 0.08f) 
			{
				Application.LoadLevel (Application.loadedLevel);
			}
		}
	}

    void OnTriggerEnter2D (Collider2D collider) {
        if (collider.gameObject.tag == "Ball") 
		{
			alive = false;
            birdAnimation.GetComponent<SpriteRenderer>().sprite = deadBird;
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			gameObject.GetComponent<Rigidbody2D>().AddForce ( new Vector2 (0f, 100f));
			time = 0.3f;
        }
    }
}
