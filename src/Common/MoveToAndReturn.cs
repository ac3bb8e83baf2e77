/*
 * Moves the object back and forth between the from and to points. Update steps toward the current
 * target each frame and flips direction once within 0.01 units, so the object keeps going between
 * the two points.
 */
using UnityEngine;

public class MoveToAndReturn : MonoBehaviour
{
    //物体来回运动  物体出场的位置  退出的位置
    public Transform from;
    public Transform to;


    private float rate;
    private bool go = true;
    public float speed = 20;
    void Start()
    {
        // The step is scaled by screen height against 720; for example, a 1080-pixel screen gives
        // 1.5, so speed 20 moves 30 units per frame.
        rate = Screen.height / 720.0f;
    }
	void Update ()
	{
	    if (go)
	    {
	        if (Vector2.Distance(transform.position, to.position) > 0.01f)
	        {
	            transform.position = Vector2.MoveTowards(transform.position, to.position, speed*rate);
	        }
	        else
	        {
	            go = false;
	        }
	    }
	    else
	    {
	        if (Vector2.Distance(transform.position, from.position) > 0.01f)
	        {
	            transform.position = Vector2.MoveTowards(transform.position, from.position, speed * rate);
	        }
            else
            {
                go = true;
            }
        }
	}
}
