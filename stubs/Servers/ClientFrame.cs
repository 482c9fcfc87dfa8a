// Plain stand-in for the game's server: one frame as the client sends it (NetData.Encode),
// [u16 BE len][u16 BE uniq][u8 frame][u8 way][body], where len counts everything after itself.
namespace Servers
{
    public class ClientFrame
    {
        public int Length;
        public int Uniq;
        public byte Frame;
        public byte Way;
        public byte[] Body;
        public bool ByUdp;
        public System.Net.IPEndPoint From; // the sender of a UDP frame

        // Reads the frame whose length field starts at data[at]; null when the bytes are too short for it.
        public static ClientFrame Read(byte[] data, int at, int count)
        {
            if (count - at < 2) return null;
            int len = data[at] << 8 | data[at + 1];
            if (len < 4 || count - at - 2 < len) return null;
            var frame = new ClientFrame
            {
                Length = len,
                Uniq = data[at + 2] << 8 | data[at + 3],
                Frame = data[at + 4],
                Way = data[at + 5],
                Body = new byte[len - 4],
            };
            System.Buffer.BlockCopy(data, at + 6, frame.Body, 0, frame.Body.Length);
            return frame;
        }
    }
}
