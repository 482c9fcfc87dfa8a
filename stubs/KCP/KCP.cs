// Replacement for the KCP library (absent; the project's KCPClient runs on it): the KCP ARQ protocol, one
// object per conversation. The caller moves the datagrams (UDP): Input takes a received datagram, and the
// output delegate is handed each datagram to send. Segments carry the 24-byte little-endian header
// conv u32, cmd u8, frg u8, wnd u16, ts u32, sn u32, una u32, len u32, then the data (KCP's wire format).
// Messages are split into fragments of at most one MSS, sent within the window, acknowledged one by one and
// cumulatively (una), resent on timeout (RTO from measured RTT) or after enough later acks (fast resend),
// and given back whole and in order by Recv. Update(ms) drives the clock. Only the no-delay mode without
// congestion window is here, the one that the game and its server stand-in set (NoDelay(1, ms, 2, 1)).
using System;
using System.Collections.Generic;

public class KCP
{
    const byte CMD_PUSH = 81, CMD_ACK = 82, CMD_WASK = 83, CMD_WINS = 84;
    const int HEADER = 24, MTU = 1400, WND_RCV = 128;
    const uint RTO_MAX = 60000, PROBE_INIT = 7000, PROBE_LIMIT = 120000;

    class Segment
    {
        public byte frg;
        public uint sn, ts, resendts, rto, fastack, xmit;
        public byte[] data;
    }

    readonly uint conv;
    readonly Action<byte[], int> output;
    readonly int mss = MTU - HEADER;
    uint sndUna, sndNxt, rcvNxt;
    uint sndWnd = 32, rcvWnd = WND_RCV, rmtWnd = WND_RCV;
    uint rxSrtt, rxRttval, rxRto = 200, rxMinrto = 30;
    uint current, interval = 100, tsFlush, tsProbe, probeWait;
    bool updated, askSend, askTell;
    uint fastresend;
    readonly Queue<Segment> sndQueue = new Queue<Segment>();
    readonly List<Segment> sndBuf = new List<Segment>(), rcvBuf = new List<Segment>(), rcvQueue = new List<Segment>();
    readonly List<uint[]> ackList = new List<uint[]>();
    byte[] buffer = new byte[MTU];
    int bufLen;

    public KCP(uint conv, Action<byte[], int> output)
    {
        this.conv = conv;
        this.output = output;
    }

    static int Diff(uint later, uint earlier) { return (int)(later - earlier); }

    // nodelay 1 (small minimum RTO, RTO grows by half on each timeout) and nc 1 (no congestion window)
    // are how this KCP always runs; interval: flush period in ms; resend: acks skipping a segment that
    // trigger its fast resend (0 = off).
    public int NoDelay(int nodelay, int interval, int resend, int nc)
    {
        if (interval >= 0) this.interval = (uint)Math.Min(5000, Math.Max(10, interval));
        if (resend >= 0) fastresend = (uint)resend;
        return 0;
    }

    // Queues one message; 0 on success, -2 when it needs more fragments than a receive window holds.
    public int Send(byte[] data)
    {
        int count = data.Length <= mss ? 1 : (data.Length + mss - 1) / mss;
        if (count >= WND_RCV) return -2;
        for (int i = 0; i < count; i++)
        {
            int size = Math.Min(mss, data.Length - i * mss);
            var seg = new Segment { frg = (byte)(count - i - 1), data = new byte[size] };
            Buffer.BlockCopy(data, i * mss, seg.data, 0, size);
            sndQueue.Enqueue(seg);
        }
        return 0;
    }

    // Size of the next whole message, or -1 when none is complete yet.
    public int PeekSize()
    {
        if (rcvQueue.Count == 0) return -1;
        Segment first = rcvQueue[0];
        if (first.frg == 0) return first.data.Length;
        if (rcvQueue.Count < first.frg + 1) return -1;
        int len = 0;
        foreach (Segment seg in rcvQueue)
        {
            len += seg.data.Length;
            if (seg.frg == 0) break;
        }
        return len;
    }

