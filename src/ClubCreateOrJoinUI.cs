/*
 * Entry window that first shows a notice panel with create and join buttons. Awake finds the
 * children and wires the buttons once. OnEnable resets to the notice panel every time the window
 * is shown. Each button swaps the notice for its own ClubCreate or ClubJoin sub-panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClubCreateOrJoinUI : WindowBase
{
    public Transform notice;
    public ClubCreate create;
    public ClubJoin join;
    public Button close;
    public Button createbt;
    public Button joinbt;
    public void Awake()
    {
        GetFindChild();
    }

    /// <summary>
    /// Awake runs before OnEnable, so notice, join and create are already bound here. Reopening the
    /// window therefore always starts from the notice.
    /// </summary>
    public void OnEnable()
    {
        notice.gameObject.SetActive(true);
        join.gameObject.SetActive(false);
        create.gameObject.SetActive(false);
    }
    private void GetFindChild()
    {
        notice = transform.Find("notice");
        create = transform.Find("create").GetComponent<ClubCreate>();
        join = transform.Find("join").GetComponent<ClubJoin>();
        close = notice.Find("bg").Find("close").GetComponent<Button>();
        close.onClick.AddListener(HideWindow);
        createbt = notice.Find("GameObject").Find("create").GetComponent<Button>();
        createbt.onClick.AddListener(OnClickCreate);
        joinbt = notice.Find("GameObject").Find("join").GetComponent<Button>();
        joinbt.onClick.AddListener(OnClickJoin);
    }
    public void OnClickCreate()
    {
        notice.gameObject.SetActive(false);
        create.gameObject.SetActive(true);
    }
    public void OnClickJoin()
    {
        notice.gameObject.SetActive(false);
        join.gameObject.SetActive(true);
    }

}
