/*
 * Spawns coin objects in bursts. Every shootSpeed seconds, Update calls Pool onceCount times. Pool
 * takes an inactive coin from a reused list, instantiating a new one under target only when none
 * is free. It then sets the coin's scale, tilted rotation, speed, lifetime and jittered position
 * before activating it. Coins are never destroyed here; they go back to the pool by being
 * deactivated, and OnEnable can deactivate all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class PengPool : MonoBehaviour
{
    /// <summary>
    /// When true, re-enabling this component hides every coin spawned so far.
    /// </summary>
    public bool disenabledCloseAll = true;

    public float size = 1;
    public float shootSpeed = 0.5f;//粒子频率
    public float StartSpeed = 5;//初始速度
    public float lifeTime = 5;
    public int onceCount = 3;
    public float Angle = 15;//随机角度

    public float zuoyouPianyi = 0.2f;
    public float shangxiaPianyi = 0.2f;

    public bool RangdomSize = false;//是否是随机大小范围
    public float size1 = 1;//随机大小范围min
    public float size2 = 1;

    public bool shootRangdom = false;//是否随机时间台多少放一个
    public float shoot1 = 1;//随机间隔范围min
    public float shoot2 = 1;

    List<GameObject> coins = new List<GameObject>();
    public CoinItem Coin;
    /// <summary>
    /// Time.time of the last burst, which Update compares against.
    /// </summary>
    private float tim = 0;

    private void OnEnable()
    {
        if (disenabledCloseAll)
        {
            foreach (var item in coins)
            {
                item.SetActive(false);
            }
        }
    }
    public Transform target;
    private void Update()
    {
        // Example: with shootSpeed 0.5 and onceCount 3, three coins appear every half second. The
        // check runs once per frame, so at most one burst fires per frame, even after a long
        // pause.
        if ((Time.time - tim) >= shootSpeed)
        {
            if (shootRangdom)
            {
                // In random mode, the interval for the next burst is redrawn from shoot1 to shoot2
                // each time a burst fires.
                shootSpeed = Random.Range(shoot1, shoot2);
            }
            tim = Time.time;
            for (int i = 0; i < onceCount; i++) { Pool(); }
        }

    }
    void Pool()
    {
        GameObject g = Find();

        var s = size;
        if (RangdomSize)
        {
            s = Random.Range(size1, size2);
        }
        g.transform.localScale = new Vector3(s, s, s);
        // The rotation is this object's local rotation plus a random Z tilt in [-Angle, Angle]
        // degrees; Angle 15 gives up to 15 degrees either side.
        g.transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, Random.Range(-Angle, Angle));
        CoinItem ci = g.GetComponent<CoinItem>();

        ci.Speed = StartSpeed;
        ci.lifeTime = lifeTime;

        g.transform.localPosition = Vector3.zero;
        // The world position is copied from this emitter, then offset on x by up to zuoyouPianyi
        // and on y by up to shangxiaPianyi.
        g.transform.position = transform.position;
        g.transform.position += new Vector3(Random.Range(-zuoyouPianyi, zuoyouPianyi), 0, 0);
        g.transform.position += new Vector3(0, Random.Range(-shangxiaPianyi, shangxiaPianyi), 0);
        g.gameObject.SetActive(true);
        // Moving the coin to the last sibling draws it above the other children of its parent in
        // UI order.
        g.gameObject.transform.SetAsLastSibling();
    }
    private void OnDisable()
    {

    }
    GameObject Find()
    {
        // Reuses the first inactive coin, so the list grows only when every coin is in use.
        GameObject g = coins.Find(go => !go.activeSelf);
        if (g == null)
        {
            g = Instantiate(Coin).gameObject;
            coins.Add(g);
            g.transform.parent = target;
        }

        return g;
    }
}
