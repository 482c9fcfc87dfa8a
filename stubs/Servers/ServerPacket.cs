// Plain stand-in for the game's server: builds the server's packet [u16 BE len][u8 frame][u8 way][u8 isZip][payload]
// (len counts everything after itself), the payload zlib-compressed (isZip 1) when it is larger than ZipAbove bytes.
namespace Servers
{
    public static class ServerPacket
    {
        const int ZipAbove = 1024;

        public static byte[] Build(byte frame, byte way, byte[] body)
        {
            bool zip = body.Length > ZipAbove;
            byte[] payload = zip ? Ionic.Zlib.ZlibStream.CompressBuffer(body) : body;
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
    }
}
