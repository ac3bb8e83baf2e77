/*
 * Holds the basic club settings form: a notice text field, three restriction toggles and two
 * join-type toggles, with the restriction toggles mirrored into integer flags. In FindChild only
 * the first restriction toggle gets a click listener, which keeps jinmember in step with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubMoreJichu : MonoBehaviour
{
    public InputField notice;
    public MyToggle jinmembertg;
    public MyToggle jinertg;
    public MyToggle jinsantg;
    public MyToggle verifyjointg;
    public MyToggle jinzhijointg;
    public int jinmember = 0;
    public int jiner = 0;
    public int jinsan = 0;
    public int joinType = 0;
    public void FindChild()
    {
        if (notice == null)
        {
            notice = transform.Find("notice").Find("InputField").GetComponent<InputField>();

            var gird = transform.Find("jinzhi").Find("grid");
            jinmembertg = gird.Find("toggle").GetComponent<MyToggle>();
            jinmembertg.AddOnClickListener(JinZhiMember);
            jinertg = gird.Find("toggle1").GetComponent<MyToggle>();
            jinsantg = gird.Find("toggle2").GetComponent<MyToggle>();

            gird = transform.Find("jointype").Find("grid");
            verifyjointg = gird.Find("toggle").GetComponent<MyToggle>();
            jinzhijointg = gird.Find("toggle1").GetComponent<MyToggle>();
        }
    }
    /// <summary>
    /// Stores the toggle state as 1 when on and 0 when off; the flag stays at 0 until the first
    /// click.
    /// </summary>
    public void JinZhiMember()
    {
        if (jinmembertg.isOn)
        {
            jinmember = 1;
        }
        else
        {
            jinmember = 0;
        }
    }
    public void JinZhiEr()
    {
        if (jinertg.isOn)
        {
            jiner = 1;
        }
        else
        {
            jiner = 0;
        }
    }
    public void JinZhiSan()
    {
        if (jinsantg.isOn)
        {
            jinsan = 1;
        }
        else
        {
            jinsan = 0;
        }
    }
}
