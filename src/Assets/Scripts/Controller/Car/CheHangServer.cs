/*
 * Unity component whose Start and Update are empty; its nested MyServer.ins.GetUserOnLine returns
 * 1 for any uid passed in.
 */
using UnityEngine;

public class CheHangServer : MonoBehaviour
{
	public class MyServer
	{
		public class ins
		{
			public static long GetUserOnLine(long uid)
			{
				return 1L;
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
