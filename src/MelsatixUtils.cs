/*
 * Wraps text in a rich-text color tag with alpha ff; each 0–1 channel becomes two hex digits, so
 * Color(1, 0.5, 0) gives FF7F00ff.
 */
using System;
using UnityEngine;


public class MelsatixUtils
{

    public static string colorWord(string _s, Color _c)
    {
        string tmp = string.Empty;
        string _r = ((int)(_c.r * 255f)).ToString("X2");
		string _g = ((int)(_c.g * 255f)).ToString("X2");
		string _b = ((int)(_c.b * 255f)).ToString("X2");
        tmp += "<color=#" + _r + _g + _b + "ff>" + _s + "</color>";
        return tmp;
    }

    /// <summary>
    /// color must be six hex digits without the #.
    /// </summary>
    public static string colorWord(string _s, String color)
    {
        string tmp = string.Empty;
        tmp += "<color=#" + color + "ff>" + _s + "</color>";
        return tmp;
    }
}
