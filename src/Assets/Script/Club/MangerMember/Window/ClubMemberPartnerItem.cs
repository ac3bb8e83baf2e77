/*
 * Shows one member in the partner list and, when clicked, hands itself to the member window's
 * partner panel. GetTime turns a seconds string into a local DateTime by appending seven zeros to
 * make ticks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubMemberPartnerItem : MonoBehaviour
{
    public RawImage head;
    public Text nickname;
    public ClubMemberInfo info;
    public void UpdateUI(ClubMemberInfo info)
    {
        gameObject.SetActive(true);
        this.info = info;
        nickname.text = info.nickname;
        // Short headurl values load no image, so the head keeps whatever texture it already had.
        if (info.headurl.Length > 5)
        {
            HeadManager.ins.GetHead(head, info.headurl);
        }
    }

    public System.DateTime GetTime(string timeStamp)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
    public void OnClick()
    {
        ClubController.UI.member.partner.SetPartner(this);
    }
}
