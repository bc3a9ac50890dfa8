/*
 * Abstract byte sink: each array write holds a lock on the instance and passes the elements in
 * order to the single-value write that subclasses supply. Flush and close do nothing.
 */
using System.IO;

namespace evdelix.java.io {
	public abstract class OutputStream
	{
		public Stream m_Stream;
		abstract public void write(int i);
		virtual public  void write(sbyte[] abyte0)
		{
			lock (this)
			{
				for (int i = 0; i < abyte0.Length; i++)
					write(abyte0[i]);
			}
		}

		virtual public  void write(sbyte[] abyte0, int off, int len)
		{
			lock (this)
			{
				for (int i = 0; i < len; i++)
					write(abyte0[off + i]);
			}
		}
		virtual public  void flush()
		{
		}
		virtual public  void close()
		{
		}
	}
}
