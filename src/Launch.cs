/*
 * Drives the game's socket connection from C#, leaving login, heartbeat messages and reconnect UI
 * to Lua functions on LoginControl. NetStart registers receiveNetStatus with AppNet, which then
 * reports link events as strings that move the shared static link state. Update has to run every
 * frame: it pumps AppNet, sends and checks heartbeats while connected, and retries a pending
 * reconnect once the wait interval has passed. A failed link starts up to five automatic reconnect
 * attempts spaced at least three seconds apart, after which the state becomes closed.
 */
using System;

using UnityEngine;


using Base.Net;



using Zero.ZeroEngine.Base;




public class Launch
{
    /// <summary>
    /// TryReconnect refuses further attempts once _curReconnectNum reaches this count.
    /// </summary>
    private const int MAX_RECONNECT_NUM = 5;
    private const int MAX_WAITFORCONNECTSOCKET = 1;
    /// <summary>
    /// Milliseconds, compared against Time.unscaledTime multiplied by 1000 in TryReconnect.
    /// </summary>
    private const uint RECONNECT_WAIT_TIME = 3000;
    /// <summary>
    /// Compared with Time.unscaledTime rounded to whole seconds in Update.
    /// </summary>
    private const int HEART_SEND_TIME = 30;//心跳包发送间隔
    private const int HEARTPASS_CHECK_TIME = 5;//检测心跳超时间隔
    /// <summary>
    /// Compared against the two elapsed values returned by Lua; exceeding either one forces a
    /// timeout close.
    /// </summary>
    private const int HEARTPASS_MAX_TIME = 20;//未检测收到心跳包情况下重新连接最大时间
    private const int HEARTRECIVEPASS_MAX_TIME = 52;//检测收到心跳包情况下重新连接最大时间

    //游戏是否已经进入了迎宾，已经登录游戏了
    public static bool isInGame;

    //是否已经不是连接状态(连接失败和连接关闭都属于这种情况)
    public static bool isNetAlreadyClose
    {
        get { return (_linkState == GAME_LINK_STATE.GLS_CLOSED || _linkState == GAME_LINK_STATE.GLS_NONE); }
    }

    //当前游戏连接状态
    private static GAME_LINK_STATE _linkState;

    //是否在重连中，区别于第一次连接，如果在重连中，网络发来连接结果后就要继续重连，不是直接success
    private bool _isInReconnect = false;

    //是否正在等自动重连的时间到来
    private bool _isInWaitReconnect = false;

    //当前重连次数
    private int _curReconnectNum = 0;

    //上次重连的时间
    private uint _lastedReconnectTime = 0;

    //上次发送心跳包的时间
    private int _lastedHeartTime = 0;

    //检查超时时间
    private int _lastedCheckTime = 0;

    //退出游戏
    public static void QuitGame()
    {
        XLogger.Info("QuitGame");
        SDKProxy.instance.exit();
    }

    //是否处于连接状态
    public static bool isConnected()
    {
        return _linkState == GAME_LINK_STATE.GLS_CONNTECTED;
    }

    public void NetStart()
    {
        AppNet.initNet();

        AppNet.initSocket(receiveNetStatus);
    }


    /// <summary>
    /// Must be called every frame after NetStart; the heartbeat timers and the reconnect wait only
    /// advance here.
    /// </summary>
    public void Update()
    {
        AppNet.update();

        if (_linkState == GAME_LINK_STATE.GLS_CONNTECTED)
        {
            //到时发送心跳包
            int nowtime = Convert.ToInt32(Time.unscaledTime);
            if (nowtime - _lastedHeartTime >= HEART_SEND_TIME)
            {
                LuaScriptMgr.Instance.CallLuaFunction("LoginControl.SendHeartMsg");
                _lastedHeartTime = nowtime;
            }
            //检测超时
            if (nowtime - _lastedCheckTime >= HEARTPASS_CHECK_TIME)
            {
                object[] Table = LuaScriptMgr.Instance.CallLuaFunction("LoginControl.HeartMsgPassTime");
                // Lua hands the number back in the first result slot; it is parsed as a double and
                // truncated, e.g. 20.9 becomes 20 and does not exceed HEARTPASS_MAX_TIME.
                int HeartMsgPassTime = (int)double.Parse(Table[0].ToString());
                Table = LuaScriptMgr.Instance.CallLuaFunction("LoginControl.HeartMsgReceviePassTime");
                int HeartMsgRevecePassTime = (int)double.Parse(Table[0].ToString());

                if (HeartMsgPassTime > HEARTPASS_MAX_TIME || HeartMsgRevecePassTime > HEARTRECIVEPASS_MAX_TIME)
                {
                    XLogger.Warning("连接超时， 断开重连");
                    AppNet.timeoutClose();

                    LuaScriptMgr.Instance.CallLuaFunction("LoginControl.ResetHeartMsgPassTime");
                }
                _lastedCheckTime = nowtime;
            }
        }
        else if (_linkState == GAME_LINK_STATE.GLS_RECONNECTING)
        {
            if (_isInWaitReconnect)
            {
                // The wait flag is only set by TryReconnect while attempts remain; the call then
                // fires the attempt once 3000 ms have passed since the last one, or leaves the
                // flag set.
                XLogger.Test(_curReconnectNum < MAX_RECONNECT_NUM, "Update waitReconnect state error!!");
                TryReconnect();
            }
        }

        UpdateRoleLimitNum();
    }


    ////////////////////网络状态处理///////////////////////

