/*
 * Builds each UI under one screen-centred canvas and drives it with Mouse and Drag. Each of these
 * sets the test input's mouse and runs one frame, so the event system turns it into pointer
 * events. Lua-facing tests register the wraps they need on L, run Lua that sets callbacks or
 * adapters, and read results through CallLuaFunction or DoString. Lua numbers come back as doubles
 * and nil as null. The list tests share LuaList, which queues prefab rows for a Lua adapter, and
 * Shown, which reads what the list shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UguiExtensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// The game's own UI components and list view, driven by the mouse through the event system and by
/// Lua through their wraps.
public class UiTests : Scene, IDisposable
{
    readonly GameObject canvasGO;
    readonly LuaScriptMgr mgr;
    readonly IntPtr L;

    public UiTests()
    {
        // An overlay canvas placed at half the screen, so a point on it is its screen point.
        canvasGO = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        canvasGO.transform.position = new Vector3(640, 360, 0);
        // Without an EventSystem no pointer event reaches the components.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        mgr = new LuaScriptMgr();
        L = mgr.lua.L;
    }

    /// <summary>
    /// xUnit makes and disposes an instance per test, so each test's Lua manager is torn down
    /// before the next test builds its own.
    /// </summary>
    public void Dispose() { LuaScriptMgr.TotalDestroy(); }

    /// <summary>
    /// With a new RectTransform's centred anchors, size is the width and height and pos is the
    /// offset from the parent's centre. SetParent with false keeps these local values, and a null
    /// parent leaves the object at the scene root.
    /// </summary>
    static GameObject UI(string name, Transform parent, Vector2 size, Vector2 pos, params Type[] types)
    {
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        go.transform.SetParent(parent, false);
        var rt = (RectTransform)go.transform;
        rt.sizeDelta = size;
        rt.anchoredPosition = pos;
        return go;
    }

    // The mouse at a screen point, its button held or not, for one frame of the event system.
    static void Mouse(float x, float y, bool down)
    {
        InputState.mousePosition = new Vector3(x, y, 0);
        InputState.SetMouseButton(0, down);
        Run(1);
    }

    // A press at a point, moved by (dx, dy) in steps of a frame each, then released.
    static void Drag(float x, float y, float dx, float dy, int steps)
    {
        Mouse(x, y, true);
        // Example: Drag(640, 360, 0, 60, 3) presses at y 360, moves to 380, 400 and 420, and
        // releases at 420.
        for (int i = 1; i <= steps; i++) Mouse(x + dx * i / steps, y + dy * i / steps, true);
        Mouse(x + dx, y + dy, false);
    }

    [Fact]
    public void UpMoveCancelEventCancelsWhenThePointerRisesPastItsThreshold()
    {
        // At the canvas centre this 200 by 200 image spans x 540 to 740 and y 260 to 460, which
        // covers every point the test uses.
        var talk = UI("talk", canvasGO.transform, new Vector2(200, 200), Vector2.zero, typeof(Image)).AddComponent<UpMoveCancelEvent>();
        int downs = 0, ups = 0, cancels = 0;
        talk.OnPointerDownCallback = () => downs++;
        talk.OnPointerUpCallback = () => ups++;
        talk.OnCancelEvent = () => cancels++;
        Run(1);

        Mouse(640, 360, true);
        Mouse(640, 300, true);
        // After dipping to 300, the pointer rises to 390, which is 90 above its lowest point,
        // without a cancel.
        Mouse(640, 390, true);
        Assert.Equal(0, cancels);
        // At 410, 110 above the lowest point, the cancel fires, and the release that follows
        // counts no up.
        Mouse(640, 410, true);
        Mouse(640, 410, false);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { downs, ups, cancels });

        // A straight rise of 60 from the press, in steps of 20, adds a down and an up but no
        // cancel.
        Drag(640, 360, 0, 60, 3);
        Assert.Equal(new[] { 2, 1, 1 }, new[] { downs, ups, cancels });
    }

    [Fact]
    public void PointerDownEventTellsAClickFromALongPress()
    {
        PointerDownEventWrap.Register(L);
        var plus = UI("plus", canvasGO.transform, new Vector2(100, 100), Vector2.zero, typeof(Image)).AddComponent<PointerDownEvent>();
        // Listen keeps the counts in a global table n, and Counts returns them as four values.
        mgr.DoString(@"
            function Listen(e)
                n = { down = 0, up = 0, click = 0, pressed = 0 }
                e.clickOrPressedTime = 0.5
                e.interval = 0.2
                e.OnPointerDownCallback = function() n.down = n.down + 1 end
                e.OnPointerUpCallback = function() n.up = n.up + 1 end
                e.OnPointerClickCallback = function() n.click = n.click + 1 end
                e.OnPointerPressedCallback = function() n.pressed = n.pressed + 1 end
            end
            function Counts() return n.down, n.up, n.click, n.pressed end");
        mgr.CallLuaFunction("Listen", plus);
        Run(1);

        Mouse(640, 360, true);
        Run(5);
        Mouse(640, 360, false);
        // A short hold counts as a click, with no pressed callback.
        Assert.Equal(new object[] { 1.0, 1.0, 1.0, 0.0 }, mgr.CallLuaFunction("Counts"));

        Mouse(640, 360, true);
        Assert.True(plus.isPointDown);
        Run(28);
        Mouse(640, 360, false);
        // The long hold adds no click but three pressed callbacks.
        Assert.Equal(new object[] { 2.0, 2.0, 1.0, 3.0 }, mgr.CallLuaFunction("Counts"));
        Assert.False(plus.isPointDown);
    }

    [Fact]
    public void ScrollSnapSnapsADragToThePageAndPagesOnFromLua()
    {
        UnityEngine_UI_Extensions_ScrollSnapWrap.Register(L);
        var go = UI("pages", canvasGO.transform, new Vector2(300, 200), Vector2.zero, typeof(Image), typeof(ScrollRect));
        var content = UI("content", go.transform, new Vector2(300, 200), Vector2.zero);
        for (int i = 0; i < 4; i++) UI("page" + i, content.transform, Vector2.zero, Vector2.zero);
        var scroll = go.GetComponent<ScrollRect>();
        scroll.content = (RectTransform)content.transform;
        scroll.vertical = false;
        var snap = go.AddComponent<ScrollSnap>();
        snap.pageTipText = UI("tip", canvasGO.transform, new Vector2(100, 30), new Vector2(0, -150), typeof(Text)).GetComponent<Text>();
        // Page returns the zero-based current page after resetting, after paging on, or, for any
        // other how, after doing neither.
        mgr.DoString("function Page(s, how) if how == 'reset' then s:ResetPage() elseif how == 'next' then s:NextScreen() end return s:CurrentPage() end");
        Run(1);
        Assert.Equal(0.0, mgr.CallLuaFunction("Page", snap, "reset")[0]);
        // The tip shows the page one-based, over the page count.
        Assert.Equal("1/4", snap.pageTipText.text);
        float first = scroll.content.anchoredPosition.x;

        // Dragging 200 left and then letting it settle snaps to the next page, exactly one page
        // width (300) left of the start.
        Drag(640, 360, -200, 0, 20);
        Run(60);
        Assert.Equal(1.0, mgr.CallLuaFunction("Page", snap, "")[0]);
        Assert.Equal(first - 300f, scroll.content.anchoredPosition.x, 1);
        Assert.Equal("2/4", snap.pageTipText.text);

        // The centred content grew to its four pages: each page still lands a whole page on.
        for (int page = 2; page < 4; page++)
        {
            // Each NextScreen moves exactly one page on, so page 3 sits 900 left of the start.
            mgr.CallLuaFunction("Page", snap, "next");
            Run(60);
            Assert.Equal((double)page, mgr.CallLuaFunction("Page", snap, "")[0]);
            Assert.Equal(first - 300f * page, scroll.content.anchoredPosition.x, 1);
        }
        Assert.Equal("4/4", snap.pageTipText.text);
    }

    // A list row as the Lua side makes it from its prefab: a WidgetMgr whose widget 0 is its text.
    static RectTransform Row(int i)
    {
        // The row is made unparented; the list places the view under its content, where Shown and
        // Find look for it.
        var row = UI("row" + i, null, new Vector2(200, 30), Vector2.zero);
        var text = UI("text", row.transform, new Vector2(200, 30), Vector2.zero, typeof(Text));
        // This Text is the widget that SetText(0, ...) fills and that Shown reads.
        row.AddComponent<WidgetMgr>().widgets.Add(text.transform);
        return (RectTransform)row.transform;
    }

    // A vertical list 100 high over 30 high rows, whose adapter's callbacks are Lua functions.
    ListView LuaList(out RectTransform content)
    {
        UguiExtensions_BaseAdapterWrap.Register(L);
        UguiExtensions_AbstractListViewWrap.Register(L);
        UguiExtensions_ListViewWrap.Register(L);
        BaseItemViewWrap.Register(L);
        UnityEvent_boolWrap.Register(L);
        var go = UI("list", canvasGO.transform, new Vector2(200, 100), Vector2.zero, typeof(Image));
        var list = go.AddComponent<ListView>();
        content = (RectTransform)UI("content", go.transform, new Vector2(200, 100), Vector2.zero).transform;
        // UI added no ScrollRect, so this one comes with the ListView.
        var scroll = go.GetComponent<ScrollRect>();
        scroll.content = content;
        scroll.horizontal = false;
        // Without inertia the content stops where a drag leaves it.
        scroll.inertia = false;
        // getViewAction hands out the next queued row for each view the list asks for and counts
        // it in made. processViewAction reads names[pos + 1] because pos is zero-based and Lua
        // tables are one-based. getCountAction follows names, so replacing names changes the
        // count.
        mgr.DoString(@"
            Rows, made = {}, 0
            function AddRow(r) Rows[#Rows + 1] = r end
            names = { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j' }
            adapter = UguiExtensions.BaseAdapter.New()
            adapter.getCountAction = function() return #names end
            adapter.getViewAction = function(pos, list)
                made = made + 1
                local v = BaseItemView.New()
                v.ItemRectTransform = Rows[made]
                return v
            end
            adapter.processViewAction = function(pos, view, list) view:SetText(0, names[pos + 1]) end
            function Show(list) list:SetBaseAdapter(adapter) end
            function Made() return made end");
        for (int i = 1; i <= 6; i++) mgr.CallLuaFunction("AddRow", Row(i));
        Run(1);
        return list;
    }

    // The texts of the rows showing, from the top.
    static string[] Shown(RectTransform content)
    {
        var rows = new List<RectTransform>();
        for (int i = 0; i < content.childCount; i++)
            if (content.GetChild(i).gameObject.activeSelf) rows.Add((RectTransform)content.GetChild(i));
        // A higher anchoredPosition.y is higher up, so descending order reads the rows from the
        // top.
        return rows.OrderByDescending(r => r.anchoredPosition.y).Select(r => r.GetComponent<WidgetMgr>().widgets[0].GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ListViewShowsTheLuaAdaptersItemsInViewReusesTheirViewsAndRefreshes()
    {
        RectTransform content;
        var list = LuaList(out content);
        mgr.CallLuaFunction("Show", list);
        Run(1);
        // Rows are 30 high in a view 100 high, so a to d show, d only in part; the content holds
        // all ten rows, 300 in total.
        Assert.Equal(new[] { "a", "b", "c", "d" }, Shown(content));
        Assert.Equal(300f, content.rect.height);
        // row2, the second view made, holds b, which spans 30 to 60 below the top, so its centre
        // is at -45.
        Assert.Equal(-45f, content.Find("row2").GetComponent<RectTransform>().anchoredPosition.y);

        // The first step starts the drag, as the event system's drag threshold has it.
        Drag(640, 360, 0, 78, 6);
        Run(2);
        // 78 less the 13 of the starting step leaves 65.
        Assert.Equal(65f, content.anchoredPosition.y, 1);
        // The view now covers 65 to 165 below the content top: items 2 (c, 60 to 90) through 5 (f,
        // 150 to 180).
        Assert.Equal(new[] { "c", "d", "e", "f" }, Shown(content));
        Assert.Equal(2, list.FirstPosition);
        // Five views at most (a view of 100 can show parts of five rows of 30) for the ten items.
        Assert.Equal(5.0, mgr.CallLuaFunction("Made")[0]);

        // Three rows of 30 fit in the view, and the refresh returns the content to the top.
        mgr.DoString("names = { 'x', 'y', 'z' } adapter:RefreshAllItem()");
        Run(2);
        Assert.Equal(new[] { "x", "y", "z" }, Shown(content));
        Assert.Equal(0f, content.anchoredPosition.y, 1);
        // RefreshCurrentItem refills the showing views with no frame run, and no refresh asked for
        // a new view.
        mgr.DoString("names[2] = 'Y' adapter:RefreshCurrentItem()");
        Assert.Equal(new[] { "x", "Y", "z" }, Shown(content));
        Assert.Equal(5.0, mgr.CallLuaFunction("Made")[0]);
    }

    [Fact]
    public void AListOfTwoViewTypesShowsEachRowInItsTypesLayoutAndReusesBoth()
    {
        RectTransform content;
        var list = LuaList(out content);
        // Every third item is a header, made from its own prefab.
        mgr.DoString(@"
            Heads, heads = {}, 0
            function AddHead(r) Heads[#Heads + 1] = r end
            adapter.getItemViewTypeAction = function(pos) return pos % 3 == 0 and 1 or 0 end
            adapter.getViewAction = function(pos, list)
                local v = BaseItemView.New()
                if pos % 3 == 0 then heads = heads + 1 v.ItemRectTransform = Heads[heads]
                else made = made + 1 v.ItemRectTransform = Rows[made] end
                return v
            end
            function Scroll(list, first) list.FirstPosition = first end
            function Made() return made, heads end");
        for (int i = 1; i <= 4; i++) { var head = Row(i); head.name = "head" + i; mgr.CallLuaFunction("AddHead", head); }
        mgr.CallLuaFunction("Show", list);
        // At each first position every showing view must hold an item of its own type, judged by
        // the name of the queue its view came from.
        foreach (int first in new[] { 3, 6, 2, 0 })
        {
            mgr.CallLuaFunction("Scroll", list, first);
            Run(1);
            for (int i = 0; i < content.childCount; i++)
            {
                Transform view = content.GetChild(i);
                if (!view.gameObject.activeSelf) continue;
                bool header = "adgj".Contains(view.GetComponent<WidgetMgr>().widgets[0].GetComponent<Text>().text);
                Assert.Equal(header, view.name.StartsWith("head"));
            }
        }
        Assert.Equal(new[] { "a", "b", "c", "d" }, Shown(content));
        // Three plain views and two header views covered every position, so views of each type
        // were reused.
        Assert.Equal(new object[] { 3.0, 2.0 }, mgr.CallLuaFunction("Made"));
    }

    [Fact]
    public void AListenerLuaAddsToAListArrowLuaCanRemoveAgain()
    {
        RectTransform content;
        var list = LuaList(out content);
        mgr.DoString(@"
            seen = {}
            function OnArrow(shown) seen[#seen + 1] = shown end
            function Watch(list) list.bottomOrRightArrow:AddListener(OnArrow) end
            function Unwatch(list) list.bottomOrRightArrow:RemoveListener(OnArrow) end");
        mgr.CallLuaFunction("Watch", list);
        mgr.CallLuaFunction("Show", list);
        // Ten items overflow the view, so Show calls the listener once, with true.
        Assert.Equal(new object[] { true, null }, mgr.DoString("return seen[1], seen[2]"));
        mgr.CallLuaFunction("Unwatch", list);
        mgr.DoString("names = { 'x' } adapter:RefreshAllItem()");
        Assert.Equal(new[] { "x" }, Shown(content));
        // With the listener removed, refreshing to one item adds nothing to seen.
        Assert.Equal(new object[] { 1.0 }, mgr.DoString("return #seen"));
    }
}
