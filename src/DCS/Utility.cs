namespace LANNOTRA
{
    /// <summary>
    /// Converts between a channel value and one byte (0 or 1) a channel.
    /// </summary>
    public static class Utility
    {
        public static uint BitToLong(byte[] bits, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++)
            {
                if (bits[i] != 0) value |= 1u << i;
            }
            return value;
        }

        public static byte[] ToBitArray(uint value, int count)
        {
            byte[] bits = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bits[i] = (byte)((value >> i) & 1);
            }
            return bits;
        }
    }
}
