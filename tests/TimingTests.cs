/*
 * Checks that DelayTool.delayFunc calls back once: not within five frames of a 0.2 delay, by seven
 * frames, and never again after that.
 */
using Xunit;
using Zero.ZeroEngine.Base;

public class TimingTests : Scene
{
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
