/*
 * Animates betting chips from a reusable pool of MoveTo items. Xiazhu flies one chip to a random
 * point in a bet area. ShowWin sends every visible chip to the banker and then pays the player's
 * win back as chips, while Find hands out a hidden pooled chip or instantiates a new one. Init
 * hides all chips, which returns them to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GzchXiazhus : MonoBehaviour
{
    List<MoveTo> mts = new List<MoveTo>();
    public Transform other;
    public MoveTo item;
    public void Init()
    {
        foreach (var mt in mts)
        {
            mt.gameObject.SetActive(false);
        }
    }

    private void moveToFinishCall()
    {
        SoundManager.PlaySound("betSound", 5);
    }

    public void ShowWin()
    {
        foreach (var mt in mts)
        {
            if (!mt.gameObject.activeSelf)
            {
                continue;
            }
            // The int overload of Random.Range excludes its upper bound, so the offsets fall in
            // -30..29 and the chips land scattered around the banker.
            var x = UnityEngine.Random.Range(-30, 30);
            var y = UnityEngine.Random.Range(-30, 30);
            Vector2 v2 = new Vector2(x, y);
            mt.GetComponent<MoveUP>().enabled = true;
            mt.Move(mt.transform.position, GzchGameController.UI.bankerName.transform.position + (Vector3)v2, false, 0.3f);
        }
        r = 0;
        var c = GzchGameController.info.SelfWin;
        WinAll(c);
    }
    float r;
    public void WinAll(long count)
    {
        // Splits count greedily into 500M, 200M, 100M, 10M and 5M chips, and a remainder below 5M
        // gets no chip. For example, 1,315,000,000 gives two 500M chips and one chip of each other
        // denomination.
        int yi = (int)(count / 500000000);
        var yu = (count % 500000000);
        int bai = (int)yu / 200000000;
        yu = yu % 200000000;
        int sh = (int)yu / 100000000;
        yu = yu % 100000000;
        int si = (int)yu / 10000000;
        int wu = (int)(yu % 10000000 / 5000000);
        for (int i = 0; i < yi; i++)
        {
            Win(500000000);
        }
        for (int i = 0; i < bai; i++)
        {
            Win(200000000);
        }

        for (int i = 0; i < sh; i++)
        {
            Win(100000000);
        }
        for (int i = 0; i < si; i++)
        {
            Win(10000000);
        }
        for (int i = 0; i < wu; i++)
        {
            Win(5000000);
        }
    }
    public void Win(long count)
    {
        // Each call raises r by 0.05, and Wait reads r before its first yield. The chips therefore
        // leave the banker 1.05, 1.10, 1.15 … seconds after ShowWin resets r.
        r += 0.05f;
        StartCoroutine(Wait(count));
       
    }
  IEnumerator Wait(long count)
    {
        yield return new WaitForSeconds((1 + r));
        var item = Find();
        item.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("gzch/ico/" + count);
        var x = UnityEngine.Random.Range(-30, 30);
        var y = UnityEngine.Random.Range(-30, 30);
        Vector2 v2 = new Vector2(x, y);
        item.GetComponent<MoveUP>().enabled = true;


        item.commonCall = moveToFinishCall;

        item.Move(GzchGameController.UI.bankerName.transform.position + (Vector3)v2, GzchGameController.UI.selfHead.transform.position + (Vector3)v2, false, 0.3f);
    }
    public void Xiazhu(long uid, long count, int index)
    {
        var item = Find();
        var target = GzchGameController.UI.gzchChoose.items[index];
        // Picks a random point in the rectangle spanned by the target's pos1 and pos2.
        Vector3 v2 = new Vector3(Random.Range(target.pos1.position.x, target.pos2.position.x), Random.Range(target.pos1.position.y, target.pos2.position.y));
        item.commonCall = moveToFinishCall;

        if (uid == GameManager.user.uid)
        {
            var from = GzchGameController.UI.choumas.nowItem.transform.position;
            item.Move(from, v2, true, 0.5f);
        }
        else
        {
            var from = other.position;
            item.Move(from, v2, true, 0.5f);
        }
        item.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("gzch/ico/" + count);

    }
    private MoveTo Find()
    {
        // A chip counts as free when its GameObject is inactive, and the pool never shrinks here.
        var tmp = mts.Find(go => !go.gameObject.activeSelf);
        if (tmp == null)
        {
            tmp = Instantiate(item);
            tmp.transform.SetParent(this.transform);
            tmp.transform.localScale = Vector3.one;
            mts.Add(tmp);
        }
        return tmp;
    }
}
