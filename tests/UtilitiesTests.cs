/*
 * Checks Utilities' Java-style string, byte and byte-order helpers and its millisecond clock
 * against fixed results.
 */
using System;
using Xunit;

public class UtilitiesTests
{
    [Fact]
    public void JavaResults()
    {
        Assert.Equal("-42", Utilities.Int2String(-42));
        char[] chars = new char[6];
        // Copies characters 1 up to but not including 4, "ell", into the array from index 2.
        Utilities.getChars("hello", 1, 4, chars, 2);
        Assert.Equal(new char[] { '\0', '\0', 'e', 'l', 'l', '\0' }, chars);
        sbyte[] bytes = new sbyte[6];
        Utilities.getChars("hello", 1, 4, bytes, 2);
        Assert.Equal(new sbyte[] { 0, 0, (sbyte)'e', (sbyte)'l', (sbyte)'l', 0 }, bytes);
        Assert.True(Utilities.equalsIgnoreCase("Hello", "hELLO"));
        Assert.False(Utilities.equalsIgnoreCase("Hello", null));
        Assert.True(Utilities.equalsIgnoreCase(null, null));
        Assert.True(Utilities.EqualsIgnoreCase("Hello", "hELLO"));
        Assert.False(Utilities.EqualsIgnoreCase("Hello", "help"));
        // UTF-8 bytes in signed form: é is 0xC3 0xA9, that is -61 and -87.
        Assert.Equal(new sbyte[] { 104, -61, -87 }, Utilities.GetBytes("h\u00e9"));
        // Offset 1 and count 2 take 3 and 255 from the three-byte array.
        Assert.Equal(new byte[] { 3, 255 }, Utilities.SByte2Byte(Utilities.Byte2SByte(new byte[] { 1, 3, 255 }, 1, 2)));

        // These expect the byte order reversed, as on a little-endian host: 0x800000FF becomes
        // 0xFF000080.
        Assert.Equal(0x0807060504030201L, Utilities.HostToNetworkOrder(0x0102030405060708L));
        Assert.Equal(0x04030201, Utilities.HostToNetworkOrder(0x01020304));
        Assert.Equal((short)0x3412, Utilities.HostToNetworkOrder((short)0x1234));
        Assert.Equal(unchecked((int)0xFF000080), Utilities.NetworkToHostOrder(unchecked((int)0x800000FF)));
        Assert.Equal((short)0x1234, Utilities.NetworkToHostOrder((short)0x3412));
        Assert.Equal(1L, Utilities.NetworkToHostOrder(0x0100000000000000L));

        // Milliseconds since the Unix epoch in UTC, allowed five seconds either way.
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        Assert.InRange(Utilities.CurrentTimeMillis(), now - 5000, now + 5000);
    }
}
