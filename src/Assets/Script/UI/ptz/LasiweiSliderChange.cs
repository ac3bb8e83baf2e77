/*
 * Plays a fill-in sequence on the child Sliders. On each enable, all sliders reset to zero with
 * their handles hidden. Begin then fills them one after another, showing each handle only while
 * that slider fills, and reveals y once all are full. Separately, z appears after 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LasiweiSliderChange : MonoBehaviour
{
    List<Slider> sliders = new List<Slider>();
    float Speed = 0.15f;
    GameObject z;
    GameObject y;
    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Slider slider = transform.GetChild(i).GetComponent<Slider>();
            if (slider != null)
            {
                sliders.Add(slider);
            }
        }
        z = transform.Find("z").gameObject;
        y = transform.Find("y").gameObject;
    }
    void OnEnable()
    {
        foreach (var slider in sliders)
        {
            slider.handleRect.gameObject.SetActive(false);
            slider.value = 0;
        }
        z.SetActive(false);
        y.SetActive(false);
        StartCoroutine(Z());
        StartCoroutine(Begin());
    }
    IEnumerator Begin()
    {
        foreach (var slider in sliders)
        {
            slider.handleRect.gameObject.SetActive(true);
            while (slider.value < 1)
            {
                yield return new WaitForFixedUpdate();
                // Each fixed step adds 0.15, so a slider with range 0 to 1 takes seven steps; the
                // Slider clamps the final overshoot of 1.05.
                slider.value += Speed;
            }
            slider.handleRect.gameObject.SetActive(false);
        }
        y.gameObject.SetActive(true);
    }
    IEnumerator Z()
    {
        yield return new WaitForSeconds(0.1f);
        z.SetActive(true);
    }
}
