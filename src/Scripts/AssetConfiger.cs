/*
 * Small text-file helpers. One routine writes fixed lines to a file in the streaming assets folder
 * and reads them back. Another appends two lines to a file, creating it with two lines first if it
 * is missing. A third returns a file's non-empty lines. WriteText calls ReadTextWithLine at its
 * end to log the resulting line count, and the methods share no fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class AssetConfiger
{
   private static void BuildWindows()
    {
        string path=Application.streamingAssetsPath+"/MyConfiger.text";
        
        if(!File.Exists(path))
        {
             File.Create(path).Close();
        }

        Debug.Log(path);
     // FileMode.Open writes from offset 0 without truncating, so the three lines overwrite the
     // start of an existing file and any longer old content stays after them.
     StreamWriter sw=new StreamWriter(new FileStream(path,FileMode.Open));
       
        sw.WriteLine("123");
         sw.WriteLine("123");
          sw.WriteLine("123");
        sw.Close();


        StreamReader sr=new StreamReader(new FileStream(path,FileMode.Open));
       String temp= sr.ReadLine();
       List<String> temps=new List<string>();
       temps.Add(temp);
        // The first line is added before this test, even if it is null, and reading stops at the
        // first empty line or at end of file. For a fresh file holding the three lines above, the
        // list ends with three "123" entries.
        while(temp!=null&&temp!="")
       {
             temp= sr.ReadLine();
             if(temp!=null)
             {
                 temps.Add(temp);
             }
            
       }
        foreach (var item in temps)
        {
            Debug.Log(item);
        }
       
    }
     public static void WriteText(string path,string content)
     {

        Debug.Log("写入路径为："+path);
        if(!File.Exists(path))
        {
            Debug.Log("不包含，创建");
             Stream f=File.Create(path);
            StreamWriter sw=new StreamWriter(f);
           
            sw.WriteLine("123");
             sw.WriteLine("123");
            sw.Close();
            f.Close();
            return;
        }
        Debug.Log("包含，读取");

        WWW ww=new WWW("file://"+path);
        string txt  = ww.text;
               
             
          Debug.Log(ww.text);
       

     // Writing the old text back from offset 0 and then two more lines makes the file grow by two
     // lines per call, for example from two lines to four.
     Stream fs=new FileStream(path,FileMode.Open);
         StreamWriter sw2=new StreamWriter(fs);
                sw2.Write(txt);
                 sw2.WriteLine("123");
                 sw2.WriteLine("123");
                sw2.Close();
                fs.Close();
                txt=(new WWW("file://"+path)).text;
                Debug.Log(txt);
     
Debug.Log(    ReadTextWithLine(path).Count);
     }


     public static List<String> ReadTextWithLine(string path)
     {
        FileStream fs=new FileStream(path,FileMode.Open);
        StreamReader sr=new StreamReader(fs);
        string txt= sr.ReadLine();
        List<String> txts=new List<string>();
        // Empty lines are skipped here and in the loop, so a file of "a", "", "b" yields two
        // entries and an empty file yields an empty list.
        if(!string.IsNullOrEmpty(txt))
        {
            txts.Add(txt);
        }
        Debug.Log(txt);
        while(txt!=null)
        {
           txt= sr.ReadLine();
           if(!string.IsNullOrEmpty(txt))
        {
            txts.Add(txt);
        }
        }
fs.Close();
        sr.Close();
        
        
return txts;
     }
}
