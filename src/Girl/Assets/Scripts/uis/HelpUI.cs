/*
 * Help window with one child page per game, each named by its game type number. OnClickGame shows
 * the matching page and hides the rest, or hides every page when no name matches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 帮助（游戏规则）：每个游戏一页，页名是游戏类型
/// </summary>
public class HelpUI : WindowBase
{
    public Transform pages;
    public Button back;

    void Awake()
    {
        pages = transform.Find("pages");
        back = transform.Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    public void OnClickGame(int gameType)
    {
        Transform page = pages.Find(gameType.ToString());
        for (int i = 0; i < pages.childCount; i++)
        {
            pages.GetChild(i).gameObject.SetActive(pages.GetChild(i) == page);
        }
    }
}
