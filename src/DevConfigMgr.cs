/*
 * Loads optional developer settings from a JSON file named dev in the app's persistent data folder
 * into one shared instance. ReadDevConfigFile fills the public fields, so it must run before other
 * code reads them. A key that is absent leaves its field at the default. The final values are
 * logged whether or not a file was found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Zero.ZeroEngine.Base;

public class DevConfigMgr
{
    /// <summary>
    /// Created once when the type initializes; the private constructor keeps any other instance
    /// from being made.
    /// </summary>
    public static readonly DevConfigMgr _instance = new DevConfigMgr();

    public static DevConfigMgr instance
    {
        get { return _instance; }
    }
    public bool isShowLogWin;
    public bool isShowFPS;
    public bool isShowRuntimeInfo;
    public bool isOpenSDKLog = false;
    public bool isGameDebug = false;
    /// <summary>
    /// -1 marks that no log level was configured; any value from the file, including 0, replaces
    /// it.
    /// </summary>
    public int logLevel = -1;
    /// <summary>
    /// loglevel 0 in the file gives true here, while the default -1 gives false.
    /// </summary>
    public bool hasLogLevel
    {
        get { return logLevel >= 0; }
    }
    public string csUrl = "";
    public string rawFNPid = "";
    public string channel = "";
    public bool devFlag = false;

    private DevConfigMgr()
    {
    }

    public void ReadDevConfigFile()
    {
        var path = Application.persistentDataPath + "/dev";
        if (FileUtils.IsFileExists(path))
        {
            var content = FileUtils.ReadTxtFromFile(path);
            // A file that exists but is empty only logs a warning and keeps every default.
            if (content != "")
            {
                XLogger.Warning("Find the dev conf file: {0}", path);
                var devConfig = JsonMapper.ToObject(content);
                // The JsonData is viewed as a dictionary so Contains can test for a key before it
                // is indexed.
                IDictionary configDict = devConfig;
                if (configDict.Contains("showlogwin"))
                {
                    // Flags are only ever switched on: a value that does not equal true leaves the
                    // field as it was, so false in the file cannot clear a flag that is already
                    // set.
                    if (devConfig["showlogwin"].Equals(true))
                    {
                        isShowLogWin = true;
                    }
                }
                if (configDict.Contains("showfps"))
                {
                    if (devConfig["showfps"].Equals(true))
                    {
                        isShowFPS = true;
                    }
                }
                if (configDict.Contains("loglevel"))
                {
                    // The explicit cast reads the JSON value as an int, so this key is expected to
                    // hold a number.
                    logLevel = (int)devConfig["loglevel"];
                }
                if (configDict.Contains("runtimeinfo"))
                {
                    if (devConfig["runtimeinfo"].Equals(true))
                    {
                        isShowRuntimeInfo = true;
                    }
                }
                if (configDict.Contains("sdklog"))
                {
                    if (devConfig["sdklog"].Equals(true))
                    {
                        isOpenSDKLog = true;
                    }
                }
                if (configDict.Contains("gamedebug"))
                {
                    if (devConfig["gamedebug"].Equals(true))
                    {
                        isGameDebug = true;
                    }
                }
                if (configDict.Contains("csurl"))
                {
                    csUrl = devConfig["csurl"].ToString();
                }
                if (configDict.Contains("rawfnpid"))
                {
                    rawFNPid = devConfig["rawfnpid"].ToString();
                }
                if (configDict.Contains("channel"))
                {
                    channel = devConfig["channel"].ToString();
                }
                if (configDict.Contains("devflag"))
                {
                    if (devConfig["devflag"].Equals(true))
                    {
                        devFlag = true;
                    }
                }
                  
            }
            else
            {
                XLogger.Warning("Find the dev conf file: {0}, but the content is empty.", path);
            }

        }
        // Runs even when no file exists, so in that case the log shows the defaults.
        XLogger.Warning("====== DevConf: isShowLogWin: {0}, isShowFPS: {1}, logLevel: {2}, isShowRuntimeInfo: {3}, csUrl: [{4}], isOpenSDKLog: {5}, isGameDebug: {6}, rawFNPid: {7}, channel: {8}, devFlag: {9}",
                              isShowLogWin, isShowFPS,logLevel, isShowRuntimeInfo, csUrl, isOpenSDKLog, isGameDebug, rawFNPid,channel,devFlag);
    }
}
