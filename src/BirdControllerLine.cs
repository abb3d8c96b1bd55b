/*
 * Moves the bird back and forth between two markers, stepping speed units per frame on each axis
 * and facing its direction of travel. A Ball hit stops it, drops it and reloads the scene after
 * the same countdown as the circling bird.
 */
using UnityEngine;

public class BirdControllerLine : MonoBehaviour {

    public GameObject marker1;
    public GameObject marker2;
    public GameObject bird;
    public Vector3 v_diff;
    public float atan2;
    public GameObject birdAnimation;
    public Sprite deadBird;
    public Animation curtain;
    public float speed = 1f;
	private float time = 1f;
	private GameObject target;
    // Use this for initialization
    void Start () {
		target = marker1;
    }

    void Update () {
		// The two checks make a ping-pong. Near marker1, the first keeps marker1 and the second
		// switches to marker2. Near marker2, the first switches to marker1, which is then far
		// away, so the second leaves it. The target != gameObject test keeps a dead bird's target
		// on itself.
		if (target != gameObject && Vector3.Distance(gameObject.transform.position, target.transform.position)<0.5f) 
		{
			target = marker1;
		}
		if (target != gameObject && Vector3.Distance(gameObject.transform.position, target.transform.position)<0.5f) 
		{
			target = marker2;
		}
		v_diff = (target.transform.position - bird.transform.position);
		atan2 = Mathf.Atan2(v_diff.y, v_diff.x);
		if (Time.timeScale>0)
		{
			if (gameObject.transform.position.x < target.transform.position.x) 
			{
				gameObject.transform.position = new Vector3 (transform.position.x + speed, transform.position.y, transform.position.z);
				gameObject.transform.rotation = Quaternion.Euler(0f, 0f, atan2*Mathf.Rad2Deg);
			}
			if (gameObject.transform.position.x > target.transform.position.x) 
			{
				gameObject.transform.position = new Vector3 (transform.position.x - speed, transform.position.y, transform.position.z); 
				// The heading is measured from bird, not from this object. When moving left, the
				// sprite is flipped 180 degrees about x and the angle is negated.
				gameObject.transform.rotation = Quaternion.Euler(180f, 0f, -atan2*Mathf.Rad2Deg);
			}
			if (gameObject.transform.position.y < target.transform.position.y)
			{
				gameObject.transform.position = new Vector3 (transform.position.x, transform.position.y + speed, transform.position.z);
			}
			if (gameObject.transform.position.y > target.transform.position.y)
			{
				gameObject.transform.position = new Vector3 (transform.position.x, transform.position.y - speed, transform.position.z); 
			}
		}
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

    void OnTriggerEnter2D (Collider2D collider) {
        if (collider.gameObject.tag == "Ball") 
		{
			// With the target set to itself, every distance and axis comparison comes out equal,
			// so Update stops moving it.
			target = gameObject;
            birdAnimation.GetComponent<SpriteRenderer>().sprite = deadBird;
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 100f));
			time = 0.3f;
        }
    }
}
