/*
 * Moves a pooled UI element along its own up axis at Speed each physics step. It can optionally
 * grow its scale by size and fade its CanvasGroup alpha by uv per step. It deactivates itself once
 * lifeTime seconds have passed since it was enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinItem : MonoBehaviour
{
    [HideInInspector]
    public float Speed = 20;
    [HideInInspector]
    public float lifeTime = 8f;
    public float size = 0.001f;
    public float uv = 0.005f;
    public bool ChangeUV;
    public bool changeSize;
    float nowTime;
    CanvasGroup sprite;
    void OnEnable()
    {
        nowTime = Time.time;
        sprite = GetComponent<CanvasGroup>();
        if (sprite != null)
        {
            sprite.alpha = 1;
        }
    }
    private void FixedUpdate()
    {
        if (changeSize)
        {
            transform.localScale += new Vector3(size, size, size);
        }
        if (ChangeUV && sprite != null)
        {
            sprite.alpha -= uv;
        }
        if (Time.time - nowTime > lifeTime)
        {
            gameObject.SetActive(false);
        }
        transform.localPosition += transform.up * Time.deltaTime * Speed;
    }
}
