using System;
using System.IO;
using Core.Utils;
using MELRAVO.Game.Base;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Utils;
using MELRAVO.Game.Utils.Component.ForUI;
using Test.TestForArt;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.TelnoLio.Utils;
using Zero.ZeroEngine.Game;
using BallComponent = Zero.Game.BallRole.Ball.Ball;

public class ComponentTests : Scene
{
    static AssetBundle ShaderBundle(params string[] shaderNames)
    {
        var ms = new MemoryStream();
        using (var zip = new Ionic.Zip.ZipFile())
        {
            // An entry's file name swaps '/' for '_', but its text keeps the full name. For
            // example, "Test/Glow" becomes Test_Glow.shader declaring Shader "Test/Glow", and that
            // full name is what later checks compare.
            foreach (var n in shaderNames) zip.AddEntry(n.Replace('/', '_') + ".shader", "Shader \"" + n + "\" {}");
            zip.Save(ms);
        }
        // The bytes are taken after the using block has disposed the zip, once the whole archive
        // has been written to the stream.
        return AssetBundle.LoadFromMemory(ms.ToArray());
    }

    [Fact]
    public void TweenScaleGrowsGrassToItsScaleThenCallsOnResetAndReusedTweensToTheNewScaleOverTheSameTime()
    {
        var model = new GameObject("model");
        var ts = model.AddComponent<TweenScale>();
        GameObject reset = null;
        ts.onReset = go => reset = go;
        model.transform.localScale = Vector3.zero;
        ts.SetTweenScaleStart(0f, 2f, 1f);
        // The scale starts at zero. After 15 frames (0.5 s) it must be partway, between 0.5 and
        // 1.5, and onReset must not have fired. After 32 frames (about 1.07 s) it must be exactly
        // 2, and onReset must have been called with the model.
        Run(15);
        Assert.InRange(model.transform.localScale.x, 0.5f, 1.5f);
        Assert.Null(reset);
        Run(17);
        Assert.Equal(2f, model.transform.localScale.x, 5);
        Assert.Same(model, reset);

        // Reused from the pool: its curve now has two keys.
        reset = null;
        // The same component is started again, just as a pooled object would be. It gets the same
        // 1 s span, so the 0.5 s check allows 1 to 3 and the check at about 1.07 s expects exactly
        // 4.
        ts.SetTweenScaleStart(0f, 4f, 1f);
        Run(15);
        Assert.InRange(model.transform.localScale.x, 1f, 3f);
        Run(17);
        Assert.Equal(4f, model.transform.localScale.x, 5);
        Assert.Same(model, reset);
    }

    [Fact]
    public void TweenColorPulsesTheTintAlphaOnItsOwnMaterial()
    {
        var go = new GameObject("halo");
        var shared = new Material(Shader.Find("Particles/Additive"));
        go.AddComponent<MeshRenderer>().sharedMaterial = shared;
        var tc = go.AddComponent<TweenColor>();
        tc.startColor = Color.red;
        tc.targetColor = new Color(0f, 0f, 1f);
        Run(15); // t = 0.5 s: fully faded in
        // Reading .material gives the renderer its own instance. The assertion that it is not the
        // shared material, together with the later HasProperty check on the shared one, shows the
        // tint is written only to that instance.
        var mat = go.GetComponent<MeshRenderer>().material;
        Assert.NotSame(shared, mat);
        var c = mat.GetColor("_TintColor");
        Assert.Equal(1f, c.b, 3);
        Assert.Equal(1f, c.a, 3);
        Run(15); // t = 1 s: faded out
        Assert.Equal(0f, mat.GetColor("_TintColor").a, 3);
        Assert.False(shared.HasProperty("_TintColor"));
        tc.SetValue(0.5f);
        Run(15);
        c = mat.GetColor("_TintColor");
        // After SetValue(0.5) the red channel and the alpha both settle at 0.5 by the 0.5 s check.
        Assert.Equal(0.5f, c.r, 3);
        Assert.Equal(0.5f, c.a, 3);
        tc.SetValue(0f); // at 0 the last colour stays
        Run(10);
        Assert.Equal(c.a, mat.GetColor("_TintColor").a);
    }

