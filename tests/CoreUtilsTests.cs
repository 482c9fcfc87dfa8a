/*
 * Tests for the shared utilities: the logger, the object pool, the maths helpers, the lock-free
 * queue, byte and colour conversion, bounds, the serializer, the server clock, Lua 64-bit values
 * and small lookup tables. Each test runs on a fresh instance whose constructor turns on every log
 * level and registers OnLog, so every message the logger hands to callbacks is collected in
 * logged. Dispose unregisters the callback and puts back the level mask saved when the instance
 * was built. The pool tests use ObjectPoolManager.Instance, which persists between tests and which
 * Dispose does not reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Base.Net;
using Base.Public;
using Base.Utils;
using Game;
using Game.DataManager;
using Game.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.Game.Utils;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;
using Zero.ZeroEngine.Lua;

public class CoreUtilsTests : Scene, IDisposable
{
    /// <summary>
    /// Messages the logger passes to OnLog, in arrival order, with the level each was sent at; the
    /// logging tests index into it directly, so any extra message would shift their positions.
    /// </summary>
    readonly List<KeyValuePair<string, LogLevel>> logged = new List<KeyValuePair<string, LogLevel>>();
    /// <summary>
    /// Captured in the field initializer before the constructor changes the mask, so Dispose can
    /// restore the value the process had.
    /// </summary>
    readonly LogLevel levels = XLogger.currentLogLevels;

    public CoreUtilsTests()
    {
        XLogger.currentLogLevels = LogLevel.DEBUG | LogLevel.INFO | LogLevel.WARNING | LogLevel.ERROR | LogLevel.EXCEPT | LogLevel.CRITICAL;
        XLogger.RegisterLogMsgCallBack(OnLog);
    }

    void OnLog(string msg, LogLevel level) { logged.Add(new KeyValuePair<string, LogLevel>(msg, level)); }

    public void Dispose()
    {
        XLogger.UnRegisterLogMsgCallBack(OnLog);
        XLogger.currentLogLevels = levels;
    }

    /// <summary>
    /// Appends a fresh GUID so a message cannot match text from an earlier test or run, in the log
    /// file or in the logger's repeat filter.
    /// </summary>
    static string Unique(string text) { return text + " " + Guid.NewGuid().ToString("N"); }

    // XLogger, LogWriter, LogLevel

    [Fact]
    public void XLoggerSendsEnabledLevelsToCallbacksAndTheLogFile()
    {
        // OnLog is already registered by the constructor; the test still expects exactly two
        // entries, so this second registration must not deliver each message twice.
        XLogger.RegisterLogMsgCallBack(OnLog);
        XLogger.currentLogLevels = LogLevel.INFO | LogLevel.ERROR;
        string id = Unique("hp");
        // With only INFO and ERROR enabled, the debug and warning lines are dropped and the
        // passing assert writes nothing, which leaves two entries: the Info line and the failed
        // Assert at ERROR.
        XLogger.Debug("debug {0}", id);
        XLogger.Warning("warning {0}", id);
        XLogger.Info("{0} is {1}", id, 7);
        XLogger.Assert(true, "never");
        XLogger.Assert(false, "lost {0}", id);

        Assert.Equal(2, logged.Count);
        Assert.Equal(LogLevel.INFO, logged[0].Value);
        Assert.EndsWith(id + " is 7", logged[0].Key);
        Assert.Equal(LogLevel.ERROR, logged[1].Value);
        Assert.Contains("Assert lost " + id + " #", logged[1].Key);
        string file = Path.Combine(Application.persistentDataPath, "log", "xlogger.txt");
        // Opened with FileShare.ReadWrite so the read can succeed while the file may still be open
        // for writing.
        using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            Assert.Contains(id + " is 7", reader.ReadToEnd());
    }

    [Fact]
    public void XLoggerDropsARepeatOfOneOfTheLastTenMessages()
    {
        string id = Unique("repeat");
        // The second copy of id repeats the message just logged and is dropped. The ten distinct
        // messages then push id out of the last ten, so the final id is logged again: 1 + 10 + 1 =
        // 12 entries, with the first and last alike.
        for (int i = 0; i < 2; i++) XLogger.Info(id);
        for (int i = 0; i < 10; i++) XLogger.Info(id + i);
        XLogger.Info(id);
        Assert.Equal(12, logged.Count);
        Assert.Equal(logged[0].Key, logged[11].Key);
    }

    [Fact]
    public void XLoggerTakesInUnityLogsOnceAndReportsExceptionsToTheSdk()
    {
        string id = Unique("boom");
        XLogger.Warning(id);
        // Unity's own error arrives once, prefixed with the system-error tag. After the mask is
        // narrowed to INFO and EXCEPT, Unity's warning is dropped. The exception then produces two
        // entries: an INFO line for the SDK report and the EXCEPT line, which makes four in all.
        UnityEngine.Debug.LogError("unity " + id);
        XLogger.currentLogLevels = LogLevel.INFO | LogLevel.EXCEPT;
        UnityEngine.Debug.LogWarning("masked " + id);
        UnityEngine.Debug.LogException(new InvalidOperationException(id));

        Assert.Equal(4, logged.Count);
        Assert.Equal(LogLevel.WARNING, logged[0].Value);
        Assert.StartsWith(" [SYS_ERROR]: unity " + id, logged[1].Key);
        Assert.Equal(LogLevel.INFO, logged[2].Value);
        Assert.Contains("sdkCall: reportException&InvalidOperationException: " + id + "&", logged[2].Key);
        Assert.Equal(LogLevel.EXCEPT, logged[3].Value);
    }

    // ObjectPool

    class Bullet : IPoolItem
    {
        public object[] resetWith;
        public int releases;
        public void Reset(params object[] args) { resetWith = args; }
        public void Release() { releases++; }
    }

    /// <summary>
    /// A type of its own, so the fifty-item cap is counted apart from the Bullet pool.
    /// </summary>
    class Spark : Bullet { }

    [Fact]
    public void PoolGivesBackAPutObjectOnceResetWithTheCallersArguments()
    {
        var pool = ObjectPoolManager.Instance;
        // The pool starts empty for Bullet, so GetObject returns null rather than creating one.
        Assert.Null(pool.GetObject<Bullet>());
        var bullet = new Bullet();
        pool.PutObject(bullet);
        // PutObject calls Release once when the item goes in, and GetObject passes its arguments
        // to Reset on the way out; the item can be taken only once.
        Assert.Equal(1, bullet.releases);
        Assert.Same(bullet, pool.GetObject<Bullet>("red", 3));
        Assert.Equal(new object[] { "red", 3 }, bullet.resetWith);
        Assert.Null(pool.GetObject<Bullet>());
    }

    [Fact]
    public void PoolKeepsAtMostFiftyObjectsOfAType()
    {
        var pool = ObjectPoolManager.Instance;
        // Fifty-one items go in but only fifty come back, so the fifty-first is not kept.
        for (int i = 0; i < 51; i++) pool.PutObject(new Spark(), DisposeType.UserDispose, 0);
        int got = 0;
        while (pool.GetObject<Spark>() != null) got++;
        Assert.Equal(50, got);
    }

    // MathUtils

    [Fact]
    public void FakeRandomIsFixedByItsInputsEvenWhenTheirSumIsNegative()
    {
        var kind = default(FAKE_RAND_TYPE);
        // The expected values are pinned as they stand. Passing ulong.MaxValue as the fifth input
        // covers the case the test name calls a negative sum, and the last assert checks that
        // equal inputs give equal results.
        Assert.Equal(13, MathUtils.getFakeRandom(0, 0, 0, 0, 0, 0, 0, kind));
        Assert.Equal(59, MathUtils.getFakeRandom(0, 0, 0, 0, ulong.MaxValue, 0, 0, kind));
        Assert.Equal(MathUtils.getFakeRandom(5, 9, 2, 1, 77, 88, 3, kind), MathUtils.getFakeRandom(5, 9, 2, 1, 77, 88, 3, kind));
    }

    [Fact]
    public void ChancesAndRandomPositionsStayInTheirBounds()
    {
        // getChanceFix(50, 10, 30) is pinned at 20.
        Assert.Equal(20, MathUtils.getChanceFix(50, 10, 30));
        // Two thousand draws are made because each check holds only in bounds. A chance of 0 never
        // hits and 100 always does, and each random position stays within ±2 on x and z with y at
        // 0.
        for (int i = 0; i < 2000; i++)
        {
            Assert.False(MathUtils.getChanceInt(0));
            Assert.True(MathUtils.getChanceInt(100));
            Vector3 p = MathUtils.getRandomPos(2f);
            Assert.True(Mathf.Abs(p.x) <= 2f && p.y == 0f && Mathf.Abs(p.z) <= 2f);
        }
    }

    [Fact]
    public void BoxCheckFindsTargetsInTheRectangleAlongTheAngle()
    {
        Vector3 o = Vector3.zero;
        // With the angle at 90 the box runs along +x. A target at x 3 with z 0.5 is inside
        // whatever its y (9 here), z 2 is out to the side, and x 6 is past the far end. A target
        // at x −3 counts only when the last flag is false.
        Assert.True(MathUtils.isInBoxCheck(new Vector3(3, 9, 0.5f), o, 90f, 2f, 5f, 0.5f, true));
        Assert.False(MathUtils.isInBoxCheck(new Vector3(3, 0, 2), o, 90f, 2f, 5f, 0.5f, true));
        Assert.False(MathUtils.isInBoxCheck(new Vector3(6, 0, 0), o, 90f, 2f, 5f, 0.5f, true));
        Assert.True(MathUtils.isInBoxCheck(new Vector3(-3, 0, 0), o, 90f, 2f, 5f, 0.5f, false));
        Assert.False(MathUtils.isInBoxCheck(new Vector3(-3, 0, 0), o, 90f, 2f, 5f, 0.5f, true));
    }

    // LockFreeQueue

    [Fact]
    public void QueueKeepsOrderAcrossTheRingAndMakesAFullQueueWait()
    {
        // Capacity 3: after 1 is taken, 3 and 4 wrap around the ring and fill it with 2, 3, 4.
        // Enqueue(5) then blocks until Dequeue frees a slot, and the items still come out in
        // order. Dequeue on an empty queue returns default(int), 0.
        var q = new LockFreeQueue<int>(3);
        q.Enqueue(1); q.Enqueue(2);
        Assert.Equal(1, q.Dequeue());
        q.Enqueue(3); q.Enqueue(4);
        var writer = new Thread(() => q.Enqueue(5));
        writer.Start();
        Assert.False(writer.Join(100));
        Assert.Equal(2, q.Dequeue());
        Assert.True(writer.Join(2000));
        Assert.Equal(new[] { 3, 4, 5 }, new[] { q.Dequeue(), q.Dequeue(), q.Dequeue() });
        Assert.True(q.IsEmpty());
        Assert.Equal(0, q.Dequeue());
    }

    // ColorUtils

    [Fact]
    public void ColorTextIsClosedByItsTagAndColoursMapFromBytes()
    {
        Assert.Equal("[ff0000]hp 100[-]", ColorUtils.GetColorText("[ff0000]", "hp 100"));
        // Each byte is divided by 255 to give the float channel, with alpha 1.
        Assert.Equal(new Color(1f, 128 / 255f, 0f, 1f), ColorUtils.GetColor(255, 128, 0));
    }

    // ByteUtil

    [Fact]
    public void NumbersGoToBigEndianBytesAndBackAndThoseThatDoNotFitAreNotWritten()
    {
        // Big-endian: the most significant byte is written first.
        Assert.Equal(new byte[] { 1, 2, 3 }, ByteUtil.Number2Bytes(0x010203, 3));
        Assert.Equal(0x010203, ByteUtil.Byte2Int(new byte[] { 1, 2, 3 }));
        var frame = new byte[5];
        // 258 is 0x0102, so bytes 1 and 2 land at indices 1–2, and 0x0304 fills indices 3–4.
        ByteUtil.Number2Bytes(258, frame, 1, 2);
        ByteUtil.UShort2Bytes(0x0304, frame, 3);
        Assert.Equal(new byte[] { 0, 1, 2, 3, 4 }, frame);
        Assert.Equal(0x0102, ByteUtil.Bytes2UShort(new byte[] { 1, 2 }));
        // Numbers that do not fit the array are not written.
        ByteUtil.Number2Bytes(258, frame, 4, 2);
        ByteUtil.UShort2Bytes(258, frame, 4);
        Assert.Equal(new byte[] { 0, 1, 2, 3, 4 }, frame);
    }

    // BoundsHelper

    [Fact]
    public void MeshObjectIsInABoxWhenItsRendererBoundsMeetIt()
    {
        var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.position = new Vector3(5, 0, 0);
        // The unit cube at x 5 spans 4.5–5.5. A box of size 2 at the origin (−1 to 1) misses it,
        // while one centred at 4 (3 to 5) overlaps it. An object with no renderer counts as
        // outside.
        Assert.False(BoundsHelper.MeshObjInBox(new Bounds(Vector3.zero, Vector3.one * 2), cube));
        Assert.True(BoundsHelper.MeshObjInBox(new Bounds(new Vector3(4, 0, 0), Vector3.one * 2), cube));
        var empty = new GameObject("empty");
        Assert.False(BoundsHelper.MeshObjInBox(new Bounds(Vector3.zero, Vector3.one * 2), empty));
    }

    // SerializerUtils

    [Fact]
    public void FileListSavedWithSerializeIsReadBackByBinaryDeserialize()
    {
        string path = Path.Combine(Application.temporaryCachePath, "filelist.bin");
        var list = new List<string> { "XG/Raw/a.txt", "XG/Raw/b.bytes" };
        SerializerUtils.Serialize(list, path);
        Assert.Equal(list, (List<string>)SerializerUtils.binaryDerialize(File.ReadAllBytes(path)));
    }

    [Fact]
    public void SerializerLogsBadInputInsteadOfThrowing()
    {
        string path = Path.Combine(Application.temporaryCachePath, "nothing.bin");
        // The file is deleted first so its absence afterwards is down to Serialize(null).
        File.Delete(path);
        SerializerUtils.Serialize(null, path);
        Assert.False(File.Exists(path));
        // Neither bad call throws. The null value writes no file and the three junk bytes give
        // null, and each failure logs one ERROR, making two.
        Assert.Null(SerializerUtils.binaryDerialize(new byte[] { 1, 2, 3 }));
        Assert.Equal(2, logged.FindAll(l => l.Value == LogLevel.ERROR).Count);
    }

    // ServerTime

    [Fact]
    public void ServerTimeAndRunTimeEachGrowFromTheirOwnLastPush()
    {
        var server = new ServerTime();
        server.curServerTime = 1000;
        // The expected values fit frames of 1/30 s. The 90 frames since the server time was set
        // add 3 to 1000, while the 30 frames since the run time was set add 1000 to 5000, so each
        // value counts from its own setter.
        Run(60);
        server.curServerRunTime = 5000;
        Run(30);
        Assert.Equal(1003u, server.curServerTime);
        Assert.Equal(6000u, server.curServerRunTime);
        server.curNetDelayMTime = 1999;
        // The delay in milliseconds is reported in whole seconds, so 1999 gives 1.
        Assert.Equal(1u, server.curNetDelayTime);
    }

    // LuaUInt64

    [Fact]
    public void LuaUInt64SplitsIntoHalvesAndJoinsBack()
    {
        // 0x100000005 splits into a high word of 1 and a low word of 5. The decimal-string
        // constructor covers the full 64-bit range.
        var v = new LuaUInt64(0x100000005UL);
        Assert.Equal(1u, v.highValue);
        Assert.Equal(5u, v.lowValue);
        Assert.Equal(ulong.MaxValue, LuaUInt64.Convert2UInt64(new LuaUInt64("18446744073709551615")));
    }

    // TypeUtils

    [Fact]
    public void JobsMapToTheirPrefabNames()
    {
        Assert.Equal("J_Y_Gailun", TypeUtils.GetJobPrefabNameByJob(1));
        Assert.Equal("J_Y_FireMage", TypeUtils.GetJobPrefabNameByJob(2));
        Assert.Equal("J_Y_GurneyAvril", TypeUtils.GetJobPrefabNameByJob(3));
        // Any job without a prefab name gives the empty string.
        Assert.Equal("", TypeUtils.GetJobPrefabNameByJob(4));
    }

    // GameGlobal

    [Fact]
    public void UpdateReportTellsNoUpdateSuccessOrEachFailure()
    {
        // Resets the static update flags and the failure list, so the test starts from no update;
        // they are reset again at the end for other tests.
        GameGlobal.ResetAboutUpdateInfo();
        Assert.Equal("没有更新", GameGlobal.GetUpdateResultStr());
        GameGlobal.hasUpdate = true;
        Assert.Equal("更新全部成功", GameGlobal.GetUpdateResultStr());
        GameGlobal.isAllSuccessful = false;
        GameGlobal.downloadFailedInfoList.Add("a.assetbundle");
        // When not every update succeeded, the report gives the failure count and then lists each
        // failed item on its own line.
        Assert.Equal("更新没完全成功（失败数：1），相关信息如下：\na.assetbundle\n", GameGlobal.GetUpdateResultStr());
        GameGlobal.ResetAboutUpdateInfo();
    }

    // ZhenlongQijuUtils

    [Fact]
    public void BoardIdsMapToCellsAndTheirNeighbours()
    {
        var pos = ZhenlongQijuUtils.getQijuPos(10);
        // The expected positions fit rows of five ids. Id 10 is at (2, 5), and the neighbours of 8
        // are 7 and 9 in its row (±1) with 13 and 3 in the rows below and above (±5). Id 1, at a
        // corner, has only 2 and 6.
        Assert.Equal(new[] { 2, 5 }, new[] { pos.x, pos.y });
        for (int id = 1; id <= 30; id++)
        {
            var p = ZhenlongQijuUtils.getQijuPos(id);
            Assert.Equal(id, ZhenlongQijuUtils.GetIdFromPos(p.x, p.y));
        }
        Assert.Equal(new List<int> { 2, 6 }, ZhenlongQijuUtils.GetNearPosId(1));
        Assert.Equal(new List<int> { 7, 9, 13, 3 }, ZhenlongQijuUtils.GetNearPosId(8));
    }
}