    // 接收网络反馈的情况，据此更新连接状态。
    private void receiveNetStatus(string status)
    {
        switch (status)
        {
            case "linkOk":
                {
                    // Check_link_fail is raised here, so in this flow the unconnect view on
                    // linkClose follows a successful link; isInGame then picks between resuming
                    // the session and a fresh login.
                    _linkState = GAME_LINK_STATE.GLS_CONNTECTED;
                    XLogger.Info("服务器连接成功......");

                    AppNet.Check_link_fail = true;

                    _isInReconnect = false;
                    if (Launch.isInGame)
                    {
                        //异常断开后重连，并登陆成功
                        _isInReconnect = false;
                        ReConnectLogin();
                    }
                    else
                    {
                        //连接成功后登录
                        Login();
                    }
                }
                break;
            case "linkFail":
            case "linkTimeout":
                {
                    LuaScriptMgr.Instance.CallLuaFunction("LoginControl.ResetHeartMsgPassTime");

                    // The first failure starts a new sequence of attempts; each later failure
                    // while reconnecting uses one more, until TryReconnect returns false and the
                    // link is marked closed.
                    if (!_isInReconnect)
                    {
                        StartAutoReconnect();
                        _linkState = GAME_LINK_STATE.GLS_RECONNECTING;

                    }
                    else
                    {
                        if (TryReconnect())
                        {
                            // Both outcomes pass the attempt count to Lua, e.g. 5 once the last
                            // attempt has failed.
                            LuaScriptMgr.Instance.CallLuaFunction("LoginControl.HandleConnectedAlert", _curReconnectNum);
                            _linkState = GAME_LINK_STATE.GLS_RECONNECTING;
                        }
                        else
                        {
                            LuaScriptMgr.Instance.CallLuaFunction("LoginControl.HandleConnectedAlert", _curReconnectNum);
                            _linkState = GAME_LINK_STATE.GLS_CLOSED;
                        }
                    }
                }
                break;
            case "linkClose":
                {
                    LuaScriptMgr.Instance.CallLuaFunction("LoginControl.ResetHeartMsgPassTime");
                    _linkState = GAME_LINK_STATE.GLS_CLOSED;
                    XLogger.Info("服务器连接失败......");

                    //异常断开 显示切到登录界面
                    if (AppNet.Check_link_fail == true)
                    {
                        LuaScriptMgr.Instance.CallLuaFunction("ShowUnconnectView");
                    }
                }
                break;
            case "linking":
                {
                    XLogger.Info("服务器连接中......");
                    _linkState = GAME_LINK_STATE.GLS_CONNTECTING;
                }
                break;
        }
    }

    private void Login()
    {
        //发送心跳包
        LuaScriptMgr.Instance.CallLuaFunction("LoginControl.SendHeartMsg");

        // Stamping the time after the immediate heartbeat makes Update wait a full HEART_SEND_TIME
        // before the next one.
        _lastedHeartTime = Convert.ToInt32(Time.unscaledTime);

        LuaScriptMgr.Instance.CallLuaFunction("LoginControl.Login", -30);
    }

    private void ReConnectLogin()
    {
        LuaScriptMgr.Instance.CallLuaFunction("LoginControl.HandleReconnected");
    }

    private void StartAutoReconnect()
    {
        _isInReconnect = true;
        _isInWaitReconnect = false;
        _curReconnectNum = 0;
        // Zeroing this lets the first attempt fire at once, since the current milliseconds minus
        // zero reach 3000 once the game has run three seconds.
        _lastedReconnectTime = 0;
        TryReconnect();
    }

    //尝试重连，确保重连在等待时间之后
    private bool TryReconnect()
    {
        // Returns true while attempts remain, whether it connected now or only set the wait flag;
        // e.g. after an attempt at 10000 ms, a failure at 11000 ms sets the flag and Update fires
        // the next attempt at 13000 ms.
        if (_curReconnectNum < MAX_RECONNECT_NUM)
        {
            uint curTime = Convert.ToUInt32(Time.unscaledTime * 1000);
            if (curTime - _lastedReconnectTime >= RECONNECT_WAIT_TIME)
            {
                _isInWaitReconnect = false;
                XLogger.Info(string.Format("---开始第{0}次自动重连--", _curReconnectNum + 1));
                _curReconnectNum++;
                _lastedReconnectTime = curTime;
                // Only the first attempt of a sequence goes through StartConnetServer; attempts
                // two to five call ConnectTransferSocket instead.
                if (_curReconnectNum > 1)
                {
                    LuaScriptMgr.Instance.CallLuaFunction("LoginControl.ConnectTransferSocket");
                }

                else
                {
                    ReConnectInner();
                }

            }
            else
            {
                _isInWaitReconnect = true;
            }
            return true;
        }
        else
        {
            XLogger.Info("---自动重连失败");
            // With the flag cleared, the next linkFail starts a fresh sequence from zero.
            _isInReconnect = false;
            return false;
        }
    }

    //真正重连的地方，有时候需要手动点击重连，这里直接调用这个，而不是TryReconnect，因为自动重连需要判断次数和时间间隔
    private void ReConnectInner()
    {
        LuaScriptMgr.Instance.CallLuaFunction("LoginControl.StartConnetServer");
    }

    //手动点击返回登录界面显示网络没连接界面，点击重连，或者切换到服务器列表
    private void ShowUnconnectView(string tip)
    {
        
    }

    //点击重连，需要回到连接中状态，然后试一次重连
    private void ReConnectClick()
    {
        // Skips the attempt count and interval checks that TryReconnect applies.
        ReConnectInner();
    }

    //点击返回跳转到服务器列表，需要回到未激活状态下
    private void OpenServerListView()
    {

    }

    private void UpdateRoleLimitNum()
    {
    }

    private enum GAME_LINK_STATE
    {
        GLS_NONE = 0,
        GLS_CONNTECTING = 1,
        GLS_CONNTECTED = 2,
        GLS_RECONNECTING = 3,
        GLS_CLOSED = 4,
    }
}