    [Fact]
    public void FollowEffectKeepsTheEffectOnItsTarget()
    {
        var target = new GameObject("ball");
        var fx = new GameObject("fx").AddComponent<FollowEffect>();
        fx.target = target;
        target.transform.position = new Vector3(1, 2, 3);
        Run(1);
        Assert.Equal(new Vector3(1, 2, 3), fx.transform.position);
    }

    [Fact]
    public void CFxFollowEffectFollowsItsTargetAndIsGoneHalfASecondAfterBang()
    {
        var target = new GameObject("ball");
        var go = new GameObject("fx");
        var fx = go.AddComponent<CFx_FollowEffect>();
        fx.target = target;
        target.transform.position = new Vector3(4, 0, 1);
        Run(1);
        Assert.Equal(new Vector3(4, 0, 1), go.transform.position);
        fx.Bang();
        Run(14);
        // go == null uses the engine object's overloaded equality, which is true once the object
        // is destroyed even though the reference is still held. At 14 frames (0.47 s after Bang)
        // the effect must still exist, and at 16 frames (0.53 s) it must be gone.
        Assert.True(go != null);
        Run(2);
        Assert.True(go == null);
    }

    static GameObject Burst(float duration, float lifetime, out CFX_AutoDestructShuriken auto)
    {
        var go = new GameObject("burst");
        auto = go.AddComponent<CFX_AutoDestructShuriken>();
        // No ParticleSystem is added here, so the helper relies on adding CFX_AutoDestructShuriken
        // to bring one along.
        var ps = go.GetComponent<ParticleSystem>();
        ps.loop = false;
        ps.duration = duration;
        ps.startLifetime = lifetime;
        return go;
    }

    [Fact]
    public void AutoDestructShurikenRemovesTheEffectOnceItsParticlesAreDead()
    {
        var go = Burst(0.4f, 0.3f, out var auto); // particles dead at 0.7 s
        auto.Bang();
        Run(27); // checked at 0.5 s: still alive
        Assert.True(go != null);
        Run(5); // checked at 1 s: dead
        Assert.True(go == null);

        var kept = Burst(0.4f, 0.3f, out auto);
        auto.OnlyDeactivate = true;
        auto.Bang();
        Run(32);
        // With OnlyDeactivate set, after 32 frames (about 1.07 s) the burst still exists but is
        // inactive rather than destroyed.
        Assert.True(kept != null);
        Assert.False(kept.activeSelf);
    }

    [Fact]
    public void ShurikenThreadFixHoldsEmissionForOneFrameThenPlays()
    {
        var go = new GameObject("fx");
        var own = go.AddComponent<ParticleSystem>();
        var child = new GameObject("sparks");
        child.transform.SetParent(go.transform);
        var sparks = child.AddComponent<ParticleSystem>();
        // Turning playOnAwake off means any playing seen after the first frame comes from the
        // thread fix, not from the systems starting on their own.
        own.playOnAwake = sparks.playOnAwake = false;
        go.AddComponent<CFX_ShurikenThreadFix>();
        // Emission is already off, on the object's own system and on the child's, straight after
        // AddComponent and before any frame is run.
        Assert.False(own.enableEmission);
        Assert.False(sparks.enableEmission);
        Run(1);
        Assert.True(own.enableEmission && sparks.enableEmission);
        Assert.True(own.isPlaying && sparks.isPlaying);
    }

