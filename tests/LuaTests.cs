/*
 * Runs the game's Lua bridge against live Unity objects. Each test builds a fresh LuaScriptMgr,
 * registers the wraps it needs through the raw state L or Lua's import, runs chunks with DoString
 * and calls Lua functions from C# with CallLuaFunction, then checks values on both sides. Frames
 * are advanced with Run, and Lua callbacks queued from other threads only arrive on those frames.
 * xUnit makes one instance per test, so Dispose tears the Lua state down after each test.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using MELRAVO.Game.Base;
using Servers;
using UguiExtensions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

public class LuaTests : Scene, IDisposable
{
    readonly LuaScriptMgr mgr;
    /// <summary>
    /// The raw state pointer that each wrap's Register takes; it belongs to mgr.lua, so it is only
    /// used while mgr lives.
    /// </summary>
    readonly IntPtr L;

    public LuaTests()
    {
        mgr = new LuaScriptMgr();
        L = mgr.lua.L;
    }

    public void Dispose() { LuaScriptMgr.TotalDestroy(); }

    /// As UMain's Update: the link, the loads, then the Lua side's time.
    class UMainDriver : MonoBehaviour
    {
        /// <summary>
        /// Null until the login test assigns it, so earlier frames only pump time and resource
        /// loads.
        /// </summary>
        public Launch launch;
        void Update()
        {
            if (launch != null) launch.Update();
            TimeHelper.Update();
            ResManager.Instance.Update();
            // Skipped until isRunStart is set, so frames spent loading the Lua bundle before
            // mgr.Start never call into Lua.
            if (LuaScriptMgr.isRunStart) LuaScriptMgr.Instance.Update();
        }
    }

    /// Runs frames, a millisecond of real time every ten, until done or ms of real time have passed.
    static bool RunUntil(Func<bool> done, int ms)
    {
        var clock = Stopwatch.StartNew();
        // done is checked before each frame, so a condition that is already true returns at once
        // without running a frame.
        for (int i = 0; !done(); i++)
        {
            if (clock.ElapsedMilliseconds > ms) return false;
            Run(1);
            // Sleeps on i = 0, 10, 20 and so on, which gives socket and load threads time without
            // slowing every frame.
            if (i % 10 == 0) Thread.Sleep(1);
        }
        return true;
    }

    [Fact]
    public void LuaCallsAStaticMethodAndReadsAndSetsStaticFields()
    {
        GameGlobalWrap.Register(L);
        // hasUpdate steers GetUpdateResultStr; isAllSuccessful starts true so the value Lua reads
        // can be told apart from the one it writes.
        GameGlobal.hasUpdate = true;
        GameGlobal.isAllSuccessful = true;
        // The read, the write and the call run in that order in one chunk, so the string is built
        // after Lua has set the field to false.
        var r = mgr.DoString("local before = GameGlobal.isAllSuccessful; GameGlobal.isAllSuccessful = false; return before, GameGlobal.GetUpdateResultStr()");
        Assert.Equal(true, r[0]);
        Assert.False(GameGlobal.isAllSuccessful);
        Assert.StartsWith("更新没完全成功", (string)r[1]);
    }

    [Fact]
    public void LuaReadsAndSetsFieldsOfAPushedObjectThroughItsClassAndBase()
    {
        XG_Game_Base_CollisionRangeWrap.Register(L);
        var range = new GameObject("range").AddComponent<CollisionRange>();
        range.permeability = 2;
        // r == r compares the pushed userdata with itself through the wrap; permeability 2 becomes
        // 2 * 3 = 6.
        mgr.DoString("function Grow(r) r.permeability = r.permeability * 3; return r == r, r.permeability end");
        var r = mgr.CallLuaFunction("Grow", range);
        Assert.Equal(true, r[0]);
        // Lua numbers come back as double, so 6 is checked as 6.0 here while the C# field holds 6.
        Assert.Equal(6.0, r[1]);
        Assert.Equal(6, range.permeability);
    }

    [Fact]
    public void AnArgumentErrorInAWrapComesBackAsALuaError()
    {
        XG_Game_Base_CollisionRangeWrap.Register(L);
        mgr.DoString("function Bad() return MELRAVO.Game.Base.CollisionRange.New(1) end " +
                     "function Caught() local ok, err = pcall(MELRAVO.Game.Base.CollisionRange.New, 1) return ok, err end");
        // Without pcall the error escapes the Lua function, and CallLuaFunction gives null instead
        // of throwing.
        Assert.Null(mgr.CallLuaFunction("Bad"));
        var r = mgr.CallLuaFunction("Caught");
        Assert.Equal(false, r[0]);
        Assert.Contains("CollisionRange", (string)r[1]);

        // The wraps' own errors: an argument's Lua type named whole, a field read on the class.
        r = mgr.DoString("import('XG_Game_Utils_ProtoUtils') import('Base_Net_NetData') local P = MELRAVO.Game.Utils.ProtoUtils " +
                         "return select(2, pcall(P.Angle2Dir, 'x')), select(2, pcall(P.Angle2Dir, {})), select(2, pcall(function() return Base.Net.NetData._bodyBuffer end))");
        Assert.Equal(new object[] { "bad argument #1 (number expected, got string)", "bad argument #1 (number expected, got table)", "unknown member name _bodyBuffer" }, r);
    }

    [Fact]
    public void LuaSetsFieldsAndACallbackOfAnOwnComponentThroughItsWrap()
    {
        TweenPositionWrap.Register(L);
        var mover = new GameObject("mover");
        var target = new GameObject("target");
        target.transform.position = new Vector3(3, 0, 0);
        var tween = mover.AddComponent<TweenPosition>();
        // One frame lets Unity start the new component before Lua sets it up.
        Run(1);
        mgr.DoString("function Go(t, a, b) t.duration = 0.2; t.onDisappear = function(go) Gone = go end; t:SetTweenPosition(a, b) return t.duration end");
        var r = mgr.CallLuaFunction("Go", tween, mover, target);
        // duration is a float, so 0.2 widened to double is compared to five decimal places.
        Assert.Equal(0.2, (double)r[0], 5);
        Run(10);
        // The target sits at x = 3 and the mover at 0, so past 2 means it has covered most of the
        // way.
        Assert.True(mover.transform.position.x > 2f);
        Assert.Same(mover, mgr.DoString("return Gone")[0]);
    }

    [Fact]
    public void TableArgumentsPickTheOverloadOfTheirElementsAndAreLetGoOnceRead()
    {
        var a = new GameObject("a");
        var b = new GameObject("b");
        b.transform.position = new Vector3(4, 2, -6);
        mgr.DoString("import('XG_Game_Utils_Toolkit') import('XG_Game_Utils_ProtoUtils') " +
                     "function Center(gos) local c = MELRAVO.Game.Utils.Toolkit.FindCenterPos(gos) return c.x, c.y, c.z end " +
                     "function Calls(gos, n) for i = 1, n do MELRAVO.Game.Utils.ProtoUtils.Dir2Angle({ x = 1, y = 0, z = 1 }) Center(gos) end return #debug.getregistry() end");
        var gos = new[] { a, b };
        // Casting to object passes the array as a single argument; a at the origin and b at (4, 2,
        // -6) give (2, 1, -3).
        Assert.Equal(new object[] { 2.0, 1.0, -3.0 }, mgr.CallLuaFunction("Center", (object)gos));
        object[] before = mgr.CallLuaFunction("Calls", gos, 1);
        // The registry's length after one call and after 2000 must match, so neither the array nor
        // the table passed to Dir2Angle leaves a reference behind.
        Assert.Equal(before, mgr.CallLuaFunction("Calls", gos, 2000));
    }

    [Fact]
    public void LuaSetsTheTextOfAnOwnTextAndListensToTheFittersLayout()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        var fitter = new GameObject("bubble", typeof(RectTransform)).AddComponent<WrapChildrenFitter>();
        fitter.transform.SetParent(canvas.transform, false);
        var text = new GameObject("text", typeof(RectTransform)).AddComponent<InlieText>();
        text.transform.SetParent(fitter.transform, false);
        Run(1);
        mgr.DoString("import('UnityEngine_UI_Text') import('InlieText') import('UnityEngine_Events_UnityEvent') import('UguiExtensions_WrapChildrenFitter') Laid = 0 " +
                     "function OnLaid() Laid = Laid + 1 end " +
                     "function Say(fitter, text, words) fitter.layoutGroupComplete:AddListener(OnLaid) text.text = words end " +
                     "function Quiet(fitter, text, words) fitter.layoutGroupComplete:RemoveListener(OnLaid) text.text = words end");
        mgr.CallLuaFunction("Say", fitter, text, "hello there");
        Run(1);
        Assert.Equal("hello there", text.text);
        Assert.Equal(text.preferredWidth, ((RectTransform)fitter.transform).rect.width);
        // OnLaid ran once for the layout that followed the new text.
        Assert.Equal(1.0, mgr.DoString("return Laid")[0]);
        mgr.CallLuaFunction("Quiet", fitter, text, "bye");
        Run(1);
        // After RemoveListener with the same Lua function, the fitter still follows the text but
        // Laid stays at 1.
        Assert.Equal(text.preferredWidth, ((RectTransform)fitter.transform).rect.width);
        Assert.Equal(1.0, mgr.DoString("return Laid")[0]);
    }

    [Fact]
    public void TheLuaLayersLoginKeepsLaunchRelinkingAfterEachOfSixDrops()
    {
        using (var server = new GameServer())
        {
            // The game's Lua bundle, as UMain loads and starts it.
            var driver = new GameObject("UMain").AddComponent<UMainDriver>();
            bool loaded = false;
            ResManager.Instance.resVersion.SetInfo(Game.UpdateSys.GameVersionMgr.instance.serverResVerDict);
            LuaFileManager.Instance.Init((ok, param) => loaded = ok);
            // The bundle loads over frames and reports through the Init callback; mgr.Start must
            // wait for it.
            Assert.True(RunUntil(() => loaded, 3000));
            mgr.Start();
            // Host and port are set before NetStart and before the Lua flow that OnAppInited
            // starts.
            Global.gameServerHost = "127.0.0.1";
            Global.gameServerPort = server.TcpPort;
            driver.launch = new Launch();
            driver.launch.NetStart();
            mgr.CallLuaFunction("GameCourse.OnAppInited");
            try
            {
                for (int links = 1; links <= 7; links++)
                {
                    // Each link logs in; a drop is reported at once and Launch links again.
                    Assert.True(RunUntil(() => server.Received.Count(f => f.Frame == 1 && f.Way == 2) == links && Launch.isConnected(), 5000), "link " + links);
                    // Six drops, none after the seventh link, so the last login stays up for the
                    // asserts below.
                    if (links < 7) server.DropClients();
                }
                Assert.True(Launch.isInGame);
                // One first packet per connection: the first link plus six relinks.
                Assert.Equal(7, server.FirstPackets.Length);
            }
            finally
            {
                Base.Net.AppNet.close();
                // isInGame is static and would otherwise carry into later tests.
                Launch.isInGame = false;
                LuaFileManager.Instance.DestroyLuaBytes();
            }
        }
    }

    [Fact]
    public void AStreamsAsyncReadCallsItsLuaFunctionBackOnTheMainThreadsNextFrame()
    {
        System_IO_StreamWrap.Register(L);
        // BeginRead gets a Lua table as its buffer, offset 0, count 2 and a Lua callback.
        mgr.DoString("function Read(s) return s:BeginRead({0, 0}, 0, 2, function(ar) Done = ar end, nil) end");
        var result = (IAsyncResult)mgr.CallLuaFunction("Read", new System.IO.MemoryStream(new byte[] { 1, 2 }))[0];
        Assert.True(result.AsyncWaitHandle.WaitOne(2000));
        Thread.Sleep(100);
        // Even 100 ms after the read completed, the callback has not run, because it waits for the
        // main thread.
        Assert.Null(mgr.DoString("return Done")[0]);
        Run(1);
        // One frame delivers it, with the same IAsyncResult the call returned.
        Assert.Same(result, mgr.DoString("return Done")[0]);
    }
}
