/*
 * Tests the input and UI components by calling their pointer handlers directly with built
 * PointerEventData rather than through an event system, then checking positions, rotations and the
 * callbacks they fire. Every test gets a new overlay canvas centred at (640, 360), so anchored
 * positions are offsets from the screen centre. UI makes RectTransform children, and Stick builds
 * the joystick hierarchy the stick components look for. Hit raycasts through a new EventSystem to
 * see which object a click reaches, for the click-through tests. Time passes through Scene's Run;
 * with the 0.3 s double-click interval used here, two steps fall inside it and ten fall outside,
 * as the assertions rely on.
 */
using System;
using System.Collections.Generic;
using Game.UpdateSys;
using MELRAVO.Game.Control;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zero.Game.BallRole.Ball;
using Zero.UI;
using Zero.ZeroEngine.Base;

/// Joysticks, drag and click-through UI pieces, and the small UI/platform helpers.
public class InputUiTests : Scene
{
    readonly GameObject canvasGO;

    public InputUiTests()
    {
        // The game's overlay UI canvas; placed at half the screen so that, as in the engine, a
        // world position on it equals its screen point.
        canvasGO = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        canvasGO.transform.position = new Vector3(640, 360, 0);
        GameGlobal.uiCanvas = canvasGO.GetComponent<Canvas>();
        GameGlobal.uiCanvasRT = (RectTransform)canvasGO.transform;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Vectors count as equal when they are less than 0.01 apart.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
    }

    // An euler angle as -180..180.
    static float Signed(float degrees) { return degrees > 180 ? degrees - 360 : degrees; }

    static GameObject UI(string name, Transform parent, Vector2 size, Vector2 pos, params Type[] types)
    {
        var all = new List<Type> { typeof(RectTransform) };
        all.AddRange(types);
        var go = new GameObject(name, all.ToArray());
        // Parented without keeping its world position, so size and anchored position are relative
        // to the parent.
        go.transform.SetParent(parent, false);
        var rt = (RectTransform)go.transform;
        rt.sizeDelta = size;
        rt.anchoredPosition = pos;
        return go;
    }

    // A pointer event at a screen point; the mouse is put there too, since the joysticks read it.
    static PointerEventData Ped(int id, float x, float y, bool dragging = false)
    {
        InputState.mousePosition = new Vector3(x, y, 0);
        return new PointerEventData(null) { pointerId = id, position = new Vector2(x, y), dragging = dragging };
    }

    // The JoyStick prefab (a canvas with bg and bg/thumb) on the UI canvas, set up as
    // MainPlayerInput.InitJoystick does: the stick is configured while inactive, then shown.
    T Stick<T>(Action<T> configure) where T : Component
    {
        var go = UI("JoyStick", canvasGO.transform, Vector2.zero, Vector2.zero, typeof(Canvas));
        var bg = UI("bg", go.transform, Vector2.zero, Vector2.zero);
        UI("thumb", bg.transform, Vector2.zero, Vector2.zero);
        // Deactivating before AddComponent holds back the stick's start until SetActive(true),
        // after configure has set its fields.
        go.SetActive(false);
        var stick = go.AddComponent<T>();
        configure(stick);
        go.SetActive(true);
        return stick;
    }

    CustomJoyStick GameStick()
    {
        // The same settings as in the gameplay joystick test, but with a double-click interval of
        // 0.3 s.
        return Stick<CustomJoyStick>(s => { s.bgWHScale = 1; s.thumbWHScale = 1; s.thumbRadiusScale = 1; s.minDragRadiusRatio = 0.2f; s.doubleClickInterval = 0.3f; });
    }

