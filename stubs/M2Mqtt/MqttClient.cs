// Replacement for M2Mqtt's MqttClient (M2Mqtt is absent; src/uPLibrary holds only four of its enum files):
// an MQTT 3.1.1 client over plain TCP. Connect sends CONNECT and waits for CONNACK; a reader thread then
// takes the broker's packets (PUBLISH at QoS 0 or 1, the game's subscription level, with PUBACK; SUBACK,
// PINGRESP) and raises MqttMsgPublishReceived on that thread; a keep-alive timer sends PINGREQ when the client has been silent
// for the keep-alive period and drops a broker that does not answer within another one. ConnectionClosed
// is raised once when a connection ends, however it ends. Close drops the connection without DISCONNECT,
// as Close does in the M2Mqtt build the game uses; Disconnect sends DISCONNECT first. TLS is not supported.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        readonly IPAddress address;
        readonly int port;
        readonly object sendLock = new object();
        TcpClient tcp;
        Stream stream;
        Timer keepAliveTimer;
        int keepAliveMs, lastId, lastSent;
        int pingSent = -1;
        volatile bool connected;

        public bool IsConnected { get { return connected; } }
        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler ConnectionClosed;

        public MqttClient(IPAddress brokerIpAddress, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            // Unlike M2Mqtt, which connects over TLS when secure is true, this stub throws
            // NotSupportedException and ignores the certificates and SSL protocol.
            if (secure) throw new NotSupportedException("MqttClient: TLS is not supported by this replacement");
            address = brokerIpAddress;
            port = brokerPort;
        }

        // Returns the broker's CONNACK return code (0 = accepted; the client is connected only then).
        public byte Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            Shut();
            var client = new TcpClient(address.AddressFamily) { NoDelay = true };
            // If the TCP connect fails, the socket's own exception reaches the caller, whereas
            // M2Mqtt wraps it in MqttConnectionException.
            client.Connect(address, port);
            Stream s = client.GetStream();
            s.ReadTimeout = 30000;
            var body = new MemoryStream();
            PutString(body, "MQTT");
            body.WriteByte(4);
            body.WriteByte((byte)((username != null ? 0x80 : 0) | (password != null ? 0x40 : 0) | (cleanSession ? 0x02 : 0)));
            body.WriteByte((byte)(keepAlivePeriod >> 8));
            body.WriteByte((byte)keepAlivePeriod);
            PutString(body, clientId);
            if (username != null) PutString(body, username);
            if (password != null) PutString(body, password);
            byte[] packet = Packet(0x10, body);
            s.Write(packet, 0, packet.Length);
            byte[] connack;
            try
            {
                int type = ReadPacket(s, out connack);
                if (type >> 4 != 2 || connack.Length < 2) throw new IOException("MqttClient: no CONNACK from the broker");
            }
            catch
            {
                client.Close();
                throw;
            }
            if (connack[1] != 0)
            {
                client.Close();
                return connack[1];
            }
            s.ReadTimeout = Timeout.Infinite;
            lock (sendLock)
            {
                tcp = client;
                stream = s;
                lastSent = Environment.TickCount;
                pingSent = -1;
                connected = true;
            }
            new Thread(() => ReadLoop(client, s)) { IsBackground = true, Name = "MqttClient reader" }.Start();
            keepAliveMs = keepAlivePeriod * 1000;
            if (keepAliveMs > 0)
            {
                int period = Math.Max(100, Math.Min(1000, keepAliveMs / 4));
                keepAliveTimer = new Timer(_ => KeepAlive(client), null, period, period);
            }
            return 0;
        }

        // Subscribes the topic filters at the given QoS levels (pairwise, or one level for all: ChatMqttAPI
        // passes a single level with any number of topics); returns the packet id.
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            // M2Mqtt requires exactly one QoS level per topic and throws MqttClientException
            // otherwise; this stub also accepts a single level for all topics, and it throws
            // ArgumentException instead.
            if (topics == null || qosLevels == null || topics.Length == 0 || (qosLevels.Length != 1 && topics.Length != qosLevels.Length))
                throw new ArgumentException("MqttClient.Subscribe: one QoS level, or one per topic");
            ushort id = NextId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)id);
            for (int i = 0; i < topics.Length; i++)
            {
                PutString(body, topics[i]);
                body.WriteByte(qosLevels[qosLevels.Length == 1 ? 0 : i]);
            }
            Send(Packet(0x82, body));
            return id;
        }

        // Publishes at QoS 0, not retained; returns the message id.
        public ushort Publish(string topic, byte[] message)
        {
            ushort id = NextId();
            var body = new MemoryStream();
            PutString(body, topic);
            body.Write(message, 0, message.Length);
            Send(Packet(0x30, body));
            return id;
        }

        public void Disconnect()
        {
            if (connected)
            {
                try { Send(new byte[] { 0xE0, 0 }); } catch (Exception) { }
            }
            Shut();
        }

        public void Close()
        {
            Shut();
        }

        void ReadLoop(TcpClient client, Stream s)
        {
            try
            {
                while (true)
                {
                    byte[] body;
                    int header = ReadPacket(s, out body);
                    lock (sendLock) pingSent = -1;
                    if (header >> 4 == 3) OnPublish(header, body);
                }
            }
            catch (Exception)
            {
                if (tcp == client) Shut();
            }
        }

        void OnPublish(int header, byte[] body)
        {
            int qos = (header >> 1) & 3;
            int topicLen = body[0] << 8 | body[1];
            int at = 2 + topicLen;
            byte idHi = 0, idLo = 0;
            if (qos > 0)
            {
                idHi = body[at];
                idLo = body[at + 1];
                at += 2;
            }
            byte[] payload = new byte[body.Length - at];
            Buffer.BlockCopy(body, at, payload, 0, payload.Length);
            // For a QoS 2 PUBLISH this stub sends no PUBREC and raises the event at once, whereas
            // M2Mqtt answers with PUBREC and completes the QoS 2 exchange.
            if (qos == MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE) Send(new byte[] { 0x40, 2, idHi, idLo });
            var handler = MqttMsgPublishReceived;
            // The event args carry only the payload. M2Mqtt's args also give the topic, QoS level,
            // retain flag and dup flag, which this stub drops.
            if (handler != null) handler(this, new MqttMsgPublishEventArgs(payload));
        }

        void KeepAlive(TcpClient client)
        {
            bool ping = false, dead = false;
            lock (sendLock)
            {
                if (tcp != client) return;
                int now = Environment.TickCount;
                if (pingSent >= 0 && now - pingSent >= keepAliveMs) dead = true;
                else if (pingSent < 0 && now - lastSent >= keepAliveMs) { ping = true; pingSent = now; }
            }
            if (dead) Shut();
            else if (ping)
            {
                try { Send(new byte[] { 0xC0, 0 }); } catch (Exception) { Shut(); }
            }
        }

        void Shut()
        {
            bool was;
            lock (sendLock)
            {
                was = connected;
                connected = false;
                if (keepAliveTimer != null) keepAliveTimer.Dispose();
                keepAliveTimer = null;
                if (tcp != null) tcp.Close();
                tcp = null;
                stream = null;
            }
            var handler = ConnectionClosed;
            if (was && handler != null) handler(this, EventArgs.Empty);
        }

        void Send(byte[] packet)
        {
            lock (sendLock)
            {
                if (!connected) throw new InvalidOperationException("MqttClient: not connected");
                stream.Write(packet, 0, packet.Length);
                lastSent = Environment.TickCount;
            }
        }

        ushort NextId()
        {
            int id = Interlocked.Increment(ref lastId) & 0xFFFF;
            return id == 0 ? NextId() : (ushort)id;
        }

        static int ReadPacket(Stream s, out byte[] body)
        {
            int header = ReadByte(s), len = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = ReadByte(s);
                len |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0) break;
                if (shift == 21) throw new IOException("MqttClient: bad remaining length");
            }
            body = new byte[len];
            for (int got = 0; got < len;)
            {
                int n = s.Read(body, got, len - got);
                if (n <= 0) throw new EndOfStreamException();
                got += n;
            }
            return header;
        }

        static int ReadByte(Stream s)
        {
            int b = s.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return b;
        }

        static byte[] Packet(byte header, MemoryStream body)
        {
            var packet = new MemoryStream();
            packet.WriteByte(header);
            long len = body.Length;
            do
            {
                byte b = (byte)(len & 0x7F);
                len >>= 7;
                packet.WriteByte(len > 0 ? (byte)(b | 0x80) : b);
            } while (len > 0);
            body.WriteTo(packet);
            return packet.ToArray();
        }

        static void PutString(MemoryStream m, string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            m.WriteByte((byte)(b.Length >> 8));
            m.WriteByte((byte)b.Length);
            m.Write(b, 0, b.Length);
        }
    }
}
