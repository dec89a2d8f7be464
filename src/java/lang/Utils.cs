/*
 * Gives .NET code Java-style thread, reference, stream and date types, each wrapping a
 * System.Threading.Thread, System.IO.Stream or DateTime that it holds in a field. OutputStream and
 * InputStream call straight into their stream. ByteArrayOutputStream collects bytes in a
 * MemoryStream. The Data streams instead wrap another Java-style stream. DataInputStream sends
 * every read to its inner InputStream and builds multi-byte values from single bytes, most
 * significant byte first. DataOutputStream writes values through a BinaryWriter on the inner
 * stream's own System.IO.Stream, while its plain write calls go to the inner OutputStream.
 */
using System;
using java.io;
namespace java.lang {
	public class Thread : Runnable {

		public const int MIN_PRIORITY = 1;
		public const int NORM_PRIORITY = 5;
		public const int MAX_PRIORITY = 10;

		/// <summary>
		/// The wrapped .NET thread; every start, liveness and name call goes to it.
		/// </summary>
		private System.Threading.Thread m_thread;

		public Thread() {
			// Passing this makes the .NET thread run this object's run, so a subclass that
			// overrides run supplies the thread body.
			construct(this, null);
		}

		public Thread(string name) {
			construct(this, name);
		}

		public Thread(Runnable runnable) {
			construct(runnable, null);
		}

		public Thread(Runnable runnable, string name) {
			construct(runnable, name);
		}


		/// <summary>
		/// Used only by CurrentThread to wrap a thread that already exists without creating a new
		/// one.
		/// </summary>
		private Thread(System.Threading.Thread t) {
			m_thread = t;
		}

		private void construct(Runnable runnable, string name) {
			// The delegate is bound to the runnable's run at construction time, so choosing the
			// runnable later has no effect.
			m_thread = new System.Threading.Thread(runnable.run);
			if (name != null)
				m_thread.Name = name;
		}
		public virtual void start() {
			m_thread.Start();
		}

		public virtual void Start() {
			m_thread.Start();
		}

		public virtual void run() {
			// dummy implementation, subclasses should overrride it
		}

		public virtual void setPriority(int prio) {
		}

		public virtual bool isAlive() {
			return m_thread.IsAlive;
		}

		public virtual bool IsAlive() {
			return isAlive();
		}

		public static Thread CurrentThread {
			// A new wrapper is built on each call, so two reads are different objects; compare
			// them with == or Equals, which look at the wrapped thread, not at the wrapper.
			get { return new Thread(System.Threading.Thread.CurrentThread); }
		}

		public static void Sleep(long time) {
			// The .NET call takes int milliseconds, so the long is narrowed first.
			System.Threading.Thread.Sleep((int)time);
		}

		public override bool Equals(object obj) {
			Thread t = obj as Thread;
			
			return t != null && t.m_thread.Equals(m_thread);
		}

		public static bool operator ==(Thread t1, Thread t2) {
			// Casting to object makes the null checks below use reference comparison instead of
			// calling this operator again.
			object t1_obj = t1 as object;
			object t2_obj = t2 as object;

			if (t1_obj == null && t2_obj == null)
				return true;
			else if (t1_obj == null && t2_obj != null)
				return false;
			else if (t1_obj != null && t2_obj == null)
				return false;

			// Two wrappers are equal when they hold the same .NET thread object, for example two
			// CurrentThread reads on one thread.
			return t1.m_thread == t2.m_thread;
		}

		public static bool operator !=(Thread t1, Thread t2) {
			return !(t1 == t2);
		}