    [Fact]
    public void GameJoystickIgnoresSmallMovesAndCanDragItsBase()
    {
        var stick = GameStick();
        int drags = 0, clicks = 0;
        stick.onDrag += d => drags++;
        stick.onClick += p => clicks++;
        Run(10);
        stick.OnPointerDown(Ped(0, 300, 200));
        // A 20-unit move stays under the drag threshold set by the 0.2 ratio, so no drag is
        // reported and the release counts as a click.
        stick.OnDrag(Ped(0, 320, 200, true));
        stick.OnPointerUp(Ped(0, 320, 200, true));
        Assert.Equal(0, drags);
        Assert.Equal(1, clicks);

        // With isDraggable at 2, dragging beyond the stick's reach pulls the base along.
        stick.isDraggable = 2;
        Run(10);
        stick.OnPointerDown(Ped(0, 300, 200));
        stick.OnDrag(Ped(0, 700, 200, true));
        // The pointer is 400 to the right; the base follows to 700 − 142.5 = 557.5, keeping the
        // pointer 142.5 away.
        Near(new Vector3(700 - 142.5f, 200, 0), stick.transform.position);
    }

    [Fact]
    public void GameJoystickFollowsOnePointerAndTellsAQuickSecondPress()
    {
        var stick = GameStick();
        var bg = stick.transform.Find("bg");
        int downs = 0, doubles = 0;
        stick.onPressDown += p => downs++;
        stick.onDoubleClick += p => doubles++;
        Run(10);
        stick.OnPointerDown(Ped(0, 300, 200));
        // A second pointer, id 1, is ignored while pointer 0 holds the stick: no move, no extra
        // press.
        stick.OnPointerDown(Ped(1, 900, 500));
        stick.OnPointerUp(Ped(1, 900, 500));
        Near(new Vector3(300, 200, 0), stick.transform.position);
        Near(Vector3.zero, bg.localPosition);
        Assert.Equal(1, downs);

        stick.OnPointerUp(Ped(0, 300, 200));
        Run(2);
        stick.OnPointerDown(Ped(0, 300, 200));
        // A press two steps after the release is a double click, reported in place of a
        // press-down.
        stick.OnPointerUp(Ped(0, 300, 200));
        Assert.Equal(new[] { 1, 1 }, new[] { downs, doubles });
        Run(10);
        // After ten steps the interval has passed, so this press counts as a plain press-down
        // again.
        stick.OnPointerDown(Ped(0, 300, 200));
        Assert.Equal(new[] { 2, 1 }, new[] { downs, doubles });
    }

    BGEditorJoyStick EditorStick()
    {
        return Stick<BGEditorJoyStick>(s => { s.bgWHScale = 1; s.thumbWHScale = 1; s.thumbRadiusScale = 1; s.minDragRadiusRatio = 0.2f; s.doubleClickInterval = 0.3f; });
    }

    [Fact]
    public void EditorJoystickShowsAtTheTouchAndGivesTheGroundDirection()
    {
        var stick = EditorStick();
        var bg = stick.transform.Find("bg");
        var dirs = new List<Vector3>();
        int clicks = 0;
        stick.onDrag += d => dirs.Add(d);
        stick.onClick += p => clicks++;
        Run(10);
        stick.OnPointerDown(Ped(0, 300, 200));
        // The editor stick moves itself to the touch point and centres its base there.
        Near(new Vector3(300, 200, 0), stick.transform.position);
        Near(Vector3.zero, bg.localPosition);
        stick.OnDrag(Ped(0, 357, 285.5f, true));
        stick.OnDrag(Ped(0, 700, 200, true));
        // Offset (57, 85.5) divided by 142.5 gives (0.4, 0, 0.6), screen y becoming ground z.
        Near(new Vector3(0.4f, 0, 0.6f), dirs[0]);
        // The 400-unit offset gives 2.8 before clamping, so the direction is cut to length 1.
        Near(new Vector3(1, 0, 0), dirs[1]);
        stick.OnPointerUp(Ped(0, 700, 200, true));
        // On release the base is moved out to x 100000 instead of being deactivated.
        Assert.Equal(100000f, bg.localPosition.x);
        Assert.Equal(0, clicks);
    }

