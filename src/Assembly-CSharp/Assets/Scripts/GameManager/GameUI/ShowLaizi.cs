/*
 * Each frame compares RoomInfo.laizi with the last value seen. When it changes to a positive tile,
 * the card shows that tile for two seconds, then is hidden as showTime runs out.
 */
using UnityEngine;

/// <summary>
/// 翻癞子：定出癞子牌（RoomInfo.laizi）时把这张牌亮出来两秒
/// </summary>
public class ShowLaizi : MonoBehaviour
{
    NMJCard card;
    int laizi = -2;
    float showTime;

    void Update()
    {
        if (card == null) card = transform.Find("pai").GetComponent<NMJCard>();
        if (laizi != RoomInfo.laizi)
        {
            laizi = RoomInfo.laizi;
            if (laizi > 0)
            {
                card.SetCard(laizi, null, true);
                showTime = 2;
            }
        }
        showTime -= Time.deltaTime;
        card.gameObject.SetActive(showTime > 0);
    }
}
