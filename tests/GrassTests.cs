/*
 * Tests for grass spawning, grass motion and collision reports, DoTweenM tweens, and the preview
 * scene's skin panel. Each test gets its own LuaScriptMgr, and Dispose clears the grasses, the
 * editor model's lists and the Lua state it leaves behind. LoadElements brings in prefabs, the
 * global config and then the atlases, each step only if earlier tests have not already done it,
 * driving frames until its callback fires. LoadMap adds the map, the managers and Lua stubs that
 * record each call into the Hits and Stops tables, which Numbers reads back for the assertions.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using MELRAVO.Game;
using MELRAVO.Game.Map;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Role.Player;
using MELRAVO.Game.Utils.Component;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

/// Grass spawned by GrassMgr: its skin type from the volume Lua maps to a level, its motion, its
/// contacts with a player and a bubble reported to Lua; DoTweenM's tweens running to their end;
/// the preview scene's skin buttons swapping the ball.
public class GrassTests : Scene, IDisposable
{
    /// <summary>
    /// A new Lua state for each test instance, torn down in Dispose through
    /// LuaScriptMgr.TotalDestroy.
    /// </summary>
    readonly LuaScriptMgr lua;
    static bool atlasesLoaded;

    public GrassTests()
    {
        lua = new LuaScriptMgr();
        Global.assembly = typeof(FoodMgr).Assembly;
    }

    public void Dispose()
    {
        // OnLoaded is checked before ClearGrasses is called.
        if (GrassObjectPool.Instance.OnLoaded != null) GrassMgr.Instance.ClearGrasses();
        BGEditorModel.Instance.facadeList.Clear();
        BGEditorModel.Instance.mapList.Clear();
        LuaScriptMgr.TotalDestroy();
        LuaFileManager.Instance.DestroyLuaBytes();
    }

    /// <summary>
    /// Runs at most the given number of frames and stops as soon as until holds. The final assert
    /// makes a load that never finishes fail the test instead of carrying on with missing
    /// resources.
    /// </summary>
    static void Frames(int frames, Func<bool> until)
    {
        for (int i = 0; i < frames && !until(); i++)
        {
            EngineLoop.RunFrame(Frame);
            TimeHelper.Update();
            ResManager.Instance.Update();
        }
        Assert.True(until());
    }

    // As the start does: the element prefabs, then the global config naming the element
    // atlases, then the atlases themselves (loaded once: a second load is refused).
    static void LoadElements()
    {
        // Seeded from whether the grass prefab is already loaded, so later tests skip the preload.
        bool done = PreloadReses.Instance.GetRes(PreloadResType.Grass) != null;
        if (!done)
        {
            // The resource version info is set from the server dictionary before the preload
            // begins.
            ResManager.Instance.resVersion.SetInfo(Game.UpdateSys.GameVersionMgr.instance.serverResVerDict);
            PreloadReses.Instance.Preload(() => done = true);
            Frames(20, () => done);
        }
        // The global config is generated only while the atlas path list is empty, since that list
        // is what the atlas load reads.
        if (GlobalResMgr.Instance.ElementAtlasPathList.Count == 0)
        {
            done = false;
            GlobalResMgr.Instance.GenGlobalResConfig(() => done = true);
            Frames(20, () => done);
        }
        if (!atlasesLoaded)
        {
            done = false;
            ElementAtlasesMgr.Instance.LoadAtlases(() => done = true);
            Frames(20, () => done);
            atlasesLoaded = true;
            // The sprites are kept; the shared cache's hold on their bundles is let go, as other tests expect.
            foreach (string path in GlobalResMgr.Instance.ElementAtlasPathList) ResManager.Instance.DelRes(path);
        }
    }

    // The map handed to the managers and the grass pool ready, as after a map load in the game.
    void LoadMap()
    {
        LoadElements();
        new GameObject("preInitObjectRoot");
        FoodMgr.Instance.Init();
        GrassMgr.Instance.Init();
        GrassObjectPool.Instance.Init();
        MapUtils.Instance.HandleAfterMapLoaded(UnityEngine.Object.Instantiate(Resources.Load("XG/Map/Map1004/Map1004")) as GameObject);
        // The game's FormulaMgr from its Lua bundle: height and level by the volume's row.
        bool loaded = false;
        // The callback stores ok itself, so a failed load leaves loaded false and the Frames
        // assert fails.
        LuaFileManager.Instance.Init((ok, param) => loaded = ok);
        Frames(20, () => loaded);
        // The stubs encode each call as one number: a player with role 7 touching grass 3 records
        // 7 * 100 + 3 = 703, and grass 3 meeting bubble 42 records 3 * 10000 + 42 = 30042. Stops
        // records a grass id and then the x it reports.
        lua.DoString("require 'FormulaMgr' " +
            "MapCollisionHandler = {} Hits = {} " +
            "function MapCollisionHandler.HandlePlayerAndGrass(r, g) Hits[#Hits + 1] = r * 100 + g end " +
            "function MapCollisionHandler.HandleGrassAndBubble(g, b) Hits[#Hits + 1] = g * 10000 + b end " +
            "MapControl = {} Stops = {} " +
            "function MapControl.ReqUpdateGrassPos(id, p) Stops[#Stops + 1] = id Stops[#Stops + 1] = p.x end");
    }

    double[] Numbers(string global)
    {
        // Evaluates the named Lua global and converts its array table to doubles.
        return (lua.DoString("return " + global)[0] as LuaTable).ToArray<double>();
    }

    static Sprite Face(int atlas)
    {
        // The idle face sprite from the atlas at the given index, used to tell which skin type a
        // grass shows.
        return ElementAtlasesMgr.Instance.GetSpriteDict(atlas)["GrassFace_Idle"];
    }

    static SpriteRenderer FaceOf(Grass g)
    {
        return g.modelLayer.Find("Face").GetComponent<SpriteRenderer>();
    }

    [Fact]
    public void GrassTakesItsSkinTypeAndHeightFromTheLevelLuaGivesItsVolume()
    {
        LoadMap();
        // Volume 30 gets the first atlas and height 0, while volume 120 gets the second and height
        // 0.5. The radius is kept as passed.
        GrassMgr.Instance.AddGrass(1, new Vector3(-5, 0, 0), 30, 1.5f, 0);
        GrassMgr.Instance.AddGrass(2, new Vector3(5, 0, 0), 120, 1, 0);
        Grass small = GrassMgr.Instance.GetGrass(1), big = GrassMgr.Instance.GetGrass(2);

        Assert.Same(Face(0), FaceOf(small).sprite);
        Assert.Same(Face(1), FaceOf(big).sprite);
        Assert.NotSame(Face(0), Face(1));
        Assert.Equal(0f, small.modelLayer.localPosition.y, 4);
        Assert.Equal(0.5f, big.modelLayer.localPosition.y, 4);
        Assert.Equal(new Vector3(-5, 0, 0), small.transform.position);
        Assert.Equal(1.5f, small.radius);
        Assert.True(small.gameObject.activeInHierarchy);

        // Given back and handed out again for a smaller volume, the big one turns to the first type.
        GrassMgr.Instance.RemoveGrass(2);
        // The removed grass is reused for the new id. Volume 60 gives it the first atlas again and
        // a height of 0.25.
        GrassMgr.Instance.AddGrass(3, new Vector3(0, 0, 5), 60, 1, 0);
        Assert.Same(big, GrassMgr.Instance.GetGrass(3));
        Assert.Same(Face(0), FaceOf(big).sprite);
        Assert.Equal(0.25f, big.modelLayer.localPosition.y, 4);
    }

    [Fact]
    public void GrassMovesBrakesStaysInsideTheMapAndReportsWhereItStopped()
    {
        LoadMap();
        GrassMgr.Instance.AddGrass(1, new Vector3(0, 0, 0), 30, 1, 0);
        GrassMgr.Instance.AddGrass(2, new Vector3(17, 0, 0), 30, 1, 0);
        Grass one = GrassMgr.Instance.GetGrass(1), two = GrassMgr.Instance.GetGrass(2);
        one.ccMotion.enabled = true;
        one.ccMotion.Move(Vector3.right, 0.3f);
        two.ccMotion.enabled = true;
        two.ccMotion.Move(Vector3.right, 2);

        Run(6);
        Assert.InRange(one.transform.position.x, 0.5f, 1.5f);
        Run(30);
        // 5 a second for 0.3 s, then braking to nothing over 0.2 s.
        Assert.InRange(one.transform.position.x, 1.5f, 2.2f);
        Assert.False(one.ccMotion.enabled);
        // The first entry is grass 1's id; the second is its x scaled by 1000, matching the
        // position to one decimal.
        double[] stops = Numbers("Stops");
        Assert.Equal(1.0, stops[0]);
        Assert.Equal(one.transform.position.x * 1000, stops[1], 1);
        // The map reaches x = 20; a grass of radius 1 stops short of it.
        Assert.Equal(19f, two.transform.position.x, 3);
        float x = one.transform.position.x;
        // Once motion has ended and the component is disabled, further frames leave the grass
        // where it is.
        Run(10);
        Assert.Equal(x, one.transform.position.x);

        // Pushed again while braking, it goes on at full speed for the new time.
        one.ccMotion.enabled = true;
        one.ccMotion.Move(-Vector3.right, 0.3f);
        // 12 frames is past the 0.3 s push, so the grass is braking. The second push restores full
        // speed, and the total travel of about 1.7 + a little braking + 1.0 falls in the 2.6–3.2
        // range.
        Run(12);
        Assert.True(one.ccMotion.IsBraking());
        one.ccMotion.Move(-Vector3.right, 0.3f);
        Run(6);
        Assert.InRange(x - one.transform.position.x, 2.6f, 3.2f);
    }

    [Fact]
    public void APlayerTouchingGrassAndABubbleEnteringItReachMapCollisionHandler()
    {
        LoadMap();
        GrassMgr.Instance.AddGrass(3, new Vector3(-8, 0, 0), 30, 1, 0);
        var ball = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Player);
        // Role id 7 is the first factor in the recorded player hit.
        ball.GetComponent<Player>().SetAccountAndRoleID(1, 7);
        ball.transform.position = new Vector3(8, 0, 0);
        var bubble = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Bubble);
        bubble.GetComponent<BubbleController>().SetBubbleID(7, 42);
        bubble.transform.position = new Vector3(0, 0, 8);
        // The ball, 16 units away, and the bubble, far from the grass, record nothing.
        Run(2);
        Assert.Empty(Numbers("Hits"));

        // At x −7.2 the ball is 0.8 from the grass at −8, which is within its radius of 1.
        ball.transform.position = new Vector3(-7.2f, 0, 0);
        Run(2);
        Assert.Equal(new double[] { 703 }, Numbers("Hits"));

        lua.DoString("Hits = {}");
        bubble.transform.position = new Vector3(-8, 0, 1);
        // Three frames inside the grass still give a single entry.
        Run(3);
        // The bubble reports once while it stays in.
        Assert.Equal(new double[] { 30042 }, Numbers("Hits"));
    }

    [Fact]
    public void DoTweenMsTweensRunToTheirEndAndTheCachedOneResumesAfterAPause()
    {
        var go = new GameObject("panel");
        DoTweenM.TweenToX(go, 10, 1, true);
        Run(6);
        // While paused, the position stays put over 20 frames; Play resumes the same tween to its
        // end at 10.
        DoTweenM.Pause();
        float x = go.transform.localPosition.x;
        Assert.InRange(x, 1f, 9f);
        Run(20);
        Assert.Equal(x, go.transform.localPosition.x);
        DoTweenM.Play();
        Run(30);
        Assert.Equal(10f, go.transform.localPosition.x, 3);

        var pop = new GameObject("pop");
        pop.SetActive(false);
        // ScaleTween activates the hidden object and starts it at 1.6, ending at scale 1.
        DoTweenM.ScaleTween(pop);
        Assert.True(pop.activeSelf);
        Assert.Equal(1.6f, pop.transform.localScale.x, 3);
        var turn = new GameObject("turn");
        DoTweenM.RotateAround(turn);
        Run(15);
        Assert.Equal(180f, turn.transform.localEulerAngles.y, 0);
        Run(20);
        Assert.Equal(Vector3.one, pop.transform.localScale);
        // Repeat maps the angle into −180..180, so after a full turn both 359.9 and 0.1 read as
        // near 0.
        Assert.Equal(0f, Mathf.Abs(Mathf.Repeat(turn.transform.localEulerAngles.y + 180, 360) - 180), 1);
    }

    /// <summary>
    /// Walks the slash-separated path and reuses existing children, so paths sharing a prefix build
    /// it once. Missing parts are created without moving their local transform, and the components
    /// go only on the last object.
    /// </summary>
    static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        GameObject go = parent;
        foreach (string name in path.Split('/'))
        {
            Transform t = go.transform.Find(name);
            if (t == null)
            {
                t = new GameObject(name).transform;
                t.SetParent(go.transform, false);
            }
            go = t.gameObject;
        }
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    [Fact]
    public void ThePreviewSkinButtonsSwapTheBallPrefabAndItsMaterial()
    {
        LoadElements();
        // Stub Lua data: two facades, 1001 and 1002, with items that name them One and Two, and no
        // maps.
        lua.DoString("FormulaMgr = {} function FormulaMgr.GetFollowMoveCoef() return {10000000, 50000, 0} end " +
            "function FormulaMgr.GetCameraOrthographicSize(w, h, s, b) return 10 end " +
            "DataBase = {} " +
            "function DataBase.GetSysfacade() return {{facade_id = 1001, type = 1, res_name = 'Ball1001', mat_name = 'Ball1001'}, {facade_id = 1002, type = 1, res_name = 'Ball1002', mat_name = 'Ball1002'}} end " +
            "function DataBase.GetSysitems() return {{facade_id = '[1001]', name = 'One'}, {facade_id = '[1002]', name = 'Two'}} end " +
            "function DataBase.GetSysmap() return {} end");
        var hero = new GameObject("hero_followObject");
        var player = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Player);
        player.name = "Player";
        player.transform.SetParent(hero.transform, false);
        new GameObject("Main Camera", typeof(Camera));
        var driverGO = new GameObject("driver");
        // Deactivated before AddComponent, so the driver's Awake does not run. The private static
        // _Instance is then set by reflection, so the singleton points at this instance.
        driverGO.SetActive(false);
        var driver = driverGO.AddComponent<BGEditorDriver>();
        driver.hero_followObject = hero;
        typeof(BGEditorDriver).GetField("_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, driver);

        // The view's panel as the scene holds it, with a skin button to copy.
        var view = new GameObject("View");
        Child(view, "PanelObject/Panel/FacadeConfig/FacadeScrollView/Viewport/Grid");
        Child(view, "PanelObject/Panel/MapConfig/ScrollView/Viewport/Grid");
        Child(view, "PanelBtn", typeof(Button));
        Child(view, "ValueConfig/InputField");
        foreach (string t in new[] { "TextScore", "TextScale", "TextPos", "TextCamScale" }) Child(view, "TextShow/" + t, typeof(Text));
        var skinBtn = new GameObject("FacadeBTN", typeof(Image), typeof(Button));
        Child(skinBtn, "TextID", typeof(Text));
        Child(skinBtn, "TextName", typeof(Text));
        // Cleared so that the assert after one frame shows the new view registered itself.
        BGEditorView.Instance = null;
        var v = view.AddComponent<BGEditorView>();
        v.obj_FacadeBTN = skinBtn;
        Run(1);
        Assert.Same(v, BGEditorView.Instance);

        // The lists are cleared before GetData so rows from an earlier test are not doubled.
        BGEditorModel.Instance.facadeList.Clear();
        BGEditorModel.Instance.mapList.Clear();
        BGEditorModel.Instance.GetData();
        v.BuildPanel();
        BGEditorControll.Instance.Init();
        Transform grid = view.transform.Find("PanelObject/Panel/FacadeConfig/FacadeScrollView/Viewport/Grid");
        Assert.Equal(2, grid.childCount);
        Assert.Equal("Two", grid.GetChild(1).Find("TextName").GetComponent<Text>().text);

        // Choosing the first skin puts a Ball1001 model under the player's Dir/Model/Anchor,
        // points the follow's rotateTarget at its Roll child and turns that button yellow.
        grid.GetChild(0).GetComponent<Button>().onClick.Invoke();
        GameObject first = v.curball;
        Assert.Equal("Ball1001", first.GetComponent<Transform>().GetChild(0).GetComponentInChildren<MeshRenderer>().material.name.Replace(" (Instance)", ""));
        Assert.Same(player.transform.Find("Dir/Model/Anchor"), first.transform.parent);
        Assert.Same(first.transform.Find("Roll"), BGEditorControll.Instance.m_follow.rotateTarget);
        Assert.Equal(Color.yellow, grid.GetChild(0).GetComponent<Image>().color);

        // The tilt set here is expected on the next ball, so the roll rotation carries over when
        // the skin changes.
        first.transform.Find("Roll").localRotation = Quaternion.Euler(30, 0, 0);
        grid.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Run(1);
        // Unity's == reports a destroyed object as null, so this shows the first ball was
        // destroyed within the frame.
        Assert.True(first == null);
        GameObject second = v.curball;
        Assert.NotNull(second);
        Transform roll = second.transform.Find("Roll");
        Assert.Equal("Ball1002", roll.GetComponentInChildren<MeshRenderer>().material.name.Replace(" (Instance)", ""));
        Assert.Equal(30f, roll.localEulerAngles.x, 2);
        Assert.Same(roll, BGEditorControll.Instance.m_follow.rotateTarget);
        Assert.Equal(Color.white, grid.GetChild(0).GetComponent<Image>().color);
    }
}
