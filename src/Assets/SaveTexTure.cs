/*
 * Loads every Sprite under a Resources folder named "xml" and copies each sprite's pixels into its
 * own Texture2D. It shows each one on the required RawImage and writes it as a PNG into a folder
 * beside the project's Assets folder. Start prepares the folder and launches the Change coroutine,
 * which handles one sprite per frame and then hands the folder path to the operating system.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
[RequireComponent(typeof(RawImage))]
public class SaveTexTure : MonoBehaviour 
{
    RawImage ri;
    string dir;
    void Start()
    {
        // dataPath ends in the Assets folder, so replacing that word swaps the last path segment:
        // a path like C:/Game/Assets becomes C:/Game/ followed by the new folder name.
        dir= Application.dataPath.Replace("Assets", "保存图片");

        ri = GetComponent<RawImage>();
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        StartCoroutine(Change());
    }

    IEnumerator Change()
    {

        Sprite[] allSp = Resources.LoadAll<Sprite>("xml");
        print("要保存的图片张数为：" + allSp.Length);

        for (int i = 0; i < allSp.Length; i++)
        {
            Sprite sprite=allSp[i];
            Texture2D tex2D = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            // GetPixels needs the source texture to be marked readable in its import settings, and
            // textureRect gives the sprite's area inside a texture that other sprites may share.
            Color[] color = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, (int)sprite.textureRect.width, (int)sprite.textureRect.height);
            tex2D.SetPixels(color);
            tex2D.Apply();
            ri.texture = tex2D;
            // Each sprite stays on the RawImage for one frame before its PNG is encoded from that
            // same texture.
            yield return new WaitForEndOfFrame();
            // 以下为保存图片
            byte[] bytes = (ri.texture as Texture2D).EncodeToPNG();
            // Files are named after the sprite, so two sprites with the same name end up in one
            // file, with the later write replacing the earlier.
            File.WriteAllBytes(dir + "/" + sprite.name + ".png", bytes);
        }
        System.Diagnostics.Process.Start(dir);
        print("图片保存完毕");
    }
}
