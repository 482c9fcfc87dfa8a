/*
 * Exercises path queries on small text grids loaded into the static AStarPathManager, the camera
 * follow and shake, a QR round trip through ZXing, Lua's chat colour formatting and the skill and
 * AI loaders. Two path tests check that PathFindingUtils and the manager's own methods agree on
 * the same grid. Because the grid sits on static state, Dispose clears it after every test.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Utils;
using Game.Manager;
using LuaInterface;
using Pathfinding;
using UnityEngine;
using Xunit;
using Zero.Game.AI;
using Zero.Game.Skill;
using Zero.Game.Utils;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

public class ZeroTests : Scene, IDisposable
{
    // The path manager and PathFindingUtils are static: no grid is left for the next test.
    public void Dispose() { AStarPathManager.Instance.SetGraphNone(); }

    /// <summary>
    /// Joins the rows with newlines and loads the UTF-8 bytes as the graph: a header line, then one
    /// text row per grid row with '#' for a blocked cell.
    /// </summary>
    static void LoadGrid(params string[] lines)
    {
        AStarPathManager.Instance.SetGraphData(Encoding.UTF8.GetBytes(string.Join("\n", lines)));
    }

    [Fact]
    public void PathFindingUtilsSnapsToTheNearestWalkableCellAndReportsALineHit()
    {
        // Cells (3, 1) and (4, 1) are blocked.
        LoadGrid("grid 6 3 1 3 0 1.5",
                 "......",
                 "...##.",
                 "......");
        var inWall = new Vector3(3.6f, 0, 1.8f);
        Assert.False(PathFindingUtils.isWalkable(inWall));
        // (3.6, 1.8) lies in blocked cell (3, 1); the nearest walkable point is 0.2 away on the
        // edge of cell (3, 2), so x is kept and z becomes 2.
        var snapped = PathFindingUtils.getWalkablePos(inWall);
        Assert.True(PathFindingUtils.isWalkable(snapped));
        Assert.Equal(3.6f, snapped.x, 3);
        Assert.Equal(2f, snapped.z, 2);

        var a = new Vector3(0.5f, 0, 1.5f);
        Assert.True(PathFindingUtils.hasLineBlock(a, new Vector3(5.5f, 0, 1.5f)));
        // Along row 1 from x 0.5, the line first meets the wall at x 3, the near edge of cell 3,
        // and z is unchanged.
        var hit = PathFindingUtils.getLineHitPos(a, new Vector3(5.5f, 0, 1.5f));
        Assert.Equal(3f, hit.x, 3);
        Assert.Equal(1.5f, hit.z, 3);
        var clear = new Vector3(5.5f, 0, 0.5f);
        Assert.False(PathFindingUtils.hasLineBlock(new Vector3(0.5f, 0, 0.5f), clear));
        // On row 0 nothing blocks, so the hit position is the end point itself.
        Assert.Equal(clear, PathFindingUtils.getLineHitPos(new Vector3(0.5f, 0, 0.5f), clear));
    }

    [Fact]
    public void SmoothFollowManagerFollowsItsPivotAndShakes()
    {
        var cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        var follow = cam.AddComponent<SmoothFollowManager>();
        // Every frame of this test runs the engine, then updates TimeHelper, then calls
        // ManualLateUpdate by hand, in that order.
        Action frame = () => { Run(1); TimeHelper.Update(); follow.ManualLateUpdate(); };
        SmoothFollowManager.camFollowObj.transform.position = new Vector3(10, 0, 5);
        frame();
        // The default camera looks straight down from 300 units above the pivot.
        Assert.True((cam.transform.position - new Vector3(10, 300, 5)).magnitude < 0.01f);
        Assert.True((cam.transform.forward - Vector3.down).magnitude < 0.01f);
        SmoothFollowManager.camFollowObj.transform.position = new Vector3(20, 0, 5);
        // One frame after the pivot moves 10 along x, the camera is already at rest over it.
        frame();
        var rest = new Vector3(20, 300, 5);
        Assert.True((cam.transform.position - rest).magnitude < 0.01f);

        follow.startShake(new Vector3(1, 0, 0), 0f, 0.5f);
        float most = 0f;
        // This tracks the largest offset from rest over the shake's first ten frames.
        for (int i = 0; i < 10; i++) { frame(); most = Mathf.Max(most, (cam.transform.position - rest).magnitude); }
        Assert.InRange(most, 0.2f, 2f);
        for (int i = 0; i < 15; i++) frame();
        Assert.True((cam.transform.position - rest).magnitude < 0.01f);
    }

    [Fact]
    public void QRCodeUtilsEncodesAStringThatZXingReadsBack()
    {
        const string text = "https://example.com/invite?uid=12345";
        var tex = QRCodeUtils.GenBarCode(text, 200, 200);
        var pixels = tex.GetPixels();
        // Texture rows run from the bottom; the reader takes them from the top.
        var rgba = new byte[tex.width * tex.height * 4];
        for (int y = 0; y < tex.height; y++)
            for (int x = 0; x < tex.width; x++)
            {
                Color32 c = pixels[y * tex.width + x];
                // Texture row y becomes image row height - 1 - y, so with 200 rows, row 0 lands in
                // row 199.
                int i = ((tex.height - 1 - y) * tex.width + x) * 4;
                // The bytes go in R, G, B, A order, as the RGBA32 format passed to Decode expects.
                rgba[i] = c.r; rgba[i + 1] = c.g; rgba[i + 2] = c.b; rgba[i + 3] = c.a;
            }
        var result = new ZXing.BarcodeReaderGeneric().Decode(rgba, tex.width, tex.height, ZXing.RGBLuminanceSource.BitmapFormat.RGBA32);
        Assert.NotNull(result);
        Assert.Equal(ZXing.BarcodeFormat.QR_CODE, result.BarcodeFormat);
        Assert.Equal(text, result.Text);
    }

    [Fact]
    public void LuaGetsChatColourCodesTurnedIntoRichText()
    {
        var mgr = new LuaScriptMgr();
        try
        {
            Base_Utils_StringUtilWrap.Register(mgr.lua.L);
            var r = mgr.DoString("return Base.Utils.StringUtil.GetFormatString('#Ygold#n and #Rred#r#Ggreen')");
            // #Y, #R and #G open yellow, red and green spans, and #n closes one. #r becomes a
            // newline in the text, a new colour closes the open span, and the string's end closes
            // the last one.
            Assert.Equal("<color='#FFFF00'>gold</color> and <color='#FF0000'>red\n</color><color='#008800'>green</color>", r[0]);
        }
        finally
        {
            // The manager is destroyed even when an assertion fails, so the Lua state never
            // outlives the test.
            LuaScriptMgr.TotalDestroy();
        }
    }

    [Fact]
    public void SkillUtilAndAIUtilCallEachLoadsOwnCallback()
    {
        // A file:// load is done at once; its callback, stored after the load starts, still comes a frame later.
        ResManager.Instance.resVersion.SetInfo(Game.UpdateSys.GameVersionMgr.instance.serverResVerDict);
        var calls = new List<string>();
        // Each load gets a frame before the next starts, and the list shows that every callback
        // ran once, in order, for its own load.
        SkillUtil.LoadSkill("XG/Lang/zh_cn", () => calls.Add("skill 1"));
        Run(1);
        SkillUtil.LoadSkill("XG/Lang/en", () => calls.Add("skill 2"));
        Run(1);
        AIUtil.LoadAI("XG/Lang/zh_cn", () => calls.Add("ai 1"));
        Run(1);
        AIUtil.LoadAI("XG/Lang/en", () => calls.Add("ai 2"));
        Run(1);
        Assert.Equal(new[] { "skill 1", "skill 2", "ai 1", "ai 2" }, calls);
    }

    [Fact]
    public void FindDestStopsBeforeABlockedLastStepAndReachesTheFullRangeOnAnOpenLine()
    {
        // Half-unit cells; x in [2.0, 2.5) is blocked. From x = 0.1 towards x = 5 with range 2.4,
        // the steps are 0.6, 1.1, 1.6, 2.1 (blocked) and the end point is 2.5 (walkable again).
        LoadGrid("grid 8 2 0.5 2 0 0.5",
                 "....#...",
                 "....#...");
        // findDest takes the target first and the start second. The blocked step at 2.1 ends the
        // walk at 1.6, though the end point 2.5 is walkable.
        var dest = PathFindingUtils.findDest(new Vector3(5, 0, 0.25f), new Vector3(0.1f, 0, 0.25f), 2.4f);
        Assert.Equal(1.6f, dest.x, 3);
        dest = AStarPathManager.Instance.FindDest(new Vector3(5, 0, 0.25f), new Vector3(0.1f, 0, 0.25f), 2.4f);
        Assert.Equal(1.6f, dest.x, 3);
        // From x = 2.6 with range 1.2: steps 3.1 and 3.6, then the end point 3.8.
        dest = AStarPathManager.Instance.FindDest(new Vector3(5, 0, 0.25f), new Vector3(2.6f, 0, 0.25f), 1.2f);
        // Every step is open, so the walk reaches the full range: 2.6 + 1.2 = 3.8.
        Assert.Equal(3.8f, dest.x, 3);
    }

    [Fact]
    public void ALineWalkWhoseFirstStepIsBlockedStaysBeforeTheWall()
    {
        // 1-unit cells; x in [3, 4) is blocked. From x = 1.5 towards x = 9.5 the first probed step,
        // 2 units on at 3.5, is in the wall.
        LoadGrid("grid 10 1 1 5 0 0.5",
                 "...#......");
        Vector3 from = new Vector3(1.5f, 0, 0.5f), to = new Vector3(9.5f, 0, 0.5f);
        // With the first step blocked the walk stays at its start, and the manager's
        // GetLineWalkPos agrees.
        Assert.Equal(1.5f, PathFindingUtils.getLineWalkPos(from, to).x, 3);
        Assert.Equal(1.5f, AStarPathManager.Instance.GetLineWalkPos(from, to).x, 3);
    }
}
