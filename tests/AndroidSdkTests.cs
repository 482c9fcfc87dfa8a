using System;
using Core.Utils;
using Game.DeviceDep.Java;
using UnityEngine;
using Xunit;

/// The Android path: SDKAndroidProxy and JavaMrg call the current activity, whose plain stand-in
/// (stubs/AndroidSdk/) answers through UnitySendMessage.
public class AndroidSdkTests : Scene
{
    static void OnAndroid(Action test)
    {
        // SDKProxy.instance is made once, for the platform of its first use: keep it the base one.
        var unused = SDKProxy.instance;
        // The earlier value, which may be null, is put back in the finally block, so a failing
        // test still leaves later tests on their own platform.
        string platform = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        try
        {
            Assert.Equal(RuntimePlatform.Android, Application.platform);
            test();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        }
    }

    [Fact]
    public void AndroidLoginFillsGlobalAndPayEndsUnpaidInLua() => OnAndroid(() =>
    {
        var callbacks = new GameObject("Main Camera").AddComponent<SDKCallbackManager>();
        bool loggedIn = false;
        callbacks.loginCallback = () => loggedIn = true;
        var sdk = new SDKAndroidProxy();
        sdk.login();
        // loggedIn is checked straight after login() with no frame run, so the answer must reach
        // the callback during the call itself.
        Assert.True(loggedIn);
        Assert.Equal("android_" + SystemInfo.deviceUniqueIdentifier, Global.account);
        Assert.Equal("android", sdk.getPlatformTag());

        var mgr = new LuaScriptMgr();
        try
        {
            mgr.DoString("MallModel = {} function MallModel.PayOnFailed(msg) Failed = msg end");
            sdk.pay("order-7", "6", "diamonds", "", "", "", "", "", "", "", "", "");
            // The Lua handler stores its message in the global Failed, so reading it back shows
            // that the pay call reached MallModel.PayOnFailed with the order id.
            Assert.Contains("order-7", (string)mgr.DoString("return Failed")[0]);
        }
        finally
        {
            LuaScriptMgr.TotalDestroy();
        }
    });

    [Fact]
    public void FirstGetBatteryReachesPhoneUtil() => OnAndroid(() =>
    {
        new GameObject("Main Camera");
        var java = JavaMrg.getInstance();
        java.Init();
        // -1 lies outside both asserted ranges, so the range checks prove that firstGetBattery
        // wrote fresh values.
        PhoneUtil.Battery = -1;
        PhoneUtil.BatteryState = -1;
        java.firstGetBattery();
        Assert.InRange(PhoneUtil.Battery, 0, 100);
        Assert.InRange(PhoneUtil.BatteryState, 1, 5);
    });
}
