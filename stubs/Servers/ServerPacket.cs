// Plain stand-in for the game's server: builds the server's packet [u16 BE len][u8 frame][u8 way][u8 isZip][payload]
// (len counts everything after itself), the payload zlib-compressed (isZip 1) when it is larger than ZipAbove bytes.
using System.IO;
using System.IO.Compression;

namespace Servers
{
    public static class ServerPacket
    {
        const int ZipAbove = 1024;

        public static byte[] Build(byte frame, byte way, byte[] body)
        {
            bool zip = body.Length > ZipAbove;
            byte[] payload = zip ? Zlib(body) : body;
            int len = 3 + payload.Length;
            var packet = new byte[2 + len];
            packet[0] = (byte)(len >> 8);
            packet[1] = (byte)len;
            packet[2] = frame;
            packet[3] = way;
            packet[4] = (byte)(zip ? 1 : 0);
            System.Buffer.BlockCopy(payload, 0, packet, 5, payload.Length);
            return packet;
        }

        // zlib stream (RFC 1950): a 2-byte header, the deflate data, the Adler-32 of the input big-endian.
        static byte[] Zlib(byte[] data)
        {
            var output = new MemoryStream();
            output.WriteByte(0x78);
            output.WriteByte(0x9C);
            using (var deflate = new DeflateStream(output, CompressionMode.Compress, true))
                deflate.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = b << 16 | a;
            for (int shift = 24; shift >= 0; shift -= 8) output.WriteByte((byte)(adler >> shift));
            return output.ToArray();
        }
    }
}
