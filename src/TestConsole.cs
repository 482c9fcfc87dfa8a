using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game log window: keeps the latest log lines while the game runs; SetVisible switches the
/// window on and off.
/// </summary>
public class TestConsole : MonoBehaviour
{
    private const int MaxLines = 200;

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

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        _lines.Add("[" + type + "] " + condition);
        if (_lines.Count > MaxLines)
        {
            _lines.RemoveAt(0);
        }
    }
}
