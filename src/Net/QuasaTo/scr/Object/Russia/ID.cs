/*
 * Serializable record for one idiom: an id plus its text and pinyin fields, all kept as plain
 * strings.
 */
using System;

[Serializable]
public class Idioms
{
    public long id;
    public string ChengYu;
    public string Shiyi;
    public string Chuchu;
    public string Lizi;
    public string Jinyi;
    public string Fanyi;
    public string Other;
    public string PinYin;
    public string PinYin1;

}
