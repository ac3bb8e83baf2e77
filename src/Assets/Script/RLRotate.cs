/*
 * Turns target about its local Y axis each frame at rotateSpeed degrees per second while one
 * direction is set; Stop clears both directions.
 */
using UnityEngine;

public class RLRotate : MonoBehaviour
{
	public float rotateSpeed = 100;

	public Transform target;
	bool rTrigger;
	bool lTrigger;

	public void Stop()
	{
		rTrigger = false;
		lTrigger = false;
	}

	public void RightRotate()
	{
		Stop();
		rTrigger = true;
	}

	public void LeftRotate()
	{
		Stop();
		lTrigger = true;
	}

	void Update()
	{
		if (rTrigger)
		{
			target.rotation *= Quaternion.Euler(0, rotateSpeed * Time.deltaTime, 0);
		}
		if (lTrigger)
		{
			target.rotation *= Quaternion.Euler(0, -rotateSpeed * Time.deltaTime, 0);
		}
	}
}
