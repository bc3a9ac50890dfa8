using System;
using System.Text;

namespace evdelix.java.io
{
    /// <summary>
    /// A data output stream lets an application write primitive Java data
    /// types to an output stream in a portable way. An application can
    /// then use a data input stream to read the data back in.
    /// @see     java.io.DataInputStream
    /// </summary>
    public class DataOutputStream : OutputStream
    {
        protected System.IO.BinaryWriter m_BinaryWriter;

        /// <summary>
        /// Creates a new data output stream to write data to the
        /// specified underlying output stream.
        /// 
        /// @param   baos   the underlying output stream
        /// </summary>
        public DataOutputStream(OutputStream baos)
        {
            // Bytes go straight to the wrapped stream's m_Stream, not through that OutputStream's
            // own write methods.
            m_BinaryWriter = new System.IO.BinaryWriter(baos.m_Stream);
        }

        public DataOutputStream(System.IO.Stream output)
        {
            m_BinaryWriter = new System.IO.BinaryWriter(output);
        }

        public DataOutputStream(System.IO.Stream output, System.Text.Encoding encoding)
        {
            m_BinaryWriter = new System.IO.BinaryWriter(output, encoding);
        }

        /// <summary>
        /// Writes out a <code>string</code> to the underlying output stream using
        /// UTF-8 encoding in a machine-independent manner.
        /// @exception  UTFDataFormatException  if the encoded string is longer than 65535 bytes.
        /// @see        java.io.DataInputStream#readUTF()
        /// </summary>
        /// <param name="strWhat">a string to be written.</param>
        public void writeUTF(String strWhat)
        {
            string str = (String)strWhat;
            int strlen = str.Length;
            int utflen = 0;
            char[] charr = str.ToCharArray();
            int count = 0;

            // This pass only counts bytes, so the array can be sized exactly and the limit checked
            // before anything is written.
            for (int i = 0; i < strlen; i++)
            {
                char c = charr[i];
                if ((c >= 0x0001) && (c <= (char)0x007F))
                {
                    utflen++;
                }
                else if (c > 0x07FF)
                {
                    utflen += 3;
                }
                else
                {
                    utflen += 2;
                }
            }

            // The length has to fit the two-byte prefix; if it does not, nothing is written.
            if (utflen > 65535)
            {
                throw new Exception("UTFDataFormatException");
            }

            sbyte[] bytearr = new sbyte[utflen + 2];

            // Length prefix, high byte first.
            bytearr[count++] = (sbyte)((int)(((uint)utflen >> 8) & 0xFF));
            bytearr[count++] = (sbyte)((int)((uint)utflen & 0xFF));

            for (int i = 0; i < strlen; i++)
            {
                char c = charr[i];
                if ((c >= 0x0001) && (c <= (char)0x007F))
                {
                    bytearr[count++] = (sbyte)c;
                }
                else if (c > 0x07FF)
                {
                    // Three-byte form 1110xxxx 10xxxxxx 10xxxxxx for chars above 0x07FF; each half
                    // of a surrogate pair is encoded on its own.
                    bytearr[count++] = (sbyte)(0xE0 | ((int)((uint)c >> 12) & 0x0F));
                    bytearr[count++] = (sbyte)(0x80 | ((int)((uint)c >> 6) & 0x3F));
                    bytearr[count++] = (sbyte)(0x80 | ((int)((uint)c >> 0) & 0x3F));
                }
                else
                {
                    // Two-byte form 110xxxxx 10xxxxxx, used for 0x0080 to 0x07FF and also for
                    // U+0000.
                    bytearr[count++] = (sbyte)(0xC0 | ((int)((uint)c >> 6) & 0x1F));
                    bytearr[count++] = (sbyte)(0x80 | ((int)((uint)c >> 0) & 0x3F));
                }
            }
            write(bytearr);
        }

        /// <summary>
        /// Writes <code>v</code> as a boolean value. <code>true</code> is written as
        /// by value 1, while <code>false</code> is written as value 0.
        /// </summary>
        /// <param name="value">A boolean value.</param>
        public void writeBoolean(bool value)
        {
            write(value ? (int)1 : (int)0);
        }

        /// <summary>
        /// Writes <code>value</code> as a byte.
        /// </summary>
        /// <param name="value">A byte value.</param>
        public void writeByte(sbyte value)
        {
            write((int)value);
        }

        /// <summary>
        /// writes a short to the underlying output stream as two bytes, high byte first.
        /// </summary>
        /// <param name="i">A short value.</param>
        public void writeShort(int i)
        {
            // Only the low 16 bits of i are written; 0x1234 gives 0x12 then 0x34.
            write(i >> 8 & 0xFF);
            write(i >> 0 & 0xFF);
        }

        /// <summary>
        /// writes a char value to the underlying output stream as a 2-byte value, high byte first.
        /// </summary>
        /// <param name="v">A char value.</param>
        public void writeChar(int v)
        {
            write(v >> 8 & 0xFF);
            write(v >> 0 & 0xFF);
        }

        /// <summary>
        /// writes an int value to the underlying output stream as 4 bytes, high byte first.
        /// </summary>
        /// <param name="i">An int value.</param>
        public void writeInt(int i)
        {
            // Shifting by hand gives big-endian order, the reverse of BinaryWriter.Write(int);
            // 0x01020304 is written as 01 02 03 04.
            write(i >> 24 & 0xFF);
            write(i >> 16 & 0xFF);
            write(i >> 8 & 0xFF);
            write(i >> 0 & 0xFF);
        }

        /// <summary>
        /// writes a long value to the underlying output stream as 8 bytes, high byte first.
        /// </summary>
        /// <param name="l">A long value.</param>
        public void writeLong(long l)
        {
            // The long is shifted before the cast to int, so each byte comes from the right part
            // of all 64 bits.
            write(((int)(l >> 56) & 0xFF));
            write(((int)(l >> 48) & 0xFF));
            write(((int)(l >> 40) & 0xFF));
            write(((int)(l >> 32) & 0xFF));
            write(((int)(l >> 24) & 0xFF));
            write(((int)(l >> 16) & 0xFF));
            write(((int)(l >> 8) & 0xFF));
            write(((int)(l >> 0) & 0xFF));
        }

        /// <summary>
        /// Writes a string of chars to the underlying output stream as a sequence of characters. Each character is written to the data output stream as if by the writeChar method.
        /// </summary>
        /// <param name="s">A String value.</param>
        public void writeChars(String s)
        {
            int len = s.Length;
            for (int i = 0; i < len; i++)
            {
                // Each UTF-16 unit becomes two bytes, high byte first, with no length prefix;
                // surrogate pairs stay as two units.
                int v = (int)s[i];
                write(v >> 8 & 0xFF);
                write(v >> 0 & 0xFF);
            }
        }

        #region Abstract Functions from OutputStream
        public override void write(int i)
        {
            // BinaryWriter.Write(sbyte) emits exactly one byte, so the single-byte writers above
            // go out one byte at a time, low 8 bits only.
            m_BinaryWriter.Write((sbyte)i);
        }
        #endregion
    }
}
