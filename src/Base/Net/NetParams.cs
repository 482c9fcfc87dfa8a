namespace Base.Net
{
    /// <summary>
    /// Settings of the network layer: the 8583 bitmap's length in bytes (one bit a field), and the
    /// highest protocol level a socket asked for.
    /// </summary>
    public class NetParams
    {
        public static int bitmapLen = 8;
        public static int level;

        public static void addLevel(int lv)
        {
            if (lv > level)
            {
                level = lv;
            }
        }
    }
}
