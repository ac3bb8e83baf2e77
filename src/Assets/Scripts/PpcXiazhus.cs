/*
 * Animates chip sprites for bets and payouts, drawing them from a pool of MoveTo objects kept
 * under this transform. Xiazhu flies one chip into a random point of the chosen betting area. The
 * local player's chip starts from the selected chip button, and everyone else's starts from the
 * `other` anchor. ShowWin sends every active chip to the banker. It then splits the player's win
 * into denominations and schedules one delayed chip per unit, flying from the banker to the
 * player's head. Find reuses any inactive pool entry, and Init deactivates them all.
 */
using MY;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PpcXiazhus : MonoBehaviour
{
    public Transform other;
    public MoveTo item;
    List<MoveTo> mts = new List<MoveTo>();
     /// <summary>
     /// Extra delay for each scheduled payout chip. ShowWin resets it to 0, and each Win call adds
     /// 0.05 s to it, so the chips launch staggered.
     /// </summary>
     float r;
    public void Init()
    {
        foreach (var mt in mts)
        {
            mt.gameObject.SetActive(false);
        }
    }
       void moveToFinishCall()
    {
        SoundManager.PlaySound("betSound", 5);
    }
    public void ShowWin()
    {
        foreach (var mt in mts)
        {
            if(mt.gameObject.activeSelf== true)
            {
                // Each chip gets its own random offset of up to 30 units per axis, so the chips
                // don't land stacked on the banker.
                var x = Random.Range(-30, 30);
                var y = Random.Range(-30, 30);
                var v3 = new Vector2(x, y);
                mt.GetComponent<MoveUP>().enabled = true;
                mt.Move(mt.transform.position, PpcGameController.UI.bankerName.transform.position + (Vector3)v3, false, 0.3f); 
            }
           
        }
         r = 0;
        var selfWin = PpcGameController.info.SelfWin;
        WinAll(selfWin);
    }
   /// <summary>
   /// Greedy split into the denominations 50000000, 10000000, 1000000, 500000, 100000 and 10000,
   /// with any remainder below 10000 dropped. Example: 61510000 gives one chip each of 50000000,
   /// 10000000, 1000000, 500000 and 10000, and none of 100000.
   /// </summary>
   public void WinAll(long count)
    {
        var one5 = (int)(count / 50000000);
        var rest = (int)(count % 50000000);
        var one1 = (int)(rest / 10000000);
        var rest1 = (int)(rest % 10000000);
        var one50 = (int)(rest1 / 1000000);
        var rest50 = (int)(rest1 % 1000000);
        var one20 = (int)(rest50 / 500000);
        var rest20 = (int)(rest50 % 500000);
        var one10 = (int)(rest20 / 100000);
        var one1w = (int)((rest20 % 100000) / 10000);
        for (int i = 0; i < one5; i++)
        {
            Win(50000000);
        }
        for (int i = 0; i < one1; i++)
        {
            Win(10000000);
        }
        for (int i = 0; i < one50; i++)
        {
            Win(1000000);
        }
        for (int i = 0; i < one20; i++)
        {
            Win(500000);
        }
        for (int i = 0; i < one10; i++)
        {
            Win(100000);
        }
        for (int i = 0; i < one1w; i++)
        {
            Win(10000);
        }
    }
    public void Win(long count)
    {
        // The increment comes before scheduling, so the first chip waits 1.05 s, the second 1.1 s,
        // and so on.
        r += 0.05f;
        StartCoroutine(Wait(count));
    }

    IEnumerator Wait(long count)
    {
        yield return new WaitForSeconds(1 + r);
        var getObj = Find();
        // The sprite is chosen by value in units of 10000; e.g. 500000 loads ppc/ico/50 with the 万
        // suffix.
        getObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("ppc/ico/" + (count / 10000)+"万");
        var x = Random.Range(-30, 30);
        var y = Random.Range(-30, 30);
        var v3 = new Vector2(x, y);
        getObj.GetComponent<MoveUP>().enabled = true;
        getObj.commonCall = moveToFinishCall;
        // The same offset is added to start and end, so each chip's path runs parallel to the
        // banker-to-head line.
        getObj.Move(PpcGameController.UI.bankerName.transform.position + (Vector3)v3, PpcGameController.UI.selfHead.transform.position+(Vector3)v3, false, 0.3f);
    }
    public void Xiazhu(long uid, long count ,int index)
    {
        var getObj = Find();
        var item = PpcGameController.UI.ppcChoose.items[index];
        // The target is a random point inside the rectangle spanned by the area's pos1 and pos2
        // corners. The two-argument Vector3 leaves z at 0.
        var vector3 = new Vector3(Random.Range(item.pos1.position.x, item.pos2.position.x), Random.Range(item.pos1.position.y, item.pos2.position.y));
        getObj.commonCall = moveToFinishCall;
        Vector3 startPos;
        if (uid == GameManager.user.uid)
        {
            startPos = PpcGameController.UI.choumas.nowItem.transform.position;           
            getObj.Move(startPos, vector3, true, 0.5f);
        }
        else
        {
            startPos = other.position;
            getObj.Move(startPos, vector3, true, 0.5f);
        }
        getObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("ppc/ico/" + (count / 10000) + "万");
    }
    MoveTo Find()
    {

        // A chip counts as free while its GameObject is inactive. The pool only grows: new clones
        // are parented here at unit scale and kept in the list.
        var getObj = mts.Find(go => go.gameObject.activeSelf == false);
        if (getObj == null)
        {
            getObj = Instantiate<MoveTo>(item);
            getObj.transform.SetParent(transform);
            getObj.transform.localScale = Vector3.one;
            mts.Add(getObj);
        }
        return getObj;
    }

}
