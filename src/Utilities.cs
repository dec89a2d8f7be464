/*
 * Static helpers for Java-style string calls, byte and sbyte array conversion, byte-order reversal
 * and a millisecond clock. GetBytes, the whole-array conversions and NetworkToHostOrder pass their
 * work to other members.
 */
using System;
using System.Text;
public class Utilities
{
    public static string Int2String(int i)
    {
        return i.ToString();
    }

    /// <summary>
    /// Copies the chars from first up to last - 1 into the buffer from offset on; the sbyte
    /// overload narrows each char to a byte.
    /// </summary>
    public static void getChars(string s, int first, int last, sbyte[] buffer, int offset)
    {
        // Each char is narrowed to its low 8 bits, so 'é' (0xE9) is stored as -23.
        for (int i = first; i < last; i++)
            buffer[offset++] = (sbyte)s[i];
    }

    public static void getChars(string s, int first, int last, char[] buffer, int offset)
    {
        s.CopyTo(first, buffer, offset, last - first);
    }

    /// <summary>
    /// A null s2 matches only a null s1, while a null s1 with a non-null s2 throws. ToLower uses
    /// the current culture.
    /// </summary>
    public static bool equalsIgnoreCase(string s1, string s2)
    {
        if (s2 == null)
            return s1 == null;

        return s1.ToLower().Equals(s2.ToLower());

    }

    public static SByte[] GetBytes(string message)
    {


        return Byte2SByte(System.Text.Encoding.UTF8.GetBytes(message));

    }

    public static bool EqualsIgnoreCase(String s1, String s2)
    {

        // A null argument on either side throws.
        return s1.ToUpper() == s2.ToUpper();
    }

    #region "Conversion methods"
    private static readonly System.DateTime Epoch = new DateTime(1970, 1, 1);
    public static sbyte[] Byte2SByte(byte[] buf)
    {
        return Byte2SByte(buf, 0, buf.Length);
    }

    public static sbyte[] Byte2SByte(byte[] buf, int offset, int len)
    {
        sbyte[] sbuf = new sbyte[len];
        // BlockCopy copies raw bits, so byte 200 becomes sbyte -56 and converts back unchanged.
        Buffer.BlockCopy(buf, offset, sbuf, 0, len);
        return sbuf;
    }

    public static byte[] SByte2Byte(sbyte[] buf)
    {
        return SByte2Byte(buf, 0, buf.Length);
    }

    public static byte[] SByte2Byte(sbyte[] buf, int offset, int len)
    {
        byte[] sbuf = new byte[len];
        Buffer.BlockCopy(buf, offset, sbuf, 0, len);
        return sbuf;
    }
    #endregion

    #region "Low level utility methods"
    /// <summary>
    /// Reverses all eight bytes: 0x0102030405060708 becomes 0x0807060504030201. Each byte is masked
    /// after shifting, so the sign bit of val does not spread.
    /// </summary>
    public static long HostToNetworkOrder(long val)
    {

        long _val0 = val & 0xFF;
        long _val1 = (val >> 8) & 0xFF;
        long _val2 = (val >> 16) & 0xFF;
        long _val3 = (val >> 24) & 0xFF;
        long _val4 = (val >> 32) & 0xFF;
        long _val5 = (val >> 40) & 0xFF;
        long _val6 = (val >> 48) & 0xFF;
        long _val7 = (val >> 56) & 0xFF;

        return
        (_val0 << 56) |
        (_val1 << 48) |
        (_val2 << 40) |
        (_val3 << 32) |
        (_val4 << 24) |
        (_val5 << 16) |
        (_val6 << 8) |
        (_val7 << 0);
    }

    /// <summary>
    /// Reverses the four bytes: 0x11223344 becomes 0x44332211.
    /// </summary>
    public static int HostToNetworkOrder(int val)
    {
        int _val0 = val & 0xFF;
        int _val1 = (val >> 8) & 0xFF;
        int _val2 = (val >> 16) & 0xFF;
        int _val3 = (val >> 24) & 0xFF;

        return (_val0 << 24) | (_val1 << 16) | (_val2 << 8) | (_val3 << 0);
    }

    public static short HostToNetworkOrder(short val)
    {
        short _val0 = ((byte)(val & 0xFF));
        short _val1 = ((byte)((val >> 8) & 0xFF));

        return (short)((_val0 << 8) | (_val1 << 0));
    }

    /// <summary>
    /// Reversing the bytes twice gives back the input, so the same reversal converts in both
    /// directions.
    /// </summary>
    public static long NetworkToHostOrder(long val)
    {

        return HostToNetworkOrder(val);
    }

    public static int NetworkToHostOrder(int val)
    {
        return HostToNetworkOrder(val);
    }

    public static short NetworkToHostOrder(short val)
    {
        return HostToNetworkOrder(val);
    }

    public static long CurrentTimeMillis()
    {
        // Milliseconds since the Unix epoch, with the fraction dropped by the cast.
        return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;

    }
    #endregion
}
