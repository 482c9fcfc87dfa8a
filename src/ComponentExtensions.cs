/*
 * Gives any Component its transform as a RectTransform (null if it is a plain Transform) and
 * remaps floats linearly, e.g. 5 from 0–10 to 0–100 gives 50.
 */
using UnityEngine;

public static class ComponentExtensions 
{
	public  static RectTransform rectTransform(this Component cp)
	{
		return cp.transform as RectTransform;
	}

	public static float Remap(this float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
