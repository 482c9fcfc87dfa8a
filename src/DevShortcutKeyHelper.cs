/*
 * Unity component that passes each raw key-down event seen in OnGUI to OnKeyDown, which switches
 * on the key code.
 */
using UnityEngine;
using System.Collections;

// 开发过程快捷键
public class DevShortcutKeyHelper : MonoBehaviour
{
	void OnGUI()
	{
		// rawType still reports KeyDown after another GUI control has used the event.
		if (Event.current.rawType == EventType.KeyDown)
		{
			OnKeyDown(Event.current);
		}
	}

	void OnKeyDown(Event e)
	{
		KeyCode keycode = e.keyCode;
		switch (keycode)
		{
			case KeyCode.Return:
				{
					break;
				}
		}
	}

	IEnumerator OnCloseGMView()
	{
		yield return new WaitForSeconds(0.05f);
	}
}
