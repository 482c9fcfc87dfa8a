// Plain stand-in for the game's server on 127.0.0.1, KCP over UDP on a free port (stubs/KCP's protocol): one
// KCP conversation per client conversation id, each message a client frame, answered with a server packet of
// the same frame and way carrying the body it received, as the game server does over TCP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public class KcpServer : IDisposable
    {
        const int IntervalMs = 10;

        readonly UdpClient udp;
        readonly Dictionary<uint, KCP> sessions = new Dictionary<uint, KCP>();
        readonly List<ClientFrame> received = new List<ClientFrame>();
        readonly Timer timer;
        readonly long startTicks = DateTime.UtcNow.Ticks;
        bool closed;

        public int Port { get; private set; }

        public KcpServer()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            timer = new Timer(_ => Tick(), null, 0, IntervalMs);
            new Thread(Serve) { IsBackground = true, Name = "KcpServer" }.Start();
        }

        public ClientFrame[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        // Once closed (under the lock that every use of the sessions takes), no KCP sends any more.
        public void Dispose()
        {
            lock (sessions)
            {
                closed = true;
                timer.Dispose();
            }
            udp.Close();
        }

        uint Now
        {
            get { return (uint)((DateTime.UtcNow.Ticks - startTicks) / TimeSpan.TicksPerMillisecond); }
        }

        void Tick()
        {
            lock (sessions)
                if (!closed)
                    foreach (KCP kcp in sessions.Values) kcp.Update(Now);
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] datagram = udp.Receive(ref from);
                    if (datagram.Length >= 4) Answer(datagram, from);
                }
            }
            catch (Exception)
            {
                // closed by Dispose
            }
        }

        void Answer(byte[] datagram, IPEndPoint client)
        {
            uint conv = BitConverter.ToUInt32(datagram, 0);
            lock (sessions)
            {
                if (closed) return;
                KCP kcp;
                if (!sessions.TryGetValue(conv, out kcp))
                {
                    kcp = new KCP(conv, (data, size) => udp.Send(data, size, client));
                    kcp.NoDelay(1, IntervalMs, 2, 1);
                    sessions[conv] = kcp;
                }
                kcp.Input(datagram);
                int size;
                while ((size = kcp.PeekSize()) > 0)
                {
                    var message = new byte[size];
                    kcp.Recv(message);
                    ClientFrame frame = ClientFrame.Read(message, 0, size);
                    if (frame == null) continue;
                    lock (received) received.Add(frame);
                    kcp.Send(ServerPacket.Build(frame.Frame, frame.Way, frame.Body));
                }
                kcp.Update(Now);
            }
        }
    }
}
