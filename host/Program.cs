// The start: does the Unity player's part. It creates the start scene's objects that the code looks up,
// puts the start component (UMain for `host main`, BGEditorDriver for `host bgeditor`) on its object and
// runs the engine stand-in's frame loop for a number of frames or seconds. `--server` starts the game-server
// stand-in (stubs/Servers) in this process and points the settings' game server at it.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const float FrameTime = 1f / 30f;

    static int Main(string[] args)
    {
        string start = "main";
        int frames = 300;
        bool server = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--seconds": frames = (int)Math.Ceiling(float.Parse(args[++i]) / FrameTime); break;
                case "--data": Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", args[++i]); break;
                case "--server": server = true; break;
                case "main": case "bgeditor": start = args[i]; break;
                default:
                    Console.Error.WriteLine("usage: host [main|bgeditor] [--frames N | --seconds S] [--data DIR] [--server]");
                    return 2;
            }
        }

        if (server)
        {
            // The game-server stand-in in this process on 127.0.0.1; the settings point at it.
            var gameServer = new Servers.GameServer();
            Global.gameServerHost = "127.0.0.1";
            Global.gameServerPort = gameServer.TcpPort;
            Console.WriteLine("game server stand-in on 127.0.0.1:" + gameServer.TcpPort);
        }

        CreateStartScene();
        string typeName = start == "main" ? "UMain" : "BGEditorDriver";
        var startType = Type.GetType(typeName + ", Assembly-CSharp");
        if (startType == null) Console.WriteLine(typeName + " is not built yet: running the frame loop with the start scene only.");
        else new GameObject(start == "main" ? "UMain" : "BGEditorDriver").AddComponent(startType);

        var clock = Stopwatch.StartNew();
        for (int frame = 1; frame <= frames && !Application.isQuitting; frame++)
        {
            EngineLoop.RunFrame(FrameTime);
            int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        EngineLoop.Broadcast("OnApplicationQuit");
        Console.WriteLine("ran " + Time.frameCount + " frames");
        EngineLoop.Reset(); // the player unloads the scene on quit: OnDestroy closes the game's links
        return 0;
    }

    static void CreateStartScene()
    {
        var mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        var root = new GameObject("URoot");
        var uiCamera = new GameObject("UICamera");
        uiCamera.transform.SetParent(root.transform, false);
        uiCamera.AddComponent<Camera>().orthographic = true;

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.transform.SetParent(root.transform, false);
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);

        var lowLayer = new GameObject("LowLayer", typeof(RectTransform));
        lowLayer.transform.SetParent(canvas.transform, false);

        var driverRoot = new GameObject("UDriverRoot", typeof(RectTransform));
        driverRoot.AddComponent<Canvas>();
        var loadingBG = new GameObject("LoadingBG", typeof(RectTransform));
        loadingBG.transform.SetParent(driverRoot.transform, false);
        loadingBG.AddComponent<RawImage>();
        new GameObject("LoadView", typeof(RectTransform)).transform.SetParent(driverRoot.transform, false);

        var logger = new GameObject("logger", typeof(RectTransform));
        logger.transform.SetParent(canvas.transform, false);
        var button = new GameObject("Button", typeof(RectTransform));
        button.transform.SetParent(logger.transform, false);
        button.AddComponent<Button>();
    }
}
