/*
 * Animates betting chips from a pool of MoveTo copies that Find creates on demand. Xiazhu flies
 * one chip to a random point in the chosen bet area, from the local player's selected chip or from
 * the other-players anchor. ShowWin sends every visible chip to the banker, then WinAll splits the
 * player's win into denominations. Each denomination chip flies from the banker to the player's
 * head after a staggered delay. When chip animation is off, a bet only plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChehangXiazhus : MonoBehaviour
{
    public Transform other;
    public MoveTo item;
    List<MoveTo> mts = new List<MoveTo>();

    private float r;
    public void Init()
    {
        // Hiding chips returns them to the pool, since Find reuses any inactive one.
        foreach (var item in mts)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ShowWin()
    {
        if (CHGameController.UI.IsChoumaDh)
        {
            foreach (var item in mts)
            {
                if (item.gameObject.activeSelf)
                {
                    float x = UnityEngine.Random.Range(-30, 30);
                    float y = UnityEngine.Random.Range(-30, 30);
                    Vector3 pos = new Vector2(x, y);
                    item.GetComponent<MoveUP>().enabled = true;
                    item.Move(item.transform.position, CHGameController.UI.bankerName.transform.position + pos, false, 0.3f);
                }
            }
            // r is the stagger for Win, reset so the first payout chip waits 1.05 seconds.
            r = 0;

            long temp = ChehangResultController.info.SelfWin;
            WinAll(temp);
        }
    }

    void moveToFinishCall()
    {
        SoundManager.PlaySound("betSound", 5);
    }

    public void WinAll(long count)
    {
        // Greedy split from the largest denomination down: with denominations 1, 5, 10, 50, 100
        // and 500, a win of 1234 becomes two 500s, two 100s, three 10s and four 1s. Any remainder
        // below choumas[0] gets no chip.
        int _100 = (int)(count / CHGameController.UI.choumas[5]);
        int _100left = (int)(count % CHGameController.UI.choumas[5]);
        int _50 = (int)(_100left / CHGameController.UI.choumas[4]);
        int _50left = (int)(_100left % CHGameController.UI.choumas[4]);
        int _10 = (int)(_50left / CHGameController.UI.choumas[3]);
        int _10left = (int)(_50left % CHGameController.UI.choumas[3]);
        int _1 = (int)(_10left / CHGameController.UI.choumas[2]);
        int _1left = (int)(_10left % CHGameController.UI.choumas[2]);
        int _05 = (int)(_1left / CHGameController.UI.choumas[1]);
        int _05left = (int)(_1left % CHGameController.UI.choumas[1]);
        int _01 = (int)(_05left / CHGameController.UI.choumas[0]);
        for (int i = 0; i < _100; i++)
        {
            Win(CHGameController.UI.choumas[5], 5);
        }
        for (int i = 0; i < _50; i++)
        {
            Win(CHGameController.UI.choumas[4], 4);
        }
        for (int i = 0; i < _10; i++)
        {
            Win(CHGameController.UI.choumas[3], 3);
        }
        for (int i = 0; i < _1; i++)
        {
            Win(CHGameController.UI.choumas[2], 2);
        }
        for (int i = 0; i < _05; i++)
        {
            Win(CHGameController.UI.choumas[1], 1);
        }
        for (int i = 0; i < _01; i++)
        {
            Win(CHGameController.UI.choumas[0], 0);
        }
    }
    public void Win(long count, int index)
    {
        // Each call adds 0.05 seconds, so consecutive payout chips start 0.05 seconds apart.
        r += 0.05f;
        StartCoroutine(Wait(count, index));
    }

    IEnumerator Wait(long count, int index)
    {
        yield return new WaitForSeconds(1 + r);

        MoveTo item = Find();

        item.GetComponent<Image>().sprite = Resources.Load<Sprite>("chehang/" + index.ToString());

        // The integer Random.Range gives an offset from -30 to 29 on each axis, spreading the
        // chips at both ends of the flight.
        float x = UnityEngine.Random.Range(-30, 30);
        float y = UnityEngine.Random.Range(-30, 30);
        Vector3 pos = new Vector2(x, y);
        item.GetComponent<MoveUP>().enabled = true;
        item.commonCall = new CallBack(moveToFinishCall);
        item.Move(CHGameController.UI.bankerName.transform.position + pos, CHGameController.UI.selfHead.transform.position + pos, false, 0.3f);
    }

    public void Xiazhu(long uid, int choumaindex, int index)
    {
        if (CHGameController.UI.IsChoumaDh)
        {
            MoveTo item = Find();
            ChehangChooseItem temp = CHGameController.UI.chchoose.items[index];
            // The landing point is random within the rectangle spanned by the bet area's pos1 and
            // pos2 corners.
            Vector3 target = new Vector3(
                Random.Range(temp.pos1.position.x, temp.pos2.position.x),
                Random.Range(temp.pos1.position.y, temp.pos2.position.y));
            item.commonCall = new CallBack(moveToFinishCall);
            if (uid == GameManager.user.uid)
            {
                Vector3 my = CHGameController.UI.chouma.nowItem.transform.position;
                item.Move(my, target, true, 0.5f);
            }
            else
            {
                Vector3 pos = other.position;
                item.Move(pos, target, true, 0.5f);
            }
            item.GetComponent<Image>().sprite = Resources.Load<Sprite>("chehang/" + choumaindex.ToString());
        }
        else
        {
            SoundManager.PlaySound("betSound", 5);
        }
    }

    private MoveTo Find()
    {
        // The first inactive chip is reused; a new copy of the template is made and parented here
        // only when all chips are in use.
        MoveTo item = mts.Find((MoveTo go) =>
        {
            return !go.gameObject.activeSelf;
        });
        if (item == null)
        {
            item = Instantiate<MoveTo>(this.item);
            item.transform.SetParent(this.transform);
            item.transform.localScale = Vector3.one;
            mts.Add(item);
        }
        return item;
    }

}
