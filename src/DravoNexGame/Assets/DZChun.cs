/*
 * Plays a scatter of flower images each time the object is enabled. OnEnable hides and forgets the
 * current images. Update then waits for the "hua" child to be active before starting one
 * coroutine, which places 50 images at random spots, one every 0.1 seconds. GetHua reuses an
 * inactive image or clones one of the first three templates under "hua".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.UI;

public class DZChun : MonoBehaviour
{
    public List<Image> huabans = new List<Image>();

    public Image huas;
    private bool IsCreateHua = false;

    private void Awake()
    {
        huas = transform.Find("hua").GetComponent<Image>();
    }

    private void OnEnable()
    {
        foreach (Image item in huabans)
        {
            item.gameObject.SetActive(false);
        }
        // After Clear, the hidden images stay under "hua", but GetHua no longer finds them and
        // clones new ones.
        huabans.Clear();
        IsCreateHua = true;
    }

    void Update()
    {
        if (IsCreateHua && huas.gameObject.activeSelf)
        {
            StartCoroutine(CreateHua());
            IsCreateHua = false;
        }
    }
    IEnumerator CreateHua()
    {
        for (int i = 0; i < 50; i++)
        {
            yield return new WaitForSeconds(0.1f);
            // Integer Random.Range excludes its maximum, so x runs from -350 to 349 and y from
            // -100 to 99.
            int x = UnityEngine.Random.Range(-350, 350);
            int y = UnityEngine.Random.Range(-100, 100);
            GetHua().transform.localPosition = new Vector3(x, y);
        }
    }

    Image GetHua()
    {
        Image im = huabans.Find((Image go) => { return !go.gameObject.activeSelf; });
        if (im == null)
        {
            // Picks one of child indices 0 to 2, so "hua" needs at least three template children.
            // Clones are added after them, so those indices stay the templates.
            int selectindex = UnityEngine.Random.Range(0, 3);
            im = Instantiate(huas.transform.GetChild(selectindex).GetComponent<Image>());
            im.transform.SetParent(huas.transform);
            im.transform.localScale = Vector3.one;
            huabans.Add(im);
        }
        im.gameObject.SetActive(true);

        return im;
    }
}
