/*
 * Fills one result row from DZPlayerInfo, then sets the same player's table cards to
 * info.nowHandCard through DZPlayer. GetImage loads a head texture through WWW, using an in-memory
 * cache and a saved-file path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class DZSingleResultItem : MonoBehaviour {

    public RawImage head;
    public Text nicknametext;
    public Text beishutext;
    public Text defentext;
    public Image sheng;
    public Image fu;
    public Image dizhu;
    public Image nongming;
    public Image self;
    public Image gold;
    
    void FindGetChild() {
        // Guarded on head, so the lookups run once per object.
        if (head == null) {
            head = transform.Find( "head").Find( "head").GetComponent<RawImage>();
            nicknametext = transform.Find( "name").GetComponent<Text>();
            beishutext = transform.Find( "beishu").GetComponent<Text>();
            defentext = transform.Find( "defen").Find( "defen").GetComponent<Text>();
            sheng = transform.Find( "winning").Find( "win").GetComponent<Image>();
            fu = transform.Find( "winning").Find( "fail").GetComponent<Image>();
            dizhu = transform.Find( "dizhu").GetComponent<Image>();
            nongming = transform.Find( "nongming").GetComponent<Image>();
            self = transform.Find( "bg").Find( "self").GetComponent<Image>();
            gold = transform.Find( "defen").Find( "gold").GetComponent<Image>();
        }
    }

    public void Set( DZPlayerInfo info,int roomType) {

        if (head == null) {
            FindGetChild();
        }

        string nickname = "";
        // Names over six characters become five plus an ellipsis, so the 7-character abcdefg shows
        // as abcde…; a 6-character name shows whole.
        if (info.nickName.Length > 6) {
            nickname = info.nickName.Substring( 0,5);
            nickname += "…";
            nicknametext.text = nickname;
        } else {
            nicknametext.text = info.nickName;
        }
        beishutext.text = (info.nowRate).ToString()+"倍";
        defentext.text = info.tempScore.ToString();
        // A score of 0 counts as a win here, yet stays white below, since yellow needs a score
        // above 0.
        sheng.gameObject.SetActive( info.tempScore >= 0);

        fu.gameObject.SetActive( info.tempScore < 0);
        // An isDizhu other than 0 or 1 hides both badges.
        dizhu.gameObject.SetActive( info.isDizhu == 1);
        nongming.gameObject.SetActive( info.isDizhu == 0);
        self.gameObject.SetActive( info.uid == GameManager.user.uid);
        // Visibility reads RoomInfo.roomType, while the sprite uses the roomType argument.
        gold.gameObject.SetActive( !(RoomInfo.roomType == 1));
        gold.sprite = Resources.Load<Sprite>( "redtype/" + (roomType).ToString());
        


        if (info.tempScore > 0) {
            nicknametext.color = Color.yellow;
            defentext.color = Color.yellow;
            beishutext.color = Color.yellow;
        } else {
            nicknametext.color = Color.white;
            defentext.color = Color.white;
            beishutext.color = Color.white;
        }

        // Strings of 5 or more characters are treated as URLs, with quotes stripped from
        // info.headUrl itself; shorter ones name a bundled resource such as heads/head3.
        if (info.headUrl.Length >= 5) {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        } else {
            head.texture = Resources.Load<Texture>("heads/head" + info.headUrl);
        }
        List<int> handsCards = new List<int>();
        foreach (int item in info.nowHandCard) {
            handsCards.Add( item);
        }
        DZPlayer player = DZGameController.UI.FindPlayerByID( info.uid);
        // handCards needs at least as many entries as the hand; disX 55 sets the card spacing
        // before RePosition.
        player.ReView();
        player.handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 55;
        for (int i = 0; i < handsCards.Count; i++) {
            player.handCards[i].SetCard( handsCards[i],player);
        }
        player.RePosition();
        
    }

    IEnumerator GetImage( string url) {

        if (!url.Contains("https")) {
            url = url.Replace( "http","https");
        }

        if (GameManager.ins.TextureS.ContainsKey( url)) {
            head.texture = GameManager.ins.TextureS[url];
        } else {
            string savePath = GameManager.ins.GetSpritePath( url);
            if (!string.IsNullOrEmpty( savePath)) {
                url = "file://" + savePath;
            }
            WWW www = new WWW(url);
            yield return www;
            head.texture = www.texture;

            if (string.IsNullOrEmpty( savePath)) {
                GameManager.ins.SaveTexturePath( url,www.bytes);
            }

            GameManager.ins.TextureS[url] = www.texture;
        }

    }

}
