/*
 * Hosts the settings window with two tabs, system and style, each a toggle whose child holds the
 * panel. Awake wires the tabs once and opens the system tab. ChooseSet shows one panel, hides the
 * other, swaps the zong overlays the opposite way and runs the shown panel's Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUI : WindowBase
{
    public SetSystem system;
    public SetStyle style;

    public GameObject image1;
    public GameObject image2;
    public MyToggle systg;
    public MyToggle stytg;
    public Button back;
    public void Awake()
    {
        if (system == null)
        {
            systg = transform.Find("grid").Find("system").GetComponent<MyToggle>();
            systg.AddOnChooseListener<int>(ChooseSet, 1);
            stytg = transform.Find("grid").Find("style").GetComponent<MyToggle>();
            stytg.AddOnChooseListener<int>(ChooseSet, 2);
            // The panels live under the tab toggles themselves, so the toggle names and child
            // names must match.
            system = systg.transform.Find("system").GetComponent<SetSystem>();
            style = stytg.transform.Find("style").GetComponent<SetStyle>();
            image1 = systg.transform.Find("zong").gameObject;
            image2 = stytg.transform.Find("zong").gameObject;
            back = transform.Find("bgs").Find("back").GetComponent<Button>();
            back.onClick.AddListener(HideWindow);

            ChooseSet(1);
        }
    }

    public void ChooseSet(int type)
    {
        // Values other than 1 and 2 change nothing.
        if (type == 1)
        {
            image1.gameObject.SetActive(false);
            system.gameObject.SetActive(true);
            image2.gameObject.SetActive(true);
            style.gameObject.SetActive(false);
            system.Init();
        }
        if (type == 2)
        {
            image1.gameObject.SetActive(true);
            system.gameObject.SetActive(false);
            image2.gameObject.SetActive(false);
            style.gameObject.SetActive(true);
            style.Init();
        }
    }

    public void Close()
    {
        WindowsManager.Close("SetUI");
    }
}
