/*
 * Keeps a static map from a toggle's index to the toggles that share it, so choosing one toggle
 * turns the rest of its group off. MyToggle adds itself in Awake, calls Choose on a grouped click
 * and removes itself in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyToggleManager 
{
    private static Dictionary<string, List<MyToggle>> dic = new Dictionary<string, List<MyToggle>>();

    public static void AddToggle(MyToggle toggle)
    {
        if (!dic.ContainsKey(toggle.index))
        {
            dic[toggle.index] = new List<MyToggle>();
        }
        dic[toggle.index].Add(toggle);
    }

    public static void Choose(MyToggle  toggle)
    {
      
        //关闭其他ui
        if(!dic.ContainsKey(toggle.index))
        {
            // A toggle whose index was never registered logs an error and stays unchanged.
            Debug.LogError("查询出错，不存在该toggle");
            return;
        }
        foreach (var item in dic[toggle.index])
        {

            // Every member is turned off first, including the chosen toggle, and only then is the
            // chosen one turned on. That toggle therefore ends up on even if it is missing from
            // the list.
            item.isOn = false;
            item.UpdateTarget();

        }
        toggle.isOn = true;
        toggle.UpdateTarget();
    }


    public static void Remove(MyToggle toggle)
    {
        if (!dic.ContainsKey(toggle.index))
        {
            return;
        }
        // An emptied list stays in the map under its index.
        dic[toggle.index].Remove(toggle);



    }

}
