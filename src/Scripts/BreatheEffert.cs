/*
 * Animates this object's transform in an endless coroutine started on enable. It either pulses the
 * local scale or wobbles the local z rotation, as chosen by changeSize. Each cycle waits delay
 * seconds, then moves one step per physics step. Because it yields WaitForFixedUpdate, the pace
 * follows the fixed timestep, not the frame rate. Both motions assume a rest pose of scale 1 or
 * rotation 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreatheEffert : MonoBehaviour
{
    public float delay = 1.2f;

    public float speed = 0.02f;

    /// <summary>
    /// Amplitude: the scale offset from 1 in Breathe, or changeLimit*100 degrees in Shake, so 0.1
    /// gives ±10°.
    /// </summary>
    public float changeLimit = .1f;
    public bool changeSize = true;

    void OnEnable()
    {
        if (changeSize)
            StartCoroutine(Breathe());
        else
            StartCoroutine(Shake());
    }

    IEnumerator Breathe()
    {
        while (true)
        {
            
            yield return new WaitForSeconds(delay);
            // Only x is tested, but x and y both change. With speed 0.02 and changeLimit 0.1,
            // scale goes 1 → about 0.9 → about 1.1 → about 1.
            while (transform.localScale.x > 1 - changeLimit)
            {
                transform.localScale -= new Vector3(speed, speed);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localScale.x < 1+ changeLimit)
            {
                transform.localScale += new Vector3(speed, speed);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localScale.x > 1)
            {
                transform.localScale -= new Vector3(speed, speed);
                yield return new WaitForFixedUpdate();
            }
        }
    }
    IEnumerator Shake()
    {
        while (true)
        {
            
            yield return new WaitForSeconds(delay);
            // Nudges to a tiny negative angle so localEulerAngles.z wraps to 359.98. At exactly 0,
            // the test z > 350 would fail and the first swing would be skipped.
            transform.localRotation *= Quaternion.Euler(0, 0, -speed * 1);
            while (transform.localEulerAngles.z > 360-changeLimit*100)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, -speed*100);
                yield return new WaitForFixedUpdate();
            }
            // The quaternion's z component is negative while the angle is negative, so this steps
            // back by speed*100 degrees until the rotation crosses zero.
            while (transform.localRotation.z < 0)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, speed*100);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localEulerAngles.z < changeLimit * 100)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, speed*100);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localRotation.z > 0)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, -speed*100);
                yield return new WaitForFixedUpdate();
            }
            // A second swing at half amplitude (±5° for 0.1) gives a damped wobble before the next
            // pause.
            while (transform.localEulerAngles.z > 360 - changeLimit * 100/2)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, -speed*100);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localRotation.z < 0)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, speed*100);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localEulerAngles.z < changeLimit * 100/2)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, speed*100);
                yield return new WaitForFixedUpdate();
            }
            while (transform.localRotation.z > 0)
            {
                transform.localRotation *= Quaternion.Euler(0, 0, -speed*100);
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
