/*
 * Tests for platform helpers: the dev switches file, host-name lookup, and the battery and Wi-Fi
 * callbacks that Java sends by message to the object named Main Camera.
 */
using System.IO;
using Core.Utils;
using Game.DeviceDep.Java;
using Plugins.XG.Utils;
using UnityEngine;
using Xunit;

public class PlatformTests : Scene
{
    [Fact]
    public void DevConfigReadsItsSwitchesFromTheDevFileAndKeepsDefaultsWithoutOne()
    {
        string path = Application.persistentDataPath + "/dev";
        var dev = DevConfigMgr.instance;
        // With no dev file, the defaults hold: FPS display off and a log level of −1.
        File.Delete(path);
        dev.ReadDevConfigFile();
        Assert.False(dev.isShowFPS);
        Assert.Equal(-1, dev.logLevel);
        File.WriteAllText(path, "{\"showfps\": true, \"loglevel\": 12, \"channel\": 7, \"sdklog\": false}");
        dev.ReadDevConfigFile();
        // The file is removed right after the read so later tests see the defaults.
        File.Delete(path);
        Assert.True(dev.isShowFPS);
        Assert.True(dev.hasLogLevel);
        Assert.Equal(12, dev.logLevel);
        // The numeric channel in the JSON is read as the string "7".
        Assert.Equal("7", dev.channel);
        Assert.False(dev.isOpenSDKLog);
    }

    [Fact]
    public void HostNamesResolveToAddresses()
    {
        Assert.Equal("127.0.0.1", NetUtils.GetIPAddrStr("localhost"));
    }

    [Fact]
    public void BatteryAndWifiCallbacksFromJavaReachPhoneUtilAndItsEvent()
    {
        var mainCamera = new GameObject("Main Camera");
        JavaMrg.getInstance();
        int events = 0;
        System.Action<object[]> listener = args => events++;
        EventDispatcher.AddEventListener(GlobalEvents.BATTERY_STATE_CHANGE, listener);
        try
        {
            mainCamera.SendMessage("batteryChange", "87");
            mainCamera.SendMessage("batteryStateChange", "2");
            // Wi-Fi info is colon-separated: the name Home and the strength 3 are checked, while
            // the middle field is not.
            mainCamera.SendMessage("setWifiInfo", "Home:72:3");
        }
        finally
        {
            EventDispatcher.RemoveEventListener(GlobalEvents.BATTERY_STATE_CHANGE, listener);
        }
        Assert.Equal(87, PhoneUtil.Battery);
        Assert.True(PhoneUtil.IsBatteryCharge());
        // Only the battery state change raises the event, once.
        Assert.Equal(1, events);
        Assert.Equal("Home", PhoneUtil.WifiName);
        Assert.Equal(3, PhoneUtil.WifiStrength);
    }
}