    [Fact]
    public void EditorJoystickTellsClicksFromDoubleClicks()
    {
        var stick = EditorStick();
        int clicks = 0, doubles = 0;
        stick.onClick += p => clicks++;
        stick.onDoubleClick += p => doubles++;
        Run(10);
        for (int tap = 0; tap < 3; tap++)
        {
            stick.OnPointerDown(Ped(0, 300, 200));
            stick.OnPointerUp(Ped(0, 300, 200));
            Run(3);
        }
        // Three taps three steps apart give two clicks and one double click.
        Assert.Equal(new[] { 2, 1 }, new[] { clicks, doubles });
    }

    // Presses on a DragRotation area and drags it right by 20 screen units twice.
    static void DragRight(DragRotation area)
    {
        area.OnPointerDown(Ped(0, 600, 300));
        area.OnDrag(Ped(0, 620, 300, true));
        area.OnDrag(Ped(0, 640, 300, true));
    }

    [Fact]
    public void DragRotationTurnsTheModelStepByStepByTheHorizontalDragAboutEachAxis()
    {
        var area = UI("area", canvasGO.transform, new Vector2(400, 400), Vector2.zero).AddComponent<DragRotation>();
        area.rotationRatio = 0.5f;
        for (int axis = 0; axis <= 2; axis++)
        {
            var model = new GameObject("model");
            area.SetRotationTarget(model, axis);
            DragRight(area);
            // Each drag step turns by its own 20-unit delta: 2 × 20 × 0.5 = 20 degrees, applied as
            // −20 about each of x, y and z in turn.
            Assert.Equal(-20f, Signed(model.transform.localEulerAngles[axis]), 3);
        }
    }

    // A 300 wide pager whose content holds `pages` pages.
    static DragSwitchPage Pager(int pages, out ScrollRect scroll)
    {
        var go = new GameObject("pager", typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(300, 100);
        var content = UI("content", go.transform, new Vector2(300 * pages, 100), Vector2.zero);
        var pager = go.AddComponent<DragSwitchPage>();
        // The ScrollRect is read only after DragSwitchPage is added, which is where it comes from.
        scroll = go.GetComponent<ScrollRect>();
        scroll.content = (RectTransform)content.transform;
        scroll.vertical = false;
        return pager;
    }

    [Fact]
    public void DragSwitchPageFlickStepsOnePageAndEasesThere()
    {
        ScrollRect scroll;
        var pager = Pager(3, out scroll);
        int switched = -1;
        pager.OnSwitchPage = i => switched = i;
        pager.SetPageCount(3, 1);
        // With a second argument of 1 the content starts at normalized position 0.
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
        Run(10);
        pager.OnBeginDrag(Ped(0, 600, 300));
        Run(2);
        // A 100-unit flick to the left within two steps moves one page on and reports page 1.
        pager.OnEndDrag(Ped(0, 500, 300));
        Assert.Equal(1, switched);
        Run(60);
        // It then eases to 0.5, the middle of three pages, which sit at 0, 0.5 and 1.
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 2);
    }

    [Fact]
    public void DragSwitchPageIgnoresShortFlicksStopsAtTheEndAndSnapsSlowDrags()
    {
        ScrollRect scroll;
        var pager = Pager(3, out scroll);
        var switched = new List<int>();
        pager.OnSwitchPage = i => switched.Add(i);
        pager.SetPageCount(3, 3);
        Run(10);
        pager.OnBeginDrag(Ped(0, 600, 300));
        Run(1);
        // A 30-unit flick is too short and reports nothing.
        pager.OnEndDrag(Ped(0, 570, 300));
        pager.OnBeginDrag(Ped(0, 600, 300));
        Run(1);
        // From the last page, a long flick reports page 2 and goes no further.
        pager.OnEndDrag(Ped(0, 400, 300));
        pager.OnBeginDrag(Ped(0, 600, 300));
        scroll.horizontalNormalizedPosition = 0.3f;
        Run(10);
        // A slow drag released at 0.3 snaps to the nearest page position, 0.5, so page 1 is
        // reported.
        pager.OnEndDrag(Ped(0, 700, 300));
        Assert.Equal(new[] { 2, 1 }, switched.ToArray());
    }