		public string getName() {
			return m_thread.Name;
		}
	}
}
namespace javax.microedition.io {
	public class Connector {
		public const int READ = 1;
		public const int WRITE = 2;
		public const int READ_WRITE = 3;
		public static Object open(String str) {
			return null;
		}
		public static Object open(String str, int option) {
			return null;
		}
	}
}
namespace java.lang {
	public class WeakReference {
		/// <summary>
		/// The object passed in is kept and returned unchanged by get.
		/// </summary>
		private object target;
		public WeakReference(Object target) {
			this.target = target;
		}
		public Object get() {
			return this.target;
		}
	}
}
namespace java.io
{
	public class OutputStream
	{
		protected internal System.IO.Stream m_stream;

		public OutputStream(System.IO.Stream stream)
		{
			m_stream = stream;
			// Subclasses pass null and set m_stream themselves, which skips this writability
			// check.
			if (m_stream != null)
				ensureWrite();
		}

		protected void ensureWrite()
		{
			if (!m_stream.CanWrite)
				throw new System.Exception("write not supported by stream");
		}

		public virtual void write(sbyte[] buf, int offset, int len)
		{
			byte[] b = Utilities.SByte2Byte(buf, offset, len);
			// Writes the first len bytes of the converted array, starting at its index 0.
			this.m_stream.Write(b, 0, len);
		}

		public virtual void write(int b)
		{
			m_stream.WriteByte((byte)b);
		}

		public virtual void write(sbyte[] buf)
		{
			write(buf, 0, buf.Length);
		}

		public virtual void close()
		{
			m_stream.Close();
		}

		public virtual void flush()
		{
			m_stream.Flush();
		}

		public virtual void reset()
		{
			// Moves back to the start without changing length, so later writes overwrite old bytes
			// in place.
			m_stream.Seek(0, System.IO.SeekOrigin.Begin);
		}
	}
}
namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		/// <summary>
		/// Stays null until close; after that it holds the sbyte snapshot that toByteArray and size
		/// return.
		/// </summary>
		private Array m_buffer;

		public ByteArrayOutputStream(int size)
			: base(null)				 
		{
			// size is only the MemoryStream's initial capacity; the stream still grows past it.
			m_stream = new System.IO.MemoryStream(size);
		}

		public ByteArrayOutputStream()
			: base(null)
		{
			m_stream = new System.IO.MemoryStream();
		}

		public ByteArrayOutputStream(System.IO.MemoryStream memStream)
			: base(memStream)
		{
		}

		public sbyte[] toByteArray()
		{
			// Before close this copies the MemoryStream's contents on every call; after close it
			// returns the snapshot taken by close.
			Array bufRet = m_buffer;
			if (bufRet == null)
			{
				System.IO.MemoryStream stream = m_stream as System.IO.MemoryStream;
				byte[] b = stream.ToArray();
				bufRet = Utilities.Byte2SByte(b);
			}
			return (sbyte[])bufRet;
		}

		public byte[] toUnSignedByteArray()
		{
			Array bufRet = m_buffer;
			if (bufRet == null)
			{
				System.IO.MemoryStream stream = m_stream as System.IO.MemoryStream;
				bufRet = stream.ToArray();
			}
			return (byte[])bufRet;
		}

		public override void close()
		{
			// The snapshot is taken before the stream is closed, so toByteArray and size still
			// answer afterwards.
			m_buffer = toByteArray();
			base.close();
		}

		public int size()
		{
			if (m_buffer == null)
				return (int)m_stream.Length;
			else
				return m_buffer.Length;
		}

		public override void reset()
		{
			// Discards what was written, as Java's ByteArrayOutputStream.reset does.
			m_stream.SetLength(0);
		}



	}
}


namespace java.io
{
	public class InputStream
	{
		protected System.IO.Stream m_stream;
		/// <summary>
		/// Position saved by mark; it starts at 0, so reset without an earlier mark goes back to
		/// the start.
		/// </summary>
		protected long m_markPos;

		public InputStream(System.IO.Stream stream)
		{
			m_stream = stream;
			if(m_stream != null)
				ensureRead();
			m_markPos = 0;
		}

		public virtual int read(sbyte[] buf)
		{
			return read(buf, 0, buf.Length);
		}

