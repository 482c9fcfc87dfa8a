using Game.UpdateSys;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.Game.BallRole.Ball;
using Zero.ZeroEngine.Base;

/// The EasyTouch joystick that EasyTouchControl builds from its bundle (XG/UI/Module/JoyStick/JoyStick).
public class JoyStickTests : Scene
{
    [Fact]
    public void EasyTouchControlBuildsItsJoystickFromTheBundle()
    {
        Program.CreateStartScene();
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.localResVerDict);
        var control = EasyTouchControl.Instance;
        control.Init();
        for (int i = 0; i < 5; i++)
        {
            Run(1);
            ResManager.Instance.Update();
        }
        try
        {
            Assert.NotNull(control.JoyStick);
            Assert.Equal("JoyStickLayer", control.JoyStickGo.name);
            Assert.Same(GameObject.Find("URoot/Canvas").transform, control.JoyStickGo.transform.parent);
            Assert.Equal("thumb", control.JoyStick.thumb.name);
            Assert.Same(control.JoyStickGo.transform, control.JoyStick.thumb.parent);
            Assert.NotNull(control.JoyStick.thumb.GetComponent<Image>());
        }
        finally { control.Dispose(); }
    }
}
