/*
 * Writes one value of each kind through DataOutputStream, checks the exact big-endian bytes, then
 * reads them back with DataInputStream; other tests cover long strings, short input and buffer
 * reset.
 */
using System.IO;
using java.io;
using Xunit;

public class DataStreamTests
{
    [Fact]
    public void RoundTripInJavaLayout()
    {
        ByteArrayOutputStream bytes = new ByteArrayOutputStream();
        DataOutputStream output = new DataOutputStream(bytes);
        output.writeInt(0x01020304);
        output.writeLong(-2L);
        output.writeShort(-3);
        output.writeByte(0x1FF);
        output.writeBoolean(true);
        output.writeChar('\u00e9');
        output.writeUTF("h\u00e9");
        output.writeFloat(2.75f);
        output.write(new sbyte[] { 7, 8 });
        // 4 + 8 + 2 + 1 + 1 + 2 + 5 + 4 + 2 = 29, where the UTF string takes a two-byte length
        // plus three UTF-8 bytes.
        Assert.Equal(29, bytes.size());

        byte[] data = bytes.toUnSignedByteArray();
        // writeByte keeps only the low byte of 0x1FF, the char is written as 0, 0xe9, and 2.75f is
        // 0x40300000.
        Assert.Equal(new byte[] { 1, 2, 3, 4, 255, 255, 255, 255, 255, 255, 255, 254, 255, 253, 255, 1, 0, 0xe9, 0, 3, (byte)'h', 0xc3, 0xa9, 0x40, 0x30, 0, 0, 7, 8 }, data);
        Assert.Equal(Utilities.Byte2SByte(data), bytes.toByteArray());

        DataInputStream input = new DataInputStream(new ByteArrayInputStream(data));
        Assert.Equal(0x01020304, input.readInt());
        Assert.Equal(-2L, input.readLong());
        Assert.Equal(-3, input.readShort());
        // The 0xFF byte reads back signed, as -1.
        Assert.Equal(-1, input.readByte());
        Assert.True(input.readBoolean());
        Assert.Equal('\u00e9', input.readChar());
        Assert.Equal("h\u00e9", input.readUTF());
        Assert.Equal(2.75f, input.readFloat());
        sbyte[] rest = new sbyte[2];
        input.readFully(rest);
        Assert.Equal(new sbyte[] { 7, 8 }, rest);
        Assert.Throws<EndOfStreamException>(() => input.readInt());
    }

    [Fact]
    public void UtfLengthAbove32767()
    {
        // 40000 is above 32767, so the two-byte length prefix only round-trips if it is read as
        // unsigned.
        string text = new string('x', 40000);
        ByteArrayOutputStream bytes = new ByteArrayOutputStream();
        new DataOutputStream(bytes).writeUTF(text);
        Assert.Equal(text, new DataInputStream(new ByteArrayInputStream(bytes.toByteArray())).readUTF());
    }

    [Fact]
    public void ReadFullyPastTheEndThrows()
    {
        DataInputStream input = new DataInputStream(new ByteArrayInputStream(new byte[] { 1, 2, 3 }));
        Assert.Throws<EndOfStreamException>(() => input.readFully(new byte[4]));
    }

    [Fact]
    public void ResetDiscardsAndCloseKeepsTheBytes()
    {
        ByteArrayOutputStream bytes = new ByteArrayOutputStream(16);
        bytes.write(new sbyte[] { 1, 2, 3 });
        // reset empties the buffer, and a later close still leaves the written byte readable.
        bytes.reset();
        Assert.Equal(0, bytes.size());
        bytes.write(5);
        bytes.close();
        Assert.Equal(new sbyte[] { 5 }, bytes.toByteArray());
        Assert.Equal(1, bytes.size());
    }
}
