// Plain stand-in for the game's server on 127.0.0.1, TCP and UDP each on a free port. Over TCP it reads the
// client's 4-byte first packet, then the client's frames, and answers each with a server packet of the same
// frame and way carrying the body it received; over UDP it answers each frame of a datagram the same way, to
// the sender. It keeps what it received, DropClients closes every TCP link from the server side, and while
// Quiet is set TCP frames are kept but not answered, as on a stalled link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public class GameServer : IDisposable
    {
        readonly TcpListener listener;
        readonly UdpClient udp;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<byte[]> firstPackets = new List<byte[]>();
        readonly List<ClientFrame> received = new List<ClientFrame>();

        public int TcpPort { get; private set; }
        public int UdpPort { get; private set; }
        public bool Quiet { get; set; }

        public GameServer()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            UdpPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "GameServer accept" }.Start();
            new Thread(ServeUdp) { IsBackground = true, Name = "GameServer udp" }.Start();
        }

        // Each TCP link's first packet, as received.
        public byte[][] FirstPackets
        {
            get { lock (firstPackets) return firstPackets.ToArray(); }
        }

        public ClientFrame[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        public void DropClients()
        {
            lock (clients)
            {
                foreach (TcpClient client in clients) client.Close();
                clients.Clear();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            udp.Close();
            DropClients();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer link" }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] first = ReadPacket(stream);
                if (first == null) return;
                lock (firstPackets) firstPackets.Add(first);
                byte[] packet;
                while ((packet = ReadPacket(stream)) != null)
                {
                    ClientFrame frame = ClientFrame.Read(packet, 0, packet.Length);
                    if (frame == null) return;
                    lock (received) received.Add(frame);
                    if (Quiet) continue;
                    byte[] answer = ServerPacket.Build(frame.Frame, frame.Way, frame.Body);
                    stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                client.Close();
            }
        }

        // One length-prefixed packet with its 2-byte length; null when the link ends first.
        static byte[] ReadPacket(Stream stream)
        {
            var head = new byte[2];
            if (!ReadFully(stream, head, 0, 2)) return null;
            int len = head[0] << 8 | head[1];
            var packet = new byte[2 + len];
            packet[0] = head[0];
            packet[1] = head[1];
            return ReadFully(stream, packet, 2, len) ? packet : null;
        }

        static bool ReadFully(Stream stream, byte[] buffer, int at, int count)
        {
            while (count > 0)
            {
                int n = stream.Read(buffer, at, count);
                if (n <= 0) return false;
                at += n;
                count -= n;
            }
            return true;
        }

        void ServeUdp()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] datagram = udp.Receive(ref from);
                    ClientFrame frame;
                    for (int at = 0; (frame = ClientFrame.Read(datagram, at, datagram.Length)) != null; at += 2 + frame.Length)
                    {
                        frame.ByUdp = true;
                        frame.From = from;
                        lock (received) received.Add(frame);
                        byte[] answer = ServerPacket.Build(frame.Frame, frame.Way, frame.Body);
                        udp.Send(answer, answer.Length, from);
                    }
                }
            }
            catch (Exception)
            {
                // closed by Dispose
            }
        }
    }
}
