/*
 * A static audio service that pools hidden GameObjects with AudioSources, grouped by clip name in
 * dic and parented under the single SoundManager instance. Awake restores volume and vibration
 * settings from PlayerPrefs and sets ins, which Find, PlaySound and PlaySpeak need before any clip
 * can be created. Find hands out an inactive pooled object or builds one from Resources/Sound. The
 * play methods restart it by toggling it active, and Waitfor later deactivates it so Find can
 * reuse it. Background music is one tracked object that each PlayMusic call replaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效管理器
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static bool shake = false;
    /// <summary>
    /// Stores the flag as 1 or 0, the same encoding that Awake reads back.
    /// </summary>
    public static void SetShake(bool Shake=true)
    {
        shake = Shake;
        PlayerPrefs.SetInt("shake", shake ? 1 : 0);
    }
    public static void Shake()
    {
        Debug.Log("shake    "+shake);
    }
    /// <summary>
    /// key 音效名称; value 声音列表 
    /// </summary>
    public static Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();


    /// <summary>
    /// The current background music object. It also sits in dic under its clip name, so operations
    /// over all of dic affect it too.
    /// </summary>
    static GameObject beijingyinyue;

    /// <summary>
    /// 背景音乐大小   
    /// </summary>
    public static float Music;

    /// <summary>
    /// 音效大小
    /// </summary>
    public static float Sound;

    /// <summary>
    /// 管理器单例
    /// </summary>
     public static SoundManager ins;

    void Awake()
    {
        // Only the Music key is checked, and both volumes are seeded together with 0.8 on first
        // launch.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetFloat("Music", 0.8f);
            Music = 0.8f;

            PlayerPrefs.SetFloat("Sound", 0.8f);
            Sound = 0.8f;
        }
        else
        {
            Music = PlayerPrefs.GetFloat("Music");
            Sound = PlayerPrefs.GetFloat("Sound");
        }

        if(!PlayerPrefs.HasKey("shake"))
        {
            PlayerPrefs.SetInt("shake", 1);//默认震动
        }
        // A missing key was just set to 1, so vibration defaults to on.
        shake = PlayerPrefs.GetInt("shake") == 1 ? true : false;
        ins = this;

        DontDestroyOnLoad(this);
        // The manager is kept across scene loads and placed under GameManager's object, so
        // GameManager.ins must already exist when this Awake runs.
        transform.SetParent(GameManager.ins.transform);
    }

    /// <summary>
    /// 设置音效大小
    /// </summary>
    /// <param name="sound">0~1 调节bai</param>
    public static void SetSound(float sound)
    {
        // Only later PlaySound calls pick up the new value, and sources already playing keep their
        // volume, unlike SetMusic, which updates the live track.
        Sound = sound;
        PlayerPrefs.SetFloat("Sound", sound);
    }

    /// <summary>
    /// 设置背景音乐大小
    /// </summary>
    public static void SetMusic(float kai)
    {
        Music = kai;
        PlayerPrefs.SetFloat("Music", kai);
        if (beijingyinyue != null)
        {
            beijingyinyue.GetComponent<AudioSource>().volume = kai;
        }
    }


    public static void Create()
    {
        // AddComponent runs Awake immediately, so ins is set as soon as Create returns.
        if (ins == null)
        {
            GameObject go = new GameObject("soundManager");
            go.AddComponent<SoundManager>();
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public static void PlaySound(string soundStr, float time = 5f)
    {
        // A volume of 0 or less returns before lookup, so no pooled object is created while
        // effects are muted.
        if (Sound <= 0)
        {
            return;
        }
        GameObject go = Find(soundStr);
        try
        {
            if (go != null)
            {
                // Toggling the object off and on restarts the clip, because a new AudioSource
                // plays on enable by default.
                go.SetActive(false);
                go.SetActive(true);

                // After time seconds (5 by default) the object is switched off, which cuts off
                // longer clips and returns the object to the pool.
                ins.StartCoroutine(ins.Waitfor(go, time));

                go.GetComponent<AudioSource>().volume = Sound;
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public static void PlayMusic(string mucStr)
    {
        if (mucStr == "")
        {
            Debug.Log("背景音乐为空");
            return;
        }
        // The previous track is stopped first. If the same name is requested again, Find can hand
        // back that same now-inactive object and restart it.
        if (beijingyinyue != null)
        {
            beijingyinyue.gameObject.SetActive(false);
        }



        GameObject go = Find(mucStr);
        beijingyinyue = go;
        try
        {
            if (go != null)
            {
                go.SetActive(false);
                go.SetActive(true);
                go.GetComponent<AudioSource>().loop = true;
                go.GetComponent<AudioSource>().volume = Music;
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
    //设置播放背景时获取背景
    public static void CloseSetBeijing(bool mute)
    {
        if (beijingyinyue != null)
        {
            beijingyinyue.GetComponent<AudioSource>().volume = mute?0:Music;
        }
    }

    /// <summary>
    /// 播放说话音效
    /// </summary>
    public static void PlaySpeak(string soundStr, AudioClip AS)
    {

        if (Sound <= 0)
        {
            return;
        }
        // Speech clips bypass the pool: each call builds a fresh object, Waitfor destroys it after
        // 15 seconds, and its volume is fixed at 1 rather than Sound.
        GameObject go = new GameObject(soundStr);
        go.AddComponent<AudioSource>().clip = AS;
        go.transform.SetParent(ins.transform);
        try
        {
            if (go != null)
            {
                go.SetActive(false);
                go.SetActive(true);

                ins.StartCoroutine(ins.Waitfor(go, 15f, true));


                go.GetComponent<AudioSource>().volume = 1f;
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 查询是否具有此声音
    /// </summary>
    public static GameObject Find(string str)
    {
        if (dic.ContainsKey(str))
        {
            // Example: in two overlapping PlaySound("click") calls, the second finds the first
            // object still active, so it builds another and the list grows to two.
            GameObject go1 = dic[str].Find(go => !go.activeSelf);
            if (go1 != null)
            {
                return go1;
            }
        }
        else
        {
            // The empty list is created before the clip is loaded, so a missing clip still leaves
            // a key with no objects.
            dic[str] = new List<GameObject>();
        }
        AudioClip AD = Resources.Load<AudioClip>("Sound/" + str);
        if (AD == null)
        {
            Debug.Log("查询的声音不存在:   " + str);
            return null;
        }
        GameObject go = new GameObject(str);
        go.AddComponent<AudioSource>().clip = AD;
        go.transform.SetParent(ins.transform);

        dic[str].Add(go);

        return go;
    }

    /// <summary>
    /// 循环播放音乐
    /// </summary>
    public static void LoopPlaySound(string str)
    {
        GameObject go = Find(str);
        if (go != null)
        {
            go.SetActive(false);
            go.SetActive(true);
            go.GetComponent<AudioSource>().loop = true;
            go.GetComponent<AudioSource>().volume = Sound;
        }
    }

    /// <summary>
    ///停止循环播放音乐
    /// </summary>
    public static void StopLoopPlaySound(string str)
    {
        // dic[str] throws KeyNotFoundException if str was never passed to Find, and every pooled
        // copy of the clip is stopped, not just one.
        foreach (var go in dic[str])
        {
            go.SetActive(false);
            go.GetComponent<AudioSource>().loop = false;
        }

    }

    IEnumerator Waitfor(GameObject go, float time, bool delete = false)
    {
        yield return new WaitForSeconds(time);
        // Unity's null check also catches objects destroyed in the meantime, for example by
        // ClearAll.
        if (go != null)
        {
            go.SetActive(false);
            if (delete)
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// 设置关闭音响在菜单栏
    /// </summary>
    public static void SetMenu(bool menu = true)
    {
        Debug.Log("set menu" + menu);
        if (menu)
        {
            // Mutes every pooled source, background music included. PlaySpeak objects are not in
            // dic and keep their volume.
            foreach (var key in dic)
            {
                foreach (var go in dic[key.Key])
                {
                    go.GetComponent<AudioSource>().volume = 0;
                }
            }
        }
        else
        {
            foreach (var key in dic)
            {
                foreach (var go in dic[key.Key])
                {
                    // The background object is skipped here and gets Music instead of Sound below.
                    if (go.gameObject != beijingyinyue)
                    {
                        go.GetComponent<AudioSource>().volume = Sound;
                    }
                }
            }
            if (beijingyinyue != null)
            {
                beijingyinyue.GetComponent<AudioSource>().volume = Music;
            }
        }
    }


    public static void ClearAll()
    {
        foreach (var key in dic.Keys)
        {
            foreach (var go in dic[key])
            {
                Destroy(go);
            }
        }
        // beijingyinyue still references its destroyed object, but Unity's null comparison treats
        // it as null, so later music calls skip it.
        dic.Clear();
    }


    public static void PlayClick()
    {
        PlaySound("click");
    }

}
