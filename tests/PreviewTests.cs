using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Game.UpdateSys;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

/// The preview scene started by the host (`host bgeditor --drag`) in a process of its own, as the start runs once a
/// player: every step of BGEditorDriver's chain logged, and the finger held on the joystick moving the ball and the
/// camera; and the host's preview scene driven here: the score field, the view's message, skins and maps.
public class PreviewTests : Scene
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
        var end = Regex.Match(log, @"preview: 2 skins, 2 maps, ball at \(([-\d.]+), [-\d.]+, ([-\d.]+)\), camera at \(([-\d.]+),");
        Assert.True(end.Success, log);
        Func<int, float> at = i => float.Parse(end.Groups[i].Value, CultureInfo.InvariantCulture);
        Assert.True(at(1) > 1f);
        Assert.Equal(0f, at(2));
        Assert.Equal(at(1), at(3));
    }

    [Fact]
    public void AScoreTypedSetsTheBallAndTheCameraAWrongOneShowsAMessageThatGoesAndASecondSkinAndMapCanBeChosen()
    {
        // The Lua layer from its bundle, as the driver loads it.
        bool? loaded = null;
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.localResVerDict);
        LuaFileManager.Instance.Init((ok, param) => loaded = ok);
        for (int i = 0; i < 5 && loaded == null; i++)
        {
            Run(1);
            ResManager.Instance.Update();
        }
        new LuaScriptMgr().DoString("require 'Main'");
        try { Preview(); }
        finally
        {
            BGEditorModel.Instance.facadeList.Clear();
            BGEditorModel.Instance.mapList.Clear();
            LuaScriptMgr.TotalDestroy();
            LuaFileManager.Instance.DestroyLuaBytes();
        }
    }

    // The host's preview scene, set up as the driver does once its resources are there.
    static void Preview()
    {
        Program.CreateStartScene();
        Program.CreatePreviewScene();
        var holder = new GameObject("BGEditorDriver");
        holder.SetActive(false);
        var driver = holder.AddComponent<BGEditorDriver>();
        driver.hero_followObject = GameObject.Find("hero_followObject");
        typeof(BGEditorDriver).GetField("_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, driver);
        BGEditorView.Instance = null;
        Run(1);
        BGEditorModel.Instance.facadeList.Clear();
        BGEditorModel.Instance.mapList.Clear();
        BGEditorModel.Instance.GetData();
        BGEditorView.Instance.BuildPanel();
        BGEditorControll.Instance.Init();

        var field = GameObject.Find("URoot/Canvas/BGEditorView/ValueConfig/InputField").GetComponent<InputField>();
        Action<string> type = text => { field.ActivateInputField(); field.text = text; field.DeactivateInputField(); Run(1); };
        float scale = BGEditorControll.Instance.scale;
        type("500");
        Assert.Equal(500, BGEditorControll.Instance.currScore);
        Assert.True(BGEditorControll.Instance.scale > scale);

        Transform messages = GameObject.Find("URoot/Canvas/MessagePanel").transform;
        foreach (string wrong in new[] { "abc", "" })
        {
            type(wrong);
            Assert.Equal(1, messages.childCount);
            Assert.Equal("请输入不小于10的整数", messages.GetChild(0).Find("Text").GetComponent<Text>().text);
            Run(60);
            Assert.Equal(0, messages.childCount);
        }
        Assert.Equal(500, BGEditorControll.Instance.currScore);

        var view = BGEditorView.Instance;
        view.transform.Find("PanelObject/Panel/FacadeConfig/FacadeScrollView/Viewport/Grid").GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Ball1002", view.curball.GetComponentInChildren<MeshRenderer>().material.name.Replace(" (Instance)", ""));
        view.transform.Find("PanelObject/Panel/MapConfig/ScrollView/Viewport/Grid").GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.StartsWith("Map1005", view.currMap.name);

        // The ball set down away from where it was, its follow move reset as when it is enabled
        // again: with no input it stays where it is.
        Transform ball = BGEditorControll.Instance.playerObj.transform;
        ball.position = new Vector3(2, ball.position.y, 1);
        BGEditorControll.Instance.m_follow.Reset();
        Run(5);
        Assert.Equal(new Vector3(2, ball.position.y, 1), ball.position);
    }
}
