/*
 * Tests the game's resource pipeline against a fresh temporary persistent folder and a local HTTP
 * server standing in for the update server. The pipeline covered here is asset bundle loading, the
 * reference-counted resource cache, the Lua script bundle, version-list comparison, hot-update
 * downloads with MD5 checks and retries, and UI prefab caching. Each test instance points
 * UNITY_PERSISTENT_DATA_PATH at its own folder and records error-level log messages. Dispose puts
 * back the update URLs and deletes that folder. Loads advance through RunLoads frame by frame,
 * coroutines are driven to completion by Run, and Serve places files under the cdn folder,
 * starting Cdn on first use and pointing the update URLs at it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Game.UpdateSys;
using MELRAVO.Game.Res;
using UnityEngine;
using Xunit;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

public class ResourceTests : Scene, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, and the GUID gives each instance its own folder,
    /// so no test sees another's files.
    /// </summary>
    readonly string persistent = Path.Combine(Path.GetTempPath(), "restest-" + Guid.NewGuid().ToString("N"));
    readonly string cdn;
    /// <summary>
    /// These globals are captured here so that Dispose can restore them after Serve or the
    /// unreachable-URL test overwrites them.
    /// </summary>
    readonly string updateUrl = Global.urlList.updateUrl, packageUrl = Global.urlList.updatePacakgeUrl;
    readonly List<string> errors = new List<string>();
    readonly XLogger.LogMsgCallBack onLog;
    Cdn server;

    public ResourceTests()
    {
        // Only ERROR-level messages are kept; the unreachable-URL test counts them.
        onLog = (msg, level) => { if (level == LogLevel.ERROR) errors.Add(msg); };
        XLogger.RegisterLogMsgCallBack(onLog);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
        cdn = Path.Combine(persistent, "cdn");
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.serverResVerDict);
    }

    public void Dispose()
    {
        XLogger.UnRegisterLogMsgCallBack(onLog);
        // The server is still null unless the test called Serve.
        server?.Dispose();
        Global.urlList.updateUrl = updateUrl;
        Global.urlList.updatePacakgeUrl = packageUrl;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        // The recursive delete also removes the cdn folder and any res files a test wrote.
        if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
    }

    [Fact]
    public void SimLoadABLoadsABundleOnceAndReportsAMissingOneAsFailure()
    {
        var got = new List<KeyValuePair<UnityEngine.Object, AssetBundle>>();
        ResManager.Instance.SimLoadAB("MELRAVO/Xml/GlobalResConfig", (asset, ab) => got.Add(new KeyValuePair<UnityEngine.Object, AssetBundle>(asset, ab)));
        ResManager.Instance.SimLoadAB("No/Such/Bundle", (asset, ab) => got.Add(new KeyValuePair<UnityEngine.Object, AssetBundle>(asset, ab)));
        RunLoads(5);
        Assert.Equal(2, got.Count);
        Assert.Contains("UIPreloadAtlasPathDict", ((TextAsset)got[0].Key).text);
        Assert.Equal("GlobalResConfig.assetbundle", got[0].Value.name);
        // Unload(true) frees the bundle together with the asset loaded from it.
        got[0].Value.Unload(true);
        // A missing bundle still gets its callback, with both the asset and the bundle null.
        Assert.Null(got[1].Key);
        Assert.Null(got[1].Value);
    }

    [Fact]
    public void GlobalResMgrStillCallsBackWhenItsConfigBundleFails()
    {
        // A broken hot-updated copy of the config bundle under the persistent res folder.
        string file = Path.Combine(persistent, "res", "MELRAVO/Xml/GlobalResConfig.assetbundle");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Invalid bytes make the load of this copy fail; the test only requires that the
        // completion callback still runs.
        File.WriteAllText(file, "not a bundle");
        bool called = false;
        GlobalResMgr.Instance.GenGlobalResConfig(() => called = true);
        RunLoads(5);
        Assert.True(called);
    }

    [Fact]
    public void LoadResCallsBackOncePerRequestCachesAndReleasesByReferenceCount()
    {
        const string path = "XRes/A_Common/element/grass";
        var results = new List<LoadResult>();
        ResManager.Instance.LoadRes(path, r => results.Add(r));
        ResManager.Instance.LoadRes(path, r => results.Add(r));
        ResManager.Instance.LoadRes("No/Such/Bundle", r => results.Add(r));
        RunLoads(10);
        Assert.Equal(3, results.Count);
        Assert.Single(results, r => r.item == null);
        ResItem item = results.First(r => r.item != null).item;
        Assert.All(results.Where(r => r.item != null), r => Assert.Same(item, r.item));
        Assert.Equal("GrassFace_Idle", item.res.name);
        // Two, one for each successful request; the failed request adds no reference.
        Assert.Equal(2, item.refCount);

        // The item is already cached, so this callback runs at once, without any frames.
        ResManager.Instance.LoadRes(path, r => results.Add(r));
        Assert.Equal(4, results.Count);
        Assert.Same(item, results[3].item);
        Assert.Equal(3, item.refCount);

        ResManager.Instance.DelRes(path);
        ResManager.Instance.DelRes(path);
        ResManager.Instance.Clearup();
        // The asserted counts imply that GetRes takes a reference: 3 minus two DelRes leaves 1,
        // and the lookup makes it 2. The next two DelRes bring it to 0, so Clearup frees it.
        Assert.Same(item, ResManager.Instance.GetRes(path));
        Assert.Equal(2, item.refCount);
        ResManager.Instance.DelRes(path);
        ResManager.Instance.DelRes(path);
        ResManager.Instance.Clearup();
        Assert.Null(ResManager.Instance.GetRes(path));
        Assert.Null(item.res);
    }

    [Fact]
    public void LuaFileManagerLoadsTheLuaBundleAndGivesAScriptsBytes()
    {
        bool? loaded = null;
        // The first callback argument is the success flag.
        LuaFileManager.Instance.Init((ok, param) => loaded = ok);
        RunLoads(5);
        Assert.True(loaded);
        string main = Encoding.UTF8.GetString(LuaFileManager.Instance.getLuaBytes("Zero/Lua/Main"));
        Assert.Contains("function Main()", main);
        // An unknown script yields null rather than an exception.
        Assert.Null(LuaFileManager.Instance.getLuaBytes("Zero/Lua/NoSuchScript"));
        LuaFileManager.Instance.DestroyLuaBytes();
    }

    [Fact]
    public void GameVersionMgrReadsTheLocalAndServerListsAndPicksWhatDiffers()
    {
        // Versus the server list, a differs only in the case of its MD5 and is not picked, b has a
        // new MD5 and c is new, giving 20 + 30 = 50 bytes. Package p1 changed and p2 is new,
        // giving 100 + 40 = 140, while old.zip under updatePackage_0 is left out.
        WriteLocalList("a.assetbundle,aaa,10,1\nb.assetbundle,bbb,20,1\n#version,1,0,0\n#updatePackage_1/p1.zip,p1old,100\n");
        Serve("update/GameVersion.txt", "a.assetbundle,AAA,10,1\nb.assetbundle,bbb2,20,1\nc.assetbundle,ccc,30,1\n#version,1,0,0\n" +
            "#updatePackage_1/p1.zip,p1new,100\n#updatePackage_1/p2.zip,p2,40\n#updatePackage_0/old.zip,old,70\n");
        InitVersions();

        GameVersionMgr.instance.CollectNeedToUpdateGameReses(out var reses, out int resBytes);
        Assert.Equal(new[] { "b.assetbundle", "c.assetbundle" }, reses.Select(e => e.filePath).OrderBy(p => p));
        Assert.Equal(50, resBytes);
        GameVersionMgr.instance.CollectUpdatePkgs(out var pkgs, out int pkgBytes, out int pkgTotal);
        Assert.Equal(new[] { "updatePackage_1/p1.zip", "updatePackage_1/p2.zip" }, pkgs.Select(e => e.filePath).OrderBy(p => p));
        Assert.Equal(140, pkgBytes);
        Assert.Equal(140, pkgTotal);
    }

    [Fact]
    public void AFileWithTheWrongMd5IsRetriedAndReportedFailed()
    {
        WriteLocalList("#version,1,0,0\n");
        Serve("update/XG/tips.json", "changed on the way");
        Serve("update/GameVersion.txt", "XG/tips.json,0123456789abcdef0123456789abcdef,18,3\n#version,1,0,0\n");
        InitVersions();

        var failures = new List<string>();
        // The success callback fails the test, and the failure callback records the URL it was
        // given.
        Run(GameUpdater.instance.UpdateFile("XG/tips.json", www => Assert.Fail("updated"), (url, msg) => failures.Add(url), null));
        // The reported URL carries the expected MD5 as the v query, which Cdn ignores when finding
        // the file.
        Assert.Equal(new[] { Global.urlList.updateUrl + "/XG/tips.json?v=0123456789abcdef0123456789abcdef" }, failures);
        // The first try plus each retry makes retryCount + 1 requests.
        Assert.Equal(GameUpdater.instance.retryCount + 1, server.Hits("/update/XG/tips.json"));
        // A download whose MD5 does not match is never written under the res root.
        Assert.False(File.Exists(FileUtils.resRoot + "/XG/tips.json"));
        GameVersionMgr.instance.CollectNeedToUpdateGameReses(out var reses, out _);
        // Because the file was not saved, it is still listed as needing an update.
        Assert.Single(reses);
    }

    [Fact]
    public void ResNetFileHelperDownloadsAFileAgainWhenItsCallbackAsksAgain()
    {
        Serve("net/tips.txt", "tip");
        var net = new ResNetFileHelper(server.url + "/net/");
        var got = new List<string>();
        net.GetFileContent("tips.txt", content =>
        {
            got.Add(Encoding.UTF8.GetString(content));
            // A request made from inside the first callback must go to the server again; it is not
            // answered from the first result.
            net.GetFileContent("tips.txt", again => got.Add(Encoding.UTF8.GetString(again)));
        });
        // The loop polls up to 500 times with 2 ms sleeps and stops as soon as both callbacks have
        // run.
        for (int i = 0; i < 500 && got.Count < 2; i++)
        {
            net.Update();
            RunLoads(1);
            Thread.Sleep(2);
        }
        Assert.Equal(new[] { "tip", "tip" }, got);
        Assert.Equal(2, server.Hits("/net/tips.txt"));
    }

    [Fact]
    public void AnUnreachableUrlIsRetriedAndReportedFailed()
    {
        WriteLocalList("#version,1,0,0\n");
        Serve("update/GameVersion.txt", "#version,1,0,0\n#updatePackage_1/p1.zip,0123456789abcdef0123456789abcdef,100\n");
        InitVersions();
        // FreePort's listener has already stopped, so nothing answers on this port.
        Global.urlList.updatePacakgeUrl = "http://127.0.0.1:" + FreePort() + "/package";

        var failures = new List<string>();
        Run(GameUpdater.instance.DownloadPkgAndUpdate("updatePackage_1/p1.zip", p => Assert.Fail("updated"), (url, msg) => failures.Add(url), null));
        Assert.Equal(new[] { Global.urlList.updatePacakgeUrl + "/updatePackage_1/p1.zip?v=0123456789abcdef0123456789abcdef" }, failures);
        // Every attempt logs the package download-failure error once, which gives retryCount + 1
        // messages.
        Assert.Equal(GameUpdater.instance.retryCount + 1, errors.Count(e => e.Contains("下载更新包失败")));
        GameVersionMgr.instance.CollectUpdatePkgs(out var pkgs, out _, out _);
        Assert.Single(pkgs);
    }

    [Fact]
    public void UIResMgrHandsOutAUIPrefabCountsItsUsersAndFreesItAfterRelease()
    {
        const string url = "XG/UI/Module/FirstLoad/UFirstLoadView";
        var ui = UIResMgr.Instance;
        var gos = new List<GameObject>();
        // There are three distinct delegates because ReleaseUIGO is matched by URL and delegate.
        UIResMgr.UIGOLoaded a = go => gos.Add(go), b = go => gos.Add(go), c = go => gos.Add(go);
        ui.GetUIGO(url, a, false);
        RunLoads(5);
        ui.GetUIGO(url, b, false);
        RunLoads(1);
        Assert.Equal(2, gos.Count);
        // Each request receives its own instance of the prefab.
        Assert.NotSame(gos[0], gos[1]);
        Assert.NotNull(gos[1].transform.Find("Progress/Text"));

        // One user left: the prefab stays, so a new user is served from the cache.
        ui.ReleaseUIGO(url, a);
        ui.Update();
        ui.GetUIGO(url, c, false);
        // b still holds the prefab, so c is answered within this Update without RunLoads.
        ui.Update();
        Assert.Equal(3, gos.Count);

        // No user left: it is freed, and the next user waits for a new load.
        ui.ReleaseUIGO(url, b);
        ui.ReleaseUIGO(url, c);
        ui.Update();
        ui.GetUIGO(url, a, false);
        // With no users left, the prefab was freed, and Update alone does not answer a; the load
        // takes RunLoads.
        ui.Update();
        Assert.Equal(3, gos.Count);
        RunLoads(5);
        Assert.Equal(4, gos.Count);

        // The same user takes a second prefab: it is counted for that one too and freed on its release.
        const string url2 = "XG/UI/Module/JoyStick/JoyStick";
        ui.GetUIGO(url2, a, false);
        RunLoads(5);
        ui.ReleaseUIGO(url2, a);
        ui.Update();
        ui.GetUIGO(url2, b, false);
        ui.Update();
        Assert.Equal(5, gos.Count);
        RunLoads(5);
        Assert.Equal(6, gos.Count);
        ui.ReleaseUIGO(url2, b);
        ui.ReleaseUIGO(url, a);
        // Cached prefabs are dropped so that the next test starts with an empty cache.
        ui.ForceDisposeUnusedCaches();
    }

    [Fact]
    public void UIResMgrAnswersARepeatedRequestForAMissingUIPrefabAndServesItOnceAnUpdateBringsIt()
    {
        const string url = "XG/UI/Module/Later/Later";
        var gos = new List<GameObject>();
        UIResMgr.UIGOLoaded a = go => gos.Add(go), b = go => gos.Add(go);
        UIResMgr.Instance.GetUIGO(url, a, false);
        RunLoads(5);
        UIResMgr.Instance.GetUIGO(url, a, false);
        RunLoads(5);
        // The missing prefab answers neither request.
        Assert.Empty(gos);

        // A hot update writes the bundle under the persistent res folder.
        string file = Path.Combine(persistent, "res", url + ".assetbundle");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // A known-good UI bundle is copied under the missing name.
        File.Copy(Path.Combine(Application.streamingAssetsPath, "XG/UI/Module/FirstLoad/UFirstLoadView.assetbundle"), file);
        // The earlier misses do not stick: this request finds the new file and loads it.
        UIResMgr.Instance.GetUIGO(url, b, false);
        RunLoads(5);
        // Only b's callback runs; a's earlier requests are not answered after the fact.
        Assert.NotNull(Assert.Single(gos).transform.Find("Progress/Text"));
        UIResMgr.Instance.ReleaseUIGO(url, b);
        UIResMgr.Instance.ForceDisposeUnusedCaches();
    }

    /// Frames as UMain runs them: the time helper, the resource manager and the UI resources each frame.
    static void RunLoads(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame(Frame);
            TimeHelper.Update();
            ResManager.Instance.Update();
            UIResMgr.Instance.Update();
        }
    }

    /// Runs the routine on the game's coroutine runner until it ends (downloads go on in the background).
    static void Run(IEnumerator routine)
    {
        var done = false;
        // Then wraps the routine so that a flag is set once the routine has finished on the
        // runner.
        CoroutineMgr.instance.StartCorountine(Then(routine, () => done = true));
        var clock = Stopwatch.StartNew();
        while (!done)
        {
            // A 30-second wall-clock limit makes a stuck download fail the test instead of hanging
            // it.
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "routine did not end");
            EngineLoop.RunFrame(Frame);
            // The sleep gives background download threads time to progress between frames.
            Thread.Sleep(2);
        }
    }

    static IEnumerator Then(IEnumerator routine, Action after)
    {
        yield return routine;
        // This runs only once the runner resumes past the nested routine.
        after();
    }

    void InitVersions()
    {
        GameVersionMgr.instance.isCheckVersion = true;
        Run(GameVersionMgr.instance.Init());
    }

    void WriteLocalList(string list)
    {
        // The local version list is written at the path under resRoot named by
        // GameVersionFilePath_local.
        FileUtils.CreateOrWriteTxtFile(FileUtils.resRoot + "/" + DriverCommPaths.GameVersionFilePath_local, list);
    }

    void Serve(string path, string text) { Serve(path, Encoding.UTF8.GetBytes(text)); }

    void Serve(string path, byte[] content)
    {
        string file = Path.Combine(cdn, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, content);
        // The server starts once per test; later Serve calls only add files, and the server reads
        // files anew on each request.
        if (server == null)
        {
            server = new Cdn(cdn);
            Global.urlList.updateUrl = server.url + "/update";
            Global.urlList.updatePacakgeUrl = server.url + "/package";
        }
    }

    static int FreePort()
    {
        // Port 0 lets the operating system pick a free loopback port; the listener is stopped so
        // that the caller can bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// The update server: a folder of this machine served over HTTP on 127.0.0.1 (the query is ignored).
    sealed class Cdn : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// The dictionary is concurrent because the background thread writes it while the test
        /// reads it. Keys are unescaped paths without the query.
        /// </summary>
        readonly ConcurrentDictionary<string, int> hits = new ConcurrentDictionary<string, int>();
        readonly string root;
        public readonly string url;

        public Cdn(string root)
        {
            this.root = root;
            url = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            // The thread is a background thread, so it never keeps the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Hits(string path) { return hits.TryGetValue(path, out int n) ? n : 0; }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, and the return ends the
                // thread.
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                hits.AddOrUpdate(path, 1, (k, n) => n + 1);
                // The leading slash is trimmed because Path.Combine returns a rooted second
                // argument alone, which would discard root.
                string file = Path.Combine(root, path.TrimStart('/'));
                using (var resp = ctx.Response)
                {
                    // Continue inside the using block still disposes the response, which sends the
                    // 404.
                    if (!File.Exists(file)) { resp.StatusCode = 404; continue; }
                    byte[] data = File.ReadAllBytes(file);
                    resp.ContentLength64 = data.Length;
                    resp.OutputStream.Write(data, 0, data.Length);
                }
            }
        }

        public void Dispose() { listener.Close(); }
    }
}
