/*
 * Wraps text between a color prefix and a "[-]" closing tag, and builds Unity colors from 0–255
 * channel values.
 */
using UnityEngine;

public class ColorUtils
{
    public static string GetColorText(string color, string text)
    {
        return color + text + "[-]";
    }

    public static Color GetColor(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}
