// The start: does the Unity player's part. It creates the start scene's objects that the code looks up,
// puts the start component (UMain for `host main`, BGEditorDriver for `host bgeditor`) on its object and
// runs the engine stand-in's frame loop for a number of frames or seconds. `--server` starts the game-server
// stand-in (stubs/Servers) in this process and points the settings' game server at it.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 1f / 30f;

    static int Main(string[] args)
    {
        string start = "main";
        int frames = 300;
        bool drag = false;
        bool server = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--seconds": frames = (int)Math.Ceiling(float.Parse(args[++i]) / FrameTime); break;
                case "--drag": drag = true; break;
                case "--data": Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", args[++i]); break;
                case "--server": server = true; break;
                case "main": case "bgeditor": start = args[i]; break;
                default:
                    Console.Error.WriteLine("usage: host [main|bgeditor] [--frames N | --seconds S] [--data DIR] [--server] [--drag]");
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
        if (start == "bgeditor") CreatePreviewScene();
        if (start == "main") new GameObject("UMain").AddComponent<UMain>();
        else new GameObject("BGEditorDriver").AddComponent<BGEditorDriver>();

        var clock = Stopwatch.StartNew();
        for (int frame = 1; frame <= frames && !Application.isQuitting; frame++)
        {
            if (drag) HoldDrag();
            EngineLoop.RunFrame(FrameTime);
            int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        EngineLoop.Broadcast("OnApplicationQuit");
        if (start == "bgeditor")
            Console.WriteLine("preview: " + BGEditorModel.Instance.facadeList.Count + " skins, " + BGEditorModel.Instance.mapList.Count
                + " maps, ball at " + BGEditorControll.Instance.m_pos + ", camera at " + Camera.main.transform.position
                + " size " + Camera.main.orthographicSize);
        Console.WriteLine("ran " + Time.frameCount + " frames");
        EngineLoop.Reset(); // the player unloads the scene on quit: OnDestroy closes the game's links
        return 0;
    }

    // --drag: a finger held on the device from when the preview scene's joystick is there, moved right of where it
    // went down; the event system delivers it to the joystick.
    static void HoldDrag()
    {
        var stick = UnityEngine.Object.FindObjectOfType<BGEditorJoyStick>();
        if (stick == null || !stick.isActiveAndEnabled) return;
        var down = new Vector2(Screen.width / 4f, Screen.height / 4f);
        if (Input.touchCount == 0)
        {
            InputState.SetTouches(new Touch { fingerId = 0, position = down, phase = TouchPhase.Began });
            Console.WriteLine("drag: finger down at " + down);
            return;
        }
        var at = down + new Vector2(120, 0);
        InputState.SetTouches(new Touch { fingerId = 0, position = at, phase = Input.GetTouch(0).position == at ? TouchPhase.Stationary : TouchPhase.Moved });
    }

    // The preview scene's objects that BGEditorView and BGEditorControll look up: the ball the camera follows,
    // the message panel, and the view with its panels, texts and its button and message templates.
    public static void CreatePreviewScene()
    {
        var hero = new GameObject("hero_followObject");
        foreach (var path in new[] { "Player/Collision", "Player/Dir/Model/Anchor", "Player/Arrow" }) Child(hero, path);
        Child(GameObject.Find("URoot/Canvas"), "MessagePanel");

        var view = Child(GameObject.Find("URoot/Canvas"), "BGEditorView");
        Child(view, "PanelObject/Panel/FacadeConfig/FacadeScrollView/Viewport/Grid");
        Child(view, "PanelObject/Panel/MapConfig/ScrollView/Viewport/Grid");
        Child(view, "PanelBtn", typeof(Button));
        var field = Child(view, "ValueConfig/InputField", typeof(Image), typeof(InputField)).GetComponent<InputField>();
        field.textComponent = Child(field.gameObject, "Text", typeof(Text)).GetComponent<Text>();
        foreach (var text in new[] { "TextScore", "TextScale", "TextPos", "TextCamScale" }) Child(view, "TextShow/" + text, typeof(Text));
        var viewCom = view.AddComponent<BGEditorView>();
        field.onEndEdit.AddListener(score => viewCom.ChangeScore());
        viewCom.obj_FacadeBTN = ListButton("FacadeBTN");
        viewCom.obj_MapBTN = ListButton("MapBTN");
        // The message template sits in an inactive holder; its copies under MessagePanel play its animation and go.
        var templates = Child(view, "Templates");
        templates.SetActive(false);
        viewCom.msgobj = Child(templates, "Msg", typeof(RectTransform), typeof(Animator), typeof(BGEditorMsgAni));
        viewCom.msgobj.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip { name = "MsgShow", length = 1.5f });
        Child(viewCom.msgobj, "Text", typeof(Text));
    }

    static GameObject ListButton(string name)
    {
        var button = new GameObject(name, typeof(Image), typeof(Button));
        Child(button, "TextID", typeof(Text));
        Child(button, "TextName", typeof(Text));
        return button;
    }

    // The object at a slash path under parent, made with its parents where missing; the last gets the components.
    static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        var at = parent.transform;
        foreach (var name in path.Split('/'))
        {
            var next = at.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(at, false);
            }
            at = next;
        }
        foreach (var type in components) if (at.gameObject.GetComponent(type) == null) at.gameObject.AddComponent(type);
        return at.gameObject;
    }

    public static void CreateStartScene()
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
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0); // an overlay canvas: world is screen

        canvas.AddComponent<GraphicRaycaster>();
        var lowLayer = new GameObject("LowLayer", typeof(RectTransform));
        lowLayer.transform.SetParent(canvas.transform, false);
        var lowLayerRT = (RectTransform)lowLayer.transform;
        lowLayerRT.anchorMin = Vector2.zero;
        lowLayerRT.anchorMax = new Vector2(1, 1);
        lowLayerRT.sizeDelta = Vector2.zero; // over the whole canvas
        new GameObject("EventSystem").AddComponent<EventSystem>();

        var driverRoot = new GameObject("UDriverRoot", typeof(RectTransform));
        driverRoot.AddComponent<Canvas>();
        var loadingBG = new GameObject("LoadingBG", typeof(RectTransform));
        loadingBG.transform.SetParent(driverRoot.transform, false);
        loadingBG.AddComponent<RawImage>();
        new GameObject("LoadView", typeof(RectTransform)).transform.SetParent(driverRoot.transform, false);

        var logger = new GameObject("logger", typeof(RectTransform));
        logger.transform.SetParent(canvas.transform, false);
        var loggerRT = (RectTransform)logger.transform;
        loggerRT.anchorMin = loggerRT.anchorMax = loggerRT.pivot = new Vector2(0, 1);
        loggerRT.anchoredPosition = Vector2.zero; // the top left corner
        var button = new GameObject("Button", typeof(RectTransform));
        button.transform.SetParent(logger.transform, false);
        ((RectTransform)button.transform).anchoredPosition = Vector2.zero;
        button.AddComponent<Image>();
        button.AddComponent<Button>();
    }
}