    [Fact]
    public void RandomDirectionTranslateMovesAlongTheMaskedDirectionAndFallsWithGravity()
    {
        var go = new GameObject("shot");
        var mover = go.AddComponent<CFX_Demo_RandomDirectionTranslate>();
        mover.baseDir = Vector3.up;
        var falling = new GameObject("falling").AddComponent<CFX_Demo_RandomDirectionTranslate>();
        falling.axis = Vector3.zero;
        falling.gravity = true;
        // 30 frames is one second. The shot climbs to y = 30 with x held at 0. The falling object
        // has its axis zeroed, so only gravity moves it, and it ends at y = -9.81.
        Run(30);
        var p = go.transform.position;
        Assert.Equal(0f, p.x);
        Assert.Equal(30f, p.y, 2);
        Assert.InRange(p.z, 0f, 30.01f);
        Assert.Equal(-9.81f, falling.transform.position.y, 2);
    }

    [Fact]
    public void RollSpinsItsObjectAboutLocalXUntilStopped()
    {
        var roll = new GameObject("ball").AddComponent<Roll>();
        roll.rollGameObject = new GameObject("model");
        Run(15); // 0.5 s at 300 degrees a second
        var rot = roll.rollGameObject.transform.rotation;
        Assert.InRange(Quaternion.Angle(Quaternion.AngleAxis(150f, Vector3.right), rot), 0f, 0.1f);
        roll.isRoll = false;
        Run(5);
        // Once isRoll is false, five more frames leave the rotation exactly as it was.
        Assert.Equal(rot, roll.rollGameObject.transform.rotation);
    }

    [Fact]
    public void FishJumpsOnClickWithSpraysThenSwimsOnWithANewTrail()
    {
        var trail = new GameObject("trail");
        var up = new GameObject("sprayUp");
        var down = new GameObject("sprayDown");
        var fishGo = new GameObject("fish");
        var anim = fishGo.AddComponent<Animator>();
        var fish = fishGo.AddComponent<FishCtrl>();
        fish.effectFollow = trail;
        fish.sprayUp = up;
        fish.sprayDown = down;
        fish.timeUp = 0.1f;
        fish.timeDown = 0.4f;
        Run(60); // waits at least 3 s before jumping on its own
        // The trail is instantiated as a child named "trail(Clone)". This first copy is kept so
        // its later destruction can be checked.
        var firstTrail = fishGo.transform.Find("trail(Clone)");
        Assert.NotNull(firstTrail);
        Assert.Equal(0, anim.GetInteger("trigger"));

        InputState.SetMouseButton(0, true);
        // Holding the left button starts a jump within 8 frames (0.27 s). The trigger becomes 1 or
        // 2, and only the up spray has appeared, since timeUp is 0.1 s.
        Run(8);
        Assert.Contains(anim.GetInteger("trigger"), new[] { 1, 2 });
        Assert.NotNull(fishGo.transform.Find("sprayUp(Clone)"));
        Assert.Null(fishGo.transform.Find("sprayDown(Clone)"));
        Run(9);
        // By 17 frames after the click (0.57 s), the first trail is destroyed and the down spray
        // exists, since timeDown is 0.4 s.
        Assert.True(firstTrail == null);
        Assert.NotNull(fishGo.transform.Find("sprayDown(Clone)"));
        Run(13);
        // By 30 frames after the click (1 s), the trigger is back to 0 and a new trail clone has
        // been made.
        Assert.Equal(0, anim.GetInteger("trigger"));
        Assert.NotNull(fishGo.transform.Find("trail(Clone)"));
    }

    [Fact]
    public void FlyCamFliesThroughTheWaypointCamPathAndLoops()
    {
        var path = new GameObject("path");
        var far = new GameObject("far");
        far.transform.SetParent(path.transform);
        far.transform.position = new Vector3(0, 0, 60);
        path.AddComponent<WaypointCam>();
        var cam = new GameObject("cam").AddComponent<FlyCam>();
        cam.moveSpeed = 30f; // one unit a frame
        cam.rotateSpeed = 30f; // turns at once
        float maxZ = float.MinValue;
        // z is sampled after every frame because the camera turns back before frame 60, so the
        // peak, not the final position, shows where it turned. "far" is 60 units out and the
        // camera moves one unit a frame.
        for (int i = 0; i < 60; i++) { Run(1); maxZ = Math.Max(maxZ, cam.transform.position.z); }
        Assert.InRange(maxZ, 50f, 53f); // turned back within magnitudeMax of "far"
        Assert.True(cam.transform.forward.z < -0.99f);
        // After 60 more frames the camera must face +z again, back near the path's root and inside
        // the first 50 units.
        Run(60);
        Assert.True(cam.transform.forward.z > 0.99f); // back at the root, heading for "far" again
        Assert.InRange(cam.transform.position.z, 0f, 50f);
    }

