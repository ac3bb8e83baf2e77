/*
 * Opening "start" animation, driven by fixed-update steps. OnEnable resets every piece and starts
 * WaitShow. WaitShow then runs its phases in order: the title pops in with an overshoot while the
 * hat drops, the title settles back, a ring expands and fades, and finally the whole group fades
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NNStartEffert : MonoBehaviour {

    /// <summary>
    /// Per-step alpha and scale increment. Each fade lasts needTime seconds at Unity's default 50
    /// fixed steps per second.
    /// </summary>
    float onceChange;
	public Transform start, nn,maozi,quan;

	float needTime = 0.3f;
	/// <summary>
	/// Total distance the hat travels during the pop-in.
	/// </summary>
	float mzs = 300;

	float oncemzspeed;
	CanvasGroup baseCG, scg, ncg,quancg;
	void OnEnable()
	{
		scg = start.GetComponent<CanvasGroup>();
		ncg = nn.GetComponent<CanvasGroup>();
		baseCG=GetComponent<CanvasGroup>();
		quancg=quan.GetComponent<CanvasGroup>();
		baseCG.alpha = 1;
		ncg.alpha = 0;
		scg.alpha = 0;
		quancg.alpha=1;
		quan.gameObject.SetActive(false);
        maozi.transform.localPosition = new Vector3(0, 430);
        // 1 / (0.3 × 50) is about 0.0667 per step, so a full 0-to-1 fade takes 15 steps.
        // oncemzspeed works out to 300 / 15 = 20 units per step.
        onceChange = 1 / (needTime * 50);
		oncemzspeed=mzs/(needTime*50);
		nn.transform.localScale=Vector2.zero;
		start.transform.localScale=new Vector3(4,4);
		StartCoroutine(WaitShow());


    }

	IEnumerator  WaitShow()
	{
		
		// The nn title grows from 0 in steps of about 0.0667 until it reaches at least 1.15, which
		// takes about 18 steps. Over the same steps the start label shrinks from 4 by 0.2 per step
		// and the hat drops from y 430 by 20 per step.
		while(nn.transform.localScale.x<1.15f)
		{
			scg.alpha+=onceChange;
			ncg.alpha+=onceChange;
			nn.transform.localScale+=new Vector3(onceChange,onceChange);
			start.transform.localScale-=new Vector3(3*onceChange,3*onceChange);
			maozi.localPosition-=new Vector3(0,oncemzspeed);
			yield return new WaitForFixedUpdate();
		}
		// This phase reverses the motion until the title scale falls below 1, which takes only a
		// few steps.
		while(nn.transform.localScale.x>=1)
		{
			nn.transform.localScale-=new Vector3(onceChange,onceChange);
			start.transform.localScale+=new Vector3(3*onceChange,3*onceChange);
			maozi.localPosition+=new Vector3(0,oncemzspeed);
			yield return new WaitForFixedUpdate();
		}
        // Snaps all scales to exactly 1, removing the float drift left by the incremental steps.
        nn.transform.localScale= Vector3.one;
		start.transform.localScale= Vector3.one;
		quan.transform.localScale= Vector3.one;
		quan.transform.gameObject.SetActive(true);
		// The ring fades over about 15 steps while its scale grows by 0.2 per step, ending near 4.
		while(quancg.alpha>0)
		{
			quancg.alpha-=onceChange;
			quan.transform.localScale+= new Vector3(3*onceChange,3*onceChange);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(0.2f);
		// After a 0.2-second pause, the whole panel fades out over about 15 steps. The GameObject
		// itself stays active.
		while(baseCG.alpha>0)
		{
			baseCG.alpha-=onceChange;
			yield return new WaitForFixedUpdate();
		}
	}
	

}
