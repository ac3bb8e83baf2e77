/*
 * Opens, closes or hides the sign window through a static reference. It also reports the current
 * day of the month as a string.
 */
using System;
using System.Globalization;
using UnityEngine;

public class SignController
{
	public static SignUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		// If the window is already visible, the opening effect is turned off so it does not play
		// again.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<SignUI>("Hall/SignUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/SignUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}

	public static string GetDayTime()
	{
		// The invariant culture fixes the "M/d/yyyy H:mm:ss" layout, so the date is always element
		// 0 and the time element 1 after splitting on the space.
		string[] array = DateTime.Now.ToString("M/d/yyyy H:mm:ss", CultureInfo.InvariantCulture).Split(new char[]
		{
			' '
		});
		string str = array[1].Split(new char[]
		{
			':'
		})[0];
		string[] array2 = array[0].Split(new char[]
		{
			'/'
		});
		// In the "M/d/yyyy" part, index 0 is the month, 1 the day and 2 the year.
		string str2 = array2[2];
		string str3 = array2[0];
		string str4 = array2[1];
		string text = array[1].Split(new char[]
		{
			':'
		})[1];
		string text2 = array[1].Split(new char[]
		{
			':'
		})[2];
		// This is the day with no leading zero, such as "7" rather than "07".
		return str4;
	}
}
