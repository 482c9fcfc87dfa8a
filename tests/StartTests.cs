using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// The game's start as the host runs it (`host main --server`) in a process of its own: every step of UMain's
/// chain logged in order, then the Lua layer connects to the game-server stand-in, logs in and keeps the
/// heartbeat answered.
public class StartTests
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
        string[] steps = { "Raw dir exports finished", "shader name: Custom/TransparentAlphaPattern", "加载公共图集成功",
            "加载lua文件成功", "预加载资源完毕", "OnElementAtlasesLoaded", "[Lua] Main: the Lua layer is up", "callback_login",
            "[Lua] GameCourse.OnAppInited", "服务器连接成功", "[Lua] LoginControl: heartbeat answered", "[Lua] LoginControl: login answered", "ran 150 frames" };
        int at = 0;
        foreach (string step in steps)
        {
            int found = log.IndexOf(step, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "step not reached in order: " + step + "\n" + log);
            at = found;
        }
    }
}
