/*
 * Runs the arena gameplay code against a live Lua state. Each test defines, in Lua, the global
 * tables the C# side calls into (MapControl, MapCollisionHandler, MainPlayerInputHandler,
 * FormulaMgr, DataBase) with stub functions that record their arguments, then drives the C#
 * managers and reads the records back through Numbers. The constructor builds a fresh LuaScriptMgr
 * and loads the element prefabs once, LoadMap instantiates the map and starts the food managers,
 * and Ball assembles player balls by hand. Time moves only through Scene's Run, so every wait is a
 * count of Run steps. Dispose undoes the per-test food list and Lua state.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using MELRAVO.Game;
using MELRAVO.Game.Base;
using MELRAVO.Game.Control;
using MELRAVO.Game.Map;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Role;
using MELRAVO.Game.Role.Player;
using MELRAVO.Game.Utils;
using MELRAVO.Game.Utils.Component;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zero.UI;
using Zero.ZeroEngine.Base;

/// The arena: food zones and pools, player balls eating and bumping, bubbles, following, the
/// joystick feeding Lua, DOTween helpers and the preview scene's scale and camera.
public class GameplayTests : Scene, IDisposable
{
    /// <summary>
    /// The Lua manager that each test scripts; L is its raw state, used to register the wrapper
    /// classes that let Lua code handle C# dictionaries and bubbles.
    /// </summary>
    readonly LuaScriptMgr lua;
    readonly IntPtr L;

    public GameplayTests()
    {
        lua = new LuaScriptMgr();
        L = lua.lua.L;
        Global.assembly = typeof(FoodMgr).Assembly;
        // Preload returns at once when the Food prefab is already present, so only the first test
        // in a process pays for the load.
        Preload();
    }

    public void Dispose()
    {
        // Leaving the map, as the next map load does, so no food of this scene stays listed.
        if (FoodMgr.Instance.foodZoneList != null) FoodMgr.Instance.ClearFoods();
        LuaScriptMgr.TotalDestroy();
    }

    // The six element prefabs, loaded once as the start does through ResManager.
    static void Preload()
    {
        // The Food prefab stands for the whole set: once it is there, all six were loaded by an
        // earlier test.
        if (PreloadReses.Instance.GetRes(PreloadResType.Food) != null) return;
        bool done = false;
        // ResManager is given the server version table before any load is asked for, since the
        // preload goes through it.
        ResManager.Instance.resVersion.SetInfo(Game.UpdateSys.GameVersionMgr.instance.serverResVerDict);
        PreloadReses.Instance.Preload(() => done = true);
        // Pumps the engine frame, the clock and ResManager up to 20 times until the Preload
        // callback sets done; if it has not by then, the assertion below fails the test.
        for (int i = 0; i < 20 && !done; i++)
        {
            EngineLoop.RunFrame(Frame);
            TimeHelper.Update();
            ResManager.Instance.Update();
        }
        Assert.True(done);
    }

    // The map loaded and handed to the gameplay managers, as after a map load in the game.
    static GameObject LoadMap()
    {
        new GameObject("preInitObjectRoot");
        FoodMgr.Instance.Init();
        FoodObjectPool.Instance.Init();
        var map = UnityEngine.Object.Instantiate(Resources.Load("XG/Map/Map1004/Map1004")) as GameObject;
        MapUtils.Instance.HandleAfterMapLoaded(map);
        // Fills the pool with 6 random foods through a coroutine; the three Run steps give it the
        // frames it needs to finish.
        CoroutineMgr.instance.StartCorountine(FoodObjectPool.Instance.AddPreInitRandomFood(6));
        Run(3);
        return map;
    }

    // A player ball from the Player prefab, put together as the Lua side does: ids, layers,
    // collision range on the ball and detection on its collision layer.
    static Player Ball(int accountID, int roleID, Vector3 pos, float radius)
    {
        var go = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Player);
        go.transform.position = pos;
        var p = go.GetComponent<Player>();
        p.SetAccountAndRoleID(accountID, roleID);
        p.collisionLayer = go.transform.Find("Collision");
        // The radius becomes the collision layer's uniform scale, so a radius of 0.8 gives a scale
        // of (0.8, 0.8, 0.8).
        p.collisionLayer.localScale = Vector3.one * radius;
        p.dirLayer = go.transform.Find("Dir");
        p.modelLayer = go.transform.Find("Dir/Model");
        p.arrowLayer = go.transform.Find("Arrow");
        p.collisionRange = go.AddComponent<CollisionRange>();
        // The collision layer stays inactive while its detection component is added and pointed at
        // this player.
        p.collisionLayer.gameObject.SetActive(false);
        p.collisionDetection = p.collisionLayer.gameObject.AddComponent<PlayerCollisionDetection>();
        p.collisionDetection.player = p;
        p.SetIsUsing(true);
        return p;
    }

    double[] Numbers(string global)
    {
        // Evaluates "return <global>" and converts the returned table; Lua numbers come back as
        // doubles, so expected arrays are double[].
        return (lua.DoString("return " + global)[0] as LuaTable).ToArray<double>();
    }

    [Fact]
    public void RandomAndFixedFoodsArePlacedInTheirZonesWithAFoodSpriteAndAGivenBackFoodIsHandedOutAgain()
    {
        // The config and its preloaded atlases, as the start loads them.
        bool atlases = false;
        // The atlases are loaded only after the global resource config is generated; the food
        // sprite check below needs them.
        GlobalResMgr.Instance.GenGlobalResConfig(() => USpriteMgr.Instance.PreloadAtlas(ok => atlases = true));
        Run(5);
        Assert.True(atlases);
        LoadMap();
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(1, 3, 0);
        FoodMgr.Instance.AddRandFoodsByIDList(lua.DoString("return {181501, 181502}")[0] as LuaTable);
        FoodMgr.Instance.AddFixedFood(5);
        Run(2);

        GameObject two = FoodMgr.Instance.GetFood(2);
        Vector3 at = two.transform.position;
        // Which zone a random food lands in depends on its id: id 2 falls in x −20..0, z −10..10,
        // while id 181501 falls in x 0..20.
        Assert.InRange(at.x, -20f, 0f);
        Assert.InRange(at.z, -10f, 10f);
        Assert.InRange(FoodMgr.Instance.GetFood(181501).transform.position.x, 0f, 20f);
        Assert.NotEqual(at, FoodMgr.Instance.GetFood(3).transform.position);
        // A fixed food goes to its set position and is found by its name, Food(5).
        Assert.Equal(new Vector3(3, 0.5f, 2), GameObject.Find("Food(5)").transform.position);
        Assert.Matches("^food0[1-7]$", two.GetComponent<Food>().sprRenderer.sprite.name);

        FoodMgr.Instance.RemoveFood(2);
        Assert.Null(FoodMgr.Instance.GetFood(2));
        // A removed food is not destroyed; it is parked at a height of 400.
        Assert.Equal(400f, two.transform.position.y);
        FoodMgr.Instance.AddRandFoodsByIDList(lua.DoString("return {2}")[0] as LuaTable);
        // Asking again for id 2 hands back the same parked object and puts it at its earlier spot,
        // so a random food's position follows from its id.
        Assert.Same(two, FoodMgr.Instance.GetFood(2));
        Assert.Equal(at, two.transform.position);
    }

    [Fact]
    public void ABallEatsTheFoodItsCircleOverlapsTheFoodFliesToItAndLuaGetsTheReport()
    {
        // These wrappers let the Lua stub enumerate the Dictionary<int,int> that ReqEatFood
        // receives.
        Dictionary_int_intWrap.Register(L);
        Enumerator_int_intWrap.Register(L);
        KeyValuePair_int_intWrap.Register(L);
        // Each key-value pair is appended key first, then value; Reports counts the calls.
        lua.DoString("MapControl = {} Eaten = {} Reports = 0 " +
            "function MapControl.ReqEatFood(d) Reports = Reports + 1 local e = d:GetEnumerator() " +
            "while e:MoveNext() do Eaten[#Eaten + 1] = e.Current.Key Eaten[#Eaten + 1] = e.Current.Value end end");
        LoadMap();
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(1, 2, 0);
        Run(2);
        GameObject one = FoodMgr.Instance.GetFood(1), two = FoodMgr.Instance.GetFood(2);
        Vector3 start = one.transform.position;
        // The ball sits 1 unit along +x from food 1 with radius 0.8, so its circle overlaps that
        // food but not food 2.
        Player ball = Ball(1, 7, start + new Vector3(1, 0, 0), 0.8f);

        Run(2);
        Assert.True(FoodMgr.Instance.IsAteFood(1));
        Assert.False(FoodMgr.Instance.IsAteFood(2));
        // After two steps the food has already started moving along +x toward the ball.
        Assert.True(one.transform.position.x > start.x);
        Run(10);
        Assert.Null(FoodMgr.Instance.GetFood(1));
        // Once the flight ends the food is parked at a height of 400, as a removed food is, while
        // food 2 stays listed.
        Assert.Equal(400f, one.transform.position.y);
        Assert.Same(two, FoodMgr.Instance.GetFood(2));
        // A single report carrying one pair, 1 and 7.
        Assert.Equal(new double[] { 1, 7 }, Numbers("Eaten"));
        Assert.Equal(new object[] { 1.0 }, lua.DoString("return Reports"));
    }

    [Fact]
    public void OverlappingBallsAndABubbleReachMapCollisionHandler()
    {
        XG_Game_Prop_BubbleControllerWrap.Register(L);
        // Each call is encoded as one number: a player pair as a·100+b, a player and a bubble as
        // r·10000+b.
        lua.DoString("MapCollisionHandler = {} Hits = {} " +
            "function MapCollisionHandler.HandlePlayers(a, b) Hits[#Hits + 1] = a * 100 + b end " +
            "function MapCollisionHandler.HandlePlayerAndBubble(r, b) Hits[#Hits + 1] = r * 10000 + b end " +
            "function MakeBubble(b) b:SetBubbleID(42, 9) end");
        LoadMap();
        Ball(1, 7, new Vector3(5, 0, 0), 1);
        // Role ids 7 and 8 sit 1.5 apart; 708 and 807 show that the handler is called once in each
        // order.
        Ball(2, 8, new Vector3(6.5f, 0, 0), 1);
        Run(3);
        Assert.Contains(708.0, Numbers("Hits"));
        Assert.Contains(807.0, Numbers("Hits"));

        lua.DoString("Hits = {}");
        var bubble = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Bubble);
        bubble.transform.position = new Vector3(-8, 0, 0);
        var bc = bubble.GetComponent<BubbleController>();
        // The bubble's ids are set from Lua through the registered wrapper; the next line shows
        // the order of SetBubbleID's arguments: bubble id 42, owner 9.
        lua.CallLuaFunction("MakeBubble", bc);
        Assert.Equal(new[] { 9, 42 }, new[] { bc.ownerRoleID, bc.bubbleID });
        Ball(3, 5, new Vector3(-8.5f, 0, 0), 1);
        Run(2);
        // 50042 = 5·10000 + 42: the ball with role id 5 against the bubble with id 42, 0.5 apart.
        Assert.Contains(50042.0, Numbers("Hits"));
    }

    [Fact]
    public void FollowMoveEasesABallToItsTargetAndKeepsItInsideTheMapRange()
    {
        lua.DoString("FormulaMgr = {} function FormulaMgr.GetFollowMoveCoef() return {10000000, 50000, 0} end");
        LoadMap();
        Player ball = Ball(1, 7, Vector3.zero, 1);
        var follow = ball.gameObject.AddComponent<FollowMove>();
        follow.acceptData = true;
        follow.SetRangeObj(ball);
        Run(1);
        follow.SetTargetPos(new Vector3(2, 0, 3));
        // The first target after the range is set is applied at once, with no easing.
        Assert.Equal(new Vector3(2, 0, 3), ball.transform.position);
        follow.SetTargetPos(new Vector3(30, 0, 3));
        Run(1);
        // One step after the far target is set, the ball is only part of the way there.
        Assert.InRange(ball.transform.position.x, 2.5f, 18f);
        Run(60);
        // The ball settles at x 19 rather than the asked 30, held inside the map range, while z
        // keeps its target of 3.
        Assert.Equal(19f, ball.transform.position.x, 2);
        Assert.Equal(3f, ball.transform.position.z, 2);
    }

    [Fact]
    public void TheJoystickTurnsPressesAndDragsIntoMainPlayerInputHandlerCalls()
    {
        lua.DoString("FormulaMgr = {} function FormulaMgr.GetJoyStickParams() return {1, 1, 1, 0.2, 0.4} end " +
            "MainPlayerInputHandler = {} Calls = {} local function note(n) Calls[#Calls + 1] = n end " +
            "function MainPlayerInputHandler.OnPressDown() note(1) end function MainPlayerInputHandler.OnPressUp() note(2) end " +
            "function MainPlayerInputHandler.OnClick() note(3) end function MainPlayerInputHandler.OnDoubleClick() note(4) end " +
            "function MainPlayerInputHandler.OnDrag(d) note(d.x) note(d.z) end");
        var root = new GameObject("URoot");
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        canvas.transform.SetParent(root.transform, false);
        // Placed at half the screen so that screen points and canvas world positions agree.
        canvas.transform.position = new Vector3(640, 360, 0);
        new GameObject("LowLayer", typeof(RectTransform)).transform.SetParent(canvas.transform, false);
        GameGlobal.uiCanvas = canvas.GetComponent<Canvas>();
        GameGlobal.uiCanvasRT = (RectTransform)canvas.transform;

        // Init builds the CustomJoyStick under URoot/Canvas/LowLayer, which the next line finds.
        MainPlayerInput.Instance.Init();
        var stick = GameObject.Find("URoot/Canvas/LowLayer").GetComponentInChildren<CustomJoyStick>();
        Run(15);
        stick.OnPointerDown(Ped(300, 200));
        stick.OnDrag(Ped(357, 285.5f, true));
        stick.OnPointerUp(Ped(357, 285.5f, true));
        Run(15);
        stick.OnPointerDown(Ped(500, 300));
        stick.OnPointerUp(Ped(500, 300));
        // 0.3 s later: within Lua's double-click interval.
        Run(9);
        stick.OnPointerDown(Ped(500, 300));
        stick.OnPointerUp(Ped(500, 300));
        double[] calls = Numbers("Calls");
        // Traced: press 1, drag 0.4 and 0.6, up 2; press 1, up 2, click 3; then the quick third
        // press gives a double click 4 in place of a press, then up 2 and click 3. The drag offset
        // (57, 85.5) divided by 142.5 gives 0.4 on x and 0.6 on z, screen y becoming ground z; the
        // dragged release gives no click.
        Assert.Equal(new double[] { 1, 0.4, 0.6, 2, 1, 2, 3, 4, 2, 3 }, Array.ConvertAll(calls, c => Math.Round(c, 3)));
    }

    static PointerEventData Ped(float x, float y, bool dragging = false)
    {
        // Joysticks read the mouse position, so it is moved to the event's point as well.
        InputState.mousePosition = new Vector3(x, y, 0);
        return new PointerEventData(null) { pointerId = 0, position = new Vector2(x, y), dragging = dragging };
    }

    [Fact]
    public void DoTweenMPlaysItsAddedTweenersOverFrames()
    {
        var a = new GameObject("a").transform;
        DoTweenM.instance.ClearTweeners();
        DoTweenM.instance.AddTweener(a, 4, 0.2f);
        DoTweenM.instance.PlayTweeners(1);
        Run(10);
        // After ten steps the transform has reached y 4, the value given to AddTweener.
        Assert.Equal(new Vector3(0, 4, 0), a.localPosition);
    }

    // The preview scene's ball under hero_followObject, with its editor driver and view
    // standing in place without their start (that is the driver's own job).
    GameObject PreviewScene()
    {
        var hero = new GameObject("hero_followObject");
        var player = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.Player);
        player.name = "Player";
        player.transform.SetParent(hero.transform, false);
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 20, 0);
        var holder = new GameObject("driver");
        // Components are added to an inactive holder, so the driver and view do not start.
        holder.SetActive(false);
        var driver = holder.AddComponent<BGEditorDriver>();
        driver.hero_followObject = hero;
        // Because the driver never starts, it is made the singleton by writing its private static
        // _Instance field directly.
        typeof(BGEditorDriver).GetField("_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, driver);
        BGEditorView.Instance = holder.AddComponent<BGEditorView>();
        BGEditorView.Instance.currMap = UnityEngine.Object.Instantiate(Resources.Load("XG/Map/Map1004/Map1004")) as GameObject;
        // The camera size stub returns w·2+1, which makes the size test's expected value easy to
        // trace.
        lua.DoString("FormulaMgr = {} function FormulaMgr.GetFollowMoveCoef() return {10000000, 50000, 0} end " +
            "function FormulaMgr.GetCameraOrthographicSize(w, h, s, b) return w * 2 + 1 end");
        BGEditorControll.Instance.Init();
        return player;
    }

    [Fact]
    public void ThePreviewSceneTurnsAScoreIntoABallScaleAndACameraSize()
    {
        GameObject player = PreviewScene();
        BGEditorControll.Instance.ChangeScale(200);
        // Traced for a score of 200: 200/π/2 = 31.83, sqrt = 5.642, +0.2 = 5.842, /3 = 1.947,
        // ×1.99 = 3.875.
        float scale = (Mathf.Sqrt(200 / Mathf.PI / 2) + 0.2f) / 3 * 1.99f;
        Assert.Equal(scale, BGEditorControll.Instance.scale, 4);
        // The model's scale is the scale without the 1.99 factor, 1.947.
        Assert.Equal(scale / 1.99f, player.transform.Find("Dir/Model").localScale.x, 4);
        // 3.875·4 + 1 = 16.5: the stub's w·2+1 with w equal to twice the scale.
        Assert.Equal(scale * 4 + 1, GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void ThePreviewBallStaysPutWhenTheStickGivesNoPower()
    {
        GameObject player = PreviewScene();
        Run(1);
        for (int i = 0; i < 10; i++)
        {
            // Ten steps with full power along +x move the ball past x 0.5.
            BGEditorControll.Instance.Ondrag(new Vector3(1, 0, 0));
            Run(1);
        }
        float x = player.transform.position.x;
        Assert.True(x > 0.5f);
        BGEditorControll.Instance.Ondrag(Vector3.zero);
        Run(30);
        // With zero power for 30 steps the ball is not pulled back toward its start.
        Assert.True(player.transform.position.x >= x);
    }

    [Fact]
    public void ThePreviewModelGivesOneSkinRowPerMatchingItem()
    {
        // Items name their facade as a bracketed string such as '[12]'.
        lua.DoString("DataBase = {} " +
            "function DataBase.GetSysfacade() return {{facade_id = 12, type = 1, res_name = 'Ball', mat_name = 'Mat'}, {facade_id = 13, type = 2, res_name = 'X', mat_name = 'Y'}} end " +
            "function DataBase.GetSysitems() return {{facade_id = '[12]', name = 'Red'}, {facade_id = '[12]', name = 'Blue'}, {facade_id = '[13]', name = 'No'}} end " +
            "function DataBase.GetSysmap() return {{id = 1004, name = 'Lake', lightmaps = ''}} end");
        BGEditorModel.Instance.GetData();
        Assert.Equal(2, BGEditorModel.Instance.facadeList.Count);
        // Each row is facade id, type, resource name, material name, item name; the item naming
        // facade 13 yields no row.
        Assert.Equal(new[] { "12", "1", "Ball", "Mat", "Red" }, BGEditorModel.Instance.facadeList[0]);
        Assert.Equal(new[] { "12", "1", "Ball", "Mat", "Blue" }, BGEditorModel.Instance.facadeList[1]);
        Assert.Equal(new[] { "1004", "Lake", "" }, BGEditorModel.Instance.mapList[0]);
    }

    [Fact]
    public void TheTopFoodIdsGoToTheLastZoneWhenTheZonesDoNotDivideTheIdRange()
    {
        var zones = new FoodZone[7];
        for (int i = 0; i < zones.Length; i++) zones[i] = new GameObject("zone").AddComponent<FoodZone>();
        FoodZone fz;
        // With 7 zones, the highest random food id is given to the last zone.
        FoodMgr.CalRandomFoodPos(FoodMgr.RandFoodEndID, zones, out fz);
        Assert.Same(zones[6], fz);
    }

    [Fact]
    public void FoodsOfAZoneClearedWhileSpawningDoNotStopTheOtherZonesFoods()
    {
        LoadMap();
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(181499, 181502, 0);
        // The zone is removed in the same frame as the spawn request, before any step runs.
        FoodMgr.Instance.RemoveFoodsByZoneID(1);
        Run(2);
        Assert.Null(FoodMgr.Instance.GetFood(181499));
        Assert.NotNull(FoodMgr.Instance.GetFood(181501));
        Assert.NotNull(FoodMgr.Instance.GetFood(181502));
    }

    [Fact]
    public void ClearingTheFoodsEndsATimedGenerationAlsoWhenANewOneStartsInTheSameFrame()
    {
        LoadMap();
        // Ids 1 to 30 are spread over a time of 1, so after five steps only part of them exist.
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(1, 30, 1);
        Run(5);
        Assert.NotNull(FoodMgr.Instance.GetFood(1));
        FoodMgr.Instance.ClearFoods();
        // The new generation starts in the same frame as the clear.
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(101, 102, 0);
        Run(40);
        Assert.NotNull(FoodMgr.Instance.GetFood(101));
        // None of the earlier generation's ids come back, even after 40 steps.
        Assert.All(System.Linq.Enumerable.Range(1, 30), id => Assert.Null(FoodMgr.Instance.GetFood(id)));
    }

    [Fact]
    public void ABallWithoutACollisionRangeDoesNotStopItsTeammatesEating()
    {
        LoadMap();
        FoodMgr.Instance.AddRandomFoodsByIDRangeWithinTime(1, 1, 0);
        Run(2);
        Vector3 food = FoodMgr.Instance.GetFood(1).transform.position;
        Player first = Ball(1, 7, new Vector3(15, 0, 5), 1);
        // The teammate with no collision range is far from the food; the other ball, on the same
        // account, sits on it.
        first.collisionRange = null;
        Ball(1, 8, food + new Vector3(0.5f, 0, 0), 1);
        Run(2);
        Assert.True(FoodMgr.Instance.IsAteFood(1));
    }
}
