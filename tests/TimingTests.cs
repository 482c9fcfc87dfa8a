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
}
