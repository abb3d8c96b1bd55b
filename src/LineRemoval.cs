/*
 * Clicking the collider destroys its parent line, and the collider goes with it, except while
 * paused.
 */
using UnityEngine;

public class LineRemoval : MonoBehaviour {

    public Transform p;
	
	void OnMouseDown () {
		if (Time.timeScale>0)
		{
			p = transform.parent;
			Destroy(p.gameObject);
		}
	}
}
