using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game log window: keeps the latest log lines while the game runs and, while visible, draws the
/// latest that fit the screen; SetVisible switches the window on and off.
/// </summary>
public class TestConsole : MonoBehaviour
{
    private const int MaxLines = 200;
    private const float LineHeight = 20f;

    private static TestConsole _instance;
    private readonly List<string> _lines = new List<string>();
    private bool _visible;

    public static void SetVisible()
    {
        if (_instance != null)
        {
            _instance._visible = !_instance._visible;
        }
    }

    void Awake()
    {
        _instance = this;
        Application.logMessageReceived += OnLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= OnLog;
    }

    void OnGUI()
    {
        if (!_visible)
        {
            return;
        }
        int shown = Mathf.Min(_lines.Count, (int)(Screen.height / LineHeight));
        for (int i = 0; i < shown; i++)
        {
            GUI.Label(new Rect(0, i * LineHeight, Screen.width, LineHeight), _lines[_lines.Count - shown + i]);
        }
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        _lines.Add("[" + type + "] " + condition);
        if (_lines.Count > MaxLines)
        {
            _lines.RemoveAt(0);
        }
    }
}
