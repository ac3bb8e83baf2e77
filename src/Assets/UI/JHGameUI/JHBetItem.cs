/*
 * Handles one betting area. It keeps its own running stake and label, and it reports each change
 * to the owning JHBet under the area index that JHBet assigns in Awake. On Windows the amount
 * buttons under betGrid appear only while the pointer hovers over the area; on Android they stay
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JHBetItem : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{
    public int index;
    public Transform betGrid;
    JHBet baseui;
    public long nowBet;
    public Text nowRate;
    public Text betGold;


    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            betGrid.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            betGrid.gameObject.SetActive(false);
    }

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            betGrid.gameObject.SetActive(true);
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            betGrid.gameObject.SetActive(false);
        }
    }

    public void Init(JHBet baseui)
    {
        this.baseui = baseui;
        nowBet = 0;
        betGold.text = nowBet.ToString();
    }

    public void Bet(int count)
    {
        // baseui is the JHBet here, and its own baseui is the game window that decides whether
        // betting is open.
        if (!baseui.baseui.canBet)
        {
            baseui.baseui.Speak("现在不是押注阶段，请等待下一局");
            return;
        }
        // A zero or negative amount resets this area both here and in JHBet.
        if (count <= 0)
        {
            baseui.ClearInfo(index);
            nowBet = 0;
            betGold.text = nowBet.ToString();
            return;
        }
        // Example: with 4,990,000 already on this area and a limit of 5,000,000, a bet of 20,000
        // is refused and nothing changes.
        if (nowBet + count> baseui.onceMaxBet)
        {
            CommonController.ShowMessage("每个区域最大下注金币为：" + MyText.SetBlue(baseui.onceMaxBet.ToString()));
            return;
        }
        // JHBet is updated before the local total, so its record and this label stay equal.
        baseui.AddInfo(index, count);
        nowBet += count;
        betGold.text = nowBet.ToString();
    }

}
