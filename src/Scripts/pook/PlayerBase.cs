/*
 * Abstract base for a table seat. It keeps the seat's PlayerInfo and displays one balance: gold,
 * score or ingot, chosen by RoomInfo.roomType and abbreviated with 万 or 亿. UpdateGoldOrScore sets
 * the balance from the server values. ChangeGoldOrIngot then adjusts the cached balance
 * incrementally. The seat also spawns floating score changes, requests profile info on a head
 * click, drives the head timer, and plays downloaded voice clips while showing a speaking icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class PlayerBase : MonoBehaviour
{
    public PlayerInfo info=new PlayerInfo();

    public int localIndex;
    public RawImage head;

    public Text nametext;
    public Text goldOrIngottext;
    public NumSet cardNum;
    public NumSet num;
    public Speak speak;
    public LeftTimeNum leftTime;
    public Image goldOrIngot, ready, speakSound;
	
    public HeadTanCore headtc;
    /// <summary>
    /// Cached displayed balance. It persists between calls so ChangeGoldOrIngot can add to it.
    /// </summary>
    double nowgoldORingot;
    /// <summary>
    /// All three values are stored. Room type 0 displays gold, 1 displays score and 2 displays
    /// ingot. Type 3, and any other value, keeps the previously cached balance.
    /// </summary>
    public void UpdateGoldOrScore(double gold, double score = 0, double ingot = 0)
    {
        info.gold =gold;
        info.ingot = ingot;
        info.score = score;
        // In room types 5, 6, 8 and 9, the currency icon is loaded from Resources as
        // "redtype/<roomType>" and hidden in score rooms.
        if (RoomInfo.type == 5 || RoomInfo.type == 6 || RoomInfo.type == 8 || RoomInfo.type == 9)
        {
            goldOrIngot.gameObject.SetActive(RoomInfo.roomType != 1);
            goldOrIngot.sprite = Resources.Load<Sprite>("redtype/" + RoomInfo.roomType);
        }
        switch (RoomInfo.roomType)
        {
            case 0:
                nowgoldORingot = gold;
                break;
            case 1:
                nowgoldORingot =score;
                break;
            case 2:
                nowgoldORingot = ingot;
                break;
            case 3:
                break;
        }
        // The checks run in sequence, so a later match overwrites an earlier one. For example,
        // 12,000,000 shows as "1200万" and 25,000,000,000 shows as "250亿". Values below 10,000,000
        // are shown as is.
        if (nowgoldORingot < 10000000)
        {
            goldOrIngottext.text = nowgoldORingot.ToString();
        }
        if (nowgoldORingot >= 10000000)
        {
            goldOrIngottext.text = (nowgoldORingot/10000.0).ToString() + "万";
        }
        if (nowgoldORingot >= 10000000000)
        {
            goldOrIngottext.text = (nowgoldORingot/100000000.0).ToString() + "亿";
        }
        // For these room types outside the listed statuses, the pending info.tempScore is added on
        // top of the fresh balance.
        if ((RoomInfo.type == 5 && RoomInfo.status != 2) || (RoomInfo.type == 6 && RoomInfo.status != 3)
            || (RoomInfo.type == 8 && RoomInfo.status != 3)
            )
        {
            ChangeGoldOrIngot(info.tempScore);
        }
    }

    /// <summary>
    /// Has no effect in score rooms (roomType 1). Otherwise it adds change to the cached balance,
    /// writes the result back to info.gold or info.ingot, and reformats the text. For example,
    /// 1,500,000,000 first becomes "150000万" and is then overwritten with "15亿".
    /// </summary>
    public void  ChangeGoldOrIngot(long change)
    {
        if (RoomInfo.roomType != 1)
        {
            nowgoldORingot += change;
            if (RoomInfo.roomType == 0)
            {
                info.gold = nowgoldORingot;
            }
            else if (RoomInfo.roomType == 2)
            {
                info.ingot = nowgoldORingot; ;
            }

            if (nowgoldORingot < 10000000)
            {
                goldOrIngottext.text = nowgoldORingot.ToString();
            }
            if (nowgoldORingot >= 10000000)
            {
                goldOrIngottext.text = (nowgoldORingot/10000.0).ToString() + "万";
            }
            if (nowgoldORingot >= 1000000000)
            {
                goldOrIngottext.text = (nowgoldORingot/100000000.0).ToString() + "亿";
            }
        }
    }

    /// <summary>
    /// Spawns a floating number 80 reference pixels below the head, scaled by Screen.width / 1280,
    /// and moves it toward the head. Positive changes use gold digits with a plus sign. Zero and
    /// negative changes take the blue minus branch.
    /// </summary>
    public void ChangeScore(long change)
    {
        NumSet obj = FaceManager.Playface("pdk/SetNum", head.transform.position -new  Vector3(0, 80*(Screen.width/1280.0f)), 10f).GetComponent<NumSet>();
        obj.GetComponent<PDKChangeScore>().SetDelay(4);
        if (change > 0)
        {
          obj.Set("+", change, false, "NumBers/goldNum");
          obj.GetComponent<MoveLerpTo>().MoveTo(obj.transform.position, head.transform.position);
        }
        else
        {
            obj.Set("-", change, false, "NumBers/blueNum");
            obj.GetComponent<MoveLerpTo>().MoveTo(obj.transform.position, head.transform.position);
        }
    }

    /// <summary>
    /// Sends only the uid to request this player's profile from the server.
    /// </summary>
    public void OnClickHead()
    {
        UserInfo recordPlayer = new UserInfo();
        recordPlayer.uid = info.uid;
        MyClient.ins.Send(MsgEnum.GetOtherInfo, recordPlayer);
    }

    /// <summary>
    /// Shows or hides the head timer and passes it the remaining time and the total time.
    /// </summary>
    public void SetHeadTanCore(bool show = true,float leftTime=0 , float allTime=0)
    {
        headtc.gameObject.SetActive(show);
		headtc.SetDelsySlider(leftTime,allTime);
    }

    /// <summary>
    /// path must be "&lt;relative url&gt;,&lt;seconds&gt;". A server prefix is prepended, the URL
    /// part is downloaded, and the number after the comma sets how long the speaking icon stays
    /// visible. A missing or non-numeric second part makes float.Parse throw before the download
    /// starts.
    /// </summary>
    public IEnumerator  LoadSound(string path)
    {
        path = "https://upload.example:444" + path;
        Debug.Log(path);
        string[] numsound=path.Split(',');
        float length=float.Parse(numsound[1]);
        Debug.Log("开始接收    长度  "+length);
        WWW www = new WWW(numsound[0]);
        print("https 地址 " + numsound[0]);
        yield return www;
        try
        {
            if (string.IsNullOrEmpty(www.error))
            {
                // The clip plays once at volume 0.8 through this object's AudioSource, which must
                // exist.
                AudioClip ac = www.GetAudioClip();
                AudioSource source = gameObject.GetComponent<AudioSource>();
                source.clip = ac;
                source.mute = false;
                source.loop = false;
                source.volume =0.8f;
                source.Play();
                source.playOnAwake = false;
                Debug.Log("开始播放");
            }
            else
            {
                Debug.LogError(www.error);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(www.error);
        }
        // The icon is shown only when the download succeeded.
        if (string.IsNullOrEmpty(www.error))
        {
            speakSound.gameObject.SetActive(true);
            yield return new WaitForSeconds(length);
            speakSound.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Finds the timer under head/leftTime on first use. Hiding sets the timer to −1. Showing adds
    /// 15 to the current LeftTime instead of resetting it.
    /// </summary>
    public void SetLeftTime(bool show ,long uid)
    {
         if (leftTime == null)
            {
                leftTime = transform.Find("head").Find("leftTime").GetComponent<LeftTimeNum>();
            }
            if (leftTime != null)
            {
            if (!show)
            {
                leftTime.Set(-1, uid);
            }
            else
            {
                leftTime.Set(leftTime.LeftTime + 15, uid);
            }
                    
            }
    }

}
