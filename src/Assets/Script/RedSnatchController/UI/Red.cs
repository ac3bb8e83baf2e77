/*
 * A tappable packet whose look and prize come from a numeric type. GetRedType loads the sprites,
 * reads the amount from RedSnatchController.UI.createred and stores the type and amount. A pointer
 * press sends these in a RedOpenRed message, together with the user's uid, the nickname and
 * redindex. It then turns off raycasts on its child images, so the packet takes no further presses
 * until OnEnable turns them back on. Update deactivates the object once its local y reaches -350,
 * and ChangeScore shows a rising number popup for a reply.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Red : MonoBehaviour, IPointerDownHandler
{
    public Image redImage;
    public Image bg;
    public Image xianjin;
    public Text goldORingottext;

    [HideInInspector]
    public int redType;
    [HideInInspector]
    public int redCount;
    [HideInInspector]
    public int redindex;

    Vector2 nowPos;

    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Image>() != null)
            {
                transform.GetChild(i).GetComponent<Image>().raycastTarget = true;
            }
        }
    }

    private void Update()
    {
        // A local y at or below -350 counts as off the bottom; the object is only deactivated
        // here, not destroyed.
        if (transform.localPosition.y <= -350)
        {
            gameObject.SetActive(false);
        }
    }

    private void FindGetChild()
    {
        redImage = transform.Find("Image").GetComponent<Image>();
        bg = transform.Find("bg").GetComponent<Image>();
        xianjin = transform.Find("xianjin").GetComponent<Image>();
        goldORingottext = transform.Find("Text").GetComponent<Text>();
    }

    public void GetRedType(int type)
    {
        // Child references are looked up lazily, so GetRedType works even if the public fields
        // were never assigned in the inspector.
        if (redImage == null)
        {
            FindGetChild();
        }
        redType = type;
        // Type 3 swaps redImage for the xianjin image. The amount text is shown only for types 0
        // to 3, so types 4 and 5 store a zero amount with no text.
        redImage.gameObject.SetActive(type != 3);
        xianjin.gameObject.SetActive(type == 3);
        redImage.sprite = Resources.Load<Sprite>("redtype/" + type);
        goldORingottext.gameObject.SetActive(type <= 3);
        switch (type)
        {
            case 0:
                bg.sprite = Resources.Load<Sprite>("RedChip/red");
                redCount = RedSnatchController.UI.createred.GetRedGoldCount();
                goldORingottext.text = redCount.ToString();
                break;
            case 5:
                redCount = 0;
                break;
            case 2:
                bg.sprite = Resources.Load<Sprite>("RedChip/red");
                redCount = RedSnatchController.UI.createred.GetRedIngotCount();
                goldORingottext.text = redCount.ToString();
                break;
            case 3:
                bg.sprite = Resources.Load<Sprite>("RedChip/MFNHB_hongbao_1");
                redCount = RedSnatchController.UI.createred.GetRedRedCount();
                // The amount is held in hundredths: a redCount of 250 shows as 2.5, followed by
                // the unit label.
                goldORingottext.text = ((float)redCount / 100) + "元";
                break;
            case 4:
                redCount = 0;
                break;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClickRed();
    }

    public void OnClickRed()
    {
        RedOpenRedInfo info = new RedOpenRedInfo();
        info.type = redType;
        info.prizeCount = redCount;
        info.uid = GameManager.user.uid;
        info.nickName = GameManager.user.nickName;
        info.x = redindex;

        MyClient.ins.Send(MsgEnum.RedOpenRed, info);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Image>() != null)
            {
                transform.GetChild(i).GetComponent<Image>().raycastTarget = false;
            }
        }
    }

    public void ChangeScore(RedOpenRedInfo info)
    {
        if (info.type == 4) return;
        // The popup comes from FaceManager.Playface. Types 0 and 2 get a plus sign, and type 3
        // gets no sign.
        GameObject go = FaceManager.Playface("pdk/SetNum", transform.position, 10);
        NumSet num = go.GetComponent<NumSet>();
        switch (info.type)
        {
            case 0:
                num.Set("+", info.prizeCount);
                break;
            case 2:
                num.Set("+", info.prizeCount);
                break;
            case 3:
                num.Set("", info.prizeCount);
                break;
            case 4:
                break;
        }
        go.GetComponent<PDKChangeScore>().SetDelay(0.5f);
        // The rise is 50 units scaled by screen width against 1280, so at 1920 pixels wide the
        // popup moves up 75.
        go.GetComponent<MoveLerpTo>().MoveTo(transform.position, transform.position + new Vector3(0, 50 * (Screen.width / 1280f)));
    }
}
