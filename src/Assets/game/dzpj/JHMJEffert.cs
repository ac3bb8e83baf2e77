/*
 * Plays a three-stage effect each time the object is enabled. First the soundName sound plays and
 * the first sprite slides left until its CanvasGroup fades below 0.1. Then the second slides right
 * from the opposite corner until its group fades. Finally the third fades in and is held 3 seconds
 * before the whole object disables itself. The SpriteChange components drive the alpha; this code
 * only moves them and waits on their CanvasGroup values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JHMJEffert : MonoBehaviour
{
    public string soundName = "";
    float speed;
    public SpriteChange sc;
    public SpriteChange sc2;
    public SpriteChange miji;

    private CanvasGroup cg;
    private CanvasGroup cg2;
    private CanvasGroup mjcg;

    private void OnEnable()
    {
        SoundManager.PlaySound("jh/" + soundName, 15);
        // Number of fade steps, truncated to int; speed spreads 700 units (x 350 to -350) over it
        // with integer division. Example: startAlpha 0.5 and upChange 0.125 give 4 steps of 175. A
        // quotient below 1 makes time 0, and the division throws.
        int time = (int)((1-sc.startAlpha )/ sc.upChange);
        speed = 700 / time;
        sc.transform.localPosition = new Vector3(350, 120);
      
        cg = sc.GetComponent<CanvasGroup>();
        cg2=sc2.GetComponent<CanvasGroup>();
        mjcg = miji.GetComponent<CanvasGroup>();
        StartCoroutine(WaitToLeft());
    }

    IEnumerator  WaitToLeft()
    {
        sc.gameObject.SetActive(true);
        while (cg.alpha >=0.1f)
        {
            // Moves once per physics step, matching the per-step speed.
            yield return new WaitForFixedUpdate();
            sc.transform.localPosition -= new Vector3(speed, 0);
        }
        sc.gameObject.SetActive(false);
        sc2.transform.localPosition = new Vector3(-350, -120);
        sc2.SetUpAlpha(true);
        cg2.gameObject.SetActive(true);
        // Setting alpha to 0.1 makes the loop condition below true on entry.
        cg2.alpha = 0.1f;
        while (cg2.alpha >= 0.1f)
        {
            yield return new WaitForFixedUpdate();
            sc2.transform.localPosition += new Vector3(speed, 0);
        }
        sc2.gameObject.SetActive(false);
        miji.gameObject.SetActive(true);
        // Runs only until its group is nearly opaque, then is disabled so the image stays visible
        // through the 3-second hold.
        miji.enabled=true;
        while (mjcg.alpha < 0.99f)
        {
            yield return new WaitForFixedUpdate();
        }
        miji.enabled=false;
        yield return new WaitForSeconds(3);
        miji.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