    [Fact]
    public void DragSwitchPageWithOnePageKeepsItsContentInPlace()
    {
        ScrollRect scroll;
        var pager = Pager(1, out scroll);
        pager.SetPageCount(1, 1);
        Run(5);
        // With a single page the content is not moved.
        Assert.Equal(0f, scroll.content.anchoredPosition.x);
    }

    [Fact]
    public void TestJoystickMovesAndTurnsThePlayerWhileHeldThenStops()
    {
        var player = new GameObject("player");
        var cam = new GameObject("Main Camera", typeof(Camera), typeof(Roll));
        cam.tag = "MainCamera";
        var roll = cam.GetComponent<Roll>();
        roll.rollGameObject = player;
        var thumb = new GameObject("th", typeof(RectTransform));
        thumb.transform.position = new Vector3(100, 100, 0);
        var js = new GameObject("js", typeof(RectTransform)).AddComponent<TestJoystick>();
        js.jsBG = js.gameObject;
        js.jsTh = thumb;
        js.player = player;
        Run(1);
        Assert.False(roll.isRoll);

        js.OnPointerDown(Ped(0, 200, 100));
        Run(30);
        // After 30 steps held to the right, the player has moved 5 units along +x and faces yaw
        // 90.
        Near(new Vector3(5, 0, 0), player.transform.position);
        Assert.Equal(90f, player.transform.eulerAngles.y, 2);
        // The thumb is drawn 65 units toward the pointer, and the camera follows the player at a
        // height of 300.
        Near(new Vector3(165, 100, 0), thumb.transform.position);
        Near(new Vector3(5, 300, 0), cam.transform.position);
        Assert.True(roll.isRoll);

        js.OnPointerUp(Ped(0, 200, 100));
        Run(3);
        // Release stops the player where it is, puts the thumb back at its rest point and stops
        // the roll.
        Near(new Vector3(5, 0, 0), player.transform.position);
        Near(new Vector3(100, 100, 0), thumb.transform.position);
        Assert.False(roll.isRoll);
    }

    [Fact]
    public void TestButtonEventsOpensEachViewAndHidesItAfterTheCloseDelay()
    {
        var views = new GameObject[3];
        for (int i = 0; i < 3; i++) { views[i] = new GameObject("view" + i); views[i].AddComponent<Animator>(); }
        var buttons = new GameObject("buttons").AddComponent<TestButtonEvents>();
        buttons.ui_SearchFriendView = views[0];
        buttons.ui_RelationView = views[1];
        buttons.ui_GoalView = views[2];
        buttons.closeDelayTime = 0.5f;
        Run(1);
        Assert.All(views, v => Assert.False(v.activeSelf));

        var open = new Action[] { buttons.OnSearchFriendBtnClick, buttons.OnRelationBtnClick, buttons.OnGoalbtnClick };
        var close = new Action[] { buttons.OnCloseSearchFriendBtnClick, buttons.OnCloseRelationBtnClick, buttons.OnCloseGoalbtnClick };
        for (int i = 0; i < 3; i++)
        {
            open[i]();
            Assert.True(views[i].activeSelf);
            close[i]();
            Run(10);
            // Ten steps are within the 0.5 s close delay, so the view is still shown; after ten
            // more it is hidden.
            Assert.True(views[i].activeSelf);
            Run(10);
            Assert.False(views[i].activeSelf);
        }
    }

