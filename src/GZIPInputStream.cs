/*
 * Decompresses gzip data from another InputStream and serves the plain bytes through Java-style
 * read methods. The first read parses the gzip header directly from source. After that, Fill loads
 * compressed chunks into readBuffer, PeekBits and DropBits consume them least-significant bit
 * first, and Decode, a state machine keyed on mode, writes decoded bytes into the 32 KiB ring
 * outputWindow. Inflate hands window bytes to the caller and calls Decode again until the request
 * is met or input runs out, at which point ReadInflated calls Fill. After the last block,
 * ReadTrailer compares the trailer's length field with totalOut and ends the stream.
 */
using System;
using System.Runtime.CompilerServices;
using java.io;


public class GZIPInputStream : InputStream
{
    /// <summary>
    /// Compressed input: ReadHeader and ReadTrailer read from it directly, Fill reads it in
    /// readBuffer-sized chunks, and close, mark and reset are passed on to it.
    /// </summary>
    public InputStream source;
    public sbyte[] readBuffer;
    public int readLength;
    public bool endOfStream;
    private readonly sbyte[] singleByteBuffer = new sbyte[1];
    private static readonly int[] GzipMagic = new int[] { 31, 139 };
    private bool headerRead;
    private sbyte[] inputBuffer;
    private int inputPos;
    private int inputEnd;
    private int totalIn;
    private int storedLength;
    /// <summary>
    /// Decoder state: 0 zlib header, 1 dictionary id, 2 block header, 3 and 4 stored length and its
    /// complement, 5 stored copy, 6 dynamic tables, 7 to 10 literal/length symbol, length extra
    /// bits, distance symbol and distance extra bits, 11 checksum, 12 finished.
    /// </summary>
    private int mode;
    private bool isLastBlock;
    /// <summary>
    /// When true, finishing the last block goes straight to mode 12, and the checksum step of mode
    /// 11 is not entered.
    /// </summary>
    private bool noHeader;
    private int readAdler;
    private int totalOut;
    private int neededBits;
    /// <summary>
    /// 32 KiB ring of decoded bytes with indexes masked by 0x7fff. Bytes stay in it after delivery
    /// so that back-references can copy from them.
    /// </summary>
    private sbyte[] outputWindow = new sbyte[32768];
    private int windowEnd;
    /// <summary>
    /// Bytes decoded into the window but not yet handed to a caller; 32768 minus this value is the
    /// room that DecodeHuffman and stored copies may fill.
    /// </summary>
    private int windowFilled;
    private int bitBuffer;
    private int bitsInBuffer;
    /// <summary>
    /// Lookup tables built by BuildTree. The first 512 entries are indexed by the next 9 stream
    /// bits. A non-negative entry packs symbol &lt;&lt; 4 | code length. A negative entry packs
    /// -(subtable start) &lt;&lt; 4 | longest code length under that prefix, and that subtable is
    /// indexed by the bits after the first 9.
    /// </summary>
    private static short[] FixedLitLenTree;
    private static short[] FixedDistTree;
    private short[] litLenTree;
    private short[] distTree;
    /// <summary>
    /// Length and distance of the back-reference being decoded, kept in fields so decoding can
    /// pause for input and resume in mode 8, 9 or 10.
    /// </summary>
    private int repeatLength;
    private int repeatDistance;
    /// <summary>
    /// Base copy lengths for length symbols 257 upward, indexed by symbol - 257.
    /// CopyLengthExtraBits gives how many extra bits are added, and DecodeHuffman rejects indexes
    /// above 28.
    /// </summary>
    private static readonly int[] CopyLengths = new int[] { 
        3, 
        4, 
        5, 
        6, 
        7, 
        8, 
        9, 
        10, 
        11, 
        13, 
        15, 
        17, 
        19, 
        23, 
        27, 
        31, 
        35, 
        43, 
        51, 
        59, 
        67, 
        83, 
        99, 
        115, 
        131, 
        163, 
        195, 
        227, 
        258, 
        0, 
        0
     };
    private static readonly int[] CopyLengthExtraBits = new int[] { 
        0, 
        0, 
        0, 
        0, 
        0, 
        0, 
        0, 
        0, 
        1, 
        1, 
        1, 
        1, 
        2, 
        2, 
        2, 
        2, 
        3, 
        3, 
        3, 
        3, 
        4, 
        4, 
        4, 
        4, 
        5, 
        5, 
        5, 
        5, 
        0, 
        112, 
        112
     };
    private static readonly int[] CopyDistances = new int[] { 
        1, 
        2, 
        3, 
        4, 
        5, 
        7, 
        9, 
        13, 
        17, 
        25, 
        33, 
        49, 
        65, 
        97, 
        129, 
        193, 
        257, 
        385, 
        513, 
        769, 
        1025, 
        1537, 
        2049, 
        3073, 
        4097, 
        6145, 
        8193, 
        12289, 
        16385, 
        24577
     };
    private static readonly int[] CopyDistanceExtraBits = new int[] { 
        0, 
        0, 
        0, 
        0, 
        1, 
        1, 
        2, 
        2, 
        3, 
        3, 
        4, 
        4, 
        5, 
        5, 
        6, 
        6, 
        7, 
        7, 
        8, 
        8, 
        9, 
        9, 
        10, 
        10, 
        11, 
        11, 
        12, 
        12, 
        13, 
        13
     };
    /// <summary>
    /// Each entry is its 4-bit index with the bits reversed; for example, 1 gives 8 and 3 gives 12.
    /// </summary>
    private static readonly short[] BitReverseTable = new short[] { 
        0, 
        8, 
        4, 
        12, 
        2, 
        10, 
        6, 
        14, 
        1, 
        9, 
        5, 
        13, 
        3, 
        11, 
        7, 
        15
     };
    /// <summary>
    /// Indexed by code-length symbol minus 16: symbol 16 repeats the previous length, and 17 and 18
    /// write zeros. Each run is RepeatMin plus a value read in RepeatBits bits.
    /// </summary>
    private static readonly int[] RepeatMin = new int[] { 3, 3, 11 };
    private static readonly int[] RepeatBits = new int[] { 2, 3, 7 };
    private static readonly int[] CodeLengthOrder = new int[] { 
        16, 
        17, 
        18, 
        0, 
        8, 
        7, 
        9, 
        6, 
        10, 
        5, 
        11, 
        4, 
        12, 
        3, 
        13, 
        2, 
        14, 
        1, 
        15
     };
    private int dynMode;
    private int litLenCount;
    private int distCount;
    private int codeLengthCount;
    private int totalCodeCount;
    private int repeatSymbol;
    private sbyte lastCodeLength;
    private int codeIndex;
    private sbyte[] codeLengthLengths;
    private sbyte[] codeLengths;
    private short[] codeLengthTree;
    private int adler;

