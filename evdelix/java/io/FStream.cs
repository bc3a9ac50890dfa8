/*
 * Adapts any System.IO.Stream to the InputStream API; available subtracts Position from Length, so
 * it needs a stream that supports seeking.
 */
namespace evdelix.java.io
{
    class FStream : InputStream
    {
        public FStream(System.IO.Stream s)
        {
            m_Stream = s;
        }
        public override int read()
        {
            return m_Stream.ReadByte();
        }
        public override void close()
        {
            if (m_Stream != null)
                m_Stream.Close();
            m_Stream = null;
        }
        public override int available()
        {
            return (int)(m_Stream.Length - m_Stream.Position);
        }

    }

}
