/*
 * Serves an in-memory array through InputStream reads, skips and mark/reset, all moving one shared
 * position m_pos. Elements may be byte or sbyte; the constructor records which, so single-byte
 * reads convert correctly, while block reads copy raw bytes.
 */
using System;
using java.io;

public class ByteArrayInputStream : InputStream {

   private Array m_buffer;
   private int m_pos;
   private bool m_signed;

   public ByteArrayInputStream(Array buf) : this(buf, 0, buf.Length) {
   }

   public ByteArrayInputStream(Array buf, int offset, int len) : base(null) {
      // A whole-array view keeps the caller's array without copying it; a sub-range is copied into
      // a new sbyte array.
      if(offset == 0 && buf.Length == len) m_buffer = buf;
      else {
         m_buffer = new sbyte[len];
         Buffer.BlockCopy(buf, offset, m_buffer, 0, len);
      }
      
      if (m_buffer.Length > 0) m_signed = (m_buffer.GetValue(0) is sbyte);
   }

   public override int read(byte[] buf, int off, int len) {
      int avail = available();
      if(avail == 0) return -1;
      // Short reads: with 3 bytes left and len 10, this copies and returns 3, and the next call
      // returns -1.
      if(avail < len) len = avail;
      Buffer.BlockCopy(m_buffer, m_pos, buf, off, len);
      m_pos += len;
      return len;
   }

   public override int read(sbyte[] buf, int off, int len) {
      int avail = available();
      if(avail == 0) return -1;
      if(avail < len) len = avail;
      Buffer.BlockCopy(m_buffer, m_pos, buf, off, len);
      m_pos += len;
      return len;
   }

   public override int read() {
      int ret = -1;

      if(available() > 0) {
         if (m_signed) {
            sbyte sb = Convert.ToSByte(m_buffer.GetValue(m_pos++));
            // Masking maps sbyte -1 to 255, so data bytes never collide with the -1 end marker.
            ret = 0xff & sb;
         } else {
            byte b = Convert.ToByte(m_buffer.GetValue(m_pos++));
            ret = 0xff & b;
         }
      }

      return ret;
   }

   public override void mark(int readlimit) {
      m_markPos = m_pos;
   }

   public override bool markSupported() {
      return true;
   }

   public override void reset() {
      m_pos = (int)m_markPos;
   }

   public override long skip(long n) {
      long ret = 0;
      if(n > 0) {
         long pos = m_pos;
         // Clamped to what remains: skipping 100 with 5 left moves 5, and a zero or negative n
         // moves nothing.
         m_pos += (int)Math.Min(n, available());
         ret = m_pos - pos;
      }
      return ret;
   }

   public override void close() {
   }

   public override int available() {
      return  m_buffer.Length - m_pos;
   }

}
