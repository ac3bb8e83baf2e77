/*
 * Fills RawImage UI elements with avatar images, downloading on background threads and building
 * textures on Unity's main thread. GetHead reuses a texture already cached for the URL; otherwise
 * it creates a HeadRead, whose constructor starts a download thread. That thread enqueues itself
 * through AddHrs, and Update drains the queue under the same lock, decodes each image, caches it
 * by URL and assigns it. HeadManager.ins must exist, via Create, before a download finishes.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Net.Security;
using System;
using Object = UnityEngine.Object;

public class HeadManager : MonoBehaviour
{

    public static HeadManager ins;

    public static void Create()
    {
        if (ins == null)
        {
            ins = new GameObject("HeadManager").AddComponent<HeadManager>();
        }
    }

    public Queue<HeadRead> needUpdate = new Queue<HeadRead>();

    public List<HeadRead> haveLoad = new List<HeadRead>();

    public void GetHead(RawImage t2, string url)
    {
        if (!url.Contains("https"))
        {
            url = url.Replace("http://", "https://");
        }
        HeadRead hr = haveLoad.Find((HeadRead go) => { return go.url == url; });
        if (hr != null)
        {
            t2.texture = hr.t2;
            return;
        }
        else
        {
            // The thread started in the constructor re-queues the object, so no reference is kept
            // here.
            HeadRead newRead = new HeadRead(t2, url);
        }
    }

    void Update()
    {
        try
        {

            while (true)
            {
                HeadRead nowhead;
                // Download threads call AddHrs concurrently, so dequeuing shares this lock.
                lock (needUpdate)
                {
                    if (needUpdate.Count == 0) break;
                    nowhead = needUpdate.Dequeue();
                }
                nowhead.t2 = new Texture2D(500, 500);
                // LoadImage resizes the 500x500 texture to the decoded image's dimensions.
                nowhead.t2.LoadImage(nowhead.bytes);

                if (haveLoad.Find((HeadRead go) => { return go.url == nowhead.url; }) == null)
                {
                    haveLoad.Add(nowhead);
                }
                if (nowhead.head != null)
                {
                    nowhead.head.texture = nowhead.t2;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("  下载头像出错  " + e);
            throw;
        }
        

    }

    public void AddHrs(HeadRead hr)
    {
        lock (needUpdate)
        {
            needUpdate.Enqueue(hr);
        }
    }
}

public class HeadRead
{
    public HeadManager headManager;

    public string url;

    public Texture2D t2;

    public byte[] bytes;

    public RawImage head;

    public HeadRead(RawImage head, string url)
    {
        this.head = head;
        this.url = url;
        new Thread(Read).Start();
    }

    private void Read()
    {
        string nowurl = GameManager.ins.GetSpritePath(url);
        // A non-empty local path makes WebClient read the file instead.
        if (!string.IsNullOrEmpty(nowurl))
        {
            url = "file://" + nowurl;
        }

        try
        {
            var wc = new System.Net.WebClient();
            // The timestamp query makes each request URL differ.
            bytes = wc.DownloadData(url + "?" + DateTime.Now.ToString());
            HeadManager.ins.AddHrs(this);
        }
        catch (Exception e)
        {
            Debug.LogError("  下载头像出错  " + e);
        }
    }
}
