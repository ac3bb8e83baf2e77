/*
 * Flies a burst of coin sprites from one transform to another after a delay, playing a coin sound
 * when the burst starts. The coin count is capped. Each flight uses a pooled MoveTo that moves
 * between randomly jittered points. Coins launch in batches, one batch per fixed update. Every
 * coin receives the same callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class NNMoveGold : MonoBehaviour {
	public MoveTo item;
	/// <summary>
	/// Pool of every MoveTo this component has created. Get reuses inactive entries and HideAll
	/// deactivates all of them.
	/// </summary>
	List<MoveTo> items=new List<MoveTo>();
	
	public void HideAll()
	{
		foreach(MoveTo nm in items)
		{
			nm.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The object is activated first because a coroutine cannot start on an inactive GameObject.
	/// The delay is whole seconds.
	/// </summary>
	public void Show(int delay,Transform from,Transform to,int gold,CallBack cb)
	{
		gameObject.SetActive(true);
		StartCoroutine(yieldShow(delay,from,to,gold,cb));
	}
	IEnumerator yieldShow(int delay,Transform from,Transform to,int gold,CallBack cb)
	{
		yield return new WaitForSeconds(delay);
		SoundManager.PlaySound("sound_nn/fly_Gold",5f);
		// Trace for gold 7: a is 1.4 and recordT is 2, so 7 loop passes each launch 2 coins, which
		// gives 14 coins. At the cap of 15, recordT is 3, which gives 45 coins. Gold of 0 or less
		// launches none.
		if(gold>15)
			gold=15;
        float a=gold/5.0f;
        int recordT=Mathf.CeilToInt(a);
		for(int i=0;i<gold;i++)
		{
			int count=recordT;
			while(count>0)
			{
				count--;
				// Jitter is scaled against a 1280-wide reference. At a screen width of 1920 the
				// factor is 1.5, so the target spread is ±45 and the start spread is ±22.5.
				float offsetd=Screen.width/1280.0f;
				int offsetX2=(int)(UnityEngine.Random.Range(-30*offsetd , 30*offsetd));
				int offsetY2=(int)(UnityEngine.Random.Range(-30*offsetd , 30*offsetd));
				int offsetX1=(int)(UnityEngine.Random.Range(-15*offsetd ,15*offsetd));
				int offsetY1=(int)(UnityEngine.Random.Range(-15*offsetd ,15*offsetd));

                MoveTo mt=Get();
				mt.commonCall=cb;
				mt.Move(from.transform.position+new Vector3(offsetX1,offsetY1),to.transform.position+new Vector3(offsetX2,offsetY2),false,0.5f);
			}
			// Spreads the batches over successive physics steps instead of launching every coin in
			// one frame.
			yield return new WaitForFixedUpdate();
		}
		
	}
	/// <summary>
	/// Returns the first inactive pooled coin. If none is inactive, it clones the prefab, adds the
	/// clone to the pool and parents it under this object, so the pool only grows.
	/// </summary>
	private MoveTo Get()
	{
		MoveTo top=items.Find(
            delegate (MoveTo go) {
                return !go.gameObject.activeSelf;
            }
        );

		if(top==null)
		{
			top=Instantiate(item) as MoveTo;
			items.Add(top);
			top.transform.SetParent(this.transform);
		}
		// Scale is reset on every fetch because reparenting or earlier animations may have left
		// the coin scaled.
		top.transform.localScale=Vector3.one;
		return top;
	}
	float delay=0.02f;

}
