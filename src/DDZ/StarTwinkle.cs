/*
 * Twinkling-star effect. Shan starts a single coroutine that, every 0.5 to 0.6 seconds, places a
 * star image at a random point inside the X and Y bounds. Stars come from a pool that grows by
 * cloning the child "star" template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// 炫光  MAIN
    /// </summary>
    public class StarTwinkle : MonoBehaviour
    {
        public List<Image> stars = new List<Image>();

        public Image staritem;//图片
        public float Xmin;//x最小值
        public float Xmax;//x最大值

        public float Ymin;//Y最小值
        public float Ymax;//Y最大值

        public void Shan()
        {
            // If staritem was already assigned, for example in the Inspector, this does nothing
            // and no stars appear.
            if (staritem == null)
            {
                FindGetChild();
                StartCoroutine(CreatrStar());
            }
        }

        private void FindGetChild()
        {
            staritem = transform.Find("star").GetComponent<Image>();
        }

        IEnumerator CreatrStar()
        {
            while (true)
            {
                float t = UnityEngine.Random.Range(0.5f, 0.6f);
                yield return new WaitForSeconds(t);
                Image s = GetStar();
                float x = UnityEngine.Random.Range(Xmin, Xmax);
                float y = UnityEngine.Random.Range(Ymin, Ymax);
                s.transform.localPosition = new Vector3(x, y);
            }
        }

        private Image GetStar()
        {
            // An image is reused only after something sets it inactive; this class only activates
            // them.
            Image image = stars.Find((go) => { return !go.gameObject.activeSelf; });
            if (image == null)
            {
                image = GameObject.Instantiate<Image>(staritem);
                image.transform.SetParent(transform);
                stars.Add(image);
            }
            image.gameObject.SetActive(true);
            return image;
        }

    }