    [Fact]
    public void ViewMangerZoomsTheMainCameraWithTheWheelWithinItsBounds()
    {
        var camGo = new GameObject("Main Camera") { tag = "MainCamera" };
        var cam = camGo.AddComponent<Camera>();
        cam.orthographic = true;
        var view = new GameObject("view").AddComponent<ViewManger>();
        view.maxSize = 8;
        view.minSize = 2;
        InputState.SetAxis("Mouse ScrollWheel", -0.1f);
        Run(10);
        // Ten frames of downward wheel leave the size exactly at maxSize 8, and ten frames of
        // upward wheel leave it exactly at minSize 2, so each check tests the bound rather than a
        // step size.
        Assert.Equal(8f, cam.orthographicSize);
        InputState.SetAxis("Mouse ScrollWheel", 0.1f);
        Run(10);
        Assert.Equal(2f, cam.orthographicSize);
    }

    [Fact]
    public void CameraFollowKeepsTheCameraOnItsTargetUntilMovingIsOff()
    {
        var cam = new GameObject("cam");
        cam.AddComponent<CameraFollow>();
        var ball = new GameObject("ball");
        Run(1);
        CameraFollow.instance.setTarget(ball);
        ball.transform.position = new Vector3(5, 0, 2);
        Run(1);
        Assert.Equal(new Vector3(5, 0, 2), cam.transform.position);
        CameraFollow.instance.setCanMove(false);
        ball.transform.position = new Vector3(9, 0, 9);
        Run(1);
        // After setCanMove(false), the target moves to (9, 0, 9) but the camera stays at the last
        // followed position.
        Assert.Equal(new Vector3(5, 0, 2), cam.transform.position);
    }

    [Fact]
    public void ColorPingPongSwingsTheChildSpriteBetweenItsColours()
    {
        var go = new GameObject("art");
        var child = new GameObject("sprite");
        child.transform.SetParent(go.transform);
        var sprite = child.AddComponent<SpriteRenderer>();
        var pp = go.AddComponent<ColorPingPong>();
        pp.from = Color.red;
        pp.to = new Color(0f, 0f, 1f);
        pp.time = 1f;
        Run(15);
        // With time 1, the blue channel is 0.5 at 0.5 s and fully 1 at 1 s. By 2 s the colour has
        // swung back to red.
        Assert.Equal(0.5f, sprite.color.b, 3);
        Run(15);
        Assert.Equal(1f, sprite.color.b, 3);
        Run(30);
        Assert.Equal(1f, sprite.color.r, 3);
    }

    [Fact]
    public void BallMayFuseOnlyFuseCdSecondsAfterItsBirth()
    {
        // The clock is first run to 1 s, so the cooldown is shown to count from Birth rather than
        // from the start. Birth is followed by 57 frames (1.9 s, under fuseCD 2) where fusing is
        // refused. Four more frames reach about 2.03 s, where it is allowed.
        Run(30);
        var ball = new GameObject("ball").AddComponent<BallComponent>();
        ball.fuseCD = 2f;
        ball.Birth();
        Run(57);
        Assert.False(ball.IsEnableFuse());
        Run(4);
        Assert.True(ball.IsEnableFuse());
    }

