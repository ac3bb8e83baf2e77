/*
 * List entry for one club: UpDateUI shows the entry and fills its name and id from a ClubBaseInfo,
 * and a click, wired in Awake, asks ClubController to show that club by its stored id.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubItem : MonoBehaviour
{
    public RawImage head;
    public Text nameText;
    public Text idText;
    public int clubid;
    public Button openclub;
    public string headUrl;

    public void Awake()
    {
        head = transform.Find("head").GetComponent<RawImage>();
        nameText = transform.Find("name").GetComponent<Text>();
        idText = transform.Find("id").GetComponent<Text>();
        openclub = transform.GetComponent<Button>();
        openclub.onClick.AddListener(ReqOpenClub);
    }

    public void UpDateUI(ClubBaseInfo info)
    {
        gameObject.SetActive(true);
        nameText.text = info.clubName;
        idText.text = info.clubid.ToString();
        // This stored id is what a later click passes on.
        clubid = info.clubid;
    }

    public void ReqOpenClub()
    {
        ClubController.ShowView(clubid, false);
    }
}
