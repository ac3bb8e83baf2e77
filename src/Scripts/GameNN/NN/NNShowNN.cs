/*
 * Shows the point values of up to three selected cards and their total. Init links it to the first
 * player and hides it, and each enable clears the text and runs DefaultShow. Add and Remove edit
 * the selected-id list that Show renders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class NNShowNN : MonoBehaviour {


	public Text t0, t1, t2, t3;

	NNPlayer np;
	public void Init(NNGameUI gameui)
	{
		if(np==null)
		{
			np=gameui.players[0];
			np.shownn=this;
		}
		gameObject.SetActive(false);

		Clear();

	}
	void Clear()
	{
		t0.text = "";
		t1.text = "";
		t2.text = "";
		t3.text = "" ;
	}

	void OnEnable()
	{
		Clear();
		DefaultShow();
	}

	List<int> recordCards=new List<int>();


	public void Add(int cardID) {
		recordCards.Add(cardID);
		// A fourth card triggers a warning, and the display still shows only the first three.
		if (recordCards.Count > 3) {
			CommonController.ShowMessage("请选择三张可以凑成牛牛的牌", 2);
		}
		if(recordCards.Count<=3)
			Show();

	}

	public void Remove(int cardID) {
		if (recordCards.Contains(cardID))
		{
			recordCards.Remove(cardID);
		}
		else {
			Debug.LogError("不包含cardid   " + cardID);
		}
		if (recordCards.Count <= 3)Show();

    }

	void Show() {
		Clear();
		if (recordCards.Count >= 1)
		{
			t0.text = Change(recordCards[0]).ToString() ;
		}
		if (recordCards.Count >= 2)
		{
			t1.text = Change(recordCards[1]).ToString();
		}
		if (recordCards.Count >= 3)
		{
			t2.text = Change(recordCards[2]).ToString();
		}
		if (recordCards.Count >= 3)
		{
			int all = 0;
			all += Change(recordCards[0]);
			all += Change(recordCards[1]);
			all += Change(recordCards[2]);
			t3.text = all.ToString();
		}


	}

	/// <summary>
	/// Ids 0 to 64 map to a point value: 25 gives 12, then 10, and 26 gives 0, then 13, then 10.
	/// Negative ids and ids above 64 pass through unchanged.
	/// </summary>
	int  Change(int cardId)
	{
		if (cardId < 0) return cardId;
		if (cardId < 65)
		{
			int showNum = cardId % 13;
			if (showNum == 0) showNum = 13;
			if (showNum >= 10) showNum = 10;
            return showNum;

        }
		else
		{
			return cardId;
		}
		

	}


	public void DefaultShow()
	{
		np.ReCardsPos();
		recordCards.Clear();
		NNCore core = NNCore.ins;
		// A positive ClickNiu result is taken to mean that core.i, j and k hold the three card ids
		// to click.
		if (core.ClickNiu(np.GetHandCards()) > 0)
		{
			np.handCards.Find(
                    delegate (NNCard go) {
                        return go.cardId == core.i;
                    }
            ).OnPointerClick(null);
			np.handCards.Find(
                delegate (NNCard go) {
                    return go.cardId == core.j;
                }
            ).OnPointerClick(null);

			np.handCards.Find(
                delegate (NNCard go) {
                    return go.cardId == core.k;
                }
            ).OnPointerClick(null);

		}

	}


}
