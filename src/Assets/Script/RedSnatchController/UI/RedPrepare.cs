/*
 * Spawns RedSample items at random local positions on a fixed interval, reusing inactive ones from
 * reds before instantiating the red template. BigReds records the gold, ingot and redchip amounts
 * from room info and passes them to every spawned item. It starts spawning only if IsCreateRed is
 * set and the object is active, then clears the flag, so later room updates just refresh the
 * amounts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedPrepare : MonoBehaviour
{
    public RedSample red;
    public int minX;
    public int maxX;
    public int minY;
    public int maxY;
    public float time;
    public bool IsCreateRed;

    public List<RedSample> reds = new List<RedSample>();
    int gold;
    int ingot;
    int redchip;

    private void FindGetChild()
    {
        red = transform.Find("red").GetComponent<RedSample>();
    }

    public void CreateRed()
    {
        if (red == null)
        {
            FindGetChild();
        }
        StartCoroutine(CreateReds());
    }


    public void BigReds(RedRoomInfo info)
    {
        if (red == null)
        {
            FindGetChild();
        }

        foreach (RedRoomInfo.BigRedInfo x in info.bigReds)
        {
            if (x.type == 0)
            {
                // Amounts are truncated to int. For repeated types the last entry wins, and
                // missing types keep their earlier value.
                gold = (int)x.prizeCount;
            }
            if (x.type == 2)
            {
                ingot = (int)x.prizeCount;
            }
            if (x.type == 3)
            {
                redchip = (int)x.prizeCount;
            }
        }

        if (IsCreateRed && gameObject.activeSelf)
        {
            StartCoroutine(CreateReds());
            IsCreateRed = false;
        }

    }

    IEnumerator CreateReds()
    {
        while (true)
        {
            // Unity's int Random.Range excludes the maximum, so x lies in minX to maxX-1.
            int x = Random.Range(minX, maxX);
            int y = Random.Range(minY, maxY);
            RedSample item = GetReds();
            item.transform.localPosition = new Vector3(x, y);
            item.GetRedType(gold, ingot, redchip);
            yield return new WaitForSeconds(time);
        }
    }

    RedSample GetReds()
    {
        RedSample go = reds.Find((RedSample x) => !x.gameObject.activeSelf);
        if (go == null)
        {
            go = Instantiate(red);
            go.transform.SetParent(transform);
            // Scale is reset after parenting so the copy's local scale matches the template's
            // intended size inside this container.
            go.transform.localScale = Vector3.one;
            reds.Add(go);
        }
        go.gameObject.SetActive(true);
        return go;
    }

}
