/*
 * Net spawned where a bullet lands; it shows for 1.2 seconds and reports which fish it caught to
 * the server. The report is only sent when the net's owner is the local user.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletNet : MonoBehaviour
{
    public long netuid;
    public long SID;
    bool trigger;
    public List<int> cids = new List<int>();
    /// <summary>
    /// Resets the caught list for reuse and starts the 1.2-second timer that hides the net.
    /// </summary>
    public void SetNet(long uid, long index)
    {
        this.netuid = uid;
        this.SID = index;
        cids.Clear();
        StartCoroutine(HideView());
    }

    IEnumerator HideView()
    {
        yield return new WaitForSeconds(1.2f);
        gameObject.SetActive(false);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // The net's own collider is switched off after the first enemy contact, so it stops
            // catching more fish.
            GetComponent<BoxCollider2D>().enabled=false;
            cids.Add(other.GetComponent<Enemy>().fishInfo.CID);
            trigger = true;
        }
    }

    private void Update()
    {
        if (trigger)
        {
            trigger = false;
            // Every client sees every net, but only the owner sends the FishBulletBomb message, so
            // each hit is reported once.
            if (netuid == GameManager.user.uid)
            {
                FishBulletBombInfo info = new FishBulletBombInfo();
                info.fishs = cids;
                info.roomNum = FishGameController.UI.roomInfo.roomNum;
                info.uid = netuid;
                info.SID = SID;
                MyClient.ins.Send(MsgEnum.FishBulletBomb, info);
            }
        }
    }
}
