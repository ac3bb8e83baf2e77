/*
 * Emits CoinItem copies from a reused pool. Every shootSpeed seconds, Update spawns onceCount
 * coins. Each coin gets a scale, a random tilt within ±Angle around the emitter's rotation, a
 * start speed, a lifetime and a random horizontal offset. Inactive coins are reused before new
 * ones are instantiated, and enabling the emitter can first hide all pooled coins.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinPool : MonoBehaviour
{
    public bool disenabledCloseAll = true;
    public float size = 1;
    public bool RangdomSize;
    public float size1;
    public float size2;
    public float shootSpeed = 0.5f;
    public bool shootRangdom;
    public float shoot1;
    public float shoot2;
    public float StartSpeed = 5;
    public float lifeTime = 5f;
    public int onceCount = 3;
    public float Angle = 15f;
    public float zuoyouPianyi = 0.2f;
    public float shangxiaPianyi = 0.2f;
    List<GameObject> coins = new List<GameObject>();
    public CoinItem Coin;
    float tim;
    void Awake()
    {
        // The horizontal spread is set for a 1920-pixel-wide screen and scaled once here; on a
        // 960-wide screen, 0.2 becomes 0.1.
        zuoyouPianyi *= Screen.width / 1920f;
    }
    void OnEnable()
    {
        if (disenabledCloseAll)
        {
            foreach (var item in coins)
            {
                item.SetActive(false);
            }
        }
    }
    void Update()
    {
        if (Time.time - tim >= shootSpeed)
        {
            if (shootRangdom)
            {
                // With random shooting, the interval to the next burst is redrawn after each
                // burst, between shoot1 and shoot2.
                shootSpeed = Random.Range(shoot1, shoot2);
            }
            tim = Time.time;
            for (int i = 0; i < onceCount; i++)
            {
                Pool();
            }
        }
    }
    void Pool()
    {
        GameObject go = Find();
        var tempsize = size;
        if (RangdomSize)
        {
            tempsize = Random.Range(size1, size2);
        }
        go.transform.localScale = new Vector3(tempsize, tempsize, tempsize);
        go.transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, Random.Range(-Angle, Angle));
        var temp = go.GetComponent<CoinItem>();
        temp.Speed = StartSpeed;
        temp.lifeTime = lifeTime;
        // The coin is reset to the emitter's local origin before the world-space offset is added,
        // so a reused coin does not keep its old position.
        go.transform.localPosition = Vector3.zero;
        go.transform.position += new Vector3(Random.Range(-zuoyouPianyi, zuoyouPianyi), 0, 0);
        go.transform.position += new Vector3(Random.Range(-shangxiaPianyi, shangxiaPianyi), 0, 0);
        go.gameObject.SetActive(true);
    }
    void OnDisable()
    {
    }
    GameObject Find()
    {
        GameObject coin = coins.Find((GameObject go) => { return !go.activeSelf; });
        if (coin == null)
        {
            coin = Instantiate(Coin).gameObject;
            coins.Add(coin);
            coin.transform.SetParent(transform);
        }
        return coin;
    }
}
