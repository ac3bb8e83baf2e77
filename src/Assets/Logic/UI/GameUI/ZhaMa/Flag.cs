/*
 * Shows a flag at a position and bobs its first child up and down. SetPos places the object 40
 * units above the given point and starts the motion at fixed settings. Update reverses direction
 * at 0 and maxH.
 */
using UnityEngine;

public class Flag : MonoBehaviour {
    public GameObject flag;
    public float speed = 1;
    public float maxH = 1;

    private bool go = false;
    private bool up = false;

    public void SetPos(Vector3 pos) {
        gameObject.SetActive(true);
        if (flag == null)
            flag = transform.GetChild(0).gameObject;
        // These values overwrite any inspector settings on every call.
        speed = 20;
        maxH = 10;
        transform.position = pos + new Vector3(0, 40);
        go = true;
        up = true;
    }

    private void Update() {
        if (go) {
            // Direction flips only after a bound is crossed, so the flag can pass 0 or maxH by up
            // to one frame's step.
            if (flag.transform.localPosition.y >= maxH) {
                up = false;
            } else if (flag.transform.localPosition.y < 0) {
                up = true;
            }

            if (up) {
                flag.transform.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
            } else {
                flag.transform.localPosition += new Vector3(0, -speed * Time.deltaTime, 0);
            }
        }
    }
}
