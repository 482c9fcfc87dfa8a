using UnityEngine;
using Xunit;
using Zero.ZeroEngine.Base;

public class TimingTests : Scene
{
    [Fact]
    public void TimeHelperKeepsTheFrameTimeItWasUpdatedWith()
    {
        Run(3);
        TimeHelper.Update();
        float seen = TimeHelper.curTime;
        Run(2);
        Assert.Equal(3 * Frame, seen, 4);
        Assert.Equal(seen, TimeHelper.curTime);
        Assert.Equal(Frame, TimeHelper.curDeltaTime, 4);
    }

    [Fact]
    public void DelayToolCallsBackOnceAfterItsDelay()
    {
        int calls = 0;
        DelayTool.delayFunc(0.2f, () => calls++);
        Run(5);
        Assert.Equal(0, calls);
        Run(2);
        Assert.Equal(1, calls);
        Run(10);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TweenPositionMovesToTheTargetThenCallsOnDisappear()
    {
        var food = new GameObject("food");
        var player = new GameObject("player");
        player.transform.position = new Vector3(3, 0, 0);
        var tween = food.AddComponent<TweenPosition>();
        GameObject gone = null;
        tween.onDisappear = go => gone = go;
        Run(1);
        tween.SetTweenPosition(food, player);
        Run(7);
        Assert.InRange(food.transform.position.x, 1f, 2.9f);
        Assert.Null(gone);
        Run(10);
        Assert.Same(food, gone);
        Assert.True(food.transform.position.x > 2.5f);
    }
}