    /// <summary>
    /// Builds the fixed tables once. Literal/length symbols 0-143 get 8-bit codes, 144-255 9-bit,
    /// 256-279 7-bit and 280-287 8-bit, and all 32 distance symbols get 5-bit codes.
    /// </summary>
    static GZIPInputStream()
    {
        sbyte[] b = new sbyte[288];
        int i = 0;
        while (i < 144)
        {
            b[i++] = 8;
        }
        while (i < 256)
        {
            b[i++] = 9;
        }
        while (i < 280)
        {
            b[i++] = 7;
        }
        while (i < 288)
        {
            b[i++] = 8;
        }
        FixedLitLenTree = BuildTree(b, 288);
        b = new sbyte[32];
        int n = 0;
        while (n < 32)
        {
            b[n++] = 5;
        }
        FixedDistTree = BuildTree(b, 32);
    }

    /// <summary>
    /// ResetInflater(true) starts decoding at a raw block header, because ReadHeader and
    /// ReadTrailer parse the gzip wrapper themselves. A non-positive bufferSize throws.
    /// </summary>
    public GZIPInputStream(InputStream inputStream, int bufferSize)
        : base(null)
    {
        source = inputStream;
        ResetInflater(true);
        readLength = 0;
        if (bufferSize <= 0)
        {
            throw new System.IO.IOException("size <= 0");
        }
        readBuffer = new sbyte[bufferSize];
    }

    public GZIPInputStream(InputStream inputStream)
        : this(inputStream, 512)
    {
    }

    /// <summary>
    /// Decodes into a scratch sbyte array of the same length, then copies back only the bytes
    /// written, at the same offset.
    /// </summary>
    public override int read(byte[] buf, int off, int len)
    {
        var sbs = new sbyte[buf.Length];
        int result = read(sbs, off, len);
        if (result > 0)
            Buffer.BlockCopy(sbs, off, buf, off, result);
        return result;
    }

    /// <summary>
    /// The header is parsed on the first call. Once the last block has been fully delivered, the
    /// trailer is checked in the same call, so these bytes are still returned and the next call
    /// gets -1.
    /// </summary>
    public override int read(sbyte[] buf, int off, int len)
    {
        if (!headerRead)
            ReadHeader();
        if (endOfStream)
            return -1;
        len = ReadInflated(buf, off, len);
        if (IsFinished())
            ReadTrailer();
        return len;
    }

    public override int read()
    {
        if (read(singleByteBuffer, 0, 1) == -1)
            return -1;
        return singleByteBuffer[0] & 0xff;
    }

    public override int read(sbyte[] buf)
    {
        return read(buf, 0, buf.Length);
    }

    public override void close()
    {
        source.close();
    }

