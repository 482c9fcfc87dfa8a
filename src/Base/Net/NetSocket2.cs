/*
 * Runs one TCP link and an optional UDP channel to a server, with worker threads for the DNS
 * timeout, the connect timeout, sending and receiving. Workers do not call listeners directly:
 * they post actions to a queue that update() runs, and status strings (linkNull, linking, linkOk,
 * linkFail, linkClose) go to a second queue that update() hands to status listeners one per call.
 * A connect goes connect, then the next update runs MainThreadConnect, then optional DNS, then
 * DoConnect and connectCallBack, which on success sets linkOk and starts the send and receive
 * threads. connectUDP reuses the host and address found for TCP, and UDP datagrams only resolve
 * while TCP is linkOk.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using Zero.Utils;

namespace Base.Net
{
    /// <summary>
    /// Implements ISocket, so callers drive it through connect, send, update and close, and
    /// update() must be called regularly or no connect, message or status ever reaches them.
    /// </summary>
    public class NetSocket2 : ISocket
    {
        /// <summary>
        /// Defaults are 500 ms each way for TCP I/O, 3000 ms for a connect attempt and 1000 ms for
        /// DNS. The send and receive values are copied into each new TcpClient in DoConnect, so
        /// changing them affects only the next connect.
        /// </summary>
        private int _tcpSendTimeout = 500;
        private int _tcpRecvTimeout = 500;
        private int _socketConnectTimeout = 3000;
        private int _dnsResolveTimeout = 1000;

        /// <summary>
        /// Socket 发送超时（毫秒）
        /// </summary>
        public int tcpSendTimeout
        {
            set
            {
                _tcpSendTimeout = value;
            }
            get
            {
                return _tcpSendTimeout;
            }
        }

        /// <summary>
        /// Socket 接收超时（毫秒）
        /// </summary>
        public int tcpRecvTimeout
        {
            set
            {
                _tcpRecvTimeout = value;
            }
            get
            {
                return _tcpRecvTimeout;
            }
        }

        /// <summary>
        /// 发起Socket连接的超时时间（毫秒）
        /// </summary>
        public int socketConnectTimeout
        {
            set
            {
                _socketConnectTimeout = value;
            }
            get
            {
                return _socketConnectTimeout;
            }
        }

        /// <summary>
        /// DNS解析超时（毫秒）
        /// </summary>
        public int dnsResolveTimeout
        {
            set
            {
                _dnsResolveTimeout = value;
            }
            get
            {
                return _dnsResolveTimeout;
            }
        }

        /// <summary>
        /// Message listener for TCP; msgListenner replaces it rather than adding to it.
        /// </summary>
        private NetMsgCallback _msgCallback;
        private NetStatusCallback _statusCallback;
        /// <summary>
        /// Shared by callers of send and by SendThread; every access locks on the queue itself.
        /// </summary>
        private readonly Queue<SendData> _sendDataQueue = new Queue<SendData>();
        /// <summary>
        /// Current status; MainThreadConnect compares it with "linking" and connected() with
        /// "linkOk".
        /// </summary>
        private string _netStatus = "linkNull";
        /// <summary>
        /// Statuses waiting to be handed to _statusCallback by DispatchNetStatus, oldest first;
        /// guarded by locking on the list.
        /// </summary>
        private readonly LinkedList<string> _netStatusList = new LinkedList<string>();
        private bool _isCancelConnect;

        private TcpClient _tcpClient;

        public int port { get; set; }
        public string ip { get; set; }
        public IPAddress ipAddr { get; set; }

        /// <summary>
        /// _tryMaxNum is set by setTryNum and _curTryNum is reset to 0 by ClearClose and on a
        /// successful connect; both appear in the connect logs.
        /// </summary>
        private int _tryMaxNum;
        private int _curTryNum;

        private const int DEFAULT_CONNECT_RETRYNUM = 1;

        /// <summary>
        /// Used as the TCP socket's receive buffer size in DoConnect.
        /// </summary>
        const int MAX_RECEIVE_SIZE = 65535;

        //std thread var
        private Thread _tcpSendThread;
        private Thread _tcpRecvThread;
        private Thread _tcpCancelConnectThread;
        private Thread _tcpDNSResolveTimeoutCheckThread;

        private UdpClient _udpClient;
        /// <summary>
        /// Server endpoint for UDP; recvDataByUDP compares each sender with it.
        /// </summary>
        private System.Net.IPEndPoint _udpEP; // send/recv by this endpoint
        private Thread _udpRecvThread;
        private NetMsgCallback _udpMsgCallback;

        private Thread _udpDNSResolveTimeoutCheckThread;

        /// <summary>
        /// Set to the current game time when a connect starts and to 0 once it succeeds.
        /// </summary>
        private float lastConnectTime = UnityEngine.Time.time;

        /// <summary>
        /// Serializes RealClose, so two closes cannot abort threads and close sockets at the same
        /// time.
        /// </summary>
        private object closeObj = new object();
        /// <summary>
        /// Manual-reset event that wakes SendThread: send() sets it after queueing data, RealClose
        /// sets it too, and SendThread resets it only when it finds the queue empty.
        /// </summary>
        private ManualResetEvent signal = new ManualResetEvent(false);

        /// <summary>
        /// Actions posted from worker threads; HandleCallback runs them from update().
        /// </summary>
        private Queue<System.Action> callbacks = new Queue<System.Action>();

        const int MAX_RECV_SIZE_UDP = 65535;

        public NetSocket2()
        {
            _curTryNum = 0;
            _tryMaxNum = DEFAULT_CONNECT_RETRYNUM;
            NetParams.addLevel(4);
        }

        /// <summary>
        /// Runs from the callback queue. A literal address connects at once; a host name starts an
        /// asynchronous DNS lookup plus a watcher thread that reports linkFail if the lookup
        /// exceeds dnsResolveTimeout.
        /// </summary>
        void MainThreadConnect(string ip, int port)
        {
            XLogger.Warning("@@@@@@ connect, ip: {0}, port: {1} : {2} : {3} : {4}", ip, port, _curTryNum, _tryMaxNum, _netStatus);

            lastConnectTime = UnityEngine.Time.time;

            // A second request while a connect is under way is dropped, not queued; the status
            // leaves "linking" only through linkOk, linkFail or linkClose.
            if (_netStatus == "linking")
            {
                return;
            }

            // Closes any previous client, its threads and the UDP channel before the new attempt;
            // RealClose with a null client still closes UDP.
            RealClose(_tcpClient);
            this.ip = ip;
            this.port = port;
            setNetStatus("linking");

            IPAddress addr;
            if (IPAddress.TryParse(ip, out addr))
            {
                XLogger.Warning("#### 准备建立TCP连接(不需要对IP做DNS解析)，host: {0}, ipAddr: {1}, port: {2}", ip, addr, port);
                DoConnect(addr, port);
            }
            else
            {
                XLogger.Warning("#### (For TCP)准备进行DNS解析，host: {0}, port: {1}", ip, port);
                // The port travels as the lookup's AsyncState, so OnGotHostEntryForTCP can read it
                // back.
                var result = Dns.BeginGetHostEntry(ip, OnGotHostEntryForTCP, port);

                // Any earlier watcher is aborted, so only one waits on a lookup at a time.
                if (_tcpDNSResolveTimeoutCheckThread != null)
                {
                    _tcpDNSResolveTimeoutCheckThread.Abort();
                    _tcpDNSResolveTimeoutCheckThread = null;
                }
                _tcpDNSResolveTimeoutCheckThread = new Thread(CheckIsTCPDNSResolveTimeout);
                _tcpDNSResolveTimeoutCheckThread.Start(result);
            }
        }

        void CheckIsTCPDNSResolveTimeout(object obj)
        {
            var result = obj as IAsyncResult;
            if (result == null)
                return;
            // Waits up to dnsResolveTimeout ms for the lookup. Only on timeout is linkFail posted
            // to the main loop; the lookup is ended by its own callback, which then drops it.
            if (!result.AsyncWaitHandle.WaitOne(dnsResolveTimeout))
            {
                XLogger.Error("@@@@ (For TCP)DNS resolve timeout!");

                AddCb(() =>
                {
                    setNetStatus("linkFail");
                });
            }
        }

        void OnGotHostEntryForTCP(IAsyncResult ar)
        {
            XLogger.Warning("#### (For TCP)DNS解析回调，ar: {0}, _netStatus: {1}", ar, _netStatus);
            if ("linking" != _netStatus)
                return;

            try
            {
                IPAddress addr = null;
                IPHostEntry ipHostEntry = Dns.EndGetHostEntry(ar);
                int port = (int)ar.AsyncState;
                IPAddress[] addrList = ipHostEntry.AddressList;

                if (addrList != null && addrList.Length > 0)
                {
                    for (int i = 0; i < addrList.Length; i++)
                    {
                        IPAddress ipAddress = addrList[i];
                        if (!IPAddress.IsLoopback(ipAddress)) //不是回环地址
                        {
                            addr = ipAddress;
                            break;
                        }
                    }
                }

                XLogger.Warning("#### (For TCP)DNS解析回调(EndGetHostEntry调用完毕)，ipHostEntry: {0}, 选择的IP: {1}", ipHostEntry, addr);

                // The connect itself is posted, so DoConnect runs inside update() like
                // MainThreadConnect.
                AddCb(() =>
                {
                    XLogger.Warning("#### 准备建立TCP连接(已对IP做了DNS解析)，host: {0}, ip: {1}, port: {2}", ip, addr, port);
                    DoConnect(addr, port);
                });


            }
            catch (Exception e)
            {
                XLogger.Error("!!##!! (For TCP)Exception from EndGetHostEntry: {0}", e.Message);
                setNetStatus("linkFail");
            }
        }

        /// <summary>
        /// Records addr in ipAddr, which connectUDP reuses when the UDP host equals ip, and starts
        /// an asynchronous connect plus a watcher thread (cancelConnect) that closes the client if
        /// the connect exceeds socketConnectTimeout. A null address or a failure while setting up
        /// the client gives linkFail.
        /// </summary>
        void DoConnect(IPAddress addr, int port)
        {
            ipAddr = addr;

            if (null != addr)
            {
                AppNet.ipAddr = ipAddr.ToString();
                try
                {
                    _tcpClient = new TcpClient(addr.AddressFamily);
                    // NoDelay turns off Nagle batching, so small messages go out at once.
                    _tcpClient.NoDelay = true;
                    _tcpClient.SendTimeout = this.tcpSendTimeout;
                    _tcpClient.ReceiveTimeout = this.tcpRecvTimeout;
                    _tcpClient.Client.ReceiveBufferSize = MAX_RECEIVE_SIZE;
                    // The client itself is the AsyncState, so connectCallBack and cancelConnect
                    // act on this exact client even if _tcpClient has since been replaced.
                    IAsyncResult result = _tcpClient.BeginConnect(addr, port, new AsyncCallback(connectCallBack), _tcpClient);

                    _tcpCancelConnectThread = new Thread(cancelConnect);
                    _tcpCancelConnectThread.Start(result);
                }
                catch (System.Exception e)
                {
                    string msg = string.Format("连接服务器异常，msg：{0}", e.Message);

                    ApmLogger.Error(1202, msg);

                    XLogger.Warning("<color=#ff0000>[E]-connect() 连接服务器异常：{0}</color>", e);
                    setNetStatus("linkFail");
                }
            }
            else
            {
                setNetStatus("linkFail");
            }

        }

        /// <summary>
        /// Only posts the request: the connect starts inside the next update() call.
        /// </summary>
        public void connect(string ip, int port)
        {
            XLogger.Warning(" <color=#ff0000> @@@@@@ StartConnect connect </color>, ip: {0}, port: {1} : {2} : {3} : {4}", ip, port, _curTryNum, _tryMaxNum, _netStatus);

            AddCb(() =>
            {
                MainThreadConnect(ip, port);
            });
        }

        public void reConnect()
        {
        }

        /// <summary>
        /// Encodes with NetData.Encode and queues the bytes for SendThread; a null encoding is
        /// ignored.
        /// </summary>
        public void send(LuaStringBuffer msdata, byte framID, byte wayID)
        {
            send(NetData.Encode(msdata, framID, wayID));
        }

        /// <summary>
        /// Order matters: at most one queued status goes out first, then the posted actions run. A
        /// status set by an action therefore reaches listeners on a later update(). If linking and
        /// linkFail are both queued, linking goes out on one call and linkFail on the next.
        /// </summary>
        public void update()
        {
            DispatchNetStatus();
            ConnectTimeOut();
            HandleCallback();
        }
        /// <summary>
        /// Closes UDP, resets the try count, closes TCP and reports linkClose; because RealClose
        /// also closes UDP, the second closeUDP finds nothing left to do.
        /// </summary>
        public void close()
        {
            closeUDP();
            ClearClose(_tcpClient);
            XLogger.Warning("<color=#ff0000>[E]-close() 已关闭与服务器连接！</color>");
            setNetStatus("linkClose");
        }

        /// <summary>
        /// Closes UDP and the current TCP client; linkFail is reported only if a client was
        /// actually open.
        /// </summary>
        public void errorClose()
        {
            closeUDP();
            errorClose(_tcpClient);
        }

        /// <summary>
        /// Aborts each of the four TCP worker threads that exists and clears its field, so the next
        /// connect starts fresh ones.
        /// </summary>
        void TerminateThreadsForTCP()
        {
            if (_tcpSendThread != null)
            {
                _tcpSendThread.Abort();
                _tcpSendThread = null;
            }

            if (_tcpRecvThread != null)
            {
                _tcpRecvThread.Abort();
                _tcpRecvThread = null;
            }

            if (_tcpCancelConnectThread != null)
            {
                _tcpCancelConnectThread.Abort();
                _tcpCancelConnectThread = null;
            }

            if (_tcpDNSResolveTimeoutCheckThread != null)
            {
                _tcpDNSResolveTimeoutCheckThread.Abort();
                _tcpDNSResolveTimeoutCheckThread = null;
            }
        }
        /// <summary>
        /// Under closeObj, shuts down and closes the given client, logging any error, then clears
        /// pending sends so data queued for the old link is not written to the next one. It also
        /// sets signal. Whether or not tcpClient is null, UDP is closed.
        /// </summary>
        void RealClose(TcpClient tcpClient)
        {
            lock (closeObj)
            {
                if (tcpClient != null)
                {
                    TerminateThreadsForTCP();

                    try
                    {
                        if (tcpClient.Client.Connected)
                        {
                            tcpClient.Client.Shutdown(SocketShutdown.Both);
                        }
                        tcpClient.Client.Close();
                        tcpClient.Close();
                    }
                    catch (Exception e)
                    {
                        XLogger.Error("!!!!RealClose exception: [{0}]", e.Message);
                    }
                    _isCancelConnect = false;
                    ClearSendData();
                    signal.Set();

                    XLogger.Warning("<color=#ff0000>[E]-errorClose() 已关闭与服务器连接！</color>");
                }

                // _tcpClient is cleared only when the closed client is the current one, so closing
                // an older client leaves a newer connection in place.
                if (tcpClient == _tcpClient)
                {
                    _tcpClient = null;
                }

                closeUDP();
            }
        }
        /// <summary>
        /// Resets the try count before closing.
        /// </summary>
        void ClearClose(TcpClient tcpClient)
        {
            _curTryNum = 0;
            RealClose(tcpClient);
        }
        /// <summary>
        /// _tcpClient is read before closing because ClearClose may set it to null.
        /// </summary>
        public void errorClose(TcpClient tcpClient)
        {
            TcpClient _old = _tcpClient;
            ClearClose(tcpClient);
            XLogger.Warning("ErrorClose: " + tcpClient + " : " + _old);
            // linkFail is reported only when the closed client was the live, non-null one; closing
            // a stale or null client stays silent.
            if (tcpClient == _old && null != (_old) && null != tcpClient)
            {
                setNetStatus("linkFail");
            }
        }
        public void setTryNum(int num)
        {
            _tryMaxNum = num;
        }

        /// <summary>
        /// All three must hold: a client exists, its socket reports connected and the status is
        /// linkOk.
        /// </summary>
        public bool connected()
        {
            return null != (_tcpClient) && _tcpClient.Connected && _netStatus.Equals("linkOk");
        }

        /// <summary>
        /// The first listener is stored directly; later ones are chained unless an equal delegate
        /// (same method and target) is already in the list, so registering the same handler twice
        /// still yields one call per status.
        /// </summary>
        public void statusListener(NetStatusCallback listener)
        {
            if (_statusCallback == null)
            {
                _statusCallback = listener;
                return;
            }

            Delegate[] del = _statusCallback.GetInvocationList();
            foreach (Delegate dd in del)
            {
                if (dd.Equals(listener))
                {
                    return;
                }
            }

            _statusCallback += listener;
        }

        public void msgListenner(NetMsgCallback listener)
        {
            _msgCallback = listener;
        }

        public void udpMsgListenner(NetMsgCallback listener)
        {
            _udpMsgCallback = listener;
        }

        #region This is send/recv thread core
        /// <summary>
        /// Enqueues under the lock and sets signal afterwards. Because SendThread resets signal
        /// only after finding the queue empty under the same lock, a send that lands between its
        /// dequeue and its reset still leaves the event set.
        /// </summary>
        void send(byte[] data)
        {
            if (data != null)
            {
                lock (_sendDataQueue)
                {
                    var d = new SendData(data);
                    _sendDataQueue.Enqueue(d);
                }
                signal.Set();
            }

        }

        /// <summary>
        /// Each wake sends at most one queued item, writing the buffer from its position to the
        /// end; the loop turns again while signal stays set. With three items queued it makes three
        /// passes and resets signal after the third. Leaves the loop on a write error or when the
        /// client disconnects.
        /// </summary>
        void SendThread(object obj)
        {
            TcpClient tcpClient = obj as TcpClient;
            NetworkStream stream = tcpClient.GetStream();
            while (tcpClient.Connected)
            {
                signal.WaitOne();

                if (!tcpClient.Connected) { break; }
                SendData sd = null;
                lock (_sendDataQueue)
                {
                    if (_sendDataQueue.Count > 0)
                    {
                        sd = _sendDataQueue.Dequeue();
                    }
                }

                if (null != sd)
                {
                    try
                    {
                        stream.Write(sd.CurData(), sd.CurPos(), sd.CurSize());
                    }
                    catch (Exception e)
                    {
                        XLogger.Warning("!!!!SendThread exception: [{0}]", e.Message);
                        break;
                    }
                }

                lock (_sendDataQueue)
                {
                    if (_sendDataQueue.Count <= 0)
                    {
                        signal.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Reads up to 4096 bytes at a time into MessageReader, which calls its callback for each
        /// decoded message. The callback posts the message, so _msgCallback runs inside update(). A
        /// read of 0 bytes means the peer closed the link.
        /// </summary>
        void RecvThread(object obj)
        {
            TcpClient tcpClient = obj as TcpClient;
            NetworkStream stream = tcpClient.GetStream();

            byte[] buff = new byte[4 * 1024];
            MessageReader reader = new MessageReader();
            reader.callback = (NetData netData) =>
            {
                AddCb(() =>
                {
                    if (null != _msgCallback)
                        _msgCallback(netData);
                });
            };

            while (tcpClient.Connected)
            {
                try
                {
                    int count = stream.Read(buff, 0, buff.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    reader.ProcessMsg(count, buff, false);
                }
                catch (Exception e)
                {
                    // A receive timeout (tcpRecvTimeout) only means the server was quiet: the link is up, so read on.
                    if (e is System.IO.IOException && tcpClient.Connected) continue;
                    XLogger.Warning("!!!!RecvThread exception: [{0}]", e.Message);
                    break;
                }
            }

            // The link has ended (closed by the peer or failed): unless it was closed or replaced
            // meanwhile, it is closed and reported as linkFail.
            AddCb(() =>
            {
                if (tcpClient == _tcpClient)
                    errorClose(tcpClient);
            });
        }
        #endregion

        /// <summary>
        /// Both threads are handed the current _tcpClient and keep that client even if the field
        /// changes later.
        /// </summary>
        void InitThread()
        {
            _tcpSendThread = new Thread(SendThread);
            _tcpSendThread.Start(_tcpClient);

            _tcpRecvThread = new Thread(RecvThread);
            _tcpRecvThread.Start(_tcpClient);
        }

        /// <summary>
        /// Runs on the connect's completion thread. EndConnect throws when the connect failed or
        /// the client was closed first, for example by the cancelConnect timeout, and that case
        /// goes to the failure branch.
        /// </summary>
        void connectCallBack(IAsyncResult asyncresult)
        {
            TcpClient tcpClient = asyncresult.AsyncState as TcpClient;
            bool ok = false;
            if (null != tcpClient)
            {
                try
                {
                    tcpClient.EndConnect(asyncresult);
                    ok = true;
                }
                catch (System.Exception e)
                {
                    XLogger.Error("!!!!connectCallBack exception: [{0}]", e.Message);
                }
            }

            if (ok)
            {
                XLogger.Warning(string.Format("-ConnectCallBack() 第{0}次连接服务器 [{1}] [OK]", _curTryNum, ip));

                // On the main loop, this resets the counters, sets linkOk and queues a 4-byte
                // packet before starting the threads, so the new send thread finds it waiting and
                // signalled.
                AddCb(() =>
                {
                    lastConnectTime = 0;
                    _curTryNum = 0;
                    setNetStatus("linkOk");

                    byte[] data = new byte[] { 0, 2, 1, 2 };
                    send(data);

                    InitThread();
                });
            }
            else
            {
                XLogger.Warning(string.Format("-ConnectCallBack() 第{0}次连接服务器 [{1}] [Fail]", _curTryNum, ip));
                // Reported only for the current client, so a client closed or replaced meanwhile cannot fail a newer link.
                AddCb(() =>
                {
                    if (tcpClient == _tcpClient)
                        setNetStatus("linkFail");
                });
            }
        }

        //检查链接如果超时则提示切换网络，由于net线程异步访问unity，导致闪退所以放这啦
        void cancelConnect(object obj)
        {
            // If the connect completes within the timeout, the wait returns true and this thread
            // simply ends.
            IAsyncResult result = (IAsyncResult)obj;
            // If BeginConnect has not finished within socketConnectTimeout ms, the client is closed
            // (a late success then cannot bring it up), and the failure and the script-side notice
            // are both posted to the main loop.
            if (result != null && !result.AsyncWaitHandle.WaitOne(this.socketConnectTimeout))
            {
                XLogger.Error("<color=#ff0000><E>sock connect timeout</color>");
                AddCb(() =>
                {
                    RealClose(result.AsyncState as TcpClient);
                    setNetStatus("linkFail");

                    LuaScriptMgr.Instance.CallLuaFunction("LuaForCSInter.ConnectFail", "");
                });
            }
        }

        /// <summary>
        /// Hands out only the oldest queued status per call and removes it after the listeners
        /// return.
        /// </summary>
        void DispatchNetStatus()
        {
            lock (_netStatusList)
            {
                if (_netStatusList.Count > 0 && _statusCallback != null)
                {
                    _statusCallback(_netStatusList.First.Value);
                    _netStatusList.RemoveFirst();
                }
            }
        }

        void ConnectTimeOut()
        {
            if (_isCancelConnect)
            {
                XLogger.Warning("<color=#ff0000>[E]cancel connect, try reconnect</color>");
                _isCancelConnect = false;
                reConnect();
            }
        }

        /// <summary>
        /// Callable from any worker; the lock orders it against HandleCallback's drain.
        /// </summary>
        void AddCb(System.Action act)
        {
            lock (callbacks)
            {
                callbacks.Enqueue(act);
            }
        }

        /// <summary>
        /// Drains the whole queue while holding the lock. An action that posts another action on
        /// this same thread re-enters the lock, and the new action runs in this same pass. Workers
        /// that post during the drain wait until it ends. Each action's exception is logged, and
        /// the remaining actions still run.
        /// </summary>
        void HandleCallback()
        {
            System.Action act;
            lock (callbacks)
            {
                while (callbacks.Count > 0)
                {
                    act = callbacks.Dequeue();
                    try
                    {
                        act();
                    }
                    catch (System.Exception e)
                    {
                        XLogger.Error("!!!!HandleCallback exception: [{0}]", e.Message);
                    }
                }
            }
        }

        void ClearSendData()
        {
            lock (_sendDataQueue)
            {
                _sendDataQueue.Clear();
            }
        }

        /// <summary>
        /// A repeated status is ignored: linkFail twice in a row gives one entry. The new value is
        /// always stored, but it is queued for dispatch only if a status listener exists at that
        /// moment.
        /// </summary>
        void setNetStatus(string netStatus)
        {
            XLogger.Warning("SetNetStatus: " + netStatus + " : " + _netStatus);
            if (!_netStatus.Equals(netStatus))
            {
                _netStatus = netStatus;
                lock (_netStatusList)
                {
                    if (_statusCallback != null)
                    {
                        _netStatusList.AddLast(netStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Joins the bytes as decimal numbers: {0, 2, 1, 2} gives "0 2 1 2", or "0,2,1,2" with
        /// delimiter ",". A null or empty array gives an empty string.
        /// </summary>
        private static string Bytes2Str(byte[] data, string delimiter = " ")
        {

            if (null == data || data.Length <= 0)
                return "";

            string result = "";

            for (int i = 0; i < data.Length; ++i)
            {
                if (0 != i)
                {
                    result = result + delimiter;
                }

                result = result + data[i].ToString();
            }

            return result;
        }

        #region UDP

        /// <summary>
        /// Always closes the previous UDP channel first. When the host string equals the TCP host,
        /// the address chosen for TCP is reused without another lookup. Otherwise it follows the
        /// same literal-address or DNS path as TCP.
        /// </summary>
        public void connectUDP(string ip, int port)
        {
            closeUDP();

            if (ip == this.ip)
            {
                XLogger.Warning("$$$$ 准备建立UDP连接(由于IP与TCP的一样，不需要再做DNS解析)，host: {0}, ipAddr: {1}, port: {2}", ip, ipAddr, port);
                DoConnectUDP(ipAddr, port);
                return;
            }

            IPAddress addr;
            if (IPAddress.TryParse(ip, out addr))
            {
                XLogger.Warning("$$$$ 准备建立UDP连接(不需要对IP做DNS解析)，ipAddr: {0}, port: {1}", addr, port);
                DoConnectUDP(addr, port);
            }
            else
            {
                XLogger.Warning("$$$$ (For UDP)准备进行DNS解析，host: {0}, port: {1}", ip, port);
                var result = Dns.BeginGetHostEntry(ip, OnGotHostEntryForUDP, port);

                if (_udpDNSResolveTimeoutCheckThread != null)
                {
                    _udpDNSResolveTimeoutCheckThread.Abort();
                    _udpDNSResolveTimeoutCheckThread = null;
                }
                _udpDNSResolveTimeoutCheckThread = new Thread(CheckIsUDPDNSResolveTimeout);
                _udpDNSResolveTimeoutCheckThread.Start(result);
            }
        }

        /// <summary>
        /// On timeout it only logs; no status changes, and the lookup's callback may still set up
        /// UDP later.
        /// </summary>
        void CheckIsUDPDNSResolveTimeout(object obj)
        {
            IAsyncResult result = (IAsyncResult)obj;
            if (result == null)
                return;
            if (!result.AsyncWaitHandle.WaitOne(dnsResolveTimeout))
            {
                XLogger.Error("$$$$ (For UDP)DNS resolve timeout!");
            }
        }

        /// <summary>
        /// Runs on the lookup's callback thread and goes ahead only while TCP is linkOk. It picks
        /// the first non-loopback address as the TCP path does, and posts DoConnectUDP to the main
        /// loop. A lookup error is only logged.
        /// </summary>
        void OnGotHostEntryForUDP(IAsyncResult ar)
        {
            XLogger.Warning("$$$$ (For UDP)DNS解析回调，ar: {0}, _netStatus: {1}", ar, _netStatus);
            if ("linkOk" != _netStatus)
                return;

            try
            {
                IPHostEntry ipHostEntry = Dns.EndGetHostEntry(ar);
                int port = (int)ar.AsyncState;
                IPAddress addr = null;
                IPAddress[] addrList = ipHostEntry.AddressList;

                if (addrList != null && addrList.Length > 0)
                {
                    for (int i = 0; i < addrList.Length; i++)
                    {
                        IPAddress ipAddress = addrList[i];
                        if (!IPAddress.IsLoopback(ipAddress)) //不是回环地址
                        {
                            addr = ipAddress;
                            break;
                        }
                    }
                }

                XLogger.Warning("#### (For UDP)DNS解析回调(EndGetHostEntry调用完毕)，ipHostEntry: {0}, 选择的IP: {1}", ipHostEntry, addr);

                AddCb(() =>
                {
                    XLogger.Warning("$$$$ 准备建立UDP连接(不需要对IP做DNS解析)，addr: {0}, port: {1}", addr, port);
                    DoConnectUDP(addr, port);
                });

            }
            catch (Exception e)
            {
                XLogger.Error("!!$$!! (For UDP)Exception from EndGetHostEntry: {0}", e.Message);
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free local port. A null addr makes the
        /// IPEndPoint constructor throw, which is caught and logged, and then no UDP client or
        /// receive thread is created.
        /// </summary>
        void DoConnectUDP(IPAddress addr,int p)
        {
            try
            {
                _udpEP = new IPEndPoint(addr, p);
                _udpClient = new UdpClient(0);
                _udpClient.Client.ReceiveBufferSize = MAX_RECV_SIZE_UDP;

                _udpRecvThread = new Thread(recvDataByUDP);
                _udpRecvThread.Start();

            }
            catch (Exception e)
            {
                XLogger.Error("ConnectUDP() exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// True while a UDP client and its socket exist; the receive loop and sendByUDP both check
        /// it.
        /// </summary>
        public bool isUDPAvaliable()
        {
            return null != _udpClient && null != _udpClient.Client;
        }
        /// <summary>
        /// Aborts the DNS watcher and receive thread, closes the socket and clears _udpClient, so
        /// isUDPAvaliable turns false; a second call finds nothing to close.
        /// </summary>
        public void closeUDP()
        {
            if (_udpDNSResolveTimeoutCheckThread != null)
            {
                _udpDNSResolveTimeoutCheckThread.Abort();
                _udpDNSResolveTimeoutCheckThread = null;
            }

            if (_udpRecvThread != null)
            {
                _udpRecvThread.Abort();
                _udpRecvThread = null;
            }

            if (_udpClient != null)
            {
                System.Net.Sockets.Socket skt = _udpClient.Client;
                if (skt != null)
                {
                    skt.Close();
                }
                _udpClient.Close();
                _udpClient = null;
            }
        }

        /// <summary>
        /// Encodes as the TCP send does but sends at once, as one datagram, without queueing.
        /// </summary>
        public void sendByUDP(LuaStringBuffer msdata, byte framID, byte wayID)
        {
            byte[] bytes = NetData.Encode(msdata, framID, wayID);
            sendByUDP(bytes);
        }

        /// <summary>
        /// Each datagram goes to MessageReader whole, and decoded messages are posted so
        /// _udpMsgCallback runs inside update(). Exceptions are ignored and the loop checks
        /// availability again, so once closeUDP has cleared the client, the next pass leaves the
        /// loop.
        /// </summary>
        void recvDataByUDP()
        {
            MessageReader reader = new MessageReader();
            reader.callback = (NetData netData) =>
            {
                AddCb(()=>
                {
                    if (null != _udpMsgCallback)
                        _udpMsgCallback(netData);
                });
            };

            while (true)
            {
                try
                {
                    if (!isUDPAvaliable())
                        break;
                    // Receive fills in the sender's address; a datagram from anyone but the server
                    // is dropped, and _udpEP keeps the server's address for sendByUDP.
                    IPEndPoint from = null;
                    byte[] bytes = _udpClient.Receive(ref from);
                    if (!from.Equals(_udpEP))
                        continue;
                    reader.ProcessMsg(bytes.Length, bytes, true);
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// When there is no UDP channel the data is dropped without notice; otherwise it goes out
        /// as one datagram to _udpEP, and any send error is logged.
        /// </summary>
        void sendByUDP(byte[] data)
        {
            if (!isUDPAvaliable())
            {
                return;
            }

            try
            {
                _udpClient.Send(data, data.Length, _udpEP);
            }
            catch (Exception e)
            {
                XLogger.Error("sendByUDP() exception: {0}, type: {1}", e.Message, e.GetType().FullName);
            }
        }
        #endregion //Udp 
        /// <summary>
        /// A buffer plus a start offset; CurSize is what remains from the offset. For a 10-byte
        /// buffer at position 4, SendThread writes 6 bytes starting at index 4.
        /// </summary>
        public class SendData
        {
            byte[] _data;
            int _pos;
            public SendData(byte[] d, int p = 0)
            {
                _data = d;
                _pos = p;
            }

            public byte[] CurData()
            {
                return _data;
            }

            public int CurPos()
            {
                return _pos;
            }

            public int CurSize()
            {
                return _data.Length - _pos;
            }

            public void SetPos(int p)
            {
                _pos = p;
            }

            public void OffsetPos(int o)
            {
                _pos += o;
            }


        }
    }
}
