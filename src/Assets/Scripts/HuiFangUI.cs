/*
 * Replay controls that set playback speed through Time.timeScale, with speed holding the chosen
 * rate so that a pause can resume at it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HuiFangUI : WindowBase {

    public Image play;
    public Image stop;
    public Text text;

	private int speed = 1;

	private void Awake()
	{
		FindGetChild();
	}

	private void FindGetChild()
	{
		play = transform.Find("Image").Find("button").Find("play").GetComponent<Image>();
		stop = transform.Find("Image").Find("button").Find("stop").GetComponent<Image>();
		text = transform.Find("Image").Find("speed").GetComponent<Text>();
	}
	public void OnEnable()
	{
		Time.timeScale = 1;
		setSpeed(1);
		play.gameObject.SetActive(false);
		stop.gameObject.SetActive(true);
	}
	public void ClickBack()
	{
		Time.timeScale = 1;
		RoomInfo.type = 1;
		// A nonzero recordId restores the user's uid from it and returns before the DZ replay
		// window is closed.
		if (GameManager.user.recordId != 0)
		{
			GameManager.user.uid = GameManager.user.recordId;
			return;
		}
		if (DZGameController.UI != null)
		{
			DZGameController.UI.SetHuiFang(false);
			DZPlayBack.ins.gameObject.SetActive(false);
			WindowsManager.Close("Dz/DZGameUI");
		}
	}

	public void ClickStop()
	{
		if (Time.timeScale == 0)
		{
			// Resuming reapplies the stored speed rather than 1, so a replay paused at 3x
			// continues at 3x.
			setSpeed(speed);
			play.gameObject.SetActive(false);
			stop.gameObject.SetActive(true);
		}
		else
		{
			Time.timeScale = 0;
			play.gameObject.SetActive(true);
			stop.gameObject.SetActive(false);
		}
	}
	private void setSpeed(int spee)
	{
		speed = spee;
		Time.timeScale = spee;
		text.text = speed.ToString();
	}
	public void ChangeSpeed(int x)
	{
		// Speed stays between 1 and 4. From 2, +1 gives 3 and sets timeScale to 3; +1 at 4 or -1
		// at 1 does nothing, and any other x is ignored.
		if (x == 1)
		{
			if (speed < 4)
			{
				Debug.Log(speed);
				speed += x;
				setSpeed(speed);
			}
		}
		else if (x == -1)
		{
			if (speed > 1)
			{
				speed += x;
				setSpeed(speed);
			}
		}
	}
}
