using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.ZeroEngine.Base;

/// The game's start (UMain on the host's start scene) against the game-server stand-in: every step runs
/// in order and the Lua layer logs in and sends its heartbeat.
public class StartTests : Scene, IDisposable
{
    readonly string persistent = Path.Combine(Path.GetTempPath(), "starttest-" + Guid.NewGuid().ToString("N"));
    readonly List<string> log = new List<string>();
    readonly XLogger.LogMsgCallBack onLog;
    readonly LogLevel logLevels = XLogger.currentLogLevels;
    readonly Servers.GameServer server = new Servers.GameServer();

    public StartTests()
    {
        onLog = (msg, level) => log.Add(msg);
        XLogger.RegisterLogMsgCallBack(onLog);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
        Directory.CreateDirectory(persistent);
        File.WriteAllText(Path.Combine(persistent, "dev"), "{\"loglevel\":62}");
        Global.gameServerPort = server.TcpPort;
        ClearPreloads();
    }

    // PreloadReses keeps what it loaded; the start preloads again.
    static void ClearPreloads()
    {
        ((System.Collections.IDictionary)typeof(MELRAVO.Game.PreloadReses).GetField("_resDict", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(MELRAVO.Game.PreloadReses.Instance)).Clear();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        EngineLoop.Reset(); // as on quit: UMain.OnDestroy closes the game's link and XLogger's file
        typeof(XLogger).GetField("_logWriter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new LogWriter());
        server.Dispose();
        XLogger.UnRegisterLogMsgCallBack(onLog);
        XLogger.currentLogLevels = logLevels;
        DevConfigMgr.instance.logLevel = -1;
        // The start's resources and joystick went with its scene: fresh ResManager and MainPlayerInput.
        typeof(ResManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        typeof(MELRAVO.Game.Control.MainPlayerInput).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        ClearPreloads();
        if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
    }

    [Fact]
    public void TheStartGoesThroughEveryStepAndKeepsTheHeartbeatWithTheGameServer()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var root = new GameObject("URoot");
        new GameObject("UICamera").transform.SetParent(root.transform, false);
        GameObject.Find("URoot/UICamera").AddComponent<Camera>();
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.transform.SetParent(root.transform, false);
        canvas.AddComponent<Canvas>();
        new GameObject("LowLayer", typeof(RectTransform)).transform.SetParent(canvas.transform, false);
        var logger = new GameObject("logger", typeof(RectTransform));
        logger.transform.SetParent(canvas.transform, false);
        new GameObject("Button", typeof(RectTransform)).transform.SetParent(logger.transform, false);
        var driverRoot = new GameObject("UDriverRoot", typeof(RectTransform));
        driverRoot.AddComponent<Canvas>();
        var loadingBG = new GameObject("LoadingBG", typeof(RectTransform));
        loadingBG.transform.SetParent(driverRoot.transform, false);
        loadingBG.AddComponent<RawImage>();
        new GameObject("LoadView", typeof(RectTransform)).transform.SetParent(driverRoot.transform, false);
        new GameObject("UMain").AddComponent<UMain>();

        for (int i = 0; i < 600 && server.Received.Count(f => f.Frame == 1) < 2; i++)
        {
            Run(1);
            System.Threading.Thread.Sleep(2);
        }

        string[] steps = { "Raw dir exports finished", "shader name: Custom/TransparentAlphaPattern", "加载公共图集成功",
            "加载lua文件成功", "预加载资源完毕", "场景元素相关的图集加载完毕", "callback_login" };
        int at = 0;
        foreach (string step in steps)
        {
            int found = log.FindIndex(at, m => m.Contains(step));
            Assert.True(found >= 0, "step not reached in order: " + step);
            at = found;
        }
        Assert.True(LuaScriptMgr.isRunStart);
        Assert.Contains(server.Received, f => f.Frame == 1 && f.Way == 1); // heartbeat
        Assert.Contains(server.Received, f => f.Frame == 1 && f.Way == 2); // login
    }
}
