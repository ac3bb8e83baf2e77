/*
 * Launches each coin in objs in turn on a route from qidian through its own points in ludian,
 * ludian2 and ludian3 to zhongdian, then releases them all toward zhongdian.
 */
using UnityEngine;
using System.Collections;

public class PenCoin : MonoBehaviour {
    public float penSpeed = 0.1f;
    public float coinSpeed = 0.1f;
    public float coinAdd = 0.01f;
    public Transform qidian;
    public Transform zhongdian;
    public Transform[] ludian;
    public Transform[] ludian2;
    public Transform[] ludian3;
    public System.Collections.Generic.List<CoinGoWay> objs;

    void Awake()
    {
        // Scales coin speed by screen height against a 720-pixel baseline, so a 1080-pixel screen
        // gives 1.5 times the speed.
        coinSpeed *= Screen.height / 720f;
    }
    void OnEnable()
    {

    }

    int index;
    /// <summary>
    /// Must run as a coroutine. Each ludian array needs at least objs.Count entries, and route
    /// positions are read as each coin launches. After 1.3 s every coin gets go, so a coin still in
    /// flight passes the fourth point without stopping.
    /// </summary>
    public IEnumerator Pen()
    {

        index = 0;
        while (index < objs.Count)
        {
            yield return new WaitForSeconds(penSpeed);
            objs[index].speed = coinSpeed;
            objs[index].SpeedAdd = coinAdd;
            objs[index].target = new System.Collections.Generic.List<Vector2>();
            objs[index].target.Add(qidian.position);
            objs[index].target.Add(ludian[index].position);
            objs[index].target.Add(ludian2[index].position);
            objs[index].target.Add(ludian3[index].position);
            objs[index].target.Add(zhongdian.position);
            objs[index].gameObject.SetActive(true);
            index++;
        }
        yield return new WaitForSeconds(1.3f);
        foreach (var v in objs)
        {
            v.go = true;
        }
    }
}
