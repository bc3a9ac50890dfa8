/*
 * Base class for Java-style byte streams. Subclasses supply read(), and the bulk read and skip are
 * built from it one byte at a time; mark/reset are not supported.
 */
using System.IO;

namespace evdelix.java.io {
	public abstract class InputStream
	{
		public Stream m_Stream;

		abstract public int read();

		virtual public int read(sbyte[] b)
		{
			return read(b, 0, b.Length);
		}

		/// <summary>
		/// Reads up to len bytes into b; -1 when the stream is at its end.
		/// </summary>
		virtual public int read(sbyte[] b, int off, int len)
		{
			int i = 0;
			for (; i < len; i++)
			{
				int c = read();
				if (c == -1)
					break;
				b[off + i] = (sbyte)c;
			}
			// Returns -1 only when bytes were asked for and none were read; len 0 returns 0.
			return (i == 0 && len > 0) ? -1 : i;
		}

		virtual public long skip(long n)
		{
			long i = 0;
			while (i < n && read() != -1)
				i++;
			return i;
		}

		virtual public int available()
		{
			return 0;
		}

		virtual public void close()
		{
		}

		virtual public bool markSupported()
		{
			return false;
		}

		virtual public void mark(int readlimit)
		{
		}

		virtual public void reset()
		{
			throw new IOException("mark/reset not supported");
		}
	}
}
