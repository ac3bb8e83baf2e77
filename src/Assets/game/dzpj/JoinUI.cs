/*
 * Keypad for entering a six-digit room number. Each numgrid button i calls OnClick(i): 0–9 append
 * a digit, 10 clears and 11 deletes the last digit. Every click redraws the digits into the grid
 * slots, and once six digits are present a JoinRoom request is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JoinUI : WindowBase
{

    public Transform grid;
    public Transform numgrid;
    public string roomNum;

    /// <summary>
    /// Listeners are added only when grid was not set in the inspector; otherwise this script wires
    /// nothing.
    /// </summary>
    public void Awake()
    {
       if(grid==null)
        {
            FindGetChild();
        }
    }

    void FindGetChild()
    {
        grid= transform.Find("grid");
        numgrid= transform.Find("numgrid");
        transform.Find("bgs").Find("back").GetComponent<Button>().onClick.AddListener(HideWindow);
        for (int i = 0; i < numgrid.childCount; i++)
        {
            CommonController.AddOnClickListener<int>(numgrid.GetChild(i).GetComponent<Button>(), OnClick, i);
        }
    }

    public void OnEnable()
    {
        // Each opening of the window starts from an empty number.
        roomNum = "";
        UpdateShow();
    }

    public void OnClick(int num)
    {
        if(11==num)
        {
            if (roomNum.Length>0)
            {
                roomNum = roomNum.Remove(roomNum.Length - 1);
            }
            else
            {
                CommonController.ShowMessage("已经没有数字了",2);
            }
        }
        else if(10==num)
        {
            roomNum = "";
        }
        else
        {
            if(roomNum.Length<6)
            {
                // Example: 12345 followed by 6 gives 123456, and UpdateShow sends the request.
                roomNum += num;
            }
            else
            {
                CommonController.ShowMessage("数字已满", 2);
            }
            
        }
        UpdateShow();
    }
    public void UpdateShow()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            if(i< roomNum.Length)
            {
                grid.GetChild(i).GetChild(0).GetComponent<Text>().text = roomNum.Substring(i,1);
            }
            else
            {
                grid.GetChild(i).GetChild(0).GetComponent<Text>().text = "";
            }
        }
        // Checked on every redraw, so any further click while six digits are present, including a
        // rejected digit, sends the request again.
        if(roomNum.Length==6)
        {
            ReqJoin();
        }
    }

    public void ReqJoin()
    {
       JSONObject data=new JSONObject ();
        data.AddField("roomNum", roomNum);
        MyClient.ins.Send(MsgEnum.JoinRoom, data);
    }
}