		public virtual int read(byte[] buf, int off, int len)
		{
			int readCount = m_stream.Read(buf, off, len);
			// A zero count from the .NET stream is reported as -1, the Java end-of-stream value.
			if(readCount == 0)
				readCount = -1;

			return readCount;
		}

		public virtual int read(sbyte[] buf, int off, int len)
		{
			// Reads into a temporary byte buffer. BlockCopy then copies only the bytes actually
			// read into buf at off; both element types are one byte, so byte offsets equal
			// indexes.
			byte[] b = new byte[len];
			int readCount = m_stream.Read(b, 0, len);
			if (readCount == 0)
				readCount = -1;

			if ( readCount > 0)
				Buffer.BlockCopy(b, 0, buf, off, readCount);

			return readCount;
		}

		public virtual int read()
		{
			return m_stream.ReadByte();
		}

		public virtual void mark(int readlimit)
		{
			ensureSeek();
			// readlimit is not used; the mark holds until the next mark call.
			m_markPos = m_stream.Position;
		}

		public virtual bool markSupported()
		{
			return m_stream.CanSeek;
		}

		public virtual void reset()
		{
			ensureSeek();
			m_stream.Position = m_markPos;
		}

		public virtual long skip(long n)
		{
			long skipCount = 0;
			if (n > 0)
			{
				ensureSeek();
				long pos = m_stream.Position;
				// The skip is limited to the bytes left: with length 10 and position 7, skip(5)
				// seeks 3 and returns 3. n of zero or less returns 0 without seeking.
				long posSkip = m_stream.Seek(System.Math.Min(n, available()), System.IO.SeekOrigin.Current);
				skipCount = posSkip - pos;
			}
			return skipCount;
		}

		public virtual void close()
		{
			m_stream.Close();
		}

		public virtual int available()
		{
			// Needs a stream with a known length; the long difference is narrowed to int.
			return (int) (m_stream.Length - m_stream.Position);
		}

		protected virtual void ensureRead()
		{
			if(!m_stream.CanRead)
				throw new System.Exception("read not supported by stream");
		}

		protected virtual void ensureSeek()
		{
			if(!m_stream.CanSeek)
				throw new System.Exception("seek not supported by stream");
		}

	}
}

namespace java.io
{
	public class DataInputStream : InputStream
	{
		/// <summary>
		/// Passing null to the base leaves the inherited m_stream null, so all reading goes through
		/// this inner stream.
		/// </summary>
		private InputStream m_inStream;

		public DataInputStream(InputStream inStream)
			: base(null)
		{
			m_inStream = inStream;
		}
		public override int read()
		{
			return m_inStream.read();
		}

		public override int read(byte[] buf, int off, int len)
		{
			return m_inStream.read(buf, off, len);
		}

		public override int read(sbyte[] buf, int off, int len)
		{
			return m_inStream.read(buf, off, len);
		}

		public override void mark(int readlimit)
		{
			m_inStream.mark(readlimit);
		}

		public override bool markSupported()
		{
			return m_inStream.markSupported();
		}

		public override void reset()
		{
			m_inStream.reset();
		}

		public override long skip(long n)
		{
			return m_inStream.skip(n);
		}

		public override void close()
		{
			m_inStream.close();
		}

		public override int available()
		{
			return m_inStream.available();
		}
		protected override void ensureSeek()
		{
			if (!m_stream.CanSeek)
				throw new System.Exception("seek not supported by stream");
		}




		public virtual System.Int64 readLong()
		{
			// Left-to-right evaluation reads the high word first. Masking the low word stops its
			// sign from carrying: high 0 and low -1 give 4294967295, not -1.
			return (((System.Int64)readInt()) << 32) + (readInt() & 0xFFFFFFFFL);
		}

