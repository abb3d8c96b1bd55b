/*
 * Turns a mouse drag into a straight two-point line. On release it becomes a segment with a
 * rotated BoxCollider2D and a LineRemoval, so a click can delete it. A press that barely moves is
 * discarded.
 */
using UnityEngine;

public class DrawingTouch : MonoBehaviour {

    LineRenderer line;
    Vector3 mousePos;
    Vector3 startPos;
    Vector3 endPos;
    public Transform emptyPos;
    bool empty = true;
    public Material lineMaterial;
    bool d = true;

    void Start () {
        if (PlayerPrefs.GetInt("Control") == 1)
        {
        }
    }

    void Update () {
		if (Time.timeScale>0)
		{
			mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// emptyPos follows the cursor only while the button is up, so during a drag it holds
			// the world point where the press began.
			if (empty == true) 
			{
                emptyPos.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			if ( Input.GetMouseButtonDown(0) )
			{
				empty = false;
				if ( line == null )
				{
					createLine();
					// ScreenToWorldPoint returns a point at the camera's depth, so z is set to 0
					// to keep the points on the 2D plane.
					mousePos.z = 0f;
					line.SetPosition ( 0, mousePos );
					startPos = mousePos;
				}
			}
			else if ( Input.GetMouseButtonUp(0) )
			{
				empty = true;
				if ( line )
				{
					mousePos = Camera.main.ScreenToWorldPoint ( Input.mousePosition );
					mousePos.z = 0f;
					line.SetPosition ( 1, mousePos );
					endPos = mousePos;
					addColliderToLine();
					line = null;
				}
			}
			else if ( Input.GetMouseButton(0) )
			{
				if ( line )
				{
					mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					mousePos.z = 0f;
					line.SetPosition ( 1, mousePos );
					// lineMaterial is applied once the cursor has moved more than 0.01 from the
					// press point.
					if (Vector2.Distance (emptyPos.position,Camera.main.ScreenToWorldPoint (Input.mousePosition))>0.01) 
					{
						line.material = lineMaterial;
					}
				}
			}
		}
    }

    void createLine() {
		line = new GameObject("Line").AddComponent<LineRenderer>();
		line.SetVertexCount(2);
        line.SetWidth(0.07f, 0.07f);
        line.SetColors(Color.white, Color.white); 
        line.useWorldSpace = true;
    }

    void addColliderToLine() {
        // A release less than 0.08 from the press point destroys the line without adding a
        // collider.
        if (Vector2.Distance(emptyPos.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.08)
        {
            Destroy(line.gameObject);
        }
        if (Vector2.Distance(emptyPos.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) >= 0.08)
        {
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
            BoxCollider2D col = new GameObject("Collider").AddComponent<BoxCollider2D>();
            col.gameObject.AddComponent<LineRemoval>();
            col.transform.parent = line.transform;
            float lineLength = Vector3.Distance(startPos, endPos);
            col.size = new Vector3(lineLength, 0.07f, 1f);
            Vector3 midPoint = (startPos + endPos) / 2;
            col.transform.position = midPoint;
            // The collider angle is atan of |dy|/|dx|, negated when the line falls from left to
            // right. For example, start (0,1) and end (1,0) give -1 and -45 degrees. A vertical
            // line divides by zero to +Infinity and gives 90.
            float angle = Mathf.Abs(startPos.y - endPos.y) / Mathf.Abs(startPos.x - endPos.x);
            if ((startPos.y < endPos.y && startPos.x > endPos.x) || (endPos.y < startPos.y && endPos.x > startPos.x))
            {
                angle *= -1;
            }
            angle = Mathf.Rad2Deg * Mathf.Atan(angle);
            col.transform.Rotate(0, 0, angle);
        }
    }
}
