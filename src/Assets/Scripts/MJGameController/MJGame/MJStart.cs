/*
 * Vote panel with a countdown. UpdatePlayer shows the panel, converts leftTime from milliseconds,
 * shows the requester and each vote in agrees, and shows the choice buttons only while the local
 * player has not voted. Update runs the timer on the slider and label.
 */
using UnityEngine;
using UnityEngine.UI;
using DraveRia;
using System.Collections.Generic;

public class MJStart : MonoBehaviour
{
    public ClockTime clock;
    public GameObject choose;
    public Transform grid;
    public Text shenqingplayer;
    public Text leftText;
    public int leftTime;
    float left;
    public Slider Slider;
    public void Init()
    {

    }
    List<JiesanItem> items = new List<JiesanItem>();
    public void UpdatePlayer()
    {
         gameObject.SetActive(true);
        left = (leftTime / 1000f);

        // Row components are cached once from the grid's children, and agrees must not outnumber
        // them.
        if (items.Count == 0)
        {
            for (int i = 0; i < grid.childCount; i++)
            {
                items.Add(grid.GetChild(i).GetComponent<JiesanItem>());
            }
        }

        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }

        if (ApplyDissolveController.players.Count > 0)
        {
            shenqingplayer.text =ApplyDissolveController.shenqingzhe;
        }

        for (int i = 0; i < agrees.Count; i++)
        {
            items[i].UpdateUI(agrees[i]);
            if (agrees[i].uid == GameManager.user.uid)
            {
                // agree -1 means the player has not voted yet, so the buttons stay visible.
                if (agrees[i].agree == -1)
                {
                    choose.gameObject.SetActive(true);
                }
                else
                {
                    choose.gameObject.SetActive(false);
                }
            }
        }

    }
    public List<AgreePlayer> agrees = new List<AgreePlayer>();

    public void Agree(int agree)
    {
      MJGameController.UI.ChooseStart(agree);
    }

    void Update()
    {
        left -= Time.deltaTime;
        // The slider shows the fraction of a 60-second window; the label truncates, so 12.8 s
        // shows 12.
        Slider.value = (left / 60f);
        leftText.text = ((int)left) + "秒";
    }
}
