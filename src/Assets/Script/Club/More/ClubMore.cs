/*
 * Switches between the five pages of the club's extra-settings window. Each tab toggle is
 * registered with ZidongClose along with its own number from 1 to 5, and ZidongClose activates
 * only the page with that number while deactivating the other four.
 */
using UnityEngine;

public class ClubMore : WindowBase
{
    public ClubMoreJichu jichu;
    public ClubMoreZidong zidong;
    public Transform yesterdayrecord;
    public Transform roomrecord;
    public Transform partner;
    public MyToggle jichutg;
    public MyToggle zidongtg;
    public MyToggle yesterdayrecordtg;
    public MyToggle roomrecordtg;
    public MyToggle partnertg;
    /// <summary>
    /// References are looked up once, guarded by zidong being unset, but both child pages resolve
    /// their own children on every call.
    /// </summary>
    public void FindChild()
    {
        if (zidong == null)
        {
            jichu = transform.Find("jichu").GetComponent<ClubMoreJichu>();
            zidong = transform.Find("zidong").GetComponent<ClubMoreZidong>();
            yesterdayrecord = transform.Find("yesterdayrecord").GetComponent<Transform>();
            roomrecord = transform.Find("roomrecord").GetComponent<Transform>();
            partner = transform.Find("partner").GetComponent<Transform>();

            var grid = transform.Find("grid");
            jichutg = grid.Find("jichu").GetComponent<MyToggle>();
            jichutg.AddOnChooseListener(ZidongClose, 1);
            zidongtg = grid.Find("zidong").GetComponent<MyToggle>();
            zidongtg.AddOnChooseListener(ZidongClose, 2);
            yesterdayrecordtg = grid.Find("yesterdayrecord").GetComponent<MyToggle>();
            yesterdayrecordtg.AddOnChooseListener(ZidongClose, 3);
            roomrecordtg = grid.Find("roomrecord").GetComponent<MyToggle>();
            roomrecordtg.AddOnChooseListener(ZidongClose, 4);
            partnertg = grid.Find("partner").GetComponent<MyToggle>();
            partnertg.AddOnChooseListener(ZidongClose, 5);
        }
        jichu.FindChild();
        zidong.FindChild();
    }
    public void ZidongClose(int type)
    {
        jichu.gameObject.SetActive(type == 1);
        zidong.gameObject.SetActive(type == 2);
        yesterdayrecord.gameObject.SetActive(type == 3);
        roomrecord.gameObject.SetActive(type == 4);
        partner.gameObject.SetActive(type == 5);
    }
    /// <summary>
    /// Selects the second tab by invoking its toggle's click handler from code, not by activating
    /// the page directly.
    /// </summary>
    public void ZidongSet()
    {
        zidongtg.OnClick();
    }
}
