/*
 * Switches between the backstage settings panels. Each OnClick method first hides all eight panels
 * through HideAll and then switches one on, so at most one is visible. Awake opens the public
 * settings panel, and because Awake runs once per object, reactivating this object keeps whichever
 * panel was chosen last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHBackGroundSZ : MonoBehaviour
{
    public CHBackGroundSZpublic publicset;
    public CHBackGroundSZchehang chehang;
    public CHBackGroundSZnn nn;
    public CHBackGroundSZshuihu shuihu;
    public CHBackGroundSZjianghu jianghu;
    public CHBackGroundSZPpc ppc;
    public CHBackGroundSZGzch gzch;
    public CHBackGroundSZFish fish;
    private void Awake()
    {
        OnClickSet();
    }

    public void HideAll()
    {
        publicset.gameObject.SetActive(false);
        chehang.gameObject.SetActive(false);
        nn.gameObject.SetActive(false);
        shuihu.gameObject.SetActive(false);
        jianghu.gameObject.SetActive(false);
        ppc.gameObject.SetActive(false);
        gzch.gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
    }

    public void OnClickSet()
    {
        HideAll();
        publicset.gameObject.SetActive(true);
    }

    public void OnClickCH()
    {
        HideAll();
        chehang.gameObject.SetActive(true);
    }

    public void OnClickNN()
    {
        HideAll();
        nn.gameObject.SetActive(true);
    }

    public void OnClickSH()
    {
        HideAll();
        shuihu.gameObject.SetActive(true);
    }

    public void OnClickJH()
    {
        HideAll();
        jianghu.gameObject.SetActive(true);
    }

    public void OnClickPPC()
    {
        HideAll();
        ppc.gameObject.SetActive(true);
    }

    public void OnClickGZCH()
    {
        HideAll();
        gzch.gameObject.SetActive(true);
    }

    public void OnClickFish()
    {
        HideAll();
        fish.gameObject.SetActive(true);
    }
}
