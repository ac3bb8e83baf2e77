using UnityEngine;

public class RotationSelf : MonoBehaviour {

    public float speed = 1;
	
	// Update is called once per frame
	void Update () {
        transform.localRotation *= Quaternion.Euler(0, 0, speed * Time.deltaTime);
        
    }
}
