/*
 * Presents a slice of a signed-byte array as a Java-style InputStream backed by a
 * System.IO.MemoryStream. Reads, skip, available and mark/reset all act on that stream's position,
 * each under a lock on the instance.
 */
using System;

namespace evdelix.java.io
{
    public class ByteArrayInputStream : InputStream
                {
		    public ByteArrayInputStream(sbyte[] buf) :
			this(buf, 0, buf.Length)
		    {
		    }

		    public ByteArrayInputStream(sbyte[] buf, int offset, int length)
		    {
                // The MemoryStream's position 0 maps to offset in the converted array, so mark,
                // reset and available all work relative to the slice.
                m_Stream = new System.IO.MemoryStream(SupportClass.convertSByteToByte(buf), offset, length);
                this.buf = new sbyte[length];
                Buffer.BlockCopy(buf, offset, this.buf, 0, length);
            	this.count = length;
		    }

		    public override int read()
		    {
		        int sr;
				lock (this) {
			        sr = m_Stream.ReadByte();
			    }
                return sr;
		    }

		    public override int read(sbyte[] buf, int offset, int length)
		    {
				int tr;
				lock (this) {
					byte[] byteArray = SupportClass.convertSByteToByte(buf);
					tr = m_Stream.Read(byteArray, offset, length);
					// MemoryStream.Read returns 0 at the end, and this becomes -1 as Java callers
					// expect; a zero-length request still returns 0.
					if (tr == 0 && length > 0)
						tr = -1;
					
		    		SupportClass.convertByteToSByte(byteArray,buf);
				}
				return tr;
		    }

		    public override long skip(long count)
		    {
				long tr;
				lock (this) {
				// Clamps to what remains: with 10 bytes at position 8, skip(5) moves 2 and returns
				// 2.
				tr = Math.Min(count, m_Stream.Length - m_Stream.Position);
				m_Stream.Seek(tr, System.IO.SeekOrigin.Current);
				}
				return tr;
		    }

		    public override int available()
		    {
				int tr;
				lock (this) {
                tr = (int)(m_Stream.Length - m_Stream.Position);
				}
				return tr;
		    }

		    public override bool markSupported()
		    {
                return m_Stream.CanSeek;
		    }

		    public override void mark(int readAheadLimit)
                {
                    lock (this)
                    {
                        // readAheadLimit is ignored, so reset returns here however far the stream
                        // has moved. If mark was never called, m_mark is 0 and reset goes to the
                        // slice start.
                        m_mark = (int)m_Stream.Position;
                    }
                }
                    public override void reset()
                    {
                        lock (this)
                        {
                            m_Stream.Seek(m_mark, System.IO.SeekOrigin.Begin);
                        }
                    }

    		    public override void close()
    		    {
					lock (this)
					{
						if (m_Stream != null)
						{
							m_Stream.Close();
							m_Stream = null;
						}
					}
            }

        protected int m_mark;
        protected int pos;
        protected int count;
        protected sbyte[] buf;
	}
}
