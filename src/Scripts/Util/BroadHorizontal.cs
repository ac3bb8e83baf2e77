/*
 * Scrolls queued broadcast messages right to left across the bg strip, using pooled copies of the
 * bg/item Text. Update takes a new message only while can is true, places it at x 640 and moves it
 * to x -1140 with a duration of 10, hiding it on arrival. can becomes true again once the latest
 * text's right side, with a 20-unit gap, has cleared x 640, so several texts can be on screen at
 * once with spacing between them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BroadHorizontal : MonoBehaviour
{
	private Text item_t;

	private Transform bg;

	private RectTransform lastRect;

	/// <summary>
	/// Gate for starting the next message; lastRect is the text it is measured against.
	/// </summary>
	private bool can = true;

	private List<Text> list = new List<Text>();

	private void Awake()
	{
		this.bg = base.transform.Find("bg");
		this.item_t = Tool.FindFormatLocal(base.transform, "bg/item").GetComponent<Text>();
	}

	private void Update()
	{
		if (MyQueue.broads.Count > 0 && this.can)
		{
			this.can = false;
			string text = MyQueue.broads.Dequeue();

			// Drops messages containing this text when RoomInfo.type is 3, and reopens the gate so
			// the next message can be taken on a later frame.
			if (RoomInfo.type == 3 && text.Contains("名车汇"))
            {
				this.can = true;
				return;
            }

			Text nowText = this.GetIns();
			this.lastRect = nowText.GetComponent<RectTransform>();
			nowText.text = text;
			// Rebuilds the layout immediately so sizeDelta.x reflects the new text's width before
			// the spacing check below.
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.lastRect);
			nowText.transform.localPosition = new Vector3(640f, 0f, 0f);
			Tool.LocalMoveTo(nowText.transform, new Vector3(-1140f, 0f, 0f), 10f, delegate
			{
				nowText.gameObject.SetActive(false);
			});
		}
		// Example: a 300-wide text starting at x 640 frees the gate when x + 300 + 20 <= 640, that
		// is once it has moved to x 320 or less.
		if (!this.can && this.lastRect.localPosition.x + this.lastRect.sizeDelta.x + 20f <= 640f)
		{
			this.can = true;
		}
	}

	private Text GetIns()
	{
		// Reuses the first inactive pooled Text and creates a new one only when all are in use.
		Text text = this.list.Find((Text go) => !go.gameObject.activeSelf);
		if (text == null)
		{
			text = UnityEngine.Object.Instantiate<Text>(this.item_t);
			// Parented under bg with unit scale so clones sit in the same strip as the template.
			text.transform.SetParent(this.bg);
			text.transform.localScale = Vector3.one;
			this.list.Add(text);
		}
		text.gameObject.SetActive(true);
		return text;
	}
}