		public virtual System.String readUTF()
		{
			// The length prefix is read as an unsigned 16-bit count, 0 to 65535.
			int length = readShort() & 0xFFFF;
			// A zero length returns at once without reading any more bytes.
			if (length == 0)
				return "";
			byte[] temp = new byte[length];
			readFully(temp, 0, length);
			return System.Text.Encoding.UTF8.GetString(temp, 0, length);
		}

		public virtual int readInt()
		{
			int b1 = read();
			int b2 = read();
			int b3 = read();
			int b4 = read();

			// Any end-of-stream read returns -1, which makes the OR negative. Bytes 00 00 01 02
			// give 258.
			if ((b1 | b2 | b3 | b4) < 0)
				throw new System.IO.EndOfStreamException();
			else
				return ((b1 << 24) + (b2 << 16) + (b3 << 8) + (b4 << 0));
		}

		public virtual short readShort()
		{
			int b1 = read();
			int b2 = read();

			if ((b1 | b2) < 0)
				throw new System.IO.EndOfStreamException();
			else
				return (short)((b1 << 8) + (b2 << 0));
		}

		public virtual sbyte readByte()
		{
			int b1 = read();

			if (b1 < 0)
				throw new System.IO.EndOfStreamException();
			else
				return (sbyte) b1;
		}

		public virtual char readChar()
		{
			// Reading through readShort gives the two bytes as a 16-bit code unit.
			return (char) readShort();
		}

		public virtual bool readBoolean()
		{
			// Any nonzero byte counts as true, not only 1.
			return readByte() == 0 ? false : true;
		}

		public virtual float readFloat()
		{
			// This mirrors writeFloat, which stores the float's 32-bit IEEE 754 pattern as an int.
			return System.BitConverter.ToSingle(System.BitConverter.GetBytes(readInt()), 0);
		}

		public virtual void readFully(System.SByte[] buf)
		{
			readFully(buf, 0, buf.Length);
		}

		public virtual void readFully(System.SByte[] buf, int offset, int len)
		{
			// Checks the range before reading so a bad offset or length throws without using up
			// input.
			if (offset < 0 || offset > buf.Length) throw new System.ArgumentOutOfRangeException("off");
			if (len < 0 || offset + len > buf.Length) throw new System.ArgumentOutOfRangeException("len");
			int n;
			int newOff = 0;
			// Loops because one read may return fewer bytes than asked. A read of 0 or -1 means
			// the input ended before len bytes, so EndOfStreamException is thrown. len 0 reads
			// nothing.
			while (newOff < len)
			{
				n = read(buf, offset + newOff, len - newOff);
				if (n <= 0) throw new System.IO.EndOfStreamException();
				newOff += n;
			}
		}

		public virtual void readFully(System.Byte[] buf)
		{
			readFully(buf, 0, buf.Length);
		}

		public virtual void readFully(System.Byte[] buf, int offset, int len)
		{
			if (offset < 0 || offset > buf.Length) throw new System.ArgumentOutOfRangeException("off");
			if (len < 0 || offset + len > buf.Length) throw new System.ArgumentOutOfRangeException("len");
			int n;
			int newOff = 0;
			while (newOff < len)
			{
				n = read(buf, offset + newOff, len - newOff);
				if (n <= 0) throw new System.IO.EndOfStreamException();
				newOff += n;
			}
		}



		public int skipBytes(int n)
		{
			// Uses skip, so the count is limited to available and is 0 for n of zero or less.
			return (int)skip(n);
		}

	}
}


namespace java.util
{
	public class Date
	{
		private System.DateTime m_dateTime;

		public Date()
		{
			m_dateTime = System.DateTime.Now;
		}

		/// <summary>
		/// The value is handled as DateTime ticks; getTime returns exactly what was set.
		/// </summary>
		public Date(long ticks)
		{
			setTime(ticks);
		}

		public void setTime(long ticks)
		{
			m_dateTime = new DateTime(ticks);
		}