    /// <summary>
    /// Decodes and discards up to 512 bytes at a time. Returns how many bytes were skipped, which
    /// is fewer than count if the stream ends first.
    /// </summary>
    public override long skip(long count)
    {
        if (count < 0L)
            throw new System.IO.IOException("negative skip length");
        sbyte[] b = new sbyte[512];
        long i = 0L;
        do
        {
            if (i >= count)
                break;
            long n = count - i;
            n = read(b, 0, n < b.Length ? (int)n : b.Length);
            if (n == -1L)
            {
                endOfStream = true;
                break;
            }
            i += n;
        } while (true);
        return i;
    }

    public override int available()
    {
        return IsFinished() ? 0 : 1;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public override void mark(int readlimit)
    {
        source.mark(readlimit);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public override void reset()
    {
        source.reset();
    }

    public override bool markSupported()
    {
        // Only the compressed source could be rewound, not the inflater's state.
        return false;
    }

    /// <summary>
    /// Parses the gzip header from source byte by byte. A source that is empty from the start sets
    /// endOfStream instead of throwing; any other early end throws.
    /// </summary>
    private void ReadHeader()
    {
        int i, b;
        if ((i = source.read()) < 0)
        {
            endOfStream = true;
            return;
        }
        int n = source.read();
        if (i != GzipMagic[0] || n != GzipMagic[1])
            throw new System.IO.IOException("Not in GZIP format");
        int method = source.read();
        b = source.read();
        // Method 8 is deflate, and the top three flag bits are reserved and must be zero.
        if (method != 8 || (b & 0xe0) != 0)
            throw new System.IO.IOException("Corrupt GZIP header");
        for (int skipped = 0; skipped < 6; skipped++)
            if (source.read() < 0)
                throw new System.IO.IOException("Corrupt GZIP header");
        if ((b & 4) != 0)
        {
            int extraLength, high;
            if ((extraLength = source.read()) < 0)
                throw new System.IO.IOException("Corrupt GZIP header");
            if ((high = source.read()) < 0)
                throw new System.IO.IOException("Corrupt GZIP header");
            // FEXTRA gives a little-endian length; for example, bytes 5 and 1 give 5 + 256 = 261
            // bytes to skip.
            extraLength += high << 8;
            while (extraLength-- != 0)
            {
                if (source.read() < 0)
                    throw new System.IO.IOException("Corrupt GZIP header");
            }
        }
        int j;
        if ((b & 8) != 0)
            while ((j = source.read()) != 0)
                if (j < 0)
                    throw new System.IO.IOException("Corrupt GZIP header");
        if ((b & 0x10) != 0)
            while ((j = source.read()) != 0)
                if (j < 0)
                    throw new System.IO.IOException("Corrupt GZIP header");
        if ((b & 2) != 0)
            for (int k = 0; k < 2; k++)
            {
                if (source.read() < 0)
                    throw new System.IO.IOException("Corrupt GZIP header");
            }
        headerRead = true;
    }

    /// <summary>
    /// Reads the 8-byte trailer, first from bytes already in readBuffer that the inflater did not
    /// use, then from source.
    /// </summary>
    private void ReadTrailer()
    {
        sbyte[] trailer = new sbyte[8];
        int i = GetRemaining();
        if (i > 8)
            i = 8;
        // Example: with readLength 512 and 3 bytes remaining, readBuffer[509..511] is copied and
        // the other 5 bytes are read from source.
        Array.Copy(readBuffer, readLength - GetRemaining(), trailer, 0, i);
        int j = 8 - i;
        while (j > 0)
        {
            int k;
            if ((k = source.read(trailer, 8 - j, j)) <= 0)
                throw new System.IO.IOException("Corrupt GZIP trailer");
            j -= k;
        }
        // Compares bytes 4 to 7, the little-endian uncompressed length, with totalOut; bytes 0 to
        // 3 are not examined.
        int size = (trailer[4] & 0xff) | ((trailer[5] & 0xff) << 8) | ((trailer[6] & 0xff) << 16) | (trailer[7] << 24);
        if (size != GetTotalOut())
            throw new System.IO.IOException("Corrupt GZIP trailer");
        endOfStream = true;
    }

    /// <summary>
    /// Calls Inflate until it yields bytes. Returns -1 when a preset dictionary is needed or
    /// decoding has finished; otherwise it pulls another chunk from source and retries.
    /// </summary>
    private int ReadInflated(sbyte[] buffer, int offset, int length)
    {
        if (length == 0)
            return 0;
        do
        {
            int i;
            if ((i = Inflate(buffer, offset, length)) > 0)
                return i;
            if (NeedsDictionary())
                return -1;
            if (IsFinished())
                return -1;
            // More input is fetched only once the buffer is fully consumed, because Fill refuses
            // to refill while bytes remain.
            if (inputPos == inputEnd)
                Fill();
        } while (true);
    }

    /// <summary>
    /// Counts unread input, including whole bytes still held in bitBuffer; for example, 10 bytes
    /// left in the buffer plus 13 buffered bits give 11.
    /// </summary>
    private int GetRemaining()
    {
        return (inputEnd - inputPos) + (bitsInBuffer >> 3);
    }

    /// <summary>
    /// Replaces the input with one readBuffer-sized read from source. An exhausted source throws,
    /// because the inflater asks for more only when it cannot progress.
    /// </summary>
    public virtual void Fill()
    {
        int start = 0;
        if ((readLength = source.read(readBuffer, start, readBuffer.Length)) < 0)
            throw new System.IO.IOException("Unexpected end of ZLIB input stream");
        if (inputPos < inputEnd)
            throw new System.IO.IOException("Internal State Error");
        int end = start + readLength;
        if (0 > start || start > end || end > readBuffer.Length)
            throw new System.IO.IOException("Internal State Error");
        // With an odd count, the first byte moves into bitBuffer at once; for example, reading 7
        // bytes raises bitsInBuffer by 8 and leaves 6 bytes for PeekBits.
        if ((readLength & 1) != 0)
        {
            bitBuffer |= (readBuffer[start++] & 0xff) << bitsInBuffer;
            bitsInBuffer += 8;
        }
        inputBuffer = readBuffer;
        inputPos = start;
        inputEnd = end;
        totalIn += readLength;
    }

    private bool NeedsDictionary()
    {
        return mode == 1 && neededBits == 0;
    }

    private bool IsFinished()
    {
        return mode == 12 && windowFilled == 0;
    }

    private int GetTotalOut()
    {
        return totalOut;
    }

    /// <summary>
    /// Returns the next count bits (at most 16) without consuming them, or -1 when they are not all
    /// available. The caller then consumes them with DropBits.
    /// </summary>
    private int PeekBits(int count)
    {
        if (bitsInBuffer < count)
        {
            if (inputPos == inputEnd)
                return -1;
            // Always loads two bytes, relying on the even-length rule kept by Fill and
            // CopyBytes; it returns -1 rather than reading a partial pair.
            bitBuffer |= ((inputBuffer[inputPos++] & 0xff) | ((inputBuffer[inputPos++] & 0xff) << 8)) << bitsInBuffer;
            bitsInBuffer += 16;
        }
        return bitBuffer & ((1 << count) - 1);
    }

    private void DropBits(int count)
    {
        bitBuffer >>= count;
        bitsInBuffer -= count;
    }

    private void SkipToByteBoundary()
    {
        bitBuffer >>= bitsInBuffer & 7;
        bitsInBuffer &= -8;
    }

    /// <summary>
    /// Copies byte-aligned stored data, first from the whole bytes left in bitBuffer, then from
    /// inputBuffer. The result can be short of length when input runs out, and it is -1 when the
    /// bits are not aligned or length is negative.
    /// </summary>
    private int CopyBytes(sbyte[] output, int offset, int length)
    {
        if (length < 0)
            return -1;
        if ((bitsInBuffer & 7) != 0)
            return -1;
        int i;
        for (i = 0; bitsInBuffer > 0 && length > 0; i++)
        {
            output[offset++] = (sbyte)bitBuffer;
            bitBuffer = (int)((uint)bitBuffer >> 8);
            bitsInBuffer -= 8;
            length--;
        }

        if (length == 0)
            return i;
        int available = inputEnd - inputPos;
        if (length > available)
            length = available;
        Array.Copy(inputBuffer, inputPos, output, offset, length);
        inputPos += length;
        // If an odd number of input bytes remains, one is loaded into bitBuffer so that the rest
        // stay paired for PeekBits.
        if (((inputPos - inputEnd) & 1) != 0)
        {
            bitBuffer = inputBuffer[inputPos++] & 0xff;
            bitsInBuffer = 8;
        }
        return i + length;
    }

    private void ResetInflater(bool flag)
    {
        noHeader = flag;
        mode = flag ? 2 : 0;
        totalIn = totalOut = 0;
        inputPos = inputEnd = 0;
        bitBuffer = bitsInBuffer = 0;
        windowFilled = windowEnd = 0;
        litLenTree = null;
        distTree = null;
        isLastBlock = false;
        adler = 1;
    }

    /// <summary>
    /// Delivers undelivered window bytes to output and runs Decode for more while it makes progress
    /// or bytes remain. The returned count can be 0 when input is needed.
    /// </summary>
    private int Inflate(sbyte[] output, int offset, int length)
    {
        int count = 0;
        if (length == 0)
            return 0;
        if (0 > offset || offset > (offset + length) || (offset + length) > output.Length)
            throw new System.IO.IOException("Internal State Error");
        int result;
        do
        {
            if (mode != 11)
            {
                int dest = offset;
                int copyEnd = windowEnd;
                int copyLength = length;
                if (copyLength > windowFilled)
                    copyLength = windowFilled;
                else
                {
                    // copyEnd marks where the requested bytes end in the ring. With windowEnd 100
                    // and windowFilled 300, a request for 500 copies 300 bytes: a tail of 200 from
                    // 32568, then 100 from 0. A request for 50 gives copyEnd (100 - 300 + 50) &
                    // 0x7fff = 32618 and a single copy from 32568.
                    copyEnd = (windowEnd - windowFilled + copyLength) & 0x7fff;
                }
                int copied = copyLength;
                int tail = copyLength - copyEnd;
                if (tail > 0)
                {
                    Array.Copy(outputWindow, 0x8000 - tail, output, dest, tail);
                    dest += tail;
                    copyLength = copyEnd;
                }
                Array.Copy(outputWindow, copyEnd - copyLength, output, dest, copyLength);
                windowFilled -= copied;
                if (windowFilled < 0)
                    throw new System.IO.IOException("Internal State Error");
                UpdateAdler(output, offset, copied);
                offset += copied;
                count += copied;
                totalOut += copied;
                if ((length -= copied) == 0)
                    return count;
            }
            // Decode returns 1 when it made progress and 0 when it needs input or has stopped. A
            // negative value means corrupt data, which throws here.
            result = Decode();
            if (result < 0)
                throw new System.IO.IOException("Internal State Error");
        } while (result == 1 || (windowFilled > 0 && mode != 11));
        return count;
    }

    /// <summary>
    /// Reverses all 16 bits by swapping nibbles through BitReverseTable; for example, BitReverse(1)
    /// is 8 &lt;&lt; 12 = 0x8000.
    /// </summary>
    private static short BitReverse(int value)
    {
        return (short)((BitReverseTable[value & 0xf] << 12) | (BitReverseTable[(value >> 4) & 0xf] << 8) | (BitReverseTable[(value >> 8) & 0xf] << 4) | BitReverseTable[value >> 12]);
    }

    /// <summary>
    /// Builds a lookup table from code lengths, where 0 means unused and the maximum is 15. Codes
    /// are assigned canonically, left-aligned in 16 bits, and then bit-reversed because the
    /// stream's first code bit lands lowest in bitBuffer.
    /// </summary>
    private static short[] BuildTree(sbyte[] lengths, int count)
    {
        int[] blCount = new int[16],
            nextCode = new int[16];
        for (int j = 0; j <= 15; j++)
            blCount[j] = 0;
        for (int n = 0; n < count; n++)
            blCount[lengths[n]]++;
        int code = 0,
            treeSize = 512;
        // nextCode[bits] is the first code of that length. For the fixed literal table, 7-bit
        // codes start at 0, 8-bit codes at 24 << 9 = 12288, and 9-bit codes at 12288 + (152 << 8)
        // = 51200.
        for (int bits = 1; bits <= 15; bits++)
        {
            nextCode[bits] = code;
            code += blCount[bits] << (16 - bits);
            if (bits > 9)
            {
                int last = code & 0xfff80;
                int first = nextCode[bits] & 0xfff80;
                treeSize += (last - first) >> (16 - bits);
            }
        }
        short[] tree = new short[treeSize];
        int treePtr = 512;
        // Working from the longest length down, each 9-bit prefix gets one subtable sized for the
        // longest code that uses it. One length's rounded start equals the next length's end, so
        // no prefix is assigned twice.
        for (int bits = 15; bits > 9; bits--)
        {
            int end = code & 0xfff80;
            code -= blCount[bits] << (16 - bits);
            int start = code & 0xfff80;
            for (int i = start; i < end; i += 128)
            {
                tree[BitReverse(i)] = (short)((-treePtr << 4) | bits);
                treePtr += 1 << (bits - 9);
            }
        }
        for (int n = 0; n < count; n++)
        {
            sbyte len = lengths[n];
            if (len != 0)
            {
                int codeValue = nextCode[len],
                    revCode = BitReverse(codeValue);
                // A short code fills every main slot whose low len bits match; for example, a
                // 5-bit code fills 512 / 32 = 16 slots.
                if (len <= 9)
                {
                    do
                    {
                        tree[revCode] = (short)((n << 4) | len);
                        revCode += 1 << len;
                    } while (revCode < 512);
                }
                else
                {
                    // A longer code goes into its prefix's subtable and fills each slot whose
                    // extra bits match; for example, a 10-bit code in a subtable sized for 11 bits
                    // fills 2 of its 4 slots.
                    int subTree = tree[revCode & 0x1ff],
                        treeLen = 1 << (subTree & 0xf);
                    subTree = -(subTree >> 4);
                    do
                    {
                        tree[subTree | (revCode >> 9)] = (short)((n << 4) | len);
                        revCode += 1 << len;
                    } while (revCode < treeLen);
                }
                nextCode[len] = codeValue + (1 << (16 - len));
            }
        }
        return tree;
    }

    /// <summary>
    /// Resolves one symbol using 9 bits and, if needed, a subtable. Near the end of input it tries
    /// the bits it has and accepts the entry only if its code fits; -1 means more input is needed.
    /// </summary>
    private int DecodeSymbol(short[] tree)
    {
        int lookahead;
        if ((lookahead = PeekBits(9)) < 0)
        {
            int bitsLeft = bitsInBuffer;
            lookahead = PeekBits(bitsLeft);
            short symbol;
            if ((symbol = tree[lookahead]) >= 0 && (symbol & 0xf) <= bitsLeft)
            {
                DropBits(symbol & 0xf);
                return symbol >> 4;
            }
            return -1;
        }
        short entry;
        if ((entry = tree[lookahead]) >= 0)
        {
            DropBits(entry & 0xf);
            return entry >> 4;
        }
        int subTree = -(entry >> 4),
            bits = entry & 0xf;
        if ((lookahead = PeekBits(bits)) >= 0)
        {
            entry = tree[subTree | (lookahead >> 9)];
            DropBits(entry & 0xf);
            return entry >> 4;
        }
        else
        {
            bits = bitsInBuffer;
            lookahead = PeekBits(bits);
            entry = tree[subTree | (lookahead >> 9)];
            if ((entry & 0xf) <= bits)
            {
                DropBits(entry & 0xf);
                return entry >> 4;
            }
            return -1;
        }
    }

    /// <summary>
    /// Runs one step of the state machine; states 3 to 5 and 6 to 7 can fall through within one
    /// call. Returns 1 on progress, 0 when input is needed, a dictionary id has been read or
    /// decoding is done, and -3 on corrupt data.
    /// </summary>
    private int Decode()
    {
        if (mode == 0)
        {
            int header;
            if ((header = PeekBits(16)) < 0)
                return 0;
            DropBits(16);
            // Makes the first byte the high one. For example, bytes 0x78 0x9C give 0x789C = 30876
            // = 31 × 996, which passes the check, and its method bits give 0x800.
            header = (header << 8 | header >> 8) & 0xffff;
            if (header % 31 != 0)
                return -3;
            if ((header & 0xf00) != 2048)
                return -3;
            if ((header & 0x20) == 0)
                mode = 2;
            else
            {
                mode = 1;
                neededBits = 32;
            }
            return 1;
        }
        if (mode == 1)
        {
            int i;
            while (neededBits > 0)
            {
                if ((i = PeekBits(8)) < 0)
                    return 0;
                DropBits(8);
                readAdler = readAdler << 8 | i;
                neededBits -= 8;
            }
            return 0;
        }
        if (mode == 2)
        {
            if (isLastBlock)
            {
                if (noHeader)
                {
                    mode = 12;
                    return 0;
                }
                mode = 11;
                return 1;
            }
            int blockType;
            if ((blockType = PeekBits(3)) < 0)
                return 0;
            DropBits(3);
            // Bit 0 marks the final block, and the next two bits give the type: 0 stored, 1 fixed
            // codes, 2 dynamic codes, 3 invalid.
            if ((blockType & 1) != 0)
                isLastBlock = true;
            switch (blockType >> 1)
            {
                case 0:
                    SkipToByteBoundary();
                    mode = 3;
                    break;

                case 1:
                    litLenTree = FixedLitLenTree;
                    distTree = FixedDistTree;
                    mode = 7;
                    break;

                case 2:
                    ResetDynamicHeader();
                    mode = 6;
                    break;

                default:
                    return -3;
            }
            return 1;
        }
        if (mode == 3)
        {
            // A stored block starts byte-aligned with a 16-bit length followed by its one's
            // complement; for example, length 5 must be followed by 0xFFFA.
            if ((storedLength = PeekBits(16)) < 0)
                return 0;
            DropBits(16);
            mode = 4;
        }
        if (mode == 4)
        {
            int complement;
            if ((complement = PeekBits(16)) < 0)
                return 0;
            DropBits(16);
            if (complement != (storedLength ^ 0xffff))
                return -3;
            mode = 5;
        }
        if (mode == 5)
        {
            // Copies as much as the block has left, the window can hold and the input supplies;
            // for example, 1000 bytes left, 200 free and 50 in input copies 50.
            int wanted = Math.Min(Math.Min(storedLength, 32768 - windowFilled), GetRemaining()),
                copied = 0,
                tillWrap = 32768 - windowEnd;
            if (wanted > tillWrap)
            {
                int first;
                if ((first = CopyBytes(outputWindow, windowEnd, tillWrap)) < 0)
                    return -3;
                copied = first;
                if (copied == tillWrap)
                {
                    int second;
                    if ((second = CopyBytes(outputWindow, 0, wanted - tillWrap)) < 0)
                        return -3;
                    copied += second;
                }
            }
            else
            {
                int single;
                if ((single = CopyBytes(outputWindow, windowEnd, wanted)) < 0)
                    return -3;
                copied = single;
            }
            windowEnd = windowEnd + copied & 0x7fff;
            windowFilled += copied;
            if ((storedLength -= copied) == 0)
            {
                mode = 2;
                return 1;
            }
            if (inputPos != inputEnd)
                return 1;
            else
                return 0;
        }
        if (mode == 6)
        {
            int headerResult;
            if ((headerResult = DecodeDynamicHeader()) == 0)
                return 0;
            if (headerResult == -1)
                return -3;
            mode = 7;
        }
        if (mode == 7 || mode == 8 || mode == 9 || mode == 10)
        {
            int huffmanResult;
            if ((huffmanResult = DecodeHuffman()) == 0)
                return 0;
            if (huffmanResult == 1)
                return 1;
            else
                return -3;
        }
        if (mode == 11)
        {
            // Reads the 4-byte checksum big-endian after aligning to a byte boundary, then
            // compares it with the running adler value.
            SkipToByteBoundary();
            neededBits = 32;
            while (neededBits > 0)
            {
                int value = PeekBits(8);
                if (value < 0)
                    return 0;
                DropBits(8);
                readAdler = readAdler << 8 | value;
                neededBits -= 8;
            }
            if (adler != readAdler)
                return -3;
            mode = 12;
            return 0;
        }
        if (mode == 12)
            return 0;
        return -3;
    }

    /// <summary>
    /// Decodes symbols into the window. Returns 1 at the end of a block or once fewer than 258
    /// bytes (the longest match) are free, so the caller delivers first. Returns 0 when input runs
    /// out mid-symbol and -1 on invalid data.
    /// </summary>
    private int DecodeHuffman()
    {
        int free = 32768 - windowFilled;
        do
        {
            if (free < 258)
                return 1;
            if (mode == 7)
            {
                int symbol;
                // Symbols 0-255 are literals written straight to the window. A negative result, or
                // a symbol of 256 or above, leaves the loop.
                while (((symbol = DecodeSymbol(litLenTree)) & -256) == 0)
                {
                    if (windowFilled++ == 32768)
                        return -1;
                    outputWindow[windowEnd++] = (sbyte)symbol;
                    windowEnd &= 32767;
                    if (--free < 258)
                        return 1;
                }
                if (symbol < 0)
                    return 0;
                if (symbol == 256)
                {
                    distTree = null;
                    litLenTree = null;
                    mode = 2;
                    return 1;
                }
                int lengthCode;
                // Example: symbol 265 is index 8, a base length of 11 with 1 extra bit, so the
                // length is 11 or 12.
                if ((lengthCode = symbol - 257) < 0 || lengthCode > 28)
                    return -1;
                repeatLength = CopyLengths[lengthCode];
                neededBits = CopyLengthExtraBits[lengthCode];
            }
            if (mode == 7 || mode == 8)
            {
                if (neededBits > 0)
                {
                    mode = 8;
                    int extra;
                    if ((extra = PeekBits(neededBits)) < 0)
                        return 0;
                    DropBits(neededBits);
                    repeatLength += extra;
                }
                mode = 9;
            }
            if (mode == 9)
            {
                int distCode;
                if ((distCode = DecodeSymbol(distTree)) < 0)
                    return 0;
                if (distCode > 29)
                    return -1;
                repeatDistance = CopyDistances[distCode];
                neededBits = CopyDistanceExtraBits[distCode];
            }
            if (mode != 9 && mode != 10)
                break;
            if (neededBits > 0)
            {
                mode = 10;
                int extra;
                if ((extra = PeekBits(neededBits)) < 0)
                    return 0;
                DropBits(neededBits);
                repeatDistance += extra;
            }
            // The copy counts as undelivered output; going past 32768 would overwrite bytes not
            // yet returned.
            if ((windowFilled += repeatLength) > 0x8000)
                return -1;
            int copyStart = windowEnd - repeatDistance & 0x7fff,
                copyLength = repeatLength,
                limit = 0x8000 - repeatLength;
            if (copyStart <= limit && windowEnd < limit)
            {
                // Array.Copy behaves as if it copied through a temporary buffer, so it is used
                // only when the ranges do not overlap. Overlapping copies go byte by byte so that,
                // for example, distance 1 and length 5 repeat the last byte five times.
                if (copyLength <= repeatDistance)
                {
                    Array.Copy(outputWindow, copyStart, outputWindow, windowEnd, copyLength);
                    windowEnd += copyLength;
                }
                else
                    while (copyLength-- > 0)
                        outputWindow[windowEnd++] = outputWindow[copyStart++];
            }
            else
            {
                while (copyLength-- > 0)
                {
                    outputWindow[windowEnd++] = outputWindow[copyStart++];
                    windowEnd &= 32767;
                    copyStart &= 32767;
                }
            }
            free -= repeatLength;
            mode = 7;
        } while (true);
        return -1;
    }

    private void ResetDynamicHeader()
    {
        dynMode = 0;
        litLenCount = distCount = codeLengthCount = totalCodeCount = 0;
        repeatSymbol = 0;
        lastCodeLength = 0;
        codeIndex = 0;
    }

    /// <summary>
    /// Reads a dynamic block's tables: the counts of literal/length codes (5 bits + 257), distance
    /// codes (5 bits + 1) and code-length codes (4 bits + 4), then those 3-bit lengths, then all
    /// code lengths run-length coded. Returns 0 for more input, -1 if corrupt, and 1 once both
    /// trees are built.
    /// </summary>
    private int DecodeDynamicHeader()
    {
        while (true)
        {
            if (dynMode == 0)
            {
                if ((litLenCount = PeekBits(5)) < 0)
                    return 0;
                litLenCount += 257;
                DropBits(5);
                dynMode = 1;
            }
            if (dynMode == 1)
            {
                if ((distCount = PeekBits(5)) < 0)
                    return 0;
                distCount++;
                DropBits(5);
                totalCodeCount = litLenCount + distCount;
                codeLengths = new sbyte[totalCodeCount];
                dynMode = 2;
            }
            if (dynMode == 2)
            {
                if ((codeLengthCount = PeekBits(4)) < 0)
                    return 0;
                codeLengthCount += 4;
                DropBits(4);
                codeLengthLengths = new sbyte[19];
                codeIndex = 0;
                dynMode = 3;
            }
            if (dynMode == 3)
            {
                for (; codeIndex < codeLengthCount; codeIndex++)
                {
                    int len;
                    if ((len = PeekBits(3)) < 0)
                        return 0;
                    DropBits(3);
                    codeLengthLengths[CodeLengthOrder[codeIndex]] = (sbyte)len;
                }

                codeLengthTree = BuildTree(codeLengthLengths, codeLengthLengths.Length);
                codeLengthLengths = null;
                codeIndex = 0;
                dynMode = 4;
            }
            if (dynMode == 4)
            {
                int symbol;
                bool complete = false;
                while (((symbol = DecodeSymbol(codeLengthTree)) & -16) == 0)
                {
                    codeLengths[codeIndex++] = lastCodeLength = (sbyte)symbol;
                    if (codeIndex == totalCodeCount)
                    {
                        complete = true;
                        break;
                    }
                }
                if (complete)
                    break;
                if (symbol < 0)
                    return 0;
                // Symbols 17 and 18 write runs of zeros. Symbol 16 repeats the previous length, so
                // it is invalid as the very first symbol.
                if (symbol >= 17)
                    lastCodeLength = 0;
                else if (codeIndex == 0)
                    return -1;
                repeatSymbol = symbol - 16;
                dynMode = 5;
            }
            if (dynMode == 5)
            {
                int bits = RepeatBits[repeatSymbol];
                int count;
                if ((count = PeekBits(bits)) < 0)
                    return 0;
                DropBits(bits);
                // Example: symbol 18 with extra bits 5 writes 5 + 11 = 16 zeros; a run that would
                // pass totalCodeCount is rejected.
                count += RepeatMin[repeatSymbol];
                if ((codeIndex + count) > totalCodeCount)
                    return -1;
                for (; count-- > 0; )
                    codeLengths[codeIndex++] = lastCodeLength;

                if (codeIndex == totalCodeCount)
                    break;
                dynMode = 4;
            }
        }
        sbyte[] lengths = new sbyte[litLenCount];
        Array.Copy(codeLengths, 0, lengths, 0, litLenCount);
        litLenTree = BuildTree(lengths, litLenCount);
        lengths = new sbyte[distCount];
        Array.Copy(codeLengths, litLenCount, lengths, 0, distCount);
        distTree = BuildTree(lengths, distCount);
        return 1;
    }

    /// <summary>
    /// Keeps an Adler-32 value in adler: the low 16 bits hold a running byte sum and the high 16
    /// bits the sum of those sums, each modulo 65521.
    /// </summary>
    private void UpdateAdler(sbyte[] buffer, int offset, int length)
    {
        int i = adler & 0xffff,
            j = (adler >> 16) & 0xffff;
        for (int k = 0; k < length; k++)
        {
            i = (i + buffer[k]) % 65521;
            j = (j + i) % 65521;
        }
        adler = (j << 16) + i;
    }
}
