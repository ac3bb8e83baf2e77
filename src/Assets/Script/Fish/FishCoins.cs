/*
 * Shows a "×gold" reward label and lays out exactly coinCount coins under coins, reusing existing
 * children and instantiating more as needed. After 1.2 seconds it hides the label and sends every
 * coin flying to that uid's gold counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishCoins : MonoBehaviour
{
    public Transform coins;
    public Text goldText;
    public FishCoin coin;
    public List<FishCoin> fishCoins=new List<FishCoin>();
    public long goldCount;
    public long coinCount;
    public long uid;
    public void Swanp(long uid,long goldCount,int coinCount)
    {
        fishCoins.Clear();
        goldText.gameObject.SetActive(true);
        goldText.text = "×"+goldCount.ToString();
        this.goldCount = goldCount;
        this.coinCount = coinCount;
        this.uid = uid;
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        for(int i =0;i< coins.childCount; i++)
        {
            coins.GetChild(i).gameObject.SetActive(true);
            fishCoins.Add(coins.GetChild(i).GetComponent<FishCoin>());
        }   
        // Negative when enough children already exist, so no coins are created.
        long count = coinCount - coins.childCount;        
        for(int i =0;i< count; i++)
        {
            FishCoin go = Instantiate(coin);
            go.transform.SetParent(coins);
            go.transform.localScale = Vector3.one;
            fishCoins.Add(go);
        }
        // Example: 5 children and coinCount 3 keep children 0 to 2 active, and hide 3 and 4 and
        // drop them from the list.
        for (int i = 0; i < coins.childCount; i++)
        {
            if (i >= coinCount)
            {
                coins.GetChild(i).gameObject.SetActive(false); 
                fishCoins.Remove(coins.GetChild(i).GetComponent<FishCoin>());
            }
        }
        coins.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        // Coins only start moving after this wait, while the label is still visible.
        yield return new WaitForSeconds(1.2f);
        goldText.gameObject.SetActive(false);
        foreach (FishCoin go in fishCoins)
        {
            go.SetMove(uid);
        }
    }
}
