using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Game;
using Game.UpdateSys;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.UI;
using Zero.ZeroEngine.Base;

/// The game's start as the host runs it (`host main --server`) in a process of its own: every step of UMain's
/// chain logged in order, then the Lua layer connects to the game-server stand-in, logs in and keeps the
/// heartbeat answered; built for Android, it applies the device configs first and polls the voice engine, whose
/// answer to the room Lua joined reaches Lua. And the start scene's logger button and first-load view.
public class StartTests : Scene
{
    [Fact]
    public void TheStartGoesThroughEveryStepAndKeepsTheHeartbeatWithTheGameServer()
    {
        string host = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../host/bin/Release/net48/host.exe"));
        string data = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "dev"), "{\"loglevel\":62}");
        // One stream, so that the log's warnings and errors keep their place among its other lines.
        var info = new ProcessStartInfo("sh", "-c 'exec mono \"" + host + "\" main --server --frames 150 --data \"" + data + "\" 2>&1'")
        {
            UseShellExecute = false, RedirectStandardOutput = true,
        };
        string log;
        using (var p = Process.Start(info))
        {
            log = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000));
            Assert.Equal(0, p.ExitCode);
        }
        Directory.Delete(data, true);

        Assert.DoesNotContain("[Exception]", log);
        string[] steps = { "设备物理内存为", "Raw dir exports finished", "shader name: Custom/TransparentAlphaPattern", "加载公共图集成功",
            "加载lua文件成功", "预加载资源完毕", "OnElementAtlasesLoaded", "[Lua] Main: the Lua layer is up", "callback_login",
            "[Lua] GameCourse.OnAppInited", "服务器连接成功", "[Lua] LoginControl: heartbeat answered", "[Lua] LoginControl: login answered", "ran 150 frames" };
        int at = 0;
        foreach (string step in steps)
        {
            int found = log.IndexOf(step, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "step not reached in order: " + step + "\n" + log);
            at = found;
        }
        Assert.True(log.IndexOf("[Lua] VoiceModel.OnJoinRoomComplete 1 team") > log.IndexOf("[Lua] GameCourse.OnAppInited"), log);
    }

    [Fact]
    public void WithShowLogWinATouchOnTheLoggerButtonShowsTheLatestLogLines()
    {
        Program.CreateStartScene();
        new GameObject("console").AddComponent<TestConsole>();
        var main = new GameObject("UMain");
        main.SetActive(false);
        DevConfigMgr.instance.isShowLogWin = true;
        try { typeof(UMain).GetMethod("Startlogger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main.AddComponent<UMain>(), null); }
        finally { DevConfigMgr.instance.isShowLogWin = false; }
        for (int i = 1; i <= 50; i++) UnityEngine.Debug.Log("line " + i);
        Run(1);
        Assert.Empty(GUI.labels);

        Vector2 at = GameObject.Find("URoot/Canvas/logger/Button").transform.position; // on an overlay canvas, the screen point
        foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
        {
            InputState.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
            Run(1);
        }
        InputState.SetTouches();
        Run(1);
        Assert.Equal(Screen.height / 20, GUI.labels.Count);
        Assert.Equal("[Log] line 50", GUI.labels.Last().Value);
    }

    [Fact]
    public void TheFirstLoadViewShowsTextsFromTheFirstLoadTextsFileAndATouchConfirmsTheUpdate()
    {
        Program.CreateStartScene();
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.localResVerDict);
        GameObject view = null;
        ResManager.Instance.SimLoadAB(GameCommPaths.FirstLoadViewFilePath, (asset, ab) => view = UnityEngine.Object.Instantiate((GameObject)asset));
        Run(3);
        view.transform.SetParent(GameObject.Find("URoot/Canvas/LowLayer").transform, false);
        FirstLoadView.instance.Init(view);
        Run(3);
        try
        {
            FirstLoadView.instance.SetStatus(GameLoadViewStatus.GameUpdate);
            Assert.Equal("检查更新", view.transform.Find("Status").GetComponent<Text>().text);
            Assert.Contains(view.transform.Find("Tips").GetComponent<Text>().text, new[] { "吃掉食物和草可以让球变大", "大球可以吃掉比自己小的球" });

            var notice = FirstLoadView.instance.ShowNoticePanel(12.5f);
            Assert.True(notice.MoveNext());
            Vector2 at = view.transform.Find("NoticePanel/ConfirmButton").position;
            foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
            {
                InputState.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
                Run(1);
            }
            Assert.False(notice.MoveNext());
        }
        finally { FirstLoadView.instance.Dispose(); }
    }
}
