/*
 * Each frame the object covers the fraction speed*deltaTime of the remaining gap, about 8% at 60
 * fps, so it slows near the end. Within 0.5 units it snaps to the target and stops.
 */
using UnityEngine;

/// <summary>
/// 从from插值移到to（越近越慢），到了停下；飘分、飘金币用
/// </summary>
public class MoveLerpTo : MonoBehaviour
{
    float speed = 5;
    Vector3 target;
    bool go;

    public void MoveTo(Vector3 from, Vector3 to)
    {
        transform.position = from;
        target = to;
        go = true;
    }

    void Update()
    {
        if (!go) return;
        transform.position = Vector3.Lerp(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.5f)
        {
            transform.position = target;
            go = false;
        }
    }

    void OnDisable()
    {
        go = false;
    }
}
