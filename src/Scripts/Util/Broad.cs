/*
 * Shows queued broadcast messages one at a time: Update waits until MyQueue.broads has items and
 * the first child is hidden, then shows that child and hands the next message to BroadNoticeText;
 * OnFinish hides the child so the next one can start.
 */
using UnityEngine;

public class Broad : MonoBehaviour
{
	public BroadNoticeText text;

	private void Awake()
	{
		// Starting hidden lets Update's inactive check pass for the first queued message.
		base.transform.GetChild(0).gameObject.SetActive(false);
	}

	private void Update()
	{
		if (MyQueue.broads.Count > 0 && !base.transform.GetChild(0).gameObject.activeSelf)
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
			if (this.text == null)
			{
				// Looked up only once and then cached in text.
				this.text = base.transform.Find("Image").Find("Image").Find("Text").GetComponent<BroadNoticeText>();
			}
			this.text.Get(MyQueue.broads.Dequeue(), this);
		}
	}

	/// <summary>
	/// Hiding the child is what reopens the gate in Update.
	/// </summary>
	public void OnFinish()
	{
		base.transform.GetChild(0).gameObject.SetActive(false);
	}
}
