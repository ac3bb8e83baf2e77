/*
 * Flies a coin through the five points in target. Speed eases down and up on alternate legs, the
 * coin holds at the fourth point until go is set, then it speeds to the last point and
 * deactivates. OnEnable rewinds position, leg index and go, so the caller must fill target and
 * speed before activating the object and must set go only after activation.
 */
using UnityEngine;

public class CoinGoWay : MonoBehaviour {
    public float speed;
    public float SpeedAdd;
    public bool go;
    Vector3 startpos;

    /// <summary>
    /// Captures the resting local position once, so each reactivation restarts the flight from the
    /// same spot.
    /// </summary>
    void Awake()
    {
        startpos = transform.localPosition;
    }

    void OnEnable()
    {
        transform.localPosition = startpos;
        index = 0;
        go = false;
    }

    public System.Collections.Generic.List<Vector2> target;
    int index;
    /// <summary>
    /// Each leg adds or subtracts SpeedAdd once per frame, not per second. A leg ends when the coin
    /// is within 0.01 units of its point, and target needs at least five entries. Example: speed
    /// 100 and SpeedAdd 1 give speed 90 after ten frames of leg 0. Assigning the Vector2 result to
    /// position sets z to 0.
    /// </summary>
    void Update()
    {
        switch (index)
        {
            case 0:
                {
                    if (Vector2.Distance(transform.position, target[index]) > 0.01f)
                    {
                        speed -= SpeedAdd;
                        transform.position = Vector2.MoveTowards(transform.position, target[index], speed * Time.deltaTime);
                    }
                    else
                    {
                        index += 1;
                    }
                    break;
                }
            case 1:
                {
                    if (Vector2.Distance(transform.position, target[index]) > 0.01f)
                    {
                        speed += SpeedAdd;
                        transform.position = Vector2.MoveTowards(transform.position, target[index], speed * Time.deltaTime);
                    }
                    else
                    {
                        index += 1;
                    }
                    break;
                }
            case 2:
                {
                    if (Vector2.Distance(transform.position, target[index]) > 0.01f)
                    {
                        speed -= SpeedAdd;
                        transform.position = Vector2.MoveTowards(transform.position, target[index], speed * Time.deltaTime);
                    }
                    else
                    {
                        index += 1;
                    }
                    break;
                }
            case 3:
                {
                    if (Vector2.Distance(transform.position, target[index]) > 0.01f)
                    {
                        speed += SpeedAdd;
                        transform.position = Vector2.MoveTowards(transform.position, target[index], speed * Time.deltaTime);
                    }
                    else
                    {
                        // The coin stays parked at the fourth point, re-checking every frame,
                        // until go turns true.
                        if (go)
                        {
                            index += 1;
                        }
                    }
                    break;
                }
            case 4:
                {
                    if (Vector2.Distance(transform.position, target[index]) > 0.01f)
                    {
                        speed += SpeedAdd * 3;
                        transform.position = Vector2.MoveTowards(transform.position, target[index], speed * Time.deltaTime);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                }
        }
    }
}
