/*
 * Static helpers for plain text files and strings: writing a file with or without replacing it,
 * reading a file as a list of non-empty lines or as one joined string, and splitting an in-memory
 * string into non-empty lines. Each method opens and closes its own streams, so no state is shared
 * between calls. WriteText calls ReadTextWithLine only to log the resulting line count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
public class MyConfiger
{
    /// <summary>
    /// Writes three fixed lines to MyConfiger.text under the streaming assets folder, creating the
    /// file first if it is absent, then reads the lines back and logs each one.
    /// </summary>
    private static void BuildWindows()
    {
      
        string path = Application.streamingAssetsPath + "/MyConfiger.text";
        if (!File.Exists(path))
        {
            File.Create(path).Close();
        }
        Debug.Log(path);
        // FileMode.Open writes from the start of the file without truncating it, so any earlier
        // content longer than the three new lines stays in place after them.
        StreamWriter sw = new StreamWriter(new FileStream(path, FileMode.Open));
        sw.WriteLine("123");
        sw.WriteLine("123");
        sw.WriteLine("123");
        sw.Close();
        StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open));
        
        // The first line is stored before any check, so an empty file stores a null. The loop then
        // stops at the first empty or missing line, and no later lines are read.
        string str = sr.ReadLine();
      
        List<string> strs = new List<string>();
        strs.Add(str);
        while (!string.IsNullOrEmpty(str))
        {
           
            str = sr.ReadLine();
            if (str != null)
            {
                strs.Add(str);
            }
           
        }
       
        foreach (string item in strs)
        {
            Debug.Log(item);
        }





    }

    /// <summary>
    /// With delete true (the default) an existing file is removed, so the file ends up holding only
    /// content and a line break. With delete false an existing file keeps its text and gets content
    /// added after it.
    /// </summary>
    public static void WriteText(string path,string content,bool delete=true)
    {
        if (delete)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
       
        Debug.Log("写入路径为："+path );
        if (!File.Exists(path))
        {
            Stream st = File.Create(path);
            
            StreamWriter sw = new StreamWriter(st);
            sw.WriteLine(content);
            sw.Close();

            st.Close();
           
            
        }
        else
        {
            Debug.Log("包含，读取");

            WWW w = new WWW("file://"+ path);
            string str = w.text;
            Debug.Log(w.text);



            // The old text is written back from position zero and the new line follows it, so both
            // end up in the file; for example, old text a and content b leave a and b on separate
            // lines.
            Stream st = new FileStream(path, FileMode.Open);
            StreamWriter sw = new StreamWriter(st);
            sw.Write(str);
            sw.WriteLine(content);
            sw.Close();



            st.Close();
            str = new WWW("file://" + path).text;
            Debug.Log(str);
            Debug.Log(ReadTextWithLine(path).Count);
           
        }
    }

    /// <summary>
    /// Returns the file's non-empty lines in order and skips blank ones; a missing file yields an
    /// empty list. For a file holding a, an empty line and b, the result is [a, b]. Every line read
    /// is also logged, including the final null.
    /// </summary>
    public static List<string> ReadTextWithLine(string path)
    {
        List<string> contentList = new List<string>();
        if (!File.Exists(path))
        {
            return contentList;
        }
        FileStream fs = new FileStream(path,FileMode.Open);

        StreamReader sr = new StreamReader(fs);

        string str = sr.ReadLine();
        if (!string.IsNullOrEmpty(str))
        {
            contentList.Add(str);
        }
        Debug.Log(str);
        while (str!=null)
        {
            str = sr.ReadLine();
            Debug.Log(str);
            if (!string.IsNullOrEmpty(str))
            {
                contentList.Add(str);
            }
        }
        fs.Close();
        sr.Close();
        Debug.Log(contentList.Count);
        return contentList;
    }

    /// <summary>
    /// Joins the file's non-empty lines with no separator, so the lines ab, an empty line and cd
    /// give abcd. A missing file is logged and returns an empty string.
    /// </summary>
    public static string ReadAllText(string path)
    {
        if (!File.Exists(path))
        {
            Debug.Log("没有此文件   "+path);
            return "";
        }

        FileStream fs = new FileStream(path, FileMode.Open);

        StreamReader sr = new StreamReader(fs);

        string str = sr.ReadLine();
        string resul = "";
        if (!string.IsNullOrEmpty(str))
        {
            resul += str;
        }
        
        while (str != null)
        {
            str = sr.ReadLine();
         
            if (!string.IsNullOrEmpty(str))
            {
                resul += str;
            }
        }
        fs.Close();
        sr.Close();
        return resul;
    }

    /// <summary>
    /// Removes every tab, splits on line feeds and drops empty pieces, so "x\t1\n\ny" gives [x1,
    /// y]. Carriage returns are not split on, so "a\r\nb" gives [a\r, b]. A null argument throws at
    /// Replace.
    /// </summary>
    public static List<string> ReadStringByLine(string str)
    {

        str = str.Replace("\t", "");
        string[] strs= str.Split('\n');
        List<string> list = new List<string>();
        foreach (var item in strs)
        {
            if (!string.IsNullOrEmpty(item))
            {
                list.Add(item);
            }
            
        }

        return list;


    }

}
