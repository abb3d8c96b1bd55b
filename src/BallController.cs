/*
 * Destroys a ball that hits the fall trigger, the target or a black zone, steers it through arrow
 * triggers, and restores its "Ball" tag about ten frames after a teleport clears it.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

    public GameObject ballParticles;
	public float time = 1f;

    void OnCollisionEnter2D (Collision2D collider) {
        if (collider.gameObject.name == "TriggerFallBall") 
		{
            Destroy (gameObject);
        }

		if (collider.gameObject.name == "Target") 
		{
            Destroy (gameObject);
        }

		if (collider.gameObject.tag == "BlackZone") 
		{
			if(PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
                collider.gameObject.GetComponent<AudioSource>().Play();
			}
			Instantiate(ballParticles, gameObject.transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
    }

    void OnTriggerStay2D (Collider2D collider) {
        if (collider.gameObject.tag == "Arrows") 
		{
			gameObject.transform.rotation = collider.transform.rotation;
			// While inside an arrow, the ball takes the arrow's rotation and is pushed along its
			// own local up on each physics step.
			gameObject.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(0, 25));
        }
    }

    void Update()
    {
    	if (gameObject.tag == "Untagged") 
    	{
    		time -= 0.1f;
    	}
    	if (time <= 0f) 
    	{
    		gameObject.tag = "Ball";
    		time = 1f;
    	}

    }
   
}
