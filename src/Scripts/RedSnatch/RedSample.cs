/*
 * Fills a sample packet with one of three random looks and values and hides it once it falls to
 * local y -380 or below. In room type 0, clicking it joins the packet room.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedSample : MonoBehaviour
{
    public Image redImage;
    public Image bg;
    public Image xianjin;
    public Text goldORingottext;

    void Update()
    {
        if (transform.localPosition.y <= -380)
        {
            gameObject.SetActive(false);
        }
    }

    void FindGetChild()
    {
        redImage = transform.Find("Image").GetComponent<Image>();
        bg = transform.Find("bg").GetComponent<Image>();
        xianjin = transform.Find("xianjin").GetComponent<Image>();
        goldORingottext = transform.Find("Text").GetComponent<Text>();

        if (RoomInfo.type == 0)
        {
            transform.GetComponent<Button>().onClick.AddListener(ToRed);
        }
    }

    /// <summary>
    /// Child lookup runs lazily on the first call, which also adds the click listener at most once.
    /// Random.Range(0, 3) yields 0, 1 or 2. Case 0 shows gold and case 2 shows ingot. Case 1 swaps
    /// redImage for xianjin and shows redchip divided by 100, so 250 becomes 2.5 with the 元 suffix.
    /// </summary>
    public void GetRedType(int gold, int ingot, int redchip)
    {
        if (redImage == null)
        {
            FindGetChild();
        }

        int rt = Random.Range(0, 3);
        xianjin.gameObject.SetActive(rt == 1);
        redImage.gameObject.SetActive(!(rt == 1));

        switch (rt)
        {
            case 0:
                {
                    bg.sprite = Resources.Load<Sprite>("RedChip/red");
                    redImage.sprite = Resources.Load<Sprite>("redtype/" + 0.ToString());
                    goldORingottext.text = gold.ToString();
                    break;
                }
            case 1:
                {
                    bg.sprite = Resources.Load<Sprite>("RedChip/MFNHB_hongbao_1");
                    redImage.sprite = Resources.Load<Sprite>("redtype/" + 3.ToString());
                    goldORingottext.text = (redchip / 100.0f).ToString() + "元";
                    break;
                }
            case 2:
                {
                    bg.sprite = Resources.Load<Sprite>("RedChip/red");
                    redImage.sprite = Resources.Load<Sprite>("redtype/" + 2.ToString());
                    goldORingottext.text = ingot.ToString();
                    break;
                }
        }
    }

    public void ToRed()
    {
        JSONObject j = new JSONObject();
        // Requests to join a room with game type 99; no reply is handled here.
        j.AddField("gameType", 99);
        MyClient.ins.Send(MsgEnum.JoinRoom, j);
    }
}
