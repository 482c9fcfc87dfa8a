/*
 * Keeps one static socket that sends Lua-built buffers over a main connection and a UDP channel,
 * and opens, closes and reconnects it. initSocket must run first. It creates the socket and sends
 * incoming main and UDP messages to the Lua functions NetProtoMgr.MsgHandler and
 * NetProtoMgr.UDPMsgHandler. Status changes go to the caller's listener. connect stores the
 * address and port that reConnect later reuses. errorClose and timeoutClose raise a link-failure
 * flag that close clears. update passes the call on to the socket's own update.
 */
using Zero.ZeroEngine;

namespace Base.Net
{
    public class AppNet
    {
        /// <summary>
        /// Null until initSocket runs; every method except genUnique checks for null and does
        /// nothing, or logs, without a socket.
        /// </summary>
        static ISocket _gameNet = null;

        /// <summary>
        /// Counter behind genUnique; starting at 99 makes the first id handed out 100.
        /// </summary>
        static int uniq_ = 99;

        /// <summary>
        /// Set true by errorClose and timeoutClose, set false by close, and exposed through
        /// Check_link_fail.
        /// </summary>
        static bool check_link_fail_ = false;
        public static int receiveBytes = 0;
        public static int receivePackNum = 0;
        public static int sendBytes = 0;
        public static int sendPackNum = 0;

        /// <summary>
        /// ip_ and port_ are written only by connect and read back by reConnect; ipAddr_ is
        /// separate and changes only through its property.
        /// </summary>
        static string ip_;
        static string ipAddr_;
        static int port_;

        public static string ip
        {
            get
            {
                return ip_;
            }
        }
        public static string ipAddr
        {
            get { return ipAddr_; }
            set { ipAddr_ = value; }
        }
        public static int port
        {
            get
            {
                return port_;
            }
        }

        public static ISocket gameNet
        {
            get
            {
                return _gameNet;
            }
        }

        public static bool Check_link_fail
        {
            get { return check_link_fail_; }
            set { check_link_fail_ = value; }
        }

        /// <summary>
        /// Hands out ids from 100 to 65535 and then wraps: once the counter has reached 65535 it is
        /// reset to 99, so the next id is 100 again. For example, a call after 65535 was returned
        /// yields 100. Locking on the socket makes the check, reset and increment one step across
        /// threads.
        /// </summary>
        public static int genUnique()
        {
            int uniq_ret;
            lock (_gameNet)
            {
                if (uniq_ >= 65535)
                {
                    uniq_ = 99;
                }
                uniq_ret = ++uniq_;
            }
            return uniq_ret;
        }

        public static void initNet()
        {
        }

        /// <summary>
        /// Replaces any earlier socket with a new one from NetFactory and wires both message
        /// handlers and the status listener to it.
        /// </summary>
        public static void initSocket(NetStatusCallback listener)
        {
            _gameNet = NetFactory.newSocket();
            _gameNet.msgListenner(receiveNetMsg);
            _gameNet.udpMsgListenner(receiveNetMsgUDP);
            _gameNet.statusListener(listener);
        }

        /// <summary>
        /// The address is stored only when a socket exists, so a call made before initSocket leaves
        /// reConnect with nothing to reuse.
        /// </summary>
        public static void connect(string ip, int port)
        {
            if (_gameNet != null)
            {
                ip_ = ip;
                port_ = port;
                _gameNet.connect(ip_, port_);
            }
        }

        /// <summary>
        /// The UDP address is not stored, so reConnect restores only the main connection.
        /// </summary>
        public static void connectUDP(string ip, int port)
        {
            if (_gameNet == null)
                return;
            _gameNet.connectUDP(ip, port);
        }

        /// <summary>
        /// Uses ip_ and port_ from the last successful connect call; before any such call they are
        /// null and 0.
        /// </summary>
        public static void reConnect()
        {
            if (_gameNet != null)
            {
                _gameNet.connect(ip_, port_);
            }
        }

        public static void update()
        {
            if (_gameNet != null)
            {
                _gameNet.update();
            }
        }

        public static void close()
        {
            if (_gameNet != null)
            {
                // A deliberate close counts as no link failure, so the flag is cleared before the
                // socket shuts down.
                AppNet.check_link_fail_ = false;
                _gameNet.close();
            }
        }

        public static void closeUDP()
        {
            if (_gameNet != null)
            {
                _gameNet.closeUDP();
            }
        }

        public static void errorClose()
        {
            if (_gameNet != null)
            {
                AppNet.check_link_fail_ = true;
                _gameNet.errorClose();
            }
        }

        /// <summary>
        /// Acts exactly as errorClose: it raises the failure flag and calls the socket's
        /// errorClose.
        /// </summary>
        public static void timeoutClose()
        {
            if (_gameNet != null)
            {
                AppNet.check_link_fail_ = true;
                _gameNet.errorClose();
            }
        }

        /// <summary>
        /// framNum and wayNum are cast to byte, so only their low 8 bits are sent, e.g. 300 becomes
        /// 44. Without a socket the buffer is dropped and an error is logged.
        /// </summary>
        public static void sendLua(LuaStringBuffer msdata, short framNum, short wayNum)
        {
            if (_gameNet != null)
                _gameNet.send(msdata, (byte)framNum, (byte)wayNum);
            else
                Zero.ZeroEngine.Base.XLogger.Error("协议发送失败,没有socket   {0}-{1}", framNum, wayNum);
        }

        public static void sendLuaByUDP(LuaStringBuffer msdata, short framNum, short wayNum)
        {
            if (_gameNet != null)
                _gameNet.sendByUDP(msdata, (byte)framNum, (byte)wayNum);
            else
                Zero.ZeroEngine.Base.XLogger.Error("协议发送失败,没有socket   {0}-{1}", framNum, wayNum);
        }

		public static int receiveUDPByte = 0;
		public static int receiveUDPNum = 0;

		/// <summary>
		/// Registered by initSocket for every main-channel message and passes the data unchanged to
		/// the Lua handler.
		/// </summary>
		public static void receiveNetMsg(NetData receiveData)
        {
            LuaScriptMgr.Instance.CallLuaFunction("NetProtoMgr.MsgHandler", receiveData);
        }

        public static void receiveNetMsgUDP(NetData receiveData)
        {
            LuaScriptMgr.Instance.CallLuaFunction("NetProtoMgr.UDPMsgHandler", receiveData);
        }

        public static bool isConnected()
        {
            return _gameNet != null && _gameNet.connected();
        }

        /// <summary>
        /// Only calls the Lua NetProtoMgr.Reset; the socket, the flag and the counters are left as
        /// they are.
        /// </summary>
        public static void Reset()
        {
            LuaScriptMgr.Instance.CallLuaFunction("NetProtoMgr.Reset");
        }
    }
}
