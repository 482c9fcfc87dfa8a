using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Base.Public;
using Base.Public.Language;
using Game.Manager;
using Game.UpdateSys;
using MELRAVO.Game.Res;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zero.Game;
using Zero.Game.Role;
using Zero.UI;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

/// Roles and their renders, path walking, touch input, text services and sound, each loading its
/// resources through the game's resource pipeline.
public class RolesUiTests : Scene, IDisposable
{
    readonly string persistent = Path.Combine(Path.GetTempPath(), "rolestest-" + Guid.NewGuid().ToString("N"));
    readonly LuaScriptMgr lua;

    public RolesUiTests()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.serverResVerDict);
        lua = new LuaScriptMgr();
    }

    public void Dispose()
    {
        LuaScriptMgr.TotalDestroy();
        AStarPathManager.Instance.SetGraphNone();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
    }

    /// Frames as UMain runs them: the time helper, the resource manager, then the renders.
    static void RunGame(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame(Frame);
            TimeHelper.Update();
            ResManager.Instance.Update();
            RenderShelter.Update(Frame);
            RenderShelter.LaterUpdate();
        }
    }

    static RenderData Hero()
    {
        return new RenderData { ModelPath = "XG/Model/hero", MatPath = "XG/Model/hero_mat", AnimPath = "XG/Anim/hero" };
    }

    [Fact]
    public void RenderShelterLoadsARoleModelPlaysAStateAndRemovesIt()
    {
        ulong loaded = 0;
        var rd = Hero();
        rd.ModelCallBack = uid => loaded = uid;
        var role = (RoleRender)RenderShelter.Instance.AddRender(RenderType.RoleRender, 11, rd);
        RunGame(5);
        Assert.Equal(11UL, loaded);
        Assert.True(role._isLoad);
        Transform model = role.oneGameObject.transform.GetChild(0);
        Assert.NotNull(model.Find("body"));
        Assert.Same(role, RenderShelter.Instance.GetRender(11));

        role.playAnimDirect(RoleAnimState.citystand);
        RunGame(1);
        Assert.Equal(RoleAnimState.citystand, role.getCurrentState());

        // The height mark sits on the model's top, also where the role stands on raised ground.
        var ground = new GameObject("ground", typeof(BoxCollider));
        ground.layer = LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_GROUND1);
        ground.transform.position = new Vector3(1, 2.5f, 2);
        role.Pos = new Vector3(1, 3, 2);
        RunGame(1);
        Assert.Equal(model.Find("body").GetComponent<Renderer>().bounds.max.y, role.gameObject.transform.Find("height").position.y, 3);

        Assert.True(RenderShelter.Instance.RemoveRender(RenderType.RoleRender, 11));
        Assert.Null(RenderShelter.Instance.GetRender(11));
        Assert.True(role.isDispose);
        Assert.True(role.gameObject == null);
    }

    [Fact]
    public void AModelCamerasBattleRolePlaysAnAttack()
    {
        var camera = new UTextureCamera(1, new GameObject("UTextureRoot"));
        RoleRender role = camera.createModel(Hero(), 1);
        RunGame(5);
        Assert.True(role._isLoad);
        role.playAnimDirect(RoleAnimState.attack_1);
        RunGame(1);
        Assert.Equal(RoleAnimState.attack_1, role.getCurrentState());
        camera.destory();
    }

    [Fact]
    public void LogicCtrlWalksARoleAroundABlockedCellAndCallsTheEnd()
    {
        AStarPathManager.Instance.SetGraphData(Encoding.UTF8.GetBytes(string.Join("\n",
            "grid 5 3 1 2.5 0 1.5",
            ".....",
            "..#..",
            ".....")));
        var role = (RoleRender)RenderShelter.Instance.AddRender(RenderType.RoleRender, 12);
        role.Pos = new Vector3(0.5f, 0, 1.5f);
        int ends = 0;
        var seen = new List<Vector3>();
        role.Ctrl.GoToPosition(new Vector3(4.5f, 0, 1.5f), p => ends++);
        for (int i = 0; i < 120 && ends == 0; i++)
        {
            RunGame(1);
            seen.Add(role.Pos);
        }
        Assert.Equal(1, ends);
        Assert.Equal(4.5f, role.Pos.x, 2);
        Assert.Equal(1.5f, role.Pos.z, 2);
        Assert.DoesNotContain(seen, p => p.x >= 2 && p.x < 3 && p.z >= 1 && p.z < 2);

        // An end callback that starts the next move with its own end callback: that one is called too.
        role.Ctrl.GoToPosition(new Vector3(4.5f, 0, 0.5f), p => role.Ctrl.GoToPosition(new Vector3(3.5f, 0, 0.5f), q => ends++));
        for (int i = 0; i < 120 && ends == 1; i++) RunGame(1);
        Assert.Equal(2, ends);
        RenderShelter.Instance.RemoveRender(role);
    }

    [Fact]
    public void ManualCtrlSendsEasyTouchTouchesToLua()
    {
        new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        lua.DoString("calls = '' Manual = { Done = function() calls = calls .. 'D' end, " +
                     "TouchStart = function(g) calls = calls .. 'S' end, Touch = function(g) calls = calls .. 'T' end, " +
                     "TouchEnd = function(g) calls = calls .. 'E' end }");
        ManualCtrl.Instance.Init();
        RunGame(5);
        Assert.NotNull(ManualCtrl.Instance.JoyStick);
        InputState.mousePosition = new Vector3(100, 100, 0);
        InputState.SetMouseButton(0, true);
        RunGame(3);
        InputState.SetMouseButton(0, false);
        RunGame(1);
        ManualCtrl.Instance.Dispose();
        Assert.Equal("DSTTE", lua.DoString("return calls")[0]);
    }

    [Fact]
    public void RandomNameManagerBuildsANameFromItsXml()
    {
        bool done = false;
        RandomNameManager.LoadComplete = () => done = true;
        RandomNameManager.LoadRandomName();
        RunGame(3);
        Assert.True(done);
        string man = RandomNameManager.getRandomName(true);
        Assert.Contains(man.Substring(0, 1), "小阿老");
        Assert.Contains(man.Substring(1, 1), "龙虎刚");
        Assert.Contains(man.Substring(2), new[] { "飞天", "无敌", "战神" });
        Assert.Contains(RandomNameManager.getRandomName(false).Substring(1, 1), "花月雪");
    }

    [Fact]
    public void LangLoadsTheLanguageFileAndFormatsWords()
    {
        Lang.Init("zh_cn");
        RunGame(3);
        Assert.Equal("确定", Lang.GetWord("common_ok"));
        Assert.Equal("http://a.b/?x=1", Lang.GetWord("url"));
        Assert.Equal("小明吃掉了小红", Lang.l(Lang.GetWord("kill_tip"), "小明", "小红"));
        Assert.Equal("房间已满\n请稍后再试", Lang.l(Lang.GetWord("room_full")));
    }

    [Fact]
    public void FilterWordManagerFiltersChatAndNamesByTheirOwnLists()
    {
        int done = 0;
        FilterWordManager.AddLoadCompletedCallback(() => done++);
        FilterWordManager.LoadWorld();
        RunGame(3);
        Assert.Equal(1, done);
        Assert.Equal("你这个**", FilterWordManager.ContainWord("你这个笨蛋", FilterWordManager.FilterType.CHAT));
        Assert.True(FilterWordManager.ContainsFilter("我是管理员", FilterWordManager.FilterType.NAME));
        Assert.False(FilterWordManager.ContainsFilter("小球球", FilterWordManager.FilterType.NAME));
        Assert.True(FilterWordManager.ContainsFilter("大笨蛋", FilterWordManager.FilterType.CHAT));
        // Each list holds only its own words: a name word is fine in chat and a chat word in a name.
        Assert.False(FilterWordManager.ContainsFilter("找管理员", FilterWordManager.FilterType.CHAT));
        Assert.False(FilterWordManager.ContainsFilter("笨蛋", FilterWordManager.FilterType.NAME));
        Assert.Equal("官方客服小球", FilterWordManager.whiteNameFilterString);
    }

    [Fact]
    public void SoundFxManagerPlaysAUISoundAtItsVolume()
    {
        lua.DoString("UserCenterModel = { IsSoundEffectAble = function() return '1' end }");
        var sounds = SoundFxManager.instance;
        sounds.AudioListenerObj = new GameObject("listener");
        sounds.UISoundVolume = 0.5f;
        UIButtonSound.PlayUISoundAction("click");
        RunGame(3);
        var source = sounds.AudioListenerObj.transform.Find("uisound").GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal("click", source.clip.name);
        Assert.Equal(0.5f, source.volume);
        sounds.UISoundVolume = 0.2f;
        Assert.Equal(0.2f, source.volume, 3);
    }

    [Fact]
    public void SoundFxManagerPlaysEffectsAndCrossFadesTheSceneTracksOverTime()
    {
        var sounds = SoundFxManager.instance;
        sounds.clearAudioChannels();
        sounds.AudioListenerObj = new GameObject("listener");
        // Before any scene track: an effect on a role that is then put away, and one on a ball, which takes the
        // role's free channel and plays, also through a change of the sound settings.
        var role = new GameObject("role");
        sounds.doPlayXGSound("click", role);
        role.SetActive(false);
        var fx = sounds.doPlayXGSound("click", new GameObject("ball")).GetComponent<AudioSource>();
        RunGame(10);
        Assert.True(fx.isPlaying);
        sounds.OnSoundSettingChange(SoundFxManager.AUDIO_CHANNEL_SOUND);
        Assert.True(fx.isPlaying);

        sounds.changeSceneBG("town");
        RunGame(4);
        var music = sounds.AudioListenerObj.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal("town_A", music.clip.name);
        Assert.True(music.isPlaying);
        RunGame(30);
        // A fifth of the way through the 5 s fade-in, eased out (DOTween's default OutQuad): 0.36.
        Assert.InRange(music.volume, 0.3f, 0.45f);
        RunGame(130);
        Assert.Equal(1f, music.volume, 2);

        sounds.switchBGState(true);
        RunGame(3);
        var battle = sounds.AudioListenerObj.transform.GetChild(1).GetComponent<AudioSource>();
        Assert.Equal("town_B", battle.clip.name);
        RunGame(42);
        // Half way through the 3 s cross-fade (eased out: three quarters done) the two add up to full.
        Assert.InRange(music.volume, 0.15f, 0.35f);
        Assert.Equal(1f, music.volume + battle.volume, 3);
        RunGame(60);
        Assert.Equal(0f, music.volume, 2);
        Assert.Equal(1f, battle.volume, 2);
        Assert.False(music.isPlaying);
        Assert.True(battle.isPlaying);

        // Music switched off and on again in battle: the new battle track plays at full volume.
        sounds.clearAudioChannels(SoundFxManager.AUDIO_CHANNEL_MUSIC);
        RunGame(1);
        sounds.OnSoundSettingChange(SoundFxManager.AUDIO_CHANNEL_MUSIC);
        RunGame(3);
        battle = sounds.AudioListenerObj.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal("town_B", battle.clip.name);
        Assert.True(battle.isPlaying);
        Assert.Equal(1f, battle.volume);

        // Back out of battle, on to another scene's track, then into battle there: the town's battle track is gone.
        sounds.switchBGState(false);
        RunGame(100);
        sounds.changeSceneBG("sea");
        RunGame(100);
        sounds.switchBGState(true);
        RunGame(3);
        Assert.True(battle == null);
    }

    [Fact]
    public void SwitchingTheCommonBackgroundKeepsTheNewTracksOwnFade()
    {
        var sounds = SoundFxManager.instance;
        sounds.clearAudioChannels();
        sounds.AudioListenerObj = new GameObject("listener");
        // With sound off nothing plays, and the same track plays once sound is on.
        sounds.enableSound = false;
        Assert.Null(sounds.doPlayCommonBg("town_A", 0, 0.4f, 55));
        sounds.enableSound = true;
        // The 60 s town_A fades out from 5 s to 60 s and starts again.
        AudioSource music = sounds.doPlayCommonBg("town_A", 0, 0.4f, 55);
        RunGame(61 * 30);
        Assert.Equal("town_A", music.clip.name);
        Assert.Equal(0.4f, music.volume, 3);

        // town_B, after a 1 s fade, fades out only from 59 s.
        sounds.doPlayCommonBg("town_B", 0, 0.4f, 1);
        RunGame(45);
        Assert.Equal("town_B", music.clip.name);
        float least = 1;
        for (int i = 0; i < 300; i++)
        {
            RunGame(1);
            least = Mathf.Min(least, music.volume);
        }
        Assert.Equal(0.4f, least, 3);

        // A track asked for during a fade is the one that plays next, so asking for town_A again goes back to it.
        sounds.doPlayCommonBg("town_A", 0, 0.4f, 1);
        sounds.doPlayCommonBg("BGM", 0, 0.4f, 1);
        RunGame(45);
        Assert.Equal("BGM", music.clip.name);
        sounds.doPlayCommonBg("town_A", 0, 0.4f, 1);
        RunGame(45);
        Assert.Equal("town_A", music.clip.name);
    }

    [Fact]
    public void TextPicMakesSpriteSlotsForQuadsAndCallsBackWithAClickedLinksName()
    {
        // An overlay canvas at the screen's centre, so a point on it is its screen point.
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        canvas.transform.position = new Vector3(640, 360, 0);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var label = new GameObject("label", typeof(RectTransform));
        label.transform.SetParent(canvas.transform, false);
        ((RectTransform)label.transform).sizeDelta = new Vector2(600, 60);
        var pic = label.AddComponent<TextPic>();
        pic.fontSize = 30;
        pic.text = "hi <quad atlas=emoji name=smile size=30 width=1.5 /> go <link name=shop color=#00ff00 param=7>SHOP</link>";
        var clicked = new List<string>();
        pic.onLinkClick = clicked.Add;
        Run(2);
        var slot = label.transform.Find("Text_Pic").GetComponent<Image>();
        Assert.Equal(new Vector2(45, 30), slot.rectTransform.sizeDelta);

        // Clicks along the line from left to right: only the link's letters call back.
        float firstHit = -1;
        for (float x = 340; x <= 940 && clicked.Count == 0; x += 5)
        {
            InputState.mousePosition = new Vector3(x, 360, 0);
            InputState.SetMouseButton(0, true);
            Run(1);
            InputState.SetMouseButton(0, false);
            Run(1);
            firstHit = x;
        }
        Assert.Equal(new[] { "shop" }, clicked);
        Assert.True(firstHit - 640 > slot.rectTransform.anchoredPosition.x, "the link lies right of the sprite");
    }

    [Fact]
    public void AReloadCountsItsTriesAndStopsAtTheLimit()
    {
        var role = RenderShelter.Instance.AddRender(RenderType.RoleRender, 13, Hero());
        RunGame(5);
        for (int i = 0; i < 5; i++) RenderShelter.Instance.Reload(13, 1);
        Assert.Equal(2, role._reloadTime);
        RenderShelter.Instance.RemoveRender(role);
    }

    [Fact]
    public void TheWeaponMountIsTheWeaponBoneAtItsPlaceUnderTheTurnedRootAndTheCapsuleHasTheBodysSize()
    {
        var role = (RoleRender)RenderShelter.Instance.AddRender(RenderType.RoleRender, 14, Hero());
        RunGame(5);
        Assert.Equal("weapon", role.getMount(7).name);
        Assert.Equal("Rfoot", role.getMount(6).name);

        // A model of a 1.2 x 1.8 x 1.2 body and a weapon bone at x -0.3, under the root BaseRender turns half round.
        var model = new GameObject("hero", typeof(Animator));
        var body = GameObject.CreatePrimitive(PrimitiveType.Cube);
        body.name = "body";
        body.transform.SetParent(model.transform);
        body.transform.localScale = new Vector3(1.2f, 1.8f, 1.2f);
        new GameObject("weapon").transform.SetParent(model.transform);
        model.transform.Find("weapon").localPosition = new Vector3(-0.3f, 1, 0);
        role.Pos = new Vector3(2, 0, 3);
        role.SetModel(model);
        Vector3 weapon = role.getMount(7).position;
        Assert.Equal(2.3f, weapon.x, 3);
        Assert.Equal(1f, weapon.y, 3);
        Assert.Equal(3f, weapon.z, 3);
        Assert.Equal(0.6f, role.Radius, 3);
        Assert.Equal(1.8f, role.Height, 3);
        RenderShelter.Instance.RemoveRender(role);
    }
}
