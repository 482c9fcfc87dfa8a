/*
 * Checks the game's networking from end to end: Lua drives AppNet over TCP and UDP, a KCP client
 * and MQTT chat through their wraps, while a Launch updated each frame handles linking, retries,
 * heartbeat timeouts and relinks against local servers on 127.0.0.1. Each test gets a new Lua
 * state holding the NetProtoMgr and LoginControl tables, whose globals record every packet and
 * every Launch callback so that assertions can read them back by expression. The statuses from
 * AppNet's listener, and the unscaled time of each linking attempt, are collected as they happen.
 * MessageReader's framing is also checked on its own. Dispose closes the sockets, the chat link,
 * the servers and the broker, and resets Launch's static in-game flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Base.Net;
using LuaInterface;
using Servers;
using UnityEngine;
using Xunit;
using Zero.ZeroEngine.Base;

/// The game's network jobs against the server stand-ins (stubs/Servers) and mosquitto on 127.0.0.1, joined as
/// the game joins them: Lua connects and sends through the wraps, Launch is updated every frame as UMain does.
public class NetworkTests : Scene, IDisposable
{
    // The Lua side that the C# calls by name: NetProtoMgr gets the packets, LoginControl is Launch's partner
    // (its heartbeat goes to the server as frame 1, way 1; Launch asks every 5 s how long the answers have
    // been missing).
    const string Lua = @"
NetProtoMgr = { got = {}, udp = {} }
function NetProtoMgr.MsgHandler(data)
  NetProtoMgr.last = data
  if data:GetCMD() == '1_1' then LoginControl.pass = 0 end
  table.insert(NetProtoMgr.got, data:GetCMD() .. '=' .. data:GetSerialize())
end
function NetProtoMgr.UDPMsgHandler(data) table.insert(NetProtoMgr.udp, data:GetCMD() .. '=' .. data:GetSerialize()) end
LoginControl = { calls = {}, pass = 0 }
local function logged(name, f)
  LoginControl[name] = function(...) table.insert(LoginControl.calls, name .. table.concat({...}, ',')) if f then f(...) end end
end
local function connect() Base.Net.AppNet.connect('127.0.0.1', Port) end
logged('StartConnetServer', connect)
logged('ConnectTransferSocket', connect)
logged('SendHeartMsg', function() Base.Net.AppNet.sendLua('heart', 1, 1) end)
logged('Login') logged('HandleReconnected') logged('HandleConnectedAlert')
function LoginControl.ResetHeartMsgPassTime() LoginControl.pass = 0 end
function LoginControl.HeartMsgPassTime() return 0 end
function LoginControl.HeartMsgReceviePassTime() LoginControl.pass = LoginControl.pass + 5 return LoginControl.pass end
";

    /// <summary>
    /// Pumps the Launch once per frame as UMain would; StartLaunch adds it only after the socket is
    /// started.
    /// </summary>
    class LaunchDriver : MonoBehaviour
    {
        public Launch launch;
        void Update() { launch.Update(); }
    }

    readonly LuaScriptMgr mgr;
    /// <summary>
    /// Created for each test instance and disposed in Dispose, even in tests that never connect to
    /// it.
    /// </summary>
    readonly GameServer server = new GameServer();
    /// <summary>
    /// Every status AppNet reports, in order; tests compare the whole sequence.
    /// </summary>
    readonly List<string> statuses = new List<string>();
    /// <summary>
    /// Time.unscaledTime at each linking status, used to measure how far apart retries and relinks
    /// come.
    /// </summary>
    readonly List<float> linkingTimes = new List<float>();
    /// <summary>
    /// Set only by StartBroker and null otherwise, which Dispose checks.
    /// </summary>
    Process broker;

    public NetworkTests()
    {
        mgr = new LuaScriptMgr();
        // Registered before the Lua script runs so that the script can name Base.Net.AppNet and
        // read NetData.
        Base_Net_AppNetWrap.Register(mgr.lua.L);
        Base_Net_NetDataWrap.Register(mgr.lua.L);
        mgr.DoString(Lua);
    }

    public void Dispose()
    {
        AppNet.close();
        ChatMqttAPI.CloseConnection();
        // Launch.isInGame is static, so tests that set it must not leave it set for the next test.
        Launch.isInGame = false;
        server.Dispose();
        if (broker != null)
        {
            broker.Kill();
            broker.WaitForExit(2000);
        }
        LuaScriptMgr.TotalDestroy();
    }

    /// As UMain: a Launch starts the socket and is updated every frame; then Lua connects to the port.
    void StartLaunch(int port)
    {
        var launch = new Launch();
        launch.NetStart();
        // The listener is attached before Lua connects, so the first linking status is caught.
        AppNet.gameNet.statusListener(s =>
        {
            statuses.Add(s);
            if (s == "linking") linkingTimes.Add(Time.unscaledTime);
        });
        new GameObject("UMain").AddComponent<LaunchDriver>().launch = launch;
        // Port is a Lua global that the logged connect helper reads when StartConnetServer is
        // called.
        mgr.DoString("Port = " + port + " LoginControl.StartConnetServer()");
    }

    void Connect()
    {
        StartLaunch(server.TcpPort);
        // The first packet to reach NetProtoMgr is the heartbeat's answer, which shows the link is
        // up.
        Assert.True(RunUntil(() => Count("NetProtoMgr.got") == 1));
    }

    /// Runs frames, paced by the clock, until done or ms of real time have passed.
    static bool RunUntil(Func<bool> done, int ms = 3000)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.ElapsedMilliseconds > ms) return false;
            Run(1);
            Thread.Sleep(1);
        }
        return true;
    }

    object LuaValue(string expr) { return mgr.DoString("return " + expr)[0]; }

    /// <summary>
    /// The Lua length comes back as a double and is cast to int.
    /// </summary>
    int Count(string table) { return (int)(double)LuaValue("#" + table); }

    string[] Strings(string table) { return ((LuaTable)LuaValue(table)).ToArray<string>(); }

    static int FreePort()
    {
        // Binds port 0 so the system picks a free port, then stops, so nothing listens there when
        // a test uses it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void AppNetLinksThroughLaunchAndALuaPacketComesBackToNetProtoMgr()
    {
        Connect();
        Assert.Equal(new[] { "linking", "linkOk" }, statuses);
        Assert.True(Launch.isConnected());
        Assert.True(AppNet.isConnected());
        // After the link, Lua's heartbeat and then Login with the argument -30 are called, in that
        // order.
        Assert.Equal(new[] { "StartConnetServer", "SendHeartMsg", "Login-30" }, Strings("LoginControl.calls"));
        Assert.Equal(new byte[] { 0, 2, 1, 2 }, server.FirstPackets.Single());

        mgr.DoString("Base.Net.AppNet.sendLua('hello', 20, 21)");
        Assert.True(RunUntil(() => Count("NetProtoMgr.got") == 2));
        Assert.Equal(new[] { "1_1=heart", "20_21=hello" }, Strings("NetProtoMgr.got"));
        ClientFrame[] frames = server.Received;
        Assert.Equal(new[] { 1, 20 }, frames.Select(f => (int)f.Frame));
        ClientFrame sent = frames[1];
        // The length counts the five body bytes plus four more.
        Assert.Equal(4 + 5, sent.Length);
        Assert.Equal(21, sent.Way);
        Assert.Equal("hello", Encoding.ASCII.GetString(sent.Body));
        // Uniq goes up by one from one packet to the next and stays within 100 to 65535.
        Assert.Equal(frames[0].Uniq + 1, sent.Uniq);
        Assert.InRange(sent.Uniq, 100, 65535);
    }

    [Fact]
    public void ALargeAnswerComesZippedAndReachesLuaUnzipped()
    {
        Connect();
        // 'ball\0arena' is ten bytes with a NUL in it, so Big is 30000 bytes; the doubled
        // backslash makes Lua see \0.
        mgr.DoString("Big = string.rep('ball\\0arena', 3000) Base.Net.AppNet.sendLua(Big, 20, 22)");
        Assert.True(RunUntil(() => Count("NetProtoMgr.got") == 2));
        // Compared inside Lua, so all 30000 bytes, NUL bytes included, must match without the
        // string crossing into C#.
        Assert.Equal(true, LuaValue("NetProtoMgr.got[2] == '20_22=' .. Big"));
        var data = (NetData)LuaValue("NetProtoMgr.last");
        Assert.Equal(1, data._bodyBuffer[2]);
        // The stored body is under a tenth of Big's length, so the answer travelled compressed.
        Assert.True(data._bodyBuffer.Length < 30000 / 10);
    }

    [Fact]
    public void AnAnswerAfterAQuietSpellStillReachesLua()
    {
        Connect();
        // No packet flows for longer than tcpRecvTimeout; the next answer must still arrive within
        // 1.5 s.
        Thread.Sleep(AppNet.gameNet.tcpRecvTimeout + 300);
        mgr.DoString("Base.Net.AppNet.sendLua('still there', 20, 24)");
        Assert.True(RunUntil(() => Count("NetProtoMgr.got") == 2, 1500));
        Assert.Equal("20_24=still there", Strings("NetProtoMgr.got")[1]);
    }

    [Fact]
    public void UdpPacketsGoToTheServerAndTheAnswerReachesUDPMsgHandler()
    {
        Connect();
        mgr.DoString("Base.Net.AppNet.connectUDP('127.0.0.1', " + server.UdpPort + ") Base.Net.AppNet.sendLuaByUDP('ping', 30, 31)");
        Assert.True(RunUntil(() => Count("NetProtoMgr.udp") == 1));
        Assert.Equal(new[] { "30_31=ping" }, Strings("NetProtoMgr.udp"));
        ClientFrame sent = server.Received.Single(f => f.ByUdp);
        Assert.Equal(new object[] { 30, 31, "ping" }, new object[] { (int)sent.Frame, (int)sent.Way, Encoding.ASCII.GetString(sent.Body) });
        // Still only the heartbeat's answer, because UDP answers go to UDPMsgHandler alone.
        Assert.Equal(1, Count("NetProtoMgr.got"));

        // A datagram from another sender is not taken for the server's, nor answered to.
        using (var stranger = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            byte[] packet = ServerPacket.Build(30, 32, Encoding.ASCII.GetBytes("stranger"));
            // Sent to the client's own UDP endpoint as the server saw it, in a packet built the
            // way the server builds them.
            stranger.Send(packet, packet.Length, sent.From);
            // Gives the stranger's datagram time to arrive before the client sends again.
            Thread.Sleep(100);
            mgr.DoString("Base.Net.AppNet.sendLuaByUDP('again', 30, 33)");
            Assert.True(RunUntil(() => Count("NetProtoMgr.udp") == 2));
            // Only the two server answers are recorded; 30_32 never reaches UDPMsgHandler.
            Assert.Equal(new[] { "30_31=ping", "30_33=again" }, Strings("NetProtoMgr.udp"));
        }
    }

    [Fact]
    public void AClosedPortFailsAndLaunchRetriesFiveTimesThreeSecondsApartThenCloses()
    {
        StartLaunch(FreePort());
        // Six attempts: StartLaunch's call, a second StartConnetServer and four
        // ConnectTransferSocket calls, with alerts 1 to 5 between them, each carrying its count.
        Assert.True(RunUntil(() => Count("LoginControl.calls") == 11, 5000));
        Assert.Equal(new[] { "StartConnetServer", "StartConnetServer", "HandleConnectedAlert1",
                             "ConnectTransferSocket", "HandleConnectedAlert2", "ConnectTransferSocket", "HandleConnectedAlert3",
                             "ConnectTransferSocket", "HandleConnectedAlert4", "ConnectTransferSocket", "HandleConnectedAlert5" },
                     Strings("LoginControl.calls"));
        // Every attempt fails, so there are six linking and linkFail pairs, twelve statuses in
        // all.
        Assert.Equal(Enumerable.Repeat(new[] { "linking", "linkFail" }, 6).SelectMany(s => s), statuses);
        // The second attempt starts about 3 s of unscaled time in, and each later attempt about 3
        // s after the one before it.
        Assert.InRange(linkingTimes[1], 2.99f, 3.2f);
        for (int i = 2; i < 6; i++) Assert.InRange(linkingTimes[i] - linkingTimes[i - 1], 2.99f, 3.2f);
        Assert.True(Launch.isNetAlreadyClose);
        // 200 more frames bring no seventh attempt.
        Run(200);
        Assert.Equal(12, statuses.Count);
    }

    [Fact]
    public void AQuietServerIsFoundByTheHeartbeatAndLaunchLinksAgain()
    {
        Connect();
        // In game, Launch watches the heartbeat as well as the link.
        Launch.isInGame = true;
        server.Quiet = true;
        Run(1400); // 46 s of game time in which nothing comes
        // At 46 s the 52 s limit has not yet been passed, so the link still stands.
        Assert.Equal(new[] { "linking", "linkOk" }, statuses);
        server.Quiet = false;
        Assert.True(RunUntil(() => Strings("LoginControl.calls").Contains("HandleReconnected"), 5000));
        Assert.Equal(new[] { "linking", "linkOk", "linkFail", "linking", "linkOk" }, statuses);
        // Launch asks every 5 s; the last answer came at the start, so the link is given up once more than 52 s have gone by without one.
        Assert.InRange(linkingTimes[1], 52f, 56f);
        // Two first packets: one for the original connection and one for the relink.
        Assert.Equal(2, server.FirstPackets.Length);
        mgr.DoString("Base.Net.AppNet.sendLua('back', 20, 25)");
        // Traffic flows again over the new link.
        Assert.True(RunUntil(() => Strings("NetProtoMgr.got").Contains("20_25=back")));
    }

    /// Starts the socket as Launch does, and a listener whose one-place queue the filler takes: a link's first SYN
    /// to it is dropped and sent again after a second.
    TcpListener FullListener(out TcpClient filler)
    {
        var slow = new TcpListener(IPAddress.Loopback, 0);
        slow.Start(0);
        filler = new TcpClient();
        filler.Connect(IPAddress.Loopback, ((IPEndPoint)slow.LocalEndpoint).Port);
        // No driver is added here, so the tests that use this call gameNet.update themselves.
        new Launch().NetStart();
        AppNet.gameNet.statusListener(statuses.Add);
        return slow;
    }

    [Fact]
    public void AConnectThatOutlastsItsTimeoutIsFailedAndDoesNotComeUpLater()
    {
        // The queue is freed after half a second, before the link's SYN is sent again.
        TcpClient filler;
        var slow = FullListener(out filler);
        int port = ((IPEndPoint)slow.LocalEndpoint).Port;
        // With a 300 ms timeout the link fails before the queue frees at 500 ms, and the retried
        // SYN at about a second could then still complete.
        AppNet.gameNet.socketConnectTimeout = 300;
        AppNet.connect("127.0.0.1", port);
        var clock = Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < 2500)
        {
            AppNet.gameNet.update();
            // Accepting after 500 ms empties the queue so the retried SYN is taken; the pumping
            // runs 2.5 s so that a late linkOk would show.
            if (clock.ElapsedMilliseconds > 500 && slow.Pending()) slow.AcceptTcpClient();
            Thread.Sleep(10);
        }
        // Exactly one failure, and no later linkOk from the connection the listener took.
        Assert.Equal(new[] { "linking", "linkFail" }, statuses);
        filler.Close();
        slow.Stop();
    }

    [Fact]
    public void AConnectClosedWhileItWaitsCannotFailTheNextLink()
    {
        TcpClient filler;
        var slow = FullListener(out filler);
        AppNet.connect("127.0.0.1", ((IPEndPoint)slow.LocalEndpoint).Port);
        AppNet.gameNet.update();
        Thread.Sleep(100);
        // One update started the stuck connect; closing it 100 ms later is reported as linkClose.
        AppNet.close();
        AppNet.connect("127.0.0.1", server.TcpPort);
        var clock = Stopwatch.StartNew();
        // Updates run for a second, so a late failure from the abandoned connect would show up
        // among the statuses.
        while (clock.ElapsedMilliseconds < 1000)
        {
            AppNet.gameNet.update();
            Thread.Sleep(10);
        }
        Assert.Equal(new[] { "linking", "linkClose", "linking", "linkOk" }, statuses);
        filler.Close();
        slow.Stop();
    }

    [Fact]
    public void AServerDropIsReportedAtOnceAndLaunchLinksAgain()
    {
        Connect();
        Launch.isInGame = true;
        server.DropClients();
        Assert.True(RunUntil(() => Strings("LoginControl.calls").Contains("HandleReconnected"), 5000));
        Assert.Equal(new[] { "linking", "linkOk", "linkFail", "linking", "linkOk" }, statuses);
        // The second linking comes within 4 s, far sooner than the 52 s heartbeat limit, so the
        // drop itself was noticed.
        Assert.InRange(linkingTimes[1], 0f, 4f);
    }

    [Fact]
    public void AKcpClientFromLuaExchangesAPacketAndReportsItsClose()
    {
        using (var kcpServer = new KcpServer())
        {
            new Launch().NetStart(); // as UMain does first: packet ids come from AppNet's socket
            KCPClientWrap.Register(mgr.lua.L);
            mgr.DoString("Kcp = KCPClient.CreateKcpClient() " +
                         "Kcp:SetMsgCallback(function(data) KcpGot = data:GetCMD() .. '=' .. data:GetSerialize() end) " +
                         "Kcp:SetCloseEvent(function() KcpClosed = true end) " +
                         "Kcp:Connect('127.0.0.1', " + kcpServer.Port + ") Kcp:SendPacketData('over kcp', 40, 41)");
            // Connected is true as soon as Connect returns.
            Assert.Equal(true, LuaValue("Kcp.Connected"));
            Assert.True(RunUntil(() => LuaValue("KcpGot") != null));
            Assert.Equal("40_41=over kcp", LuaValue("KcpGot"));
            // The KCP server saw exactly one frame, with the ids and body that Lua sent.
            ClientFrame sent = kcpServer.Received.Single();
            Assert.Equal(new object[] { 40, 41, "over kcp" }, new object[] { (int)sent.Frame, (int)sent.Way, Encoding.ASCII.GetString(sent.Body) });

            mgr.DoString("Kcp:Close()");
            // IsClose is set at once, but the close event reaches Lua only after frames have run.
            Assert.Equal(true, LuaValue("Kcp.IsClose"));
            Run(2);
            Assert.Equal(true, LuaValue("KcpClosed"));
        }
    }

    [Fact]
    public void AChatMessageOnASubscribedTopicReachesChatMqttControl()
    {
        int port = StartBroker();
        Zero_ZeroEngine_Base_ChatMqttAPIWrap.Register(mgr.lua.L);
        // The callback subscribes only once the connection is made, and ChatReady marks that
        // point.
        mgr.DoString(@"ChatMqttControl = { got = {} }
function ChatMqttControl.ReceiveMqttMsg(msg) table.insert(ChatMqttControl.got, msg) end
local Chat = Zero.ZeroEngine.Base.ChatMqttAPI
Chat.InitMqtt('127.0.0.1', " + port + @")
Chat.Connection('player-7', function() Chat.SubscribeMqtt({ 'chat/world' }) ChatReady = true end)");
        Assert.True(RunUntil(() => LuaValue("ChatReady") != null));
        // Published to the subscribed topic, so the broker delivers it back to this client; the
        // non-ASCII text must arrive unchanged.
        mgr.DoString("Zero.ZeroEngine.Base.ChatMqttAPI.PublicMsg('chat/world', '你好, arena')");
        Assert.True(RunUntil(() => Count("ChatMqttControl.got") == 1));
        Assert.Equal(new[] { "你好, arena" }, Strings("ChatMqttControl.got"));
    }

    /// Debian's mosquitto on a free loopback port, with a temporary config; killed in Dispose.
    int StartBroker()
    {
        int port = FreePort();
        string config = Path.Combine(Path.GetTempPath(), "mosquitto-" + port + ".conf");
        // Listens only on loopback at that port, allows anonymous clients, keeps nothing on disk
        // and logs nothing.
        File.WriteAllText(config, "listener " + port + " 127.0.0.1\nallow_anonymous true\npersistence false\nlog_dest none\n");
        broker = Process.Start(new ProcessStartInfo("/usr/sbin/mosquitto", "-c " + config) { UseShellExecute = false });
        var clock = Stopwatch.StartNew();
        // Polls with a TCP connect every 20 ms until the broker accepts, rethrowing the last error
        // after 3 s.
        while (true)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) break;
            }
            catch (SocketException)
            {
                if (clock.ElapsedMilliseconds > 3000) throw;
                Thread.Sleep(20);
            }
        }
        // Deleted only once the broker accepts connections, by which time it has read the config.
        File.Delete(config);
        return port;
    }

    [Fact]
    public void TheReaderJoinsPacketsSplitAnywhereAndSplitsPacketsReadTogether()
    {
        // Three packets back to back: a short body, 2000 zero bytes, and an empty body.
        byte[] stream = new[] { ServerPacket.Build(3, 4, Encoding.ASCII.GetBytes("one")), ServerPacket.Build(5, 6, new byte[2000]),
                                ServerPacket.Build(7, 8, new byte[0]) }.SelectMany(b => b).ToArray();
        var byByte = new List<NetData>();
        var reader = new MessageReader { callback = byByte.Add };
        // Fed one byte per call, so every header and body is split at each possible point.
        foreach (byte b in stream) reader.ProcessMsg(1, new[] { b });
        var together = new List<NetData>();
        // Fed as one buffer, so the reader must split it into three packets.
        new MessageReader { callback = together.Add }.ProcessMsg(stream.Length, stream);
        foreach (var got in new[] { byByte, together })
        {
            Assert.Equal(new[] { "3_4", "5_6", "7_8" }, got.Select(d => d.GetCMD()));
            Assert.Equal("one", Encoding.ASCII.GetString(got[0].GetSerialize().buffer));
            Assert.Equal(new byte[2000], got[1].GetSerialize().buffer);
            // An empty body yields an empty buffer.
            Assert.Empty(got[2].GetSerialize().buffer);
        }
    }
}
