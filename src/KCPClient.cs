/*
 * Runs a KCP session over one connected UDP socket across three threads: a timer advances KCP's
 * clock, a background thread blocks on UDP reads and feeds KCP, and the caller's thread sends.
 * Every KCP call happens under _kcpLock, and Close nulls _kcp inside that lock, so later ticks,
 * reads and sends do nothing. Messages and the close event reach their callbacks only through
 * _loop.Post.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Base.Net;
using Plugins.XG.Utils;
using Zero.ZeroEngine.Base;

/// <summary>
/// A KCP link to the game server over UDP: Lua's packets go out as KCP messages framed like the TCP
/// ones (NetData.Encode), and each KCP message received is one server packet
/// ([len][frame][way][isZip][payload]) handed to the message callback on the main thread.
/// </summary>
public class KCPClient
{
    private const int UpdateIntervalMs = 10;

    private readonly IMainLoop _loop;
    private readonly object _kcpLock = new object();
    private KCP _kcp;
    private UdpClient _udp;
    private Thread _recvThread;
    private Timer _updateTimer;
    private NetMsgCallback _msgCallback;
    private Action _closeEvent;
    private readonly long _startTicks = DateTime.UtcNow.Ticks;

    public bool IsClose { get; set; }
    public bool Connected { get; set; }

    public KCPClient(IMainLoop loop)
    {
        _loop = loop;
        // Starting closed lets the Close at the start of the first Connect return at once.
        IsClose = true;
    }

    public static KCPClient CreateKcpClient()
    {
        return new KCPClient(CoroutineMgr.instance);
    }

    public void SetMsgCallback(NetMsgCallback callback)
    {
        _msgCallback = callback;
    }

    public void SetCloseEvent(Action closeEvent)
    {
        _closeEvent = closeEvent;
    }

    private uint Now
    {
        // Milliseconds since construction, e.g. 2.5 s later gives 2500.
        get { return (uint)((DateTime.UtcNow.Ticks - _startTicks) / TimeSpan.TicksPerMillisecond); }
    }

    public void Connect(string host, int port)
    {
        Close();
        IPAddress address = NetUtils.GetIPAddr(host);
        _udp = new UdpClient(address.AddressFamily);
        _udp.Connect(new IPEndPoint(address, port));
        // Captured in a local so the send callback keeps using the socket made here even after
        // _udp is replaced.
        UdpClient udp = _udp;
        _kcp = new KCP((uint)Environment.TickCount, (data, size) =>
        {
            try
            {
                udp.Send(data, size);
            }
            catch (Exception e)
            {
                XLogger.Warning("KCPClient send: {0}", e.Message);
            }
        });
        // Nodelay on, an internal interval equal to the timer's period, fast resend after 2
        // skipped acks, and congestion control off.
        _kcp.NoDelay(1, UpdateIntervalMs, 2, 1);
        IsClose = false;
        Connected = true;
        // A due time of 0 runs the first Update at once, then every 10 ms on a thread-pool thread.
        _updateTimer = new Timer(state => Tick(), null, 0, UpdateIntervalMs);
        _recvThread = new Thread(Receive);
        _recvThread.IsBackground = true;
        _recvThread.Start();
    }

    private void Tick()
    {
        lock (_kcpLock)
        {
            if (_kcp != null)
            {
                _kcp.Update(Now);
            }
        }
    }

    private void Receive()
    {
        UdpClient udp = _udp;
        IPEndPoint from = null;
        // When Close closes the socket, the blocked read throws; IsClose is already true by then,
        // so the thread returns without logging.
        while (!IsClose)
        {
            try
            {
                ReceiveData(udp.Receive(ref from));
            }
            catch (Exception e)
            {
                if (!IsClose)
                {
                    XLogger.Warning("KCPClient receive: {0}", e.Message);
                    // A read failure on an open link closes it on the main thread.
                    _loop.Post(Close);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Feeds one received datagram to KCP and hands on every message it completes.
    /// </summary>
    public void ReceiveData(byte[] data)
    {
        lock (_kcpLock)
        {
            if (_kcp == null)
            {
                return;
            }
            _kcp.Input(data);
            int size;
            // One datagram can complete several messages, so this drains them until none is
            // complete.
            while ((size = _kcp.PeekSize()) > 0)
            {
                byte[] msg = new byte[size];
                _kcp.Recv(msg);
                // The first two bytes are dropped and the rest is what NetData parses; e.g. a
                // 12-byte message gives a 10-byte body.
                byte[] body = new byte[msg.Length - 2];
                Array.Copy(msg, 2, body, 0, body.Length);
                NetData netData = new NetData(body);
                // The callback is read when the action runs on the main thread, not when the
                // message arrives.
                _loop.Post(() =>
                {
                    if (_msgCallback != null)
                    {
                        _msgCallback(netData);
                    }
                });
            }
        }
    }

    public void SendPacketData(LuaStringBuffer data, short frame, short way)
    {
        byte[] packet = NetData.Encode(data, (byte)frame, (byte)way);
        if (packet == null)
        {
            return;
        }
        lock (_kcpLock)
        {
            if (_kcp != null)
            {
                _kcp.Send(packet);
                // Flushes at once instead of waiting up to 10 ms for the next tick.
                _kcp.Update(Now);
            }
        }
    }

    public void Close()
    {
        if (IsClose)
        {
            return;
        }
        IsClose = true;
        Connected = false;
        if (_updateTimer != null)
        {
            _updateTimer.Dispose();
            _updateTimer = null;
        }
        // Taking the lock lets a tick, read or send already in progress finish before the session
        // is dropped.
        lock (_kcpLock)
        {
            _kcp = null;
        }
        _udp.Close();
        if (_closeEvent != null)
        {
            _loop.Post(_closeEvent);
        }
    }
}