    [Fact]
    public void CollisionRangeGivesItsObjectsCircleAndTellsWhenItDies()
    {
        var go = new GameObject("bubble");
        go.AddComponent<CapsuleCollider>();
        var bubble = go.AddComponent<BubbleController>();
        var range = go.AddComponent<CollisionRange>();
        CollisionRange dead = null;
        range.onDestroyed = r => dead = r;
        // iradius picks up the BubbleController on the same object without being assigned.
        Assert.Same(bubble, range.iradius);
        UnityEngine.Object.Destroy(go);
        // Destroy takes effect at the end of the frame, so onDestroyed is checked only after one
        // frame is run.
        Run(1);
        Assert.Same(range, dead);
    }

    [Fact]
    public void FpsShowsTheFrameRateEveryHalfSecond()
    {
        var text = new GameObject("fps").AddComponent<Text>();
        var fps = text.gameObject.AddComponent<FPS>();
        fps.textCtrl = text;
        Run(10);
        // Ten fast frames take well under half a second of real time, so nothing is shown yet.
        Assert.Equal("", text.text);
        System.Threading.Thread.Sleep(550);
        Run(1);
        Assert.StartsWith("FPS:", text.text);
        // After the 550 ms sleep, about 11 frames have run over roughly 0.55 s of real time,
        // giving a little under 20 frames a second. The 10 to 21 range allows for timing jitter.
        Assert.InRange(float.Parse(text.text.Substring(4), System.Globalization.CultureInfo.InvariantCulture), 10f, 21f);
    }

    [Fact]
    public void CanvasDepthGivesAUiObjectItsOwnSortedCanvas()
    {
        var go = new GameObject("effect");
        var depth = go.AddComponent<CanvasDepth>();
        depth.isUI = true;
        depth.order = 5;
        depth.UpdateDepth();
        var canvas = go.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal(5, canvas.sortingOrder);
        Assert.Equal("MiddleLayer", canvas.sortingLayerName);
        // With isUI set, UpdateDepth adds a Canvas with override sorting on the MiddleLayer at the
        // given order, plus a GraphicRaycaster.
        Assert.NotNull(go.GetComponent<GraphicRaycaster>());
    }

    [Fact]
    public void CanvasDepthSortsEveryChildRendererAndSwapsInTheClipShader()
    {
        // Only the _clip variant is loaded into ShaderManager. The plain Test/Glow shader comes
        // from a separate bundle, so the swap must find its replacement through the manager.
        ShaderManager.Instance.Init(ShaderBundle("Test/Glow_clip"));
        var glow = new Material(ShaderBundle("Test/Glow").LoadAllAssets<Shader>()[0]);
        var go = new GameObject("effect");
        var a = new GameObject("a");
        a.transform.SetParent(go.transform);
        var ra = a.AddComponent<MeshRenderer>();
        ra.sharedMaterial = glow;
        var b = new GameObject("b");
        b.transform.SetParent(go.transform);
        b.SetActive(false);
        var rb = b.AddComponent<MeshRenderer>();
        var depth = go.AddComponent<CanvasDepth>();
        depth.order = 3;
        depth.isClip = true;
        depth.UpdateDepth();
        Assert.Equal("Test/Glow_clip", ra.sharedMaterial.shader.name);
        // The material originally assigned still uses Test/Glow, so the renderer received a
        // different material carrying the clip shader rather than having the shared material
        // changed.
        Assert.Equal("Test/Glow", glow.shader.name);
        // Child b is inactive and still gets order 3 on MiddleLayer, so sorting reaches inactive
        // child renderers too.
        Assert.Equal(3, rb.sortingOrder);
        Assert.Equal("MiddleLayer", rb.sortingLayerName);
        Assert.Equal(3, ra.sortingOrder);
    }

