/*
 * Fills one GPS player slot with a nickname and a head image, finding its components on first use
 * and activating itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPSItem : MonoBehaviour
{
    public RawImage head;
    public Text nickname;
    public GpsInfo info;

    public void UpdatePlayer(GpsInfo info)
    {
        this.info = info;
        if (head == null)
        {
            head = transform.GetComponent<RawImage>();
            nickname = transform.Find("Text").GetComponent<Text>();
        }
        gameObject.SetActive(true);
        nickname.text = info.nickname;
        // Five or more characters means a remote head with its quotes stripped; a shorter value
        // such as "2" loads heads/head2.
        if (info.headUrl.Length >= 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + info.headUrl);
        }
    }
}
