/*
 * Pools face effects loaded from Resources under Face/<id>, parented to one manager object under a
 * Canvas. Create must run first, since every Play method goes through instance. Each Play method
 * fetches an inactive pooled copy or a new one via Find, places it, activates it, and, unless time
 * is 0, hides it again after time seconds with a coroutine on the manager. The static pool
 * outlives the manager until ClearAll destroys and forgets every copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceManager : MonoBehaviour
{
    public static FaceManager instance;
    public static Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();
    private void Awake()
    {
        instance = this;
        // Attaches to whichever Canvas FindObjectOfType returns, then resets scale and position so
        // pooled faces use its space.
        transform.parent = FindObjectOfType<Canvas>().transform;
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 创建Manager
    /// </summary>
    public static void Create()
    {
        if (instance==null)
        {
            new GameObject("FaceManager").AddComponent<FaceManager>();
        }
    }

    /// <summary>
    /// 播放表情
    /// </summary>
    /// <param name="faceId">表情编号</param>
    /// <param name="tran">父亲transform</param>
    /// <param name="time">播放时间,为0表示循环播放</param>
    public static GameObject Playface(string faceId,Transform tran,float time=2f)
    {
        // Moving the manager to the last sibling draws the face above the Canvas's other children.
        instance.transform.SetAsLastSibling();
        GameObject go=Find(faceId);
        if (go!=null)
        {
            go.transform.position = tran.position;
            go.SetActive(true);
            if (time!=0)
            {
                instance.StartCoroutine(instance.Waitfor(go, time));
            }
            return go;
        }
        return null;
    }
    public static GameObject Playface(string faceId,Vector3 v3, float time = 2f)
    {
        instance.transform.SetAsLastSibling();
        GameObject go = Find(faceId);
        if (go != null)
        {
            go.transform.position = v3;
            go.SetActive(true);
            if (time != 0)
            {
                instance.StartCoroutine(instance.Waitfor(go, time));
            }
            return go;
        }
        return null;
    }

    public static GameObject PlayfaceAtLocalPos(string faceId, Vector3 localPos, float time = 2f)
    {
        instance.transform.SetAsLastSibling();
        GameObject go = Find(faceId);
        if (go != null)
        {
            // Local position is relative to the manager, unlike the world positions the Playface
            // overloads set.
            go.transform.localPosition = localPos;
            go.SetActive(true);
            if (time != 0)
            {
                instance.StartCoroutine(instance.Waitfor(go, time));
            }
            return go;
        }
        return null;
    }

    public static GameObject Find(string faceId)
    {
        if (dic.ContainsKey(faceId))
        {
            // Reuses the first inactive copy; copies still playing, or looping with time 0, force
            // a new instance.
            GameObject tempGo= dic[faceId].Find((go) => { return go.activeSelf == false; });
            if (tempGo!=null)
            {
                return tempGo;
            }
        }
        else
        {
            dic[faceId] = new List<GameObject>();
        }
        GameObject prefab = Resources.Load<GameObject>("Face/"+faceId);
        // An unknown id logs an error and returns null, leaving an empty list under that key.
        if (prefab==null)
        {
            Debug.LogError("查询的表情不存在    :" + faceId);
            return null;
        }
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(instance.transform);
        go.transform.localScale = instance.transform.localScale;
        dic[faceId].Add(go);
        return go;
    }

    IEnumerator Waitfor(GameObject go,float time)
    {
        yield return new WaitForSeconds(time);
        // The copy may have been destroyed by ClearAll while waiting.
        if (go!=null)
        {
            go.SetActive(false);
        }
    }

    public static void ClearAll()
    {
        foreach (var item1 in dic.Keys)
        {
            foreach (var item2 in dic[item1])
            {
                Destroy(item2);
            }
        }
        dic.Clear();
    }

}