		public long getTime()
		{
			return m_dateTime.Ticks;
		}

	}
}

public class Date
{
	private System.DateTime m_dateTime;

	public Date()
	{
		m_dateTime = System.DateTime.Now;
	}

	/// <summary>
	/// Handles its value as DateTime ticks in the same way as java.util.Date.
	/// </summary>
	public Date(long ticks)
	{
		setTime(ticks);
	}

	public void setTime(long ticks)
	{
		m_dateTime = new DateTime(ticks);
	}

	public long getTime()
	{
		return m_dateTime.Ticks;
	}
}
/// <summary>
/// Reads through DataInputStream, so every read goes to i.
/// </summary>
public class InputStreamReader : DataInputStream
{
  public InputStreamReader ( InputStream i ) : base ( i )
  {
  }
}
namespace java.io
{
	public class DataOutputStream : OutputStream
	{
		protected System.IO.BinaryWriter m_writer;
		private OutputStream m_inner;

		
		public DataOutputStream(OutputStream outStream) : base(null)
		{
			m_inner = outStream;
			// The writer sits directly on the inner stream's System.IO.Stream, so the write*
			// methods skip the inner OutputStream's write overrides.
			m_writer = new System.IO.BinaryWriter(outStream.m_stream);
		}

		public virtual void writeInt(int v)
		{
			// Passes the int through Utilities.HostToNetworkOrder before BinaryWriter writes its
			// four bytes; readInt reads them back most significant first.
			m_writer.Write(Utilities.HostToNetworkOrder(v));
		}

		public virtual void writeLong(long v)
		{
			m_writer.Write(Utilities.HostToNetworkOrder(v));
		}

		public virtual void writeByte(int v)
		{
			// A BinaryWriter writes one byte for an sbyte, so only the low 8 bits of v are kept;
			// 0x1FF writes 0xFF.
			m_writer.Write((sbyte)v);
		}

		public virtual void writeShort(int v)
		{
			m_writer.Write(Utilities.HostToNetworkOrder((short)v));
		}

		public virtual void writeFloat(float v)
		{
			// The float's 32-bit IEEE 754 pattern is sent as an int; readFloat reverses this.
			writeInt(System.BitConverter.ToInt32(System.BitConverter.GetBytes(v), 0));
		}

		public virtual void writeBoolean(bool v)
		{
			// BinaryWriter writes one byte, 1 or 0, which readBoolean turns back into a bool.
			m_writer.Write(v);
		}

		public virtual void writeChar(char v)
		{
			// The char goes out as its 16-bit code unit through writeShort, which readChar
			// reverses.
			writeShort(v);
		}

		public virtual void writeUTF(String str)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(str);
			// The byte count is written as 16 bits, which readUTF reads back unsigned.
			writeShort((short)b.Length);
			// Only the encoded bytes are written after the length, with no terminator, which
			// matches readUTF reading exactly that many.
			m_writer.Write(b);
		}

		public override void close()
		{
			// Closing goes to the inner stream; the BinaryWriter is not closed here.
			m_inner.close();
		}

		public override void flush()
		{
			m_inner.flush();
		}

		public override void reset()
		{
			m_inner.reset();
		}

		public override void write(sbyte[] buf, int offset, int len)
		{
			m_inner.write(buf, offset, len);
		}
		public override void write(int b)
		{
			m_inner.write(b);
		}
		public override void write(sbyte[] buf)
		{
			m_inner.write(buf);
		}
	}
}

namespace javax.microedition.io
{
	class DatagramConnection
	{
		public Datagram newDatagram(System.SByte[] buf, System.Int32 len)
		{
			return null;
		}

		public void receive(Datagram outPackage)
		{
		}

		public void close()
		{
		}

		public void send(Datagram data)
		{
		}
	}
}
public class StreamConnection
{

	public InputStream openInputStream()
	{
		return null;
	}

	public void close()
	{
	}
}
