/*
 * Scrolls a RawImage's texture sideways: uvRect x starts at 1, moves by addx every frame, and
 * jumps back to 1 once it drops below maxLimit.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(RawImage))]
/// <summary>
/// 玩家动态找图用的，uv贴图
/// </summary>
public class PlayUV : MonoBehaviour
{
    public float addx=-0.015f;

    public float maxLimit = -1.5f;

    private RawImage img;

    private void OnEnable()
    {
        if (img==null)
        {
            img = transform.GetComponent<RawImage>();
        }
        img.uvRect = new Rect(1, 0, 1, 1);
    }
    // Update is called once per frame
    void Update()
    {
        float x= img.uvRect.x;

        // The step is per frame, not per second. With the defaults x falls below -1.5 after about
        // 167 frames and resets, which is roughly 2.8 s at 60 fps.
        x += addx;

        if (x<maxLimit)
        {
            img.uvRect = new Rect(1, 0, 1, 1);

            return;
        }
        img.uvRect = new Rect(x, 0, 1, 1);
    }
}
