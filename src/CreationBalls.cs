/*
 * Spawns a ball at this object's position each time timeToCreate reaches zero. It falls 0.1 per
 * second from 0.1, so that is about once a second.
 */
using UnityEngine;

public class CreationBalls : MonoBehaviour {
    public GameObject ball;
    public float timeToCreate = 0.1f ;
	
	void Update () {
        timeToCreate -= 0.1f * Time.deltaTime;
        if (timeToCreate <= 0) 
		{
			Instantiate(ball, gameObject.transform.position, Quaternion.identity);
			timeToCreate = 0.1f;
		}
    }
}
