/*
 * Edits fish game settings. Each time the panel is enabled it sends Fish_ReadSet, and ResReadSet
 * fills the fields from the Fish_SetInfo reply, joining the two int lists with commas. SendSave
 * builds a new Fish_SetInfo from the fields and sends Fish_ChangeSet, with the lists split back by
 * ReadDifenList and ReadShootScoreList. Field text is parsed as it stands, so every numeric field
 * must hold a plain integer when saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBackGroundSZFish : MonoBehaviour
{
    public InputField robotplayer;
    public InputField waveTime;
    public InputField bossTime;
    public InputField bulletSpeed;
    public InputField shootSpeed;
    public InputField choushui;
    public InputField minRateBroad;
    public InputField swanpFishSpeed;
    public InputField percent;
    public InputField systemGoldPool;
    public InputField targetGoldPool;
    public InputField difenList;
    public InputField shootScoreList;
    
    private void OnEnable()
    {
        ReqReadSet();
    }
    
    public void ReqReadSet()
    {
        print("sendReq");
        // The read request carries no payload.
        MyClient.ins.Send(MsgEnum.Fish_ReadSet, null);
    }

    public void ResReadSet(JSONObject data)
    {
        Fish_SetInfo info = data.DeserializeObject<Fish_SetInfo>();
        robotplayer.text = info.robotPlayerid.ToString();
        waveTime.text = info.waveTime.ToString();
        bossTime.text = info.bossTime.ToString();
        bulletSpeed.text = info.bulletSpeed.ToString();
        shootSpeed.text = info.shootSpeed.ToString();
        choushui.text = info.revenue.ToString();
        minRateBroad.text = info.minRateBroad.ToString();
        swanpFishSpeed.text = info.swanpFishSpeed.ToString();
        percent.text = info.percent.ToString();
        // Pool values are shown as they come, without the 1.1e7 scaling used in the player list.
        systemGoldPool.text = (info.systemGoldPool).ToString();
        targetGoldPool.text = (info.targetGoldPool).ToString();

        string str = "";
        // Writes every entry but the last followed by a comma, then the last, so [1,2,5] becomes
        // "1,2,5". It reads index Count-1, so each list needs at least one entry.
        for(int i = 0; i < info.difenList.Count - 1; i++)
        {
            str += info.difenList[i].ToString();
            str += ",";
        }
        str += info.difenList[info.difenList.Count - 1].ToString();
        difenList.text = str;

        string str2 = "";
        for (int i = 0; i < info.shootScoreList.Count - 1; i++)
        {
            str2 += info.shootScoreList[i].ToString();
            str2 += ",";
        }
        str2 += info.shootScoreList[info.shootScoreList.Count - 1].ToString();
        shootScoreList.text = str2;
    }

    public void SendSave()
    {
        Fish_SetInfo info = new Fish_SetInfo();
        // Only the two list fields are checked for emptiness; an empty numeric field reaches
        // int.Parse, which throws FormatException.
        if (string.IsNullOrEmpty(difenList.text))
        {
            CommonController.ShowMessage("下注金额设置为空", 2);
            return;
        }
        if (string.IsNullOrEmpty(shootScoreList.text))
        {
            CommonController.ShowMessage("下注金额限制设置为空", 2);
            return;
        }
        info.difenList = ReadDifenList();
        info.shootScoreList = ReadShootScoreList();
        // The robot player id is sent as text, unparsed.
        info.robotPlayerid = robotplayer.text;
        info.waveTime = int.Parse(waveTime.text);
        info.bossTime = int.Parse(bossTime.text);
        info.bulletSpeed = int.Parse(bulletSpeed.text);
        info.shootSpeed = int.Parse(shootSpeed.text);
        info.revenue = int.Parse(choushui.text);
        info.minRateBroad = int.Parse(minRateBroad.text);
        info.swanpFishSpeed = int.Parse(swanpFishSpeed.text);
        info.percent = int.Parse(percent.text);
        info.systemGoldPool = long.Parse(systemGoldPool.text);
        info.targetGoldPool = long.Parse(targetGoldPool.text);
        MyClient.ins.Send<Fish_SetInfo>(MsgEnum.Fish_ChangeSet, info);
    }

    private List<int> ReadDifenList()
    {
        List<string> strList = new List<string>();
        List<int> intList = new List<int>();
        string tempStr = difenList.text;
        // A full-width comma also works as a separator, so "10，20,50" gives [10,20,50]. int.Parse
        // accepts surrounding spaces but not an empty item, so a trailing comma throws.
        tempStr = tempStr.Replace("，", ",");
        strList.AddRange(tempStr.Split(',')); ;
        for (int i = 0; i < strList.Count; i++)
        {
            intList.Add(int.Parse(strList[i]));
        }
        return intList;
    }

    private List<int> ReadShootScoreList()
    {
        List<string> strList = new List<string>();
        List<int> intList = new List<int>();
        string tempStr = shootScoreList.text;
        // Splits and parses by the same rules as ReadDifenList.
        tempStr = tempStr.Replace("，", ",");
        strList.AddRange(tempStr.Split(',')); ;
        for (int i = 0; i < strList.Count; i++)
        {
            intList.Add(int.Parse(strList[i]));
        }
        return intList;
    }
}
