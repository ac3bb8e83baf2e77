/*
 * Shows a GPS panel with up to four seated players, the distances between them and whether two of
 * them share an IP. UpdateUI hides every label, reads a GetGpsInfo from the JSON, puts the players
 * into the GPSItem slots and then fills the distance labels. Slot 0 takes the local user's entry.
 * The other slots are picked by each player's seat relative to that user, after ChangePlayerSetNo
 * has rewritten the seat numbers for two- and three-player rooms. UpdateDistance then checks which
 * slots are active to decide which pairwise labels appear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GpsUI : WindowBase
{
    /// <summary>
    /// Distance labels, one per pair of slots; UpdateDistance pairs yier with items[0]/items[1],
    /// yisan with 0/2, yisi with 0/3, ersan with 1/2, ersi with 1/3 and sansi with 2/3.
    /// </summary>
    public Text yier;
    public Text yisan;
    public Text yisi;
    public Text ersan;
    public Text ersi;
    public Text sansi;

    /// <summary>
    /// Same-IP markers for the same pairs; UpdateDistance only turns on the three for pairs without
    /// items[0], so yierIP, yisanIP and yisiIp stay as HideAll left them.
    /// </summary>
    public Text yierIP;
    public Text yisanIP;
    public Text yisiIp;
    public Text ersanIp;
    public Text ersiIp;
    public Text sansiIp;

    /// <summary>
    /// Latest payload; ChangePlayerSetNo overwrites seat numbers inside it, so it no longer matches
    /// the server's seats.
    /// </summary>
    GetGpsInfo info;
    /// <summary>
    /// Expected to hold four slots: 0 for the local user, then the players one, two and three seats
    /// after them.
    /// </summary>
    public List<GPSItem> items = new List<GPSItem>();
    void HideAll()
    {
        yier.gameObject.SetActive(false);
        yisan.gameObject.SetActive(false);
        yisi.gameObject.SetActive(false);
        ersan.gameObject.SetActive(false);
        ersi.gameObject.SetActive(false);
        sansi.gameObject.SetActive(false);

        yierIP.gameObject.SetActive(false);
        yisanIP.gameObject.SetActive(false);
        yisiIp.gameObject.SetActive(false);
        ersanIp.gameObject.SetActive(false);
        ersiIp.gameObject.SetActive(false);
        sansiIp.gameObject.SetActive(false);

    }
    public void UpdateUI(JSONObject data)
    {
        // Labels are reset first so that a pair whose slot is now empty does not keep an old
        // distance visible.
        HideAll();
        info = data.DeserializeObject<GetGpsInfo>();
        UpdatePlayers();
        UpdateDistance();
    }

    public void UpdatePlayers()
    {
        // Seats must be normalized before slots are chosen, since the switch below depends on seat
        // differences.
        ChangePlayerSetNo();
        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }
        // If the local user has no entry, items[0] is not refilled and its previous info is used
        // as the reference.
        foreach (var g in info.gpss)
        {
            if (g.uid == GameManager.user.uid)
            {
                items[0].UpdatePlayer(g);
            }
        }
        foreach (var g in info.gpss)
        {
            if (items[0].info.uid == g.uid)
            {
                continue;
            }
            // Seat difference taken modulo 4, e.g. local seat 3 and other seat 0 gives -3, the
            // next seat, so items[1]; differences outside these six cases place no one.
            switch (g.seatNum - items[0].info.seatNum)
            {
                case 1:
                case -3:
                    items[1].UpdatePlayer(g);
                    continue;
                case 2:
                case -2:
                    items[2].UpdatePlayer(g);
                    continue;
                case 3:
                case -1:
                    items[3].UpdatePlayer(g);
                    continue;
            }
        }
    }

    void UpdateDistance()
    {
        // Slot visibility, as left by UpdatePlayer, decides which labels show.
        if (items[1].gameObject.activeSelf)
        {
            yier.gameObject.SetActive(true);
            // An x of 0 is treated as "no location": the label is still shown, but it keeps
            // whatever text it had before.
            if (items[0].info.x != 0 && items[1].info.x != 0)
            {
                // GetDistance is truncated to an int before dividing by 1000f, e.g. 12345.6
                // becomes 12345 and then 12.345 followed by 公里.
                yier.text = ((int)CoreGPS.GetDistance(new Degree(items[0].info.x, items[0].info.y), new Degree(items[1].info.x, items[1].info.y)) / 1000f).ToString()+"公里";
            }
        }
        else
        {
            yier.gameObject.SetActive(false);
        }

        if (items[2].gameObject.activeSelf)
        {
            yisan.gameObject.SetActive(true);
            if (items[0].info.x != 0 && items[2].info.x != 0)
            {
                yisan.text = ((int)CoreGPS.GetDistance(new Degree(items[0].info.x, items[0].info.y), new Degree(items[2].info.x, items[2].info.y)) / 1000f).ToString() + "公里";
            }
        }
        else
        {
            yisan.gameObject.SetActive(false);
        }

        if (items[3].gameObject.activeSelf)
        {
            yisi.gameObject.SetActive(true);
            if (items[0].info.x != 0 && items[3].info.x != 0)
            {
                yisi.text = ((int)CoreGPS.GetDistance(new Degree(items[0].info.x, items[0].info.y), new Degree(items[3].info.x, items[3].info.y)) / 1000f).ToString() + "公里";
            }
        }
        else
        {
            yisi.gameObject.SetActive(false);
        }

        if (items[1].gameObject.activeSelf && items[2].gameObject.activeSelf)
        {
            ersan.gameObject.SetActive(true);
            if (items[1].info.x != 0 && items[2].info.x != 0)
            {
                ersan.text = ((int)CoreGPS.GetDistance(new Degree(items[1].info.x, items[1].info.y), new Degree(items[2].info.x, items[2].info.y)) / 1000f).ToString() + "公里";
            }
            // Equal ip strings between the two opponents turn the marker on; it is turned off
            // otherwise.
            if (items[1].info.ip == items[2].info.ip)
            {
                ersanIp.gameObject.SetActive(true);
            }
            else
            {
                ersanIp.gameObject.SetActive(false);
            }
        }
        else
        {
            ersan.gameObject.SetActive(false);
        }


        if (items[2].gameObject.activeSelf && items[3].gameObject.activeSelf)
        {
            sansi.gameObject.SetActive(true);
            if (items[2].info.x != 0 && items[3].info.x != 0)
            {
                sansi.text = ((int)CoreGPS.GetDistance(new Degree(items[2].info.x, items[2].info.y), new Degree(items[3].info.x, items[3].info.y)) / 1000f).ToString() + "公里";
            }
            if (items[2].info.ip == items[3].info.ip)
            {
                sansiIp.gameObject.SetActive(true);
            }
            else
            {
                sansiIp.gameObject.SetActive(false);
            }
        }
        else
        {
            sansi.gameObject.SetActive(false);
        }


        if (items[1].gameObject.activeSelf && items[3].gameObject.activeSelf)
        {
            ersi.gameObject.SetActive(true);
            if (items[1].info.x != 0 && items[3].info.x != 0)
            {
                ersi.text = ((int)CoreGPS.GetDistance(new Degree(items[1].info.x, items[1].info.y), new Degree(items[3].info.x, items[3].info.y)) / 1000f).ToString() + "公里";
            }
            if (items[1].info.ip == items[3].info.ip)
            {
                ersiIp.gameObject.SetActive(true);
            }
            else
            {
                ersiIp.gameObject.SetActive(false);
            }
        }
        else
        {
            ersi.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Rewrites seats so that small rooms map onto the four-slot layout. With two entries the local
    /// user and the opponent end up opposite each other. In a three-player room the two others end
    /// up at the next and the previous seat.
    /// </summary>
    public void ChangePlayerSetNo()
    {
        // Needs exactly one entry for the local user and one other; the lower original seat
        // becomes 0 and the other 2. For example, local 3 and opponent 1 become 2 and 0, a
        // difference of -2, so the opponent goes to items[2].
        if (info.gpss.Count == 2)
        {
            GpsInfo myinfo = info.gpss.Find(go => go.uid == GameManager.user.uid);
            GpsInfo op = info.gpss.Find(go => go.uid != GameManager.user.uid);
            if (myinfo.seatNum < op.seatNum)
            {
                myinfo.seatNum = 0;
                op.seatNum = 2;
            }
            else
            {
                myinfo.seatNum = 2;
                op.seatNum = 0;
            }
        }
        else if (RoomInfo.players.Count == 3)
        {
            GpsInfo myinfo = info.gpss.Find(go => go.uid == GameManager.user.uid);
            // The player one seat after the local user is taken if present, otherwise the one two
            // seats after, and is then moved to seat +1.
            GpsInfo p2 = info.gpss.Find(go => go.seatNum == (myinfo.seatNum + 1) % 4);
            if(p2==null)
            {
                p2 = info.gpss.Find(go => go.seatNum == (myinfo.seatNum + 2) % 4);
            }
            p2.seatNum = (myinfo.seatNum + 1) % 4;
            print("p2setno  " + p2.seatNum);
            // Searched after p2 has moved, so it finds the remaining player. For example, local 0
            // with others at 2 and 3: p2 moves 2 to 1, then p3 is the player at 3 and stays at 3.
            GpsInfo p3 = info.gpss.Find(go => go.seatNum != myinfo.seatNum && go.seatNum != p2.seatNum);
            p3.seatNum = (myinfo.seatNum + 3) % 4;
            print("p3setno  " + p3.seatNum);
        }
    }
}
