/*
 * Runs the mahjong action bar: chi, peng, gang, hu, guo and dao buttons. OpenAction reveals
 * buttons, clicks route through the shared MJGameController.UI.action instance, and chi or gang
 * choices with several options are laid out as items in the grids child. Every chosen action ends
 * in ActionReq, which sends SCMJAction for the current room and user. CloseAction hides everything
 * and clears canAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MJAction : MonoBehaviour
{
    public Transform mygrid;

    public Button chi;
    public Button peng;
    public Button gang;
    public Button hu;
    public Button guo;
    public Button dao;

    public MJPlayer player;

    private List<List<int>> chis = new List<List<int>>();

    public void FindChild() {
        // Wiring happens only while mygrid is null. If mygrid is assigned in the inspector, the
        // buttons are neither looked up nor given listeners here.
        if (mygrid == null) {
            mygrid = transform.Find("grids");

            chi = transform.Find("chi").GetComponent<Button>();
            CommonController.AddOnClickListener(chi, OnPointerClick, MJActionType.chi);
            peng = transform.Find("peng").GetComponent<Button>();
            CommonController.AddOnClickListener(peng, OnPointerClick, MJActionType.peng);
            gang = transform.Find("gang").GetComponent<Button>();
            CommonController.AddOnClickListener(gang, OnPointerClick, MJActionType.gang);
            hu = transform.Find("hu").GetComponent<Button>();
            CommonController.AddOnClickListener(hu, OnPointerClick, MJActionType.hu);
            guo = transform.Find("guo").GetComponent<Button>();
            CommonController.AddOnClickListener(guo, OnPointerClick, MJActionType.guo);
            dao = transform.Find("dao").GetComponent<Button>();
            CommonController.AddOnClickListener(dao, OnPointerClick, MJActionType.dao);
        }
    }
    public void OnPointerClick(MJActionType type) {

        switch (type) {
            case MJActionType.chi:
                MJGameController.UI.action.ShowChis();
                break;
            case MJActionType.peng:
            case MJActionType.hu:
                // Peng and hu act on the card currently being operated on.
                MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, MJGameController.UI.OperaPai);
                break;
            case MJActionType.guo:
                // Pass sends -2 as the target card instead of a real card id.
                MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, -2);
                break;
            case MJActionType.gang:
                // On the player's own turn, gang candidates come from their hand. Otherwise the
                // operated card is the one to gang.
                if (MJGameController.UI.canPlay) {
                    MJGameController.UI.action.ShowGang();
                } else {
                    MJGameController.UI.action.ActionReq(type, new List<int>() { MJGameController.UI.OperaPai }, MJGameController.UI.OperaPai);
                }
                break;
        }
    }

	public void ActionReq(MJActionType type,List<int> cards,int tCard){
        // Requests are refused while canAction is false, which CloseAction sets, unless the game
        // is a replay.
        if (!MJGameController.UI.canAction && !MJGameController.UI.isHuifang) {
            CommonController.ShowMessage("已请求，请等待服务端响应", 2);
            return;
        }

        SCMJActionInfo send = new SCMJActionInfo();
        send.tcard = tCard;
        send.roomNum = RoomInfo.roomNum;
        send.type = (int)type;
        send.auid = GameManager.user.uid;
        send.aCards = cards;
        MyClient.ins.Send<SCMJActionInfo>(MsgEnum.SCMJAction, send);
    }

    public void ShowChis() {
        mygrid.gameObject.SetActive(true);
        // GetChi returns every sequence that can be formed with the operated card. The grid must
        // have at least that many children, because GetChild is indexed by option.
        chis = MJGameController.UI.core.GetChi(MJGameController.UI.players[0].GetHandCards(true), MJGameController.UI.OperaPai);
        // With a single option, it is sent at once and the grid is made transparent. With none, an
        // empty dimmed grid is shown.
        if (chis.Count == 1) {
            mygrid.GetComponent<Image>().color = new Color(0, 0, 0, 0f);
            ActionReq(MJActionType.chi, chis[0], MJGameController.UI.OperaPai);
            return;
        }else
            mygrid.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);

        HideAll();
        for (int i = 0; i < chis.Count; i++) {
            mygrid.transform.GetChild(i).GetComponent<NChiGangItem>().SetChiGang(chis[i],MJActionType.chi);
            mygrid.transform.GetChild(i).gameObject.SetActive (true);
        }
        mygrid.GetComponent<MY.MyGrideUpdate>().RePostion();
    }
    
    public void ShowGang() {
        mygrid.gameObject.SetActive(true);
        HideAll();
        MJPlayer player = MJGameController.UI.players[0];
        NMJCore core = MJGameController.UI.core;
        // Concealed gang candidates are collected, and then each hand card that passes
        // cleckBianGang is added as well.
        List<int> list = core.CheckANGang(player.GetHandCards(), player.info.que);
        //检查边杠
        foreach (int card in player.GetHandCards()) {
            if (core.cleckBianGang(player.chipenggangs.findchipenggangindex,card)){
                list.Add(card);
                Debug.Log("额外添加边杠");
            }
        }
        // One candidate is sent directly. With no candidates, the operated card is sent instead.
        if (list.Count == 1) {
            ActionReq(MJActionType.gang, new List<int>() { list[0] },list[0]);
            return;
        }else if (list.Count == 0) {
            ActionReq(MJActionType.gang, new List<int>() { MJGameController.UI.OperaPai }, MJGameController.UI.OperaPai);
            return;
        }

        List<List<int>> gangs = new List<List<int>>();
        Debug.Log(list.Count);
        //手暗杠
        foreach (int item in list) {
            // Each candidate is expanded to four copies for display. For example, [5, 12] becomes
            // [[5,5,5,5],[12,12,12,12]].
            List<int> temp = new List<int>();
            for (int i = 0; i < 4;i++ ) {
                temp.Add(item);
            }
            gangs.Add(temp);
        }
        for (int i = 0; i < gangs.Count; i++ ) {
            mygrid.transform.GetChild(i).GetComponent<NChiGangItem>().SetChiGang(gangs[i], MJActionType.gang);
            mygrid.transform.GetChild(i).gameObject.SetActive(true);
        }
        mygrid.GetComponent<MY.MyGrideUpdate>().RePostion();
    }

    public void HideAll() {
        for (int i = 0; i < mygrid.transform.childCount;i++ ) {
            mygrid.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void OpenAction(int type) {
        this.gameObject.SetActive(true);
        // Codes are 1 chi, 2 peng, 3 gang, 4 hu, and 9 for dao together with guo. Repeated calls
        // add buttons without hiding earlier ones. Other codes only activate the bar.
        switch (type) {
            case 1://吃
                chi.gameObject.SetActive(true);
                break;
            case 2:  //碰
                peng.gameObject.SetActive(true);
                break;
            case 3://杠
                gang.gameObject.SetActive(true);
                break;
            case 4:
                hu.gameObject.SetActive(true);
                break;
            case 9:
                dao.gameObject.SetActive(true);
                guo.gameObject.SetActive(true);
                break;
        }

        // Off-turn, pass is always offered.
        if (!MJGameController.UI.canPlay) {
            guo.gameObject.SetActive(true);
        }
    }

    public void CloseAction() {
        mygrid.gameObject.SetActive(false);
        // This blocks further ActionReq calls until canAction is set again elsewhere.
        MJGameController.UI.canAction = false;
        HideAll();
        peng.gameObject.SetActive(false);
        gang.gameObject.SetActive(false);
        guo.gameObject.SetActive(false);
        hu.gameObject.SetActive(false);
        chi.gameObject.SetActive(false);
        dao.gameObject.SetActive(false);
    }
}
