/*
 * Reads Java-encoded primitives in big-endian order from a wrapped InputStream. Plain reads, skip,
 * available and close pass straight to the wrapped stream. The typed readers build their values
 * from readUnsigned, which throws EndOfStreamException at the end of the stream instead of
 * returning -1. The wrapped stream's m_Stream is shared so that getMark can report the underlying
 * position.
 */
using System;
using System.IO;
using System.Text;

namespace evdelix.java.io
{
    /// <summary>
    /// A data input stream lets an application read primitive Java data
    /// types, big-endian, from an underlying input stream.
    /// @see     java.io.DataOutputStream
    /// </summary>
    public class DataInputStream : InputStream
    {
        protected InputStream m_In;

        public DataInputStream(InputStream input)
        {
            m_In = input;
            // Sharing the wrapped stream's m_Stream is what lets getMark read the underlying
            // Stream's position.
            m_Stream = input.m_Stream;
        }

        public DataInputStream(Stream input)
            : this(new FStream(input))
        {
        }

        public override int read()
        {
            return m_In.read();
        }

        public override int read(sbyte[] b, int off, int len)
        {
            return m_In.read(b, off, len);
        }

        /// <summary>
        /// Reads one byte; throws EndOfStreamException at the end of the stream.
        /// </summary>
        private int readUnsigned()
        {
            int c = m_In.read();
            if (c == -1)
                throw new EndOfStreamException();
            return c & 0xFF;
        }

        public bool readBoolean()
        {
            return readUnsigned() != 0;
        }

        public sbyte readByte()
        {
            return (sbyte)readUnsigned();
        }

        public short readShort()
        {
            // The high byte comes first, and the cast keeps the sign. Example: bytes FF FE give
            // -2.
            return (short)((readUnsigned() << 8) | readUnsigned());
        }

        public char readChar()
        {
            // Going through short keeps the same 16 bits, so bytes 00 41 read as 'A'.
            return (char)readShort();
        }

        public int readInt()
        {
            // Example: bytes 00 00 01 02 give 258.
            return (readUnsigned() << 24) | (readUnsigned() << 16) | (readUnsigned() << 8) | readUnsigned();
        }

        public long readLong()
        {
            // The low half is masked so that its sign bit does not spread over the high half.
            return ((long)readInt() << 32) | ((long)readInt() & 0xFFFFFFFFL);
        }

        /// <summary>
        /// Reads a string written by DataOutputStream.writeUTF: a 2-byte length and modified UTF-8.
        /// </summary>
        public string readUTF()
        {
            // The mask makes the length 0 to 65535, and it counts bytes, not characters.
            int utflen = readShort() & 0xFFFF;
            StringBuilder sb = new StringBuilder(utflen);
            int count = 0;
            while (count < utflen)
            {
                int c = readUnsigned();
                count++;
                // One byte covers 0x00 to 0x7F, a lead byte of 110xxxxx starts the two-byte form,
                // and any other lead byte is read as the three-byte form. Example: C3 A9 gives
                // U+00E9.
                if (c < 0x80)
                {
                    sb.Append((char)c);
                }
                else if ((c & 0xE0) == 0xC0)
                {
                    sb.Append((char)(((c & 0x1F) << 6) | (readUnsigned() & 0x3F)));
                    count++;
                }
                else
                {
                    int c2 = readUnsigned();
                    int c3 = readUnsigned();
                    sb.Append((char)(((c & 0x0F) << 12) | ((c2 & 0x3F) << 6) | (c3 & 0x3F)));
                    // count is checked only at the top of the loop, so a length that ends inside a
                    // multibyte sequence still reads the whole sequence.
                    count += 2;
                }
            }
            return sb.ToString();
        }

        public override long skip(long n)
        {
            return m_In.skip(n);
        }

        public override int available()
        {
            return m_In.available();
        }

        public override void close()
        {
            m_In.close();
        }

        public int getMark()
        {
            // Position of the shared underlying Stream, narrowed to int.
            return (int)m_Stream.Position;
        }
    }
}
