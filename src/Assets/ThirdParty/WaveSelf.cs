/*
 * Moves the object's local position in a straight line each frame and bounces it between box
 * bounds on X and Y. OnEnable picks a random speed per axis once, and Update flips the sign of
 * each axis velocity whenever the position passes that axis's min or max.
 */
using UnityEngine;

public class WaveSelf : MonoBehaviour {

    public float minMovespeedXX = 1;

    public float maxMovespeedXX = 1;

    public float ChangeMovespeedXX;

    public float minMovespeedYY = 1;

    public float maxMovespeedYY = 1;

    public float ChangeMovespeedYY;

    public float minXX = 1;

    public float maxXX = 1;

    public float minYY = 1;

    public float maxYY = 1;


    [HideInInspector]
    public float MovespeedXX;

    [HideInInspector]
    public float MovespeedYY;

    private float x;

    private float y;

    void OnEnable()
    {
        // With the default min and max of 1 the speed is fixed at 1.
        MovespeedXX = UnityEngine.Random.Range(minMovespeedXX, maxMovespeedXX);
        MovespeedYY = UnityEngine.Random.Range(minMovespeedYY, maxMovespeedYY);
        x = MovespeedXX;
        y = MovespeedYY;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speeds units per second regardless of frame rate.
        transform.localPosition += new Vector3(x * Time.deltaTime, y * Time.deltaTime);
        // Direction is set, not toggled, so an object past a bound keeps heading back instead of
        // jittering there.
        if(transform.localPosition.x < minXX)
        {
            x = MovespeedXX;
        }
        if (transform.localPosition.x > maxXX)
        {
            x = -MovespeedXX;
        }
        if (transform.localPosition.y < minYY)
        {
            y = MovespeedYY;
        }
        if (transform.localPosition.y > maxYY)
        {
            y = -MovespeedYY;
        }
    }
}