    // Copies the next whole message into buffer and returns its size; -1 none ready, -3 buffer too small.
    public int Recv(byte[] dest)
    {
        int size = PeekSize();
        if (size < 0) return -1;
        if (size > dest.Length) return -3;
        bool wasFull = rcvQueue.Count >= rcvWnd;
        int len = 0, n = 0;
        foreach (Segment seg in rcvQueue)
        {
            Buffer.BlockCopy(seg.data, 0, dest, len, seg.data.Length);
            len += seg.data.Length;
            n++;
            if (seg.frg == 0) break;
        }
        rcvQueue.RemoveRange(0, n);
        MoveReady();
        if (wasFull && rcvQueue.Count < rcvWnd) askTell = true;
        return len;
    }

    // Takes one received datagram (one or more segments); 0 on success, below 0 when it is not ours or torn.
    public int Input(byte[] data)
    {
        uint maxAck = 0;
        bool acked = false;
        int at = 0;
        while (data.Length - at >= HEADER)
        {
            uint sConv = U32(data, at);
            byte cmd = data[at + 4], frg = data[at + 5];
            uint wnd = (uint)(data[at + 6] | data[at + 7] << 8);
            uint ts = U32(data, at + 8), sn = U32(data, at + 12), una = U32(data, at + 16), len = U32(data, at + 20);
            at += HEADER;
            if (sConv != conv) return -1;
            if (len > data.Length - at) return -2;
            if (cmd < CMD_PUSH || cmd > CMD_WINS) return -3;
            rmtWnd = wnd;
            while (sndBuf.Count > 0 && Diff(una, sndBuf[0].sn) > 0) sndBuf.RemoveAt(0);
            sndUna = sndBuf.Count > 0 ? sndBuf[0].sn : sndNxt;
            if (cmd == CMD_ACK)
            {
                if (Diff(current, ts) >= 0) UpdateRtt((uint)Diff(current, ts));
                sndBuf.RemoveAll(s => s.sn == sn);
                sndUna = sndBuf.Count > 0 ? sndBuf[0].sn : sndNxt;
                if (!acked || Diff(sn, maxAck) > 0) { maxAck = sn; acked = true; }
            }
            else if (cmd == CMD_PUSH)
            {
                if (Diff(sn, rcvNxt + rcvWnd) < 0)
                {
                    ackList.Add(new[] { sn, ts });
                    if (Diff(sn, rcvNxt) >= 0 && !rcvBuf.Exists(s => s.sn == sn))
                    {
                        var seg = new Segment { frg = frg, sn = sn, data = new byte[len] };
                        Buffer.BlockCopy(data, at, seg.data, 0, (int)len);
                        int i = rcvBuf.FindIndex(s => Diff(s.sn, sn) > 0);
                        rcvBuf.Insert(i < 0 ? rcvBuf.Count : i, seg);
                        MoveReady();
                    }
                }
            }
            else if (cmd == CMD_WASK) askTell = true;
            at += (int)len;
        }
        if (acked)
            foreach (Segment seg in sndBuf)
                if (Diff(seg.sn, maxAck) < 0) seg.fastack++;
        return 0;
    }

    // Advances the clock (ms, from any origin); flushes every interval.
    public void Update(uint current)
    {
        this.current = current;
        if (!updated) { updated = true; tsFlush = current; }
        int slap = Diff(current, tsFlush);
        if (slap >= 10000 || slap < -10000) { tsFlush = current; slap = 0; }
        if (slap < 0) return;
        tsFlush += interval;
        if (Diff(current, tsFlush) >= 0) tsFlush = current + interval;
        Flush();
    }

    void MoveReady()
    {
        while (rcvBuf.Count > 0 && rcvBuf[0].sn == rcvNxt && rcvQueue.Count < rcvWnd)
        {
            rcvQueue.Add(rcvBuf[0]);
            rcvBuf.RemoveAt(0);
            rcvNxt++;
        }
    }

