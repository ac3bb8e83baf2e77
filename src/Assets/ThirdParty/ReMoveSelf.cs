/*
 * Drifts and spins an object with speeds drawn at random when enabled. Each frame the movement
 * speeds are multiplied by (1 + Change…), so they compound per frame, not per second; e.g.
 * ChangeMovespeedXX = 0.01 grows the x speed about 1% every frame, and a negative value decays it.
 */
using UnityEngine;

public class ReMoveSelf : MonoBehaviour {
    public float minRotationspeed = 1;

    public float maxRotationspeed = 1;

    public float ChangeRotationspeed;

    public float minMovespeedXX = 1;

    public float maxMovespeedXX = 1;

    public float ChangeMovespeedXX;

    public float minMovespeedYY = 1;

    public float maxMovespeedYY = 1;

    public float ChangeMovespeedYY;

    [HideInInspector]
    public float Rotationspeed;

    [HideInInspector]
    public float MovespeedXX;

    [HideInInspector]
    public float MovespeedYY;

    void OnEnable () {
        // Random.Range with float arguments includes both ends, so equal min and max give a fixed
        // speed.
        Rotationspeed = UnityEngine.Random.Range(minRotationspeed, maxRotationspeed);
        MovespeedXX = UnityEngine.Random.Range(minMovespeedXX, maxMovespeedXX);
        MovespeedYY = UnityEngine.Random.Range(minMovespeedYY, maxMovespeedYY);
    }
	
	// Update is called once per frame
	void Update () {
        MovespeedXX *= (1 + ChangeMovespeedXX);
        MovespeedYY *= (1 + ChangeMovespeedYY);
        // Rotation is in degrees per second around z and does not change over time.
        transform.localRotation *= Quaternion.Euler(0, 0, Rotationspeed * Time.deltaTime);
        transform.localPosition += new Vector3(MovespeedXX * Time.deltaTime, MovespeedYY * Time.deltaTime);
	}
}
