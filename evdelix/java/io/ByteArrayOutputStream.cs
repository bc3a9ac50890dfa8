using System;
using System.IO;

namespace evdelix.java.io
{

    /// <summary>
    /// This class implements an output stream in which the data is written into a byte array. The buffer automatically grows as data is written to it.
    /// The data can be retrieved using <code>toByteArray()</code> and <code>toString()</code>, for other
    /// data types see <code>ByteArrayInputStream</code>
    /// </summary>
    public class ByteArrayOutputStream : OutputStream
    {
        protected sbyte[] buf;

        protected int count;

        public ByteArrayOutputStream()
        {
            m_Stream = new System.IO.MemoryStream();
        }

        /// <summary>
        /// i is only the starting capacity; the stream still grows past it.
        /// </summary>
        public ByteArrayOutputStream(int i)
        {
            m_Stream = new System.IO.MemoryStream(i);
        }

        /// <summary>
        /// Only the low 8 bits of i are stored, because the cast to byte drops the rest; 0x1FF
        /// writes 0xFF.
        /// </summary>
        public override void write(int i)
        {
            lock (this)
            {
                m_Stream.WriteByte((byte)i);
            }
        }

        public override void write(sbyte[] abyte0, int i, int j)
        {
            lock (this)
            {
                // The whole array is converted, then Write takes j bytes starting at offset i of
                // the converted copy.
                var a = SupportClass.convertSByteToByte(abyte0);
                m_Stream.Write(a, i, j);
            }
        }

        public override void write(sbyte[] abyte0)
        {
            lock (this)
            {
                // Taking the lock again inside the three-argument write is allowed because C#
                // monitors are reentrant.
                write(abyte0, 0, abyte0.Length);
            }
        }

        public virtual void reset()
        {
            lock (this)
            {
            }
        }

        public virtual sbyte[] toByteArray()
        {
            lock (this)
            {
                // Both constructors create a MemoryStream, which this cast relies on; ToArray
                // returns only the bytes written, not spare capacity.
                return SupportClass.convertByteToSByte(((MemoryStream)(Object)m_Stream).ToArray());
            }
        }

        public virtual int size()
        {
            return (int)m_Stream.Length;
        }

        public override void flush()
        {
            m_Stream.Flush();
        }

        /// <summary>
        /// Overridden version of toString
        /// </summary>
        /// <returns>string</returns>
        public override String ToString()
        {
            return "not implemented";
        }

        public override void close()
        {
            lock (this)
            {
                // A second close does nothing because the field is cleared after the first.
                if (m_Stream != null)
                {
                    m_Stream.Close();
                    m_Stream = null;
                }
            }
        }
    }
}
