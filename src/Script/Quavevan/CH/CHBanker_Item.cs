/*
 * One banker queue row. UpdateUI shows the entry's name and gold, finding the name and gold texts
 * by child name the first time if they were not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHBankerItem : MonoBehaviour {
    public Text nameText;
    public Text goldText;
    public void UpdateUI(CHbankerInfo info)
    {
        // Both texts are looked up together, keyed on nameText alone.
        if (nameText == null)
        {
            nameText = transform.Find("name").GetComponent<Text>();
            goldText = transform.Find("gold").GetComponent<Text>();

        }
        gameObject.SetActive(true);
        nameText.text = info.name;
        goldText.text = info.gold.ToString();

    }

}
