/*
 * Shows the club's card stock. UpDateCard stores the stock and temporary counts, and FindChild
 * binds the label once and writes both numbers on two lines, so UpDateCard should be called first.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClubInventory : MonoBehaviour
{
    public int clubcard;
    public int tempcard;
    public Text clubcardText;
    public void FindChild()
    {
        if (clubcardText == null)
        {
            clubcardText = transform.Find("Image").Find("count").GetComponent<Text>();
        }
        clubcardText.text = "库存:" + clubcard + "\n临时:" + tempcard;
    }
    public void UpDateCard(int clubcard,int tempcard)
    {
        this.clubcard = clubcard;
        this.tempcard = tempcard;
    }
}
