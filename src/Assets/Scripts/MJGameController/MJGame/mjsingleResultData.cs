/*
 * Plain holder for one player's single-round result; the lists and text fields start empty, while
 * fanInfo and head start null.
 */
using UnityEngine;
using DraveRia;
using System.Collections.Generic;

public class mjsingleData
{
    public int score;

    public Dictionary<DataKey, DataValue> fanInfo;
    public int id;
    public int hu;
    public int pao;
    public int banker;
    public string nickname = "";
    public string hutype = "";
    public string huTypeFanShow = "";
    public int fan;
    public int isTop;

    public List<int> handcards = new List<int>();

    public int jinDing;

    public int fakuan;

    public int zhuang;

    public int lianjin;

    public int fanjin;

    public string head;


    public List<DataValue> chipengangs = new List<DataValue>();
}
