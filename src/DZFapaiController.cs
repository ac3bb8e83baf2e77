/*
 * Deals this object's child cards to three players as a timed animation, then shows leftover cards
 * and flips them. StartFapai resets the shared childs list and the counters x and y, stacks the
 * children in a tight row with blank faces, then starts the Fapai coroutine. Fapai relies on that
 * reset: each entry in cards sends three consecutive children, one each to players 0, 1 and 2, at
 * the same hand slot. SetChonglianqiangdizhuStatus and SetFanPai work on children by index rather
 * than through childs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DZFapaiController : MonoBehaviour
{
	/// <summary>
	/// Children in their order before reordering; Fapai reads them by y, so StartFapai must fill
	/// this first.
	/// </summary>
	List<Transform> childs = new List<Transform>();
	/// <summary>
	/// Hand slot for the current round, also the index into c1 and c2.
	/// </summary>
	int x = 0;
	/// <summary>
	/// Next child to send; it advances three times per entry in cards.
	/// </summary>
	int y = 0;
	public void StartFapai(List<int> cards, List<int> c1, List<int> c2, List<DZPlayer> players, int type)
	{
		gameObject.SetActive(true);
		x = 0;
		y = 0;
		childs.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			childs.Add(transform.GetChild(i));
			transform.GetChild(i).gameObject.SetActive(true);
		}
		GetComponent<MY.MyGrideUpdate>().disX = 25f;
		GetComponent<MY.MyGrideUpdate>().RePostion(true);

		foreach (Transform cs in childs)
		{
			// Moving each child to the front in turn reverses the sibling order, while childs
			// keeps the old order.
			cs.SetAsFirstSibling();
			cs.localScale = Vector3.one;
			cs.GetComponent<DZCard>().SetCard(-1, null);
		}
		Debug.Log("开始摸17张手牌 " + cards.Count);
		StartCoroutine(Fapai(cards, c1, c2, players, type));
	}
	private IEnumerator Fapai(List<int> cards, List<int> c1, List<int> c2, List<DZPlayer> players, int type)
	{
		bool isHuifang = false;
		// isHuifang is only read when type is 4.
		if (type == 4)
		{
			isHuifang = DZGameController.UI.isHuifang;
		}
		float delay = 0.016f;
		if (players[1].info.mingpai == 1 || isHuifang)
		{
			players[1].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 58;
		}
		else
		{
			// Any showCardsCount other than 0 or 1 leaves the previous disX in place.
			if (RoomInfo.showCardsCount == 1)
			{
				players[1].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 0;
			}
			else if (RoomInfo.showCardsCount == 0)
			{
				players[1].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 0;
			}
		}
		players[1].handsGrid.GetComponent<MY.MyGrideUpdate>().RePostion(false);
		players[1].InitHandsPos();
		if (players[2].info.mingpai == 1 || isHuifang)
		{
			players[2].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 58;
		}
		else
		{
			if (RoomInfo.showCardsCount == 1)
			{
				players[2].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 0;
			}
			else if (RoomInfo.showCardsCount == 0)
			{
				players[2].handsGrid.GetComponent<MY.MyGrideUpdate>().disX = 0;
			}
		}
		players[2].handsGrid.GetComponent<MY.MyGrideUpdate>().RePostion(false);
		players[2].InitHandsPos();
		// For 12 entries in cards, x ends at 12 and y at 36, so c1, c2 and every handPoss need at
		// least 12 entries and childs at least 36.
		foreach (int a in cards)
		{
			childs[y].GetComponent<DZRunCard>().MoveTo(players[0].handPoss[x], players[0], a);
			SoundManager.PlaySound("dzsound/common/sendpoker", 5);
			y++;
			yield return new WaitForSeconds(delay);
			childs[y].GetComponent<DZRunCard>().MoveTo(players[1].handPoss[x], players[1], c1[x]);
			y++;
			yield return new WaitForSeconds(delay);
			childs[y].GetComponent<DZRunCard>().MoveTo(players[2].handPoss[x], players[2], c2[x]);
			y++;
			x++;
			yield return new WaitForSeconds(delay);
		}

		yield return new WaitForSeconds(0.35f);
		GetComponent<MY.MyGrideUpdate>().disX = 135f;
		GetComponent<MY.MyGrideUpdate>().RePostion(true);

		//显示手牌的情况
		players[0].handsGrid.GetComponent<MY.MyGrideUpdate>().startType = MY.Direction.Center;

		players[0].RePosition();
		players[1].RePosition();
		players[2].RePosition();
	}
	public void SetChonglianqiangdizhuStatus()
	{
		gameObject.SetActive(true);
		if (childs.Count == 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
				// Only children from index 51 on stay visible, and only when StartFapai has not
				// filled childs.
				if (i >= 51)
				{
					transform.GetChild(i).gameObject.SetActive(true);
					transform.GetChild(i).localScale = Vector3.one;
					transform.GetChild(i).SetAsFirstSibling();
				}
			}
		}

		GetComponent<MY.MyGrideUpdate>().disX = 135f;
		GetComponent<MY.MyGrideUpdate>().RePostion(true);
	}
	public void SetFanPai(List<int> cards, int type)
	{
		List<Transform> ts = new List<Transform>();
		int i = 0;
		foreach (int cs in cards)
		{
			// GetChild follows the current sibling order, so after StartFapai these are not the
			// same transforms as childs[i].
			ts.Add(transform.GetChild(i));
			transform.GetChild(i).GetComponent<RollCard>().Roll(cs);
			i++;
		}
		StartCoroutine(FanPai(ts, type));
	}
	private IEnumerator FanPai(List<Transform> ts, int type)
	{
		yield return new WaitForSeconds(0.8f);
		for (int i = 0; i < ts.Count; i++)
		{
			ts[i].localScale = Vector3.one;
			if (type == 6)
			{
				// fanpais needs at least as many entries as cards had.
				ts[i].GetComponent<MoveTo>().Move(ts[i].position, DZGameController.UI.menue.fanpais[i].transform.position, true, 0.5f);
			}
		}
	}
}