    [Fact]
    public void UiEffectPreviewSortsItsCanvasOrRenderersWhenEnabled()
    {
        var ui = new GameObject("ui");
        ui.SetActive(false);
        var preview = ui.AddComponent<UIEffectPreview>();
        preview.order = 7;
        preview.sortingLayerName = "Top";
        // Fields are set while the object is inactive, and activation applies them. That shows the
        // preview acts when it is enabled.
        ui.SetActive(true);
        var canvas = ui.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal(7, canvas.sortingOrder);
        Assert.Equal("Top", canvas.sortingLayerName);

        var fx = new GameObject("fx");
        var child = new GameObject("hidden");
        child.transform.SetParent(fx.transform);
        child.SetActive(false);
        var r = child.AddComponent<MeshRenderer>();
        fx.SetActive(false);
        preview = fx.AddComponent<UIEffectPreview>();
        preview.isUI = false;
        preview.order = 4;
        fx.SetActive(true);
        Assert.Equal(4, r.sortingOrder);
        // With isUI false, the renderer of an inactive child is sorted and no Canvas is added.
        Assert.Null(fx.GetComponent<Canvas>());
    }

    [Fact]
    public void ShaderManagerFindsBundleShadersAndFallsBackToShaderFind()
    {
        ShaderManager.Instance.Init(ShaderBundle("Custom/TransparentAlphaPattern"));
        Assert.Equal("Custom/TransparentAlphaPattern", ShaderManager.Instance.FindShader("Custom/TransparentAlphaPattern")?.name);
        Assert.Equal("Unlit/Texture", ShaderManager.Instance.FindShader("Unlit/Texture").name);
        // Lookup falls back to Shader.Find for Unlit/Texture, and a name found in neither the
        // bundle nor Shader.Find gives null.
        Assert.Null(ShaderManager.Instance.FindShader("Custom/None"));
    }

    static Camera MainCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        return go.AddComponent<Camera>();
    }

    static void RunWithPostFX(int frames)
    {
        for (int i = 0; i < frames; i++) { Run(1); PostFXUtils.update(); }
    }

    [Fact]
    public void RadialBlurTurnsTheCameraEffectOnForItsTime()
    {
        var cam = MainCamera();
        PostFXUtils.postFXRadialBlur(0.5f, 2f, 0.4f, new Vector2(0.5f, 0.5f));
        RunWithPostFX(10);
        var fx = cam.GetComponent<PostFXUtils>();
        Assert.Same(fx, PostFXUtils.getPostFX());
        Assert.True(fx.enabled);
        RunWithPostFX(6);
        // The PostFXUtils component on the main camera is the one getPostFX returns. It is on at
        // 10 frames (0.33 s) and off again by 16 frames (0.53 s).
        Assert.False(fx.enabled);
    }

    [Fact]
    public void DelayedGrayComesOnAfterItsDelayAndEndsByItself()
    {
        var cam = MainCamera();
        PostFXUtils.postFXGray(0.5f, 0.5f, 1f, 0f, true);
        RunWithPostFX(10);
        // At 0.33 s the delay has not passed, and no PostFXUtils has been added to the camera. It
        // is enabled by 0.67 s and disabled again by 1.2 s.
        Assert.Null(cam.GetComponent<PostFXUtils>());
        RunWithPostFX(10);
        Assert.True(cam.GetComponent<PostFXUtils>().enabled);
        RunWithPostFX(16);
        Assert.False(cam.GetComponent<PostFXUtils>().enabled);
        PostFXUtils.stopPostFX();
    }

    [Fact]
    public void AudioChannelKeepsItsChannelsPlayingWhereTheObjectDied()
    {
        var go = new GameObject("monster");
        var channel = new GameObject("channel");
        channel.transform.SetParent(go.transform);
        // The type is looked up by name in Assembly-CSharp and set up through
        // SendMessage("doInit"), passing the channel transform.
        go.AddComponent(Type.GetType("Game.Manager.AudioChannel, Assembly-CSharp"));
        go.SendMessage("doInit", channel.transform);
        go.transform.position = new Vector3(4, 0, 6);
        UnityEngine.Object.Destroy(go);
        Run(1);
        Assert.True(go == null);
        Assert.True(channel != null);
        Assert.Null(channel.transform.parent);
        // Once the owner is destroyed, the channel survives, detached to the scene root at the
        // owner's last world position (4, 0, 6).
        Assert.Equal(new Vector3(4, 0, 6), channel.transform.position);
    }
}
