namespace Base.Net
{
    /// <summary>
    /// The game server connection AppNet drives: a TCP link with an optional UDP channel, whose
    /// packets and status strings ("linking", "linkOk", "linkFail", "linkClose") reach the
    /// listeners on the main thread through update().
    /// </summary>
    public interface ISocket
    {
        int tcpSendTimeout { get; set; }
        int tcpRecvTimeout { get; set; }
        int socketConnectTimeout { get; set; }
        int dnsResolveTimeout { get; set; }

        void msgListenner(NetMsgCallback listener);
        void udpMsgListenner(NetMsgCallback listener);
        void statusListener(NetStatusCallback listener);
        void connect(string ip, int port);
        void connectUDP(string ip, int port);
        void update();
        void close();
        void closeUDP();
        void errorClose();
        void send(LuaStringBuffer msdata, byte framID, byte wayID);
        void sendByUDP(LuaStringBuffer msdata, byte framID, byte wayID);
        bool connected();
    }
}
