/*
 * MoveTo puts the object at a start point, and Update then carries it straight to the target at a
 * constant speed until it arrives or the object is disabled.
 */
using UnityEngine;

/// <summary>
/// 互动表情：从自己的头像匀速飞到对方头像，用时time秒
/// </summary>
public class MyMoveTo : MonoBehaviour
{
    float time = 0.5f;
    float speed;
    Vector3 target;

    public void MoveTo(Vector3 from, Vector3 to)
    {
        transform.position = from;
        target = to;
        // A 200-unit gap gives a speed of 400 per second, so it arrives after 0.5 s. Equal points
        // give speed 0, so Update does nothing.
        speed = Vector3.Distance(from, to) / time;
    }

    void Update()
    {
        if (speed <= 0) return;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target) speed = 0;
    }

    void OnDisable()
    {
        speed = 0;
    }
}
