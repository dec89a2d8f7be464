/*
 * Checks ByteArrayInputStream over byte and sbyte arrays and java.io.InputStream over a .NET
 * Stream: reads give unsigned values or -1 at the end, and mark, reset, skip and available follow
 * the position.
 */
using System.IO;
using Xunit;

public class StreamTests
{
    [Fact]
    public void ByteArrayInputStreamReadsInOrder()
    {
        ByteArrayInputStream input = new ByteArrayInputStream(new byte[] { 1, 2, 200, 4, 5 });
        Assert.Equal(5, input.available());
        Assert.Equal(1, input.read());
        input.mark(10);
        byte[] buf = new byte[10];
        Assert.Equal(4, input.read(buf, 1, 10));
        // Index 0 is left alone and the four remaining bytes land from index 1, with 200 still
        // unsigned.
        Assert.Equal(new byte[] { 0, 2, 200, 4, 5, 0, 0, 0, 0, 0 }, buf);
        Assert.Equal(-1, input.read());
        Assert.Equal(-1, input.read(buf, 0, 1));
        // reset returns to the mark taken after the first byte, so skip(2) passes 2 and 200 and
        // read gives 4.
        input.reset();
        Assert.Equal(2, input.skip(2));
        Assert.Equal(4, input.read());
        // Only one byte is left, so skip reports 1, not 10.
        Assert.Equal(1, input.skip(10));
        Assert.Equal(0, input.available());
        Assert.Equal(-1, input.read(buf, 0, 4));
    }

    [Fact]
    public void ByteArrayInputStreamOverSignedArrayAndRange()
    {
        ByteArrayInputStream input = new ByteArrayInputStream(new sbyte[] { -1, 2, -56 });
        // The sbyte -1 comes back as 255 from the single-byte read.
        Assert.Equal(255, input.read());
        sbyte[] sbuf = new sbyte[2];
        Assert.Equal(2, input.read(sbuf, 0, 2));
        Assert.Equal(new sbyte[] { 2, -56 }, sbuf);

        // Offset 1 and length 3 expose only 2, 3 and 4.
        input = new ByteArrayInputStream(new byte[] { 1, 2, 3, 4, 5 }, 1, 3);
        Assert.Equal(3, input.available());
        Assert.Equal(2, input.read());
        Assert.Equal(3, input.read());
        Assert.Equal(4, input.read());
        Assert.Equal(-1, input.read());
    }

    [Fact]
    public void InputStreamOverStream()
    {
        java.io.InputStream input = new java.io.InputStream(new MemoryStream(new byte[] { 10, 20, 30, 40, 50 }));
        Assert.Equal(10, input.read());
        Assert.Equal(4, input.available());
        Assert.True(input.markSupported());
        input.mark(0);
        sbyte[] sbuf = new sbyte[3];
        Assert.Equal(3, input.read(sbuf));
        Assert.Equal(new sbyte[] { 20, 30, 40 }, sbuf);
        // reset goes back to the mark after 10 even though 3 bytes were read past a mark limit of
        // 0.
        input.reset();
        Assert.Equal(1, input.skip(1));
        byte[] buf = new byte[4];
        Assert.Equal(3, input.read(buf, 0, 4));
        Assert.Equal(new byte[] { 30, 40, 50, 0 }, buf);
        Assert.Equal(-1, input.read(buf, 0, 4));
        Assert.Equal(-1, input.read());
        input.reset();
        Assert.Equal(4, input.skip(10));
        Assert.Equal(0, input.available());
    }
}
