/*
 * Maintains one TCP connection to a server. connect starts an asynchronous connect that a timeout
 * thread watches, and reConnect retries up to the try limit. Results reach callers as status
 * strings such as linking, linkOk, linkFail and linkClose. Status changes and incoming messages
 * are delivered from update, which must be called regularly; each call dispatches one queued
 * status and parses up to 32 length-prefixed messages. Outgoing packets go through a queue, so
 * only one asynchronous send is outstanding and packets leave in order, and the status list and
 * send queue are locked because socket callbacks run on other threads.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System;
using System.Threading;
using Base.Net;
using Zero.ZeroEngine.Base;

namespace Base.Net
{
    //使用.net的异步socket实现的Socket类.避免使用hsocket了
    //在C#中这种方案能比较好的处理各种异常. 比较稳定.
    class NetSocket : ISocket
    {
        /// <summary>
        /// Retry limit used until setTryNum changes it; with 1, a failed connect is retried once
        /// before linkFail.
        /// </summary>
        const int DEFAULT_CONNECT_RETRYNUM = 1;//connect尝试的次数.
        const int MAX_RECEIVE_SIZE = 65535;
        /// <summary>
        /// Caps the messages handed out per update call, so one call does a bounded amount of work
        /// even when much data is buffered.
        /// </summary>
        const int MAX_RECEIVE = 32;
        int _tryMaxNum;
        int _curTryNum;
        
        int _tcpSendTimeout = 500;	//tcp发送超时，单位：毫秒
        public int tcpSendTimeout
        {
            get { return _tcpSendTimeout; }
            set { _tcpSendTimeout = value; }
        }

        int _tcpRecvTimeout = 500;	//tcp接收超时，单位：毫秒
        public int tcpRecvTimeout
        {
            get { return _tcpRecvTimeout; }
            set { _tcpRecvTimeout = value; }
        }

        int _socketConnectTimeout = 3000;//socket connect超时，单位：毫秒
        public int socketConnectTimeout
        {
            get { return _socketConnectTimeout; }
            set { _socketConnectTimeout = value; }
        }

        int _dnsResolveTimeout = 1000;	//DNS域名解析超时，单位：毫秒
        public int dnsResolveTimeout
        {
            get { return _dnsResolveTimeout; }
            set { _dnsResolveTimeout = value; }
        }

        public int port { set; get; }
        public string ip { set; get; }//接入服务器ip或网关ip

        TcpClient _tcpClient;

        /// <summary>
        /// Holds the 2-byte length head. _msgLen is 0 while a head is awaited; otherwise it is the
        /// size of the body still to be read into _bodyBuffer.
        /// </summary>
        readonly byte[] _headBuffer;
        byte[] _bodyBuffer;
        int _msgLen = 0;

        NetMsgCallback _msgCallback = null;//消息回调
        NetStatusCallback _statusCallback = null;//网络状态回调

        class StateObject
        {
            public Socket workSocket = null;
        }

        /// <summary>
        /// An outgoing packet plus how many of its bytes have been sent. CurSize is what remains,
        /// so a partial send resumes from CurPos.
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

        StateObject _beginSendState = new StateObject();
        readonly Queue<SendData> _sendDataQueue = new Queue<SendData>();

        /// <summary>
        /// The current status string; connected and update both compare it with linkOk.
        /// </summary>
        string _netStatus = "linkNull";
        /// <summary>
        /// Status changes waiting for update to hand them to the status callback; it is filled from
        /// socket callback threads.
        /// </summary>
        readonly LinkedList<string> _netStatusList = new LinkedList<string>();

        public NetSocket()
        {
            _curTryNum = 0;
            _tryMaxNum = DEFAULT_CONNECT_RETRYNUM;

            _headBuffer = new byte[2];

            NetParams.addLevel(4);
        }

        bool _isCancelConnect = false;
        public void connect(string ip, int port)//结果通过 update 回调抛主线程
        {
            XLogger.Warning("@@@@@@ connect, ip: {0}, port: {1}", ip, port);
            // Dropping any old client first also makes its pending connect callback stale, because
            // connectCallBack ignores any client that is no longer _tcpClient.
            closeAndClearTcpClient();

            IPAddress i = MELRAVO.Game.Utils.Toolkit.GetAddr(ip);
            try
            {
                setNetStatus("linking");
                this.ip = ip;
                this.port = port;
                _tcpClient = new TcpClient(i.AddressFamily); 
                _tcpClient.NoDelay = true;
                _tcpClient.SendTimeout = tcpSendTimeout;
                _tcpClient.ReceiveTimeout = tcpRecvTimeout;
                _tcpClient.Client.ReceiveBufferSize = MAX_RECEIVE_SIZE;

                // The client itself is passed as state so the callback can tell whether it still
                // belongs to the current attempt. A separate thread waits on the result and flags
                // a timeout for update to retry.
                IAsyncResult result = _tcpClient.BeginConnect(i, port, connectCallBack, _tcpClient); //完成后回调
                Thread t = new Thread(cancelConnect);
                t.Start(result);
            }
            catch (Exception e)
            {
                XLogger.Info("<color=#ff0000>[E]-connect() 连接服务器异常：{0}</color>", e);
                reConnect();
            }
        }

        //尝试重新连接
        public void reConnect()
        {
            // Example with the default limit of 1: the first failure moves _curTryNum to 1 and
            // reconnects, and the second failure ends in errorClose and linkFail. closeNet and a
            // successful connect reset the count.
            if (_curTryNum < _tryMaxNum)
            {
                _curTryNum++;
                connect(this.ip, this.port);
                return;
            }
            XLogger.Info("<color=#ff0000>[E]-retryConnect() 请求网络连接失败</color>");
            errorClose();
        }

        //send
        public void send(LuaStringBuffer msdata, byte framID, byte wayID)
        {
            // Encode returns null for an oversized message, and the byte-array overload then drops
            // it without sending.
            send(NetData.Encode(msdata, framID, wayID));
        }

        //update
        public void update()
        {
            // dispatch netstatusevent
            lock (_netStatusList)
            {
                // Only the oldest status is dispatched per call, so several changes take several
                // update calls to reach the listener.
                if (_netStatusList.Count > 0 && _statusCallback != null)
                {
                    _statusCallback(_netStatusList.First.Value);
                    _netStatusList.RemoveFirst();
                }
            }

            // Set by the timeout thread; the retry is done here, on the thread that calls update.
            if (_isCancelConnect)
            {
                XLogger.Info("<color=#ff0000>[E]cancel connect, try reconnect</color>");
                _isCancelConnect = false;
                reConnect();
            }

            if (connected())
            {
                try
                {
                    int num = 0;
                    while (true)
                    {
                        if (_msgLen == 0)
                        {
                            // Reads happen only when the full head or body is already available,
                            // so Receive is not left waiting for more data. A body waits across
                            // update calls until all of its bytes have arrived.
                            if (_tcpClient.Client.Available < 2) break;
                            _tcpClient.Client.Receive(_headBuffer);
                            _msgLen = ByteUtil.Byte2Int(_headBuffer);

                            XLogger.Test(_msgLen <= MAX_RECEIVE_SIZE, "NetSocket: recevie msg ({0}) 数据异常", _msgLen);
                            _bodyBuffer = new byte[_msgLen];
                        }
                        else
                        {
                            if (_tcpClient.Client.Available < _msgLen) break;
                            _tcpClient.Client.Receive(_bodyBuffer);

                            NetData buffer = new NetData(_bodyBuffer);
                            if (_msgCallback != null)
                            {
                                _msgCallback(buffer);//抛主线程处理协议的逻辑
                            }

                            _bodyBuffer = null;
                            _msgLen = 0;
                            num++;
                            if (num >= MAX_RECEIVE)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    XLogger.Info("<color=#ff0000>[E]-Update() Socket接收数据出错, {0}</color>", e);
                    errorClose();
                }
            }
            else if (_netStatus.Equals("linkOk"))
            {
                errorClose();
            }
        }

        public bool connected()
        {
            return _tcpClient != null
                && _tcpClient.Client != null
                && _tcpClient.Client.Connected
                && _netStatus.Equals("linkOk");
        }

        public void close() //正常关闭
        {
            closeNet();
            XLogger.Info("<color=#ff0000>[E]-close() 已关闭与服务器连接！</color>");
            setNetStatus("linkClose");
        }

        public void errorClose() //错误关闭
        {
            closeNet();
            XLogger.Info("<color=#ff0000>[E]-errorClose() 已关闭与服务器连接！</color>");
            setNetStatus("linkFail");
        }

        public void setTryNum(int num)
        {
            _tryMaxNum = num;
        }

        public void statusListener(NetStatusCallback listener)
        {
            // Listeners accumulate in a multicast delegate, and one already in its invocation list
            // is not added again. msgListenner, by contrast, replaces the single message listener.
            if (_statusCallback == null) _statusCallback = listener;
            else
            {
                //避免放入重复的回调
                Delegate[] delegers = _statusCallback.GetInvocationList();
                foreach (Delegate d in delegers)
                {
                    if (d.Equals(listener))
                    {
                        return;
                    }
                }
                _statusCallback += listener;
            }
        }

        public void msgListenner(NetMsgCallback listener)
        {
            _msgCallback = listener;
        }

        private void closeTcpClient()
        {
            if (_tcpClient != null && _tcpClient.Client != null)
            {
                try
                {
                    if (_tcpClient.Client.Connected)
                        _tcpClient.Client.Shutdown(SocketShutdown.Both);
                }
                catch (Exception e)
                {
                    XLogger.Error("Shutdown socket faile, error info: {0}", e.Message);
                }
                // Close runs even when Shutdown threw. Clearing _tcpClient makes connected false
                // and marks earlier async callbacks as stale.
                _tcpClient.Client.Close();
                _tcpClient.Close();

                _tcpClient = null;
            }
        }

        private void clearSendData()
        {
            lock (_sendDataQueue)
            {
                _sendDataQueue.Clear();
            }
        }

        private void closeAndClearTcpClient()
        {
            closeTcpClient();
            clearSendData();

            _bodyBuffer = null;
            _msgLen = 0;
            _isCancelConnect = false;
        }

        private void closeNet()
        {
            // Resetting the try count lets a later connect get the full number of retries again.
            _curTryNum = 0;
            closeAndClearTcpClient();
        }

        private void cancelConnect(object obj)//线程内
        {
            IAsyncResult ar = (IAsyncResult)obj;
            // Waits up to socketConnectTimeout milliseconds. If the connect has not completed by
            // then, update sees _isCancelConnect and retries, which closes this attempt's client.
            if (ar != null && !ar.AsyncWaitHandle.WaitOne((int)socketConnectTimeout, true))
            {
                XLogger.Info("<color=#ff0000><E>sock connect timeout</color>");
                _isCancelConnect = true;
            }
        }

        private void connectCallBack(IAsyncResult asyncresult)//当收到tcp的设置成功之后
        {
            NetSocket socker = this;
            TcpClient client = asyncresult.AsyncState as TcpClient;
            if (client == null || client != socker._tcpClient)
            {
                return;//已被新的连接替换的旧回调
            }
            try
            {
                // The status must be linkOk before the send below, because send only queues data
                // while connected() is true. A fixed four-byte packet is then sent first on each
                // successful connection.
                if (socker._tcpClient.Client != null && socker._tcpClient.Client.Connected)
                {
                    socker._tcpClient.EndConnect(asyncresult);

                    XLogger.Info("-ConnectCallBack() 第{0}次连接服务器 [{1}] [OK]", socker._curTryNum, socker.ip);
                    socker._curTryNum = 0;
                    socker._msgLen = 0;
                    socker.setNetStatus("linkOk");

                    byte[] buffer = new byte[] { 0, 2, 1, 2 };
                    send(buffer);
                }
                else
                {
                    XLogger.Info("-ConnectCallBack() 第{0}次连接服务器 [{1}] [Fail]", socker._curTryNum, socker.ip);
                    socker.reConnect();
                }
            }
            catch (System.Exception e)
            {
                XLogger.Info("<color=#ff0000>[E]-ConnectCallBack() 连接服务器异常：{0}</color>", e);
                socker.reConnect();
            }
        }

        private void send(byte[] data)
        {
            if (data == null)
            {
                return;
            }
            // When not connected, the packet is dropped rather than kept for later.
            if (connected())
            {
                lock (_sendDataQueue)
                {
                    SendData sd = new SendData(data, 0);
                    _sendDataQueue.Enqueue(sd);
                    // Only a packet that lands in an empty queue starts a send. Later packets wait
                    // for sendCallBack to start them once the packets ahead have finished.
                    if (_sendDataQueue.Count == 1)
                    {
                        sendAsyncInner(sd);
                    }
                }
            }
            else
            {
                XLogger.Info("<color=#ffff00>[W]-send()  网络未连接, 不进行发送</color>");
            }
        }

        private void sendCallBack(IAsyncResult asyncresult)
        {
            // A close clears the queue, so a callback that arrives afterwards just returns.
            if (!connected())
            {
                return;
            }
            try
            {
                int bytesSend = _tcpClient.Client.EndSend(asyncresult);

                SendData sd = null;
                int remainSize;
                lock (_sendDataQueue)
                {
                    sd = _sendDataQueue.Peek();
                    remainSize = sd.CurSize();
                    // A partial send leaves the packet at the head of the queue with its position
                    // advanced. For example, 40 of 100 bytes sent leaves 60 bytes to send from
                    // position 40.
                    if (bytesSend < remainSize)
                    {
                        sd.OffsetPos(bytesSend);//再次发送
                    }
                    else
                    {
                        _sendDataQueue.Dequeue();
                        sd = (_sendDataQueue.Count == 0) ? null : _sendDataQueue.Peek();

                        if (bytesSend > remainSize)
                        {
                            XLogger.Info("<color=#ffff00>[W]send more data: ({0}/{1})</color>", bytesSend, remainSize);
                        }
                    }

                    if (sd != null)
                    {
                        sendAsyncInner(sd);
                    }
                }
            }
            catch (Exception e)
            {
                XLogger.Info("<color=#ffff00>[E]-SendCallBack() 发送数据失败 {0}</color>", e.Message);
                errorClose();
            }
        }

        private void sendAsyncInner(SendData data)
        {
            try
            {
                // _beginSendState only carries the socket through as async state; sendCallBack
                // reads _tcpClient directly.
                _beginSendState.workSocket = _tcpClient.Client;
                _tcpClient.Client.BeginSend(data.CurData(),
                                            data.CurPos(),
                                            data.CurSize(),
                                            SocketFlags.None,
                                            sendCallBack,
                                            _beginSendState);
            }
            catch (Exception e)
            {
                XLogger.Info("<color=#ff0000>[E]-sendAsyncInner() 发送数据出错,{0}</color>", e);
                errorClose();
            }
        }

        private void setNetStatus(string netStatus)
        {
            // A repeated status value is suppressed, and nothing is queued while no status
            // listener is registered.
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

        public void udpMsgListenner(NetMsgCallback listener)
        {
        }
        public void connectUDP(string ip, int port)
        {
        }
        /// <summary>
        /// This class has no UDP transport, so callers always see UDP as unavailable.
        /// </summary>
        public bool isUDPAvaliable()
        {
            return false;
        }
        public void closeUDP()
        {
        }
        public void sendByUDP(LuaStringBuffer msdata, byte framNum, byte wayNum)
        {
        }
    }
}
