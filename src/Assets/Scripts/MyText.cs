/*
 * Helpers that wrap a string in Unity rich-text color tags. Each fixed method uses its own hex
 * value, and SetColor takes the hex value from the caller. The component itself only replaces its
 * Text's content with a fixed rich-text sample in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class MyText : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        // Awake overwrites whatever text the Text component held in the editor.
        text = GetComponent<Text>();
   
        text.text= "50张<color=#F1FF00FF><size=22>+8\nxxx</size></color>";

    }

    /// <summary>
    /// The color must be passed without the leading hash, so SetColor("FF0000FF", "hi") returns
    /// &lt;color=#FF0000FF&gt;hi&lt;/color&gt;. Tags render only where the Text has rich text
    /// enabled.
    /// </summary>
    public static string SetColor(string color,string str)
    {
        return "<color=#"+color+ ">" + str + "</color>";
    }

    /// <summary>
    /// Each helper only adds an opening and a closing tag around its input, so results can be
    /// nested or concatenated.
    /// </summary>
    public static string SetGreen(string str)
    {
        return "<color=#1EFF00FF>" + str + "</color>";
    }

    public static string SetGreenDeep(string str)
    {
        return "<color=#00B400FF>" + str + "</color>";
    }

    public static string SetBlue(string str)
    {
        return "<color=#7878FFFF>" + str + "</color>";
    }

    public static string SetYellow(string str)
    {
        return "<color=#FFEB04FF>" + str + "</color>";
    }

    public static string SetGray(string str)
    {
        return "<color=#9F9F9FFF>" + str + "</color>";
    }

    public static string SetRed(string str)
    {
        return "<color=#FF0000FF>" + str + "</color>";
    }

    public static string SetRedShall(string str)
    {
        return "<color=#FF4646FF>" + str + "</color>";
    }

    public static string SetOrange(string str)
    {
        return "<color=#FF6400FF>" + str + "</color>";
    }


    public static string SetWhite(string str)
    {
        return "<color=#FFFFFFFF>" + str + "</color>";
    }

    public static string SetBlack(string str)
    {
        return "<color=#323232FF>" + str + "</color>";
    }

    public static string SetBlackShall(string str)
    {
        return "<color=#464646FF>" + str + "</color>";
    }

    public static string SetPurple(string str)
    {
        return "<color=#FF00EDFF>" + str + "</color>";
    }
}
