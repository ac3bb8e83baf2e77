/*
 * Result window whose ShowResult writes only the self and dianzhu win amounts into their texts as
 * plain numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PpcResultUI : WindowBase
{
	public int selfXiazhu;

	public int selfGet;

	public int dianzhuXiazhu;

	public int dianzhuGet;

	public Text selfXiazhuText;

	public Text selfGetText;

	public Text dianzhuXiazhuText;

	public Text dianzhuGetText;

	public Text fanhuanText;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void ShowResult(long selfXiazhu, long selfGet, long dianzhuXiazhu, long dianzhuGet)
	{
		selfGetText.text = selfGet + "";
		dianzhuGetText.text = dianzhuGet + "";
	}
}
