/*
 * Room-creation window holding one option panel per game type. Awake finds the panels and tabs
 * once, shows type 5, then runs each panel's Init. The tabs call ShowGame with 5, 6 or 8, which
 * records gameType for both the create button and the panels' cost calculation. The create button
 * forwards to the matching panel's Create, and ResCreate joins the room the server reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateUI : WindowBase
{
    public Transform gamegrid;
    public CreatePDK pdkcre;
    public CreateDZ dzcre;
    public CreateSCMJ scmjcre;

    public MyToggle pdktg;
    public MyToggle dztg;
    public MyToggle scmjtg;

    public Button create;

    public int gameType;

    public void Awake()
    {
        // Guarded on gamegrid being null so lookups and panel Init run only once.
        if (gamegrid == null)
        {
            FindGetChild();

            // ShowGame needs the panels found by FindGetChild, so it must follow it.
            ShowGame(5);

            pdkcre.Init();
            dzcre.Init();
            scmjcre.Init();
        }
    }

    private void FindGetChild()
    {
        gamegrid = transform.Find("gamegrid");

        pdkcre = gamegrid.Find("createpdk").GetComponent<CreatePDK>();
        dzcre = gamegrid.Find("createdz").GetComponent<CreateDZ>();
        scmjcre = gamegrid.Find("createscmj").GetComponent<CreateSCMJ>();


        pdktg = transform.Find("grid").Find("pdk").GetComponent<MyToggle>();
        pdktg.AddOnChooseListener(ShowGame, 5);
        dztg = transform.Find("grid").Find("dz").GetComponent<MyToggle>();
        dztg.AddOnChooseListener(ShowGame, 6);
        scmjtg = transform.Find("grid").Find("scmj").GetComponent<MyToggle>();
        scmjtg.AddOnChooseListener(ShowGame, 8);

        create = transform.Find("button").GetComponent<Button>();
        create.onClick.AddListener(OnClickCreate);
    }

    public void ShowGame(int type)
    {
        // Every child of gamegrid is hidden first, so type 7 or an unknown type leaves no panel
        // visible.
        for (int i = 0; i < gamegrid.childCount; i++)
        {
            gamegrid.GetChild(i).gameObject.SetActive(false);
        }
        gameType = type;
        switch (type)
        {
            //5 pdk
            //6 dz
            //7 nn
            //8 scmj
            case 5:
                pdkcre.gameObject.SetActive(true);
                break;
            case 6:
                dzcre.gameObject.SetActive(true);
                break;
            case 7:
                break;
            case 8:
                scmjcre.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnClickCreate()
    {
        switch (gameType)
        {
            case 5:
                pdkcre.Create(gameType);
                break;
            case 6:
                dzcre.Create(gameType);
                break;
            case 7:
                break;
            case 8:
                scmjcre.Create(gameType);
                break;
            default:
                break;
        }
    }

    public void ResCreate(JSONObject data)
    {
        // Sends a join for the room just created, with isDown 0, using the number and game type
        // from the reply.
        int num = data.GetInt("roomNum");
        int type = data.GetInt("gameType");
        JSONObject jSONObject = new JSONObject();
        jSONObject.AddField("roomNum", num);
        jSONObject.AddField("isDown", 0);
        jSONObject.AddField("gameType", type);
        MyClient.ins.Send(MsgEnum.JoinRoom, jSONObject);
    }
}