    [Fact]
    public void EtcAreaHidesItsImageAndTakesTheQuarterOfEachPresetCorner()
    {
        var parent = UI("parent", canvasGO.transform, new Vector2(800, 300), Vector2.zero);
        var go = UI("area", parent.transform, new Vector2(10, 10), Vector2.zero, typeof(Image));
        go.SetActive(false);
        var area = go.AddComponent<ETCArea>();
        area.show = false;
        go.SetActive(true);
        // With show off, the area's Image is disabled as soon as the area becomes active.
        Assert.False(go.GetComponent<Image>().enabled);

        var corners = new Dictionary<ETCArea.AreaPreset, Vector3>
        {
            { ETCArea.AreaPreset.TopRight, new Vector3(200, 75, 0) }, { ETCArea.AreaPreset.TopLeft, new Vector3(-200, 75, 0) },
            { ETCArea.AreaPreset.BottomRight, new Vector3(200, -75, 0) }, { ETCArea.AreaPreset.BottomLeft, new Vector3(-200, -75, 0) },
        };
        foreach (var c in corners)
        {
            area.ApplyPreset(c.Key);
            Assert.Equal(new Vector2(400, 150), ((RectTransform)go.transform).rect.size);
            // Each preset takes half the parent's 800 by 300 in each direction, 400 by 150,
            // centred on that quarter at ±200, ±75.
            Near(c.Value, go.transform.localPosition);
        }
    }

    [Fact]
    public void RemapMapsAValueFromOneRangeToAnother()
    {
        // 7.5 lies halfway between 5 and 10, so it maps halfway from 100 to 0, giving 50.
        Assert.Equal(50f, 7.5f.Remap(5, 10, 100, 0));
    }

    // What a click at a screen point reaches first.
    static GameObject Hit(float x, float y)
    {
        var es = new GameObject("EventSystem").AddComponent<EventSystem>();
        var hits = new List<RaycastResult>();
        // The first raycast result is the topmost object under the point.
        es.RaycastAll(new PointerEventData(es) { position = new Vector2(x, y) }, hits);
        return hits.Count > 0 ? hits[0].gameObject : null;
    }

    GuideMask Mask(out RectTransform hint)
    {
        var go = UI("mask", canvasGO.transform, Vector2.zero, Vector2.zero, typeof(GuideMask));
        var rt = (RectTransform)go.transform;
        // Stretched over the whole canvas, so the mask covers every point the tests click.
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = new Vector2(1, 1);
        rt.anchoredPosition = Vector2.zero;
        var mask = go.GetComponent<GuideMask>();
        hint = (RectTransform)UI("hint", go.transform, new Vector2(10, 10), Vector2.zero).transform;
        mask.guideImg = hint;
        return mask;
    }

    [Fact]
    public void GuideMaskOpensAHoleOverTheArrowAndLetsOnlyThoseClicksThrough()
    {
        var button = UI("button", canvasGO.transform, new Vector2(100, 50), new Vector2(-300, 100), typeof(Image));
        RectTransform hint;
        var mask = Mask(out hint);
        Run(1);
        mask.arrow = (RectTransform)button.transform;
        Run(1);
        Assert.Equal(new Vector2(-300, 100), mask.center);
        // The hint sits at the button's centre plus half its size, right and down: (−300 + 50, 100
        // − 25).
        Assert.Equal(new Vector2(-250, 75), hint.anchoredPosition);
        // Screen point (340, 460) is the canvas centre plus the button's (−300, 100), so a click
        // there reaches the button through the hole, while one outside it stops at the mask.
        Assert.Same(button, Hit(340, 460));
        Assert.Same(mask.gameObject, Hit(900, 300));

        // An arrow pinned to the top edge: the hole is centred on it.
        var rt = (RectTransform)UI("pinned", canvasGO.transform, new Vector2(100, 50), Vector2.zero, typeof(Image)).transform;
        rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 1);
        rt.anchoredPosition = new Vector2(200, 0);
        mask.arrow = rt;
        Run(1);
        // The hole is centred on the rect: the top edge at 360 less half the height, 25, gives
        // 335.
        Assert.Equal(new Vector2(200, 335), mask.center);

