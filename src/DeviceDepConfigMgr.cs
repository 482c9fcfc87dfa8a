/*
 * Eagerly created singleton that applies device-dependent settings. Screen rotation is chosen by a
 * flag read from the Java side, and a memory tier is chosen from the system memory size and
 * logged.
 */
using Zero.ZeroEngine.Base;
using UnityEngine;

/// <summary>
/// 设备依赖的项目配置管理器
/// </summary>
public class DeviceDepConfigMgr
{

    #region  单例模式

    private DeviceDepConfigMgr() { }

    private static readonly DeviceDepConfigMgr _instance = new DeviceDepConfigMgr();

    public static DeviceDepConfigMgr instance
    {
        get { return _instance; }
    }

    #endregion

    /// <summary>
    /// 应用所有设备配置
    /// </summary>
    public void ApplyAllConfigs()
    {
        ApplyResConfig();
    }

    /// <summary>
    /// 应用屏幕旋转设置
    /// </summary>
    public void ApplyScreenRotationSetting()
    {
        // With rotation enabled, only the two landscape orientations may auto-rotate.
        if (Game.DeviceDep.Java.JavaMrg.getInstance().IsOpenRotationSetting())
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            XLogger.Warning("++++++开启了屏幕旋转，进行相关设置");
        }
        else
        {
            // With rotation off, the screen locks to whichever landscape side the device reports.
            // For any other device orientation Screen.orientation is left as it was, but all
            // auto-rotate flags are still cleared.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }

            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            XLogger.Warning("------未开启屏幕旋转，进行相关设置");
        }
    }

    private void ApplyResConfig()
    {
        // systemMemorySize is in megabytes, so more than 1 GB picks configuration 1, and exactly
        // 1024 falls to configuration 2.
        if (SystemInfo.systemMemorySize > 1024)
        {
            XLogger.Info("设备物理内存为{0}，使用针对内存的配置1",SystemInfo.systemMemorySize);
        }
        else
        {
            XLogger.Info("<color=>设备物理内存为{0}，使用针对内存的配置2",SystemInfo.systemMemorySize);
        }
    }
}
