using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// The preview scene started by the host (`host bgeditor --drag`) in a process of its own, as the start runs once a
/// player: every step of BGEditorDriver's chain logged, and the held joystick drag moving the ball and the camera.
public class PreviewTests
{
    [Fact]
    public void TheHostStartsThePreviewSceneAndAJoystickDragMovesTheBallAndTheCamera()
    {
        string host = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../host/bin/Release/net48/host.exe"));
        string data = Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N"));
        var info = new ProcessStartInfo("mono", "\"" + host + "\" bgeditor --frames 60 --drag --data \"" + data + "\"")
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        string log;
        using (var p = Process.Start(info))
        {
            var err = p.StandardError.ReadToEndAsync();
            log = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            log += err.Result;
            Assert.Equal(0, p.ExitCode);
        }
        Directory.Delete(data, true);

        Assert.DoesNotContain("[Exception]", log);
        foreach (string step in new[] { "OnAtlasLoaded", "OnLuaLoadHandler", "OnResPreloaded", "OnElementAtlasesLoaded", "drag: finger down" })
            Assert.Contains(step, log);
        // Lua's DataBase rows reached the model; the ball went right and the camera kept over it.
        var end = Regex.Match(log, @"preview: 1 skins, 1 maps, ball at \(([-\d.]+), [-\d.]+, ([-\d.]+)\), camera at \(([-\d.]+),");
        Assert.True(end.Success, log);
        Func<int, float> at = i => float.Parse(end.Groups[i].Value, CultureInfo.InvariantCulture);
        Assert.True(at(1) > 1f);
        Assert.Equal(0f, at(2));
        Assert.Equal(at(1), at(3));
    }
}