        // Pinned to the top-right and to the bottom-right corners: the hole is moved inward on both axes.
        rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(1, 1);
        rt.anchoredPosition = new Vector2(-200, 0);
        // The arrow is set to the button and back so the mask picks up the changed anchors, with
        // one step after each.
        mask.arrow = (RectTransform)button.transform;
        Run(1);
        mask.arrow = rt;
        Run(1);
        Vector2 topRight = mask.center;
        rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(1, 0);
        mask.arrow = (RectTransform)button.transform;
        Run(1);
        mask.arrow = rt;
        Run(1);
        // The right edge is 640 − 200 = 440, and half the width, 50, moves the centre to x 390; y
        // is ±335.
        Assert.Equal(new[] { new Vector2(390, 335), new Vector2(390, -335) }, new[] { topRight, mask.center });

        // An arrow given before the mask wakes, as a scene gives it, has its hole from the first frame.
        var holder = UI("holder", canvasGO.transform, Vector2.zero, Vector2.zero);
        holder.SetActive(false);
        var early = UI("early", holder.transform, Vector2.zero, Vector2.zero).AddComponent<GuideMask>();
        early.arrow = (RectTransform)button.transform;
        holder.SetActive(true);
        Run(1);
        // An arrow given before the mask becomes active is honoured from its first step.
        Assert.Equal(new Vector2(-300, 100), early.center);
    }

    [Fact]
    public void SpinModelTurnsItsTargetOrElseItselfByTheHorizontalDrag()
    {
        var model = new GameObject("model");
        var spin = new GameObject("spin").AddComponent<USpinModel>();
        spin.target = model.transform;
        Run(1);
        spin.OnDrag(new PointerEventData(null) { delta = new Vector2(10, 0) });
        // A 10-unit horizontal drag turns the target by −5 degrees of yaw.
        Assert.Equal(-5f, Signed(model.transform.localEulerAngles.y), 3);
        spin.target = null;
        spin.OnDrag(new PointerEventData(null) { delta = new Vector2(10, 0) });
        // With no target, the same drag turns the spin object itself.
        Assert.Equal(-5f, Signed(spin.transform.localEulerAngles.y), 3);
    }

    [Fact]
    public void AppFacadeInitCallsTheAppBackOnceItsTasksAreDone()
    {
        int calls = 0;
        AppFacade.instance.appCallBack = () => calls++;
        try { AppFacade.instance.Init(); }
        finally { AppFacade.instance.appCallBack = null; }
        Assert.Equal(1, calls);
    }

    [Fact]
    public void IgnoreClickLetsClicksThroughToWhatIsBelow()
    {
        var button = UI("button", canvasGO.transform, new Vector2(100, 50), Vector2.zero, typeof(Image));
        var cover = UI("cover", canvasGO.transform, new Vector2(400, 400), Vector2.zero, typeof(Image));
        Assert.Same(cover, Hit(640, 360));
        cover.AddComponent<IgnoreClick>();
        // Adding IgnoreClick lets the same click pass through the cover to the button beneath it.
        Assert.Same(button, Hit(640, 360));
    }

    [Fact]
    public void EasyTouchControlBuildsItsJoystickFromTheBundle()
    {
        // The joystick's bundle is loaded through ResManager, which is given the local version
        // table first.
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.localResVerDict);
        var control = EasyTouchControl.Instance;
        control.Init();
        // Five rounds of a step plus a ResManager update give the bundle load time to complete.
        for (int i = 0; i < 5; i++)
        {
            Run(1);
            ResManager.Instance.Update();
        }
        try
        {
            Assert.NotNull(control.JoyStick);
            Assert.Equal("JoyStickLayer", control.JoyStickGo.name);
            // The built JoyStickLayer is parented straight to the test's UI canvas.
            Assert.Same(canvasGO.transform, control.JoyStickGo.transform.parent);
            Assert.Equal("thumb", control.JoyStick.thumb.name);
            Assert.Same(control.JoyStickGo.transform, control.JoyStick.thumb.parent);
            Assert.NotNull(control.JoyStick.thumb.GetComponent<Image>());
        }
        finally { control.Dispose(); }
    }
}
