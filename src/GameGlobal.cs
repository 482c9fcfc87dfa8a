/*
 * Holds process-wide static references to the cameras, the UI canvas, a shared asset bundle and a
 * font. It also holds the state of one update pass: whether anything was updated, whether every
 * part succeeded, and the failure messages that GetUpdateResultStr turns into a summary text.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class GameGlobal
{
	public static Camera mainCamera = null;
	public static Camera uiCamera = null;
	public static Canvas uiCanvas = null;
	public static RectTransform uiCanvasRT = null;
	public static AssetBundle commonAB = null;

	public static Font font = null;

	public static bool hasUpdate = false;
	public static bool isAllSuccessful = true;
	public static List<string> downloadFailedInfoList = new List<string>();

    public static void ResetAboutUpdateInfo() {
		hasUpdate = false;
		isAllSuccessful = true;
		downloadFailedInfoList.Clear();
	}

	public static string GetUpdateResultStr()
	{
		if (!hasUpdate)
		{
			return "没有更新";
		}
		else if (isAllSuccessful)
		{
			return "更新全部成功";
		}
		else
		{
			// Reached only when an update happened and did not fully succeed. The header shows the
			// number of entries in the list, and one line per entry follows, so an empty list
			// gives a count of 0 and no detail lines.
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("更新没完全成功（失败数：{0}），相关信息如下：\n", downloadFailedInfoList.Count));
			for (int i = 0; i < downloadFailedInfoList.Count; ++i)
			{
				sb.Append(string.Format("{0}\n", downloadFailedInfoList[i]));
			}
			return sb.ToString();
		}
	}
}
