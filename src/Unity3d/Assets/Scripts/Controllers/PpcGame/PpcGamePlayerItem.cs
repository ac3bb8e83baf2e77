/*
 * Fills one player row from a UserConstInfo and handles clicks on it. The head image comes either
 * from HeadManager, for a long headUrl, or from a built-in texture under Resources. The uid and
 * nickname are copied into fields and texts. The dengji and caifu sprites are picked by clamping
 * lv and bucketing gold. OnClickBg relies on call order: the chat's HideAllBg runs first, and this
 * row's bg is turned on afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PpcGamePlayerItem : MonoBehaviour
{
	public RawImage head;

	public Image bg;

	public Image dengji;

	public Image caifu;

	public Text nameText;

	public Text uidText;

	public long uid;

	public string nickname;

	public void UpdateUI(UserConstInfo info)
	{
		string headUrl = info.headUrl;
		// A headUrl of 5 or more characters goes to HeadManager with its double quotes removed. A
		// shorter one names a built-in head, e.g. "3" loads heads/head3.
		if (headUrl.Length >= 5)
		{
			headUrl = headUrl.Replace("\"", "");
			HeadManager.ins.GetHead(this.head, headUrl);
		}
		else
		{
			this.head.texture = Resources.Load<Texture>("heads/head" + headUrl);
		}
		this.uid = info.uid;
		this.nickname = info.nickName;
		this.nameText.text = info.nickName;
		this.uidText.text = info.uid.ToString();
		// lv is clamped to 1..39 so the sprite path stays between ppc/pos/1 and ppc/pos/39, e.g.
		// lv 0 loads ppc/pos/1 and lv 45 loads ppc/pos/39.
		if (info.lv <= 1)
		{
			this.dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + 1.ToString());
		}
		else if (info.lv >= 39)
		{
			this.dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + 39.ToString());
		}
		else
		{
			this.dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + info.lv.ToString());
		}
		// gold picks the highest threshold it reaches among 0, 100000, 1000000, 10000000,
		// 50000000, 100000000 and 200000000, e.g. 3500000 loads ppc/cai/1000000 and 99999 loads
		// ppc/cai/0.
		if (info.gold >= 100000.0)
		{
			if (info.gold >= 1000000.0)
			{
				if (info.gold >= 10000000.0)
				{
					if (info.gold >= 50000000.0)
					{
						if (info.gold >= 100000000.0)
						{
							if (info.gold >= 200000000.0)
							{
								this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 200000000.ToString());
							}
							else
							{
								this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 100000000.ToString());
							}
						}
						else
						{
							this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 50000000.ToString());
						}
					}
					else
					{
						this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 10000000.ToString());
					}
				}
				else
				{
					this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 1000000.ToString());
				}
			}
			else
			{
				this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 100000.ToString());
			}
		}
		else
		{
			this.caifu.sprite = Resources.Load<Sprite>("ppc/cai/" + 0.ToString());
		}
	}

	public void OnClickBg()
	{
		// HideAllBg runs before this row's bg is activated, so the activation below has the last
		// word on this row.
		PpcGameController.UI.gamechat.HideAllBg(this.uid);
		this.bg.gameObject.SetActive(value: true);
	}
}
