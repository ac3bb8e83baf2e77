using UnityEngine;
using UnityEngine.UI;

public class lableTime : MonoBehaviour {

    string time;

    Text lable;
	// Use this for initialization
	void Start () {
        lable = transform.GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        System.DateTime now = System.DateTime.Now.ToLocalTime();
        // HH is the 24-hour clock, so a 9 PM time shows as 21:05:09.
        lable.text = now.ToString("HH:mm:ss");
    }
}
