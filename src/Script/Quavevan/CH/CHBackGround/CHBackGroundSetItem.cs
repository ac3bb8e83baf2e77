using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSetItem : MonoBehaviour {
    public Text nickname;
    public Text gold;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void UpdateUI(JSONObject data)
    {
        gameObject.SetActive(true);
        nickname.text = data.GetString("userName");
        gold.text = data.GetString("gold");
    }
}
