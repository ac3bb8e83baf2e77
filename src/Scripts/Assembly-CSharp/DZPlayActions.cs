/*
 * Holds one indicator object per player action and keeps at most one of them visible. SetStatus
 * first calls Init to hide every indicator, then shows the one that matches the ShowActionType
 * value. nul, or any value without a case, leaves everything hidden. The bugen/gen and
 * yifen/liangfen/sanfen groups may be unassigned on an instance, and Init checks only the first
 * object of each group before touching that group.
 */
using UnityEngine;

public class DZPlayActions : MonoBehaviour
{

    public GameObject jiaodizhu;
    public GameObject bujiao;
    public GameObject qiangdizhu;
    public GameObject buqiang;
    public GameObject jiabei;
    public GameObject bujiabei;
    public GameObject buyao;
    public GameObject bugen;
    public GameObject gen;
    public GameObject yifen;
    public GameObject liangfen;
    public GameObject sanfen;
    /// <summary>
    /// buko has the same value as bujiao, so SetStatus(buko) takes the bujiao case and shows the
    /// bujiao object.
    /// </summary>
    public enum ShowActionType
    {

        nul,
        jiaodizhu,
        bujiao,
        qiangdizhu,
        buqiang,
        jiabei,
        bujiabei,
        buyao,
        gen,
        bugen,
        yifen,
        liangfen,
        sanfen,
        buko = bujiao, //不叫
    }

    public void Init()
    {
        this.jiaodizhu.SetActive(false);
        this.bujiao.SetActive(false);
        this.qiangdizhu.SetActive(false);
        this.buqiang.SetActive(false);
        this.jiabei.SetActive(false);
        this.bujiabei.SetActive(false);
        this.buyao.SetActive(false);
        // Only bugen is checked for this pair. If bugen is assigned, gen must be assigned as well,
        // and yifen likewise stands for liangfen and sanfen.
        if (this.bugen != null)
        {
            this.bugen.SetActive(false);
            this.gen.SetActive(false);
        }
        if (this.yifen != null)
        {
            this.yifen.SetActive(false);
            this.liangfen.SetActive(false);
            this.sanfen.SetActive(false);
        }

    }
    public void SetStatus(ShowActionType type)
    {
        Init();
        // Init has already hidden everything, so each case only needs to turn on its own object.
        switch (type)
        {
            case ShowActionType.jiaodizhu:
                jiaodizhu.SetActive(true);
                break;
            case ShowActionType.bujiao:
                bujiao.SetActive(true);
                break;
            case ShowActionType.qiangdizhu:
                qiangdizhu.SetActive(true);
                break;
            case ShowActionType.buqiang:
                buqiang.SetActive(true);
                break;
            case ShowActionType.jiabei:
                jiabei.SetActive(true);
                break;
            case ShowActionType.bujiabei:
                bujiabei.SetActive(true);
                break;
            case ShowActionType.buyao:
                buyao.SetActive(true);
                break;
            // Unlike Init, the cases from here on do not check for null. These values should only
            // be requested on an instance where the matching object is assigned.
            case ShowActionType.bugen:
                bugen.SetActive(true);
                break;
            case ShowActionType.gen:
                gen.SetActive(true);
                break;
            case ShowActionType.yifen:
                yifen.SetActive(true);
                break;
            case ShowActionType.liangfen:
                liangfen.SetActive(true);
                break;
            case ShowActionType.sanfen:
                sanfen.SetActive(true);
                break;
            default:
                break;
        }
    }

}