    void UpdateRtt(uint rtt)
    {
        if (rxSrtt == 0) { rxSrtt = rtt; rxRttval = rtt / 2; }
        else
        {
            uint delta = rtt > rxSrtt ? rtt - rxSrtt : rxSrtt - rtt;
            rxRttval = (3 * rxRttval + delta) / 4;
            rxSrtt = Math.Max(1, (7 * rxSrtt + rtt) / 8);
        }
        rxRto = Math.Min(RTO_MAX, Math.Max(rxMinrto, rxSrtt + Math.Max(interval, 4 * rxRttval)));
    }

    void Flush()
    {
        uint wnd = (uint)Math.Max(0, (int)rcvWnd - rcvQueue.Count);
        foreach (uint[] ack in ackList) Write(CMD_ACK, 0, wnd, ack[1], ack[0], null);
        ackList.Clear();

        if (rmtWnd == 0)
        {
            if (probeWait == 0) { probeWait = PROBE_INIT; tsProbe = current + probeWait; }
            else if (Diff(current, tsProbe) >= 0)
            {
                probeWait = Math.Min(PROBE_LIMIT, probeWait + probeWait / 2);
                tsProbe = current + probeWait;
                askSend = true;
            }
        }
        else { probeWait = 0; tsProbe = 0; }
        if (askSend) Write(CMD_WASK, 0, wnd, 0, 0, null);
        if (askTell) Write(CMD_WINS, 0, wnd, 0, 0, null);
        askSend = askTell = false;

        uint window = Math.Min(sndWnd, rmtWnd);
        while (sndQueue.Count > 0 && Diff(sndNxt, sndUna + window) < 0)
        {
            Segment seg = sndQueue.Dequeue();
            seg.sn = sndNxt++;
            sndBuf.Add(seg);
        }

        uint resent = fastresend > 0 ? fastresend : uint.MaxValue;
        foreach (Segment seg in sndBuf)
        {
            bool send = false;
            if (seg.xmit == 0) { send = true; seg.rto = rxRto; seg.resendts = current + seg.rto; }
            else if (Diff(current, seg.resendts) >= 0)
            {
                send = true;
                seg.rto += seg.rto / 2;
                seg.resendts = current + seg.rto;
            }
            else if (seg.fastack >= resent)
            {
                send = true;
                seg.fastack = 0;
                seg.resendts = current + seg.rto;
            }
            if (!send) continue;
            seg.xmit++;
            seg.ts = current;
            Write(CMD_PUSH, seg.frg, wnd, seg.ts, seg.sn, seg.data);
        }
        Emit();
    }

    void Write(byte cmd, byte frg, uint wnd, uint ts, uint sn, byte[] data)
    {
        int len = data == null ? 0 : data.Length;
        if (bufLen + HEADER + len > MTU) Emit();
        int at = bufLen;
        PutU32(conv, at);
        buffer[at + 4] = cmd;
        buffer[at + 5] = frg;
        buffer[at + 6] = (byte)wnd;
        buffer[at + 7] = (byte)(wnd >> 8);
        PutU32(ts, at + 8);
        PutU32(sn, at + 12);
        PutU32(rcvNxt, at + 16);
        PutU32((uint)len, at + 20);
        if (len > 0) Buffer.BlockCopy(data, 0, buffer, at + HEADER, len);
        bufLen = at + HEADER + len;
    }

    void Emit()
    {
        if (bufLen == 0) return;
        byte[] datagram = new byte[bufLen];
        Buffer.BlockCopy(buffer, 0, datagram, 0, bufLen);
        bufLen = 0;
        output(datagram, datagram.Length);
    }

    void PutU32(uint v, int at)
    {
        buffer[at] = (byte)v;
        buffer[at + 1] = (byte)(v >> 8);
        buffer[at + 2] = (byte)(v >> 16);
        buffer[at + 3] = (byte)(v >> 24);
    }

    static uint U32(byte[] b, int at) { return (uint)(b[at] | b[at + 1] << 8 | b[at + 2] << 16 | b[at + 3] << 24); }
}
