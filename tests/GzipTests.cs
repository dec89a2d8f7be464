/*
 * Compresses data with .NET GZipStream and checks that GZIPInputStream restores it over several
 * sources, through each deflate block type, past optional header fields, with single-byte reads
 * and skips, and on bad or empty input.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

public class GzipTests
{
    /// <summary>
    /// Seeded, so every run builds the same compressible text, cut to exactly size bytes.
    /// </summary>
    private static byte[] Text(int size)
    {
        StringBuilder sb = new StringBuilder();
        Random random = new Random(7);
        while (sb.Length < size)
            sb.Append("line ").Append(random.Next(100000)).Append(" of the text\n");
        return Encoding.ASCII.GetBytes(sb.ToString(0, size));
    }

    private static byte[] Gzip(byte[] data, CompressionLevel level)
    {
        MemoryStream mem = new MemoryStream();
        // Disposing the GZipStream writes the final block and trailer before the bytes are taken.
        using (GZipStream gz = new GZipStream(mem, level))
            gz.Write(data, 0, data.Length);
        return mem.ToArray();
    }

    private static byte[] ReadAll(java.io.InputStream input)
    {
        MemoryStream result = new MemoryStream();
        byte[] buf = new byte[1000];
        int n;
        while ((n = input.read(buf, 0, buf.Length)) > 0)
            result.Write(buf, 0, n);
        return result.ToArray();
    }

    [Fact]
    public void DecompressesOverByteArrayAndStreamSources()
    {
        byte[] data = Text(300000);
        byte[] gz = Gzip(data, CompressionLevel.Optimal);
        // With no header flags the first deflate byte sits at offset 10; its bits 1-2 give the
        // block type, 2 meaning dynamic Huffman codes.
        Assert.Equal(2, (gz[10] >> 1) & 3);

        Assert.Equal(data, ReadAll(new GZIPInputStream(new ByteArrayInputStream(gz))));
        Assert.Equal(data, ReadAll(new GZIPInputStream(new ByteArrayInputStream(Utilities.Byte2SByte(gz)), 4096)));
        Assert.Equal(data, ReadAll(new GZIPInputStream(new java.io.InputStream(new MemoryStream(gz)))));
    }

    [Fact]
    public void DecompressesStoredAndFixedBlocks()
    {
        // Random bytes do not compress, so they go in stored blocks; a short text goes in a fixed one.
        byte[] data = new byte[100000];
        new Random(3).NextBytes(data);
        byte[] gz = Gzip(data, CompressionLevel.Optimal);
        // Type 0 means stored; the short text below expects 1, fixed Huffman codes.
        Assert.Equal(0, (gz[10] >> 1) & 3);
        Assert.Equal(data, ReadAll(new GZIPInputStream(new ByteArrayInputStream(gz))));

        byte[] small = Encoding.ASCII.GetBytes("abc abc abc");
        gz = Gzip(small, CompressionLevel.Optimal);
        Assert.Equal(1, (gz[10] >> 1) & 3);
        Assert.Equal(small, ReadAll(new GZIPInputStream(new ByteArrayInputStream(gz))));
    }

    [Fact]
    public void SkipsOptionalHeaderFields()
    {
        byte[] data = Text(5000);
        byte[] gz = Gzip(data, CompressionLevel.Optimal);
        MemoryStream mem = new MemoryStream();
        mem.Write(gz, 0, 3);
        // The flag byte is rebuilt to announce header CRC (2), extra field (4), file name (8) and
        // comment (0x10); the six bytes after it are copied unchanged.
        mem.WriteByte(4 | 8 | 0x10 | 2);
        mem.Write(gz, 4, 6);
        // A little-endian extra length of 3 and three bytes, then a null-ended name and comment
        // and two arbitrary header-CRC bytes, which the reader must skip without checking.
        mem.Write(new byte[] { 3, 0, 1, 2, 3 }, 0, 5);
        mem.Write(new byte[] { (byte)'n', 0, (byte)'c', 0, 0x12, 0x34 }, 0, 6);
        mem.Write(gz, 10, gz.Length - 10);

        Assert.Equal(data, ReadAll(new GZIPInputStream(new ByteArrayInputStream(mem.ToArray()))));
    }

    [Fact]
    public void SingleByteReadsSkipAndAvailable()
    {
        byte[] data = Text(3000);
        GZIPInputStream gzip = new GZIPInputStream(new ByteArrayInputStream(Gzip(data, CompressionLevel.Optimal)));
        Assert.Equal(data[0], gzip.read());
        // A zero-length read must return 0 at once; the five-second wait turns a hang into a
        // failure.
        Assert.True(System.Threading.Tasks.Task.Run(() => Assert.Equal(0, gzip.read(new sbyte[4], 0, 0))).Wait(5000));
        Assert.Equal(1000, gzip.skip(1000));
        Assert.Equal(data[1001], gzip.read());
        // 3000 bytes minus the 1002 already consumed leaves 1998 to skip, after which read gives
        // -1.
        Assert.Equal(1998, gzip.skip(5000));
        Assert.Equal(-1, gzip.read());
        Assert.Equal(0, gzip.available());
        gzip.close();
    }

    [Fact]
    public void RejectsBadInput()
    {
        IOException e = Assert.Throws<IOException>(() => new GZIPInputStream(new ByteArrayInputStream(Encoding.ASCII.GetBytes("plain text"))).read());
        Assert.Equal("Not in GZIP format", e.Message);

        byte[] gz = Gzip(Text(2000), CompressionLevel.Optimal);
        // Length - 4 starts the stored uncompressed size, so bumping it makes the trailer disagree
        // with the output.
        gz[gz.Length - 4]++;
        e = Assert.Throws<IOException>(() => ReadAll(new GZIPInputStream(new ByteArrayInputStream(gz))));
        Assert.Equal("Corrupt GZIP trailer", e.Message);

        // Empty input ends the stream with -1 instead of a format error.
        Assert.Equal(-1, new GZIPInputStream(new ByteArrayInputStream(new byte[0])).read());
    }
}
