/*
 * Access-mode constants; READ_WRITE is READ and WRITE combined as bits.
 */
using evdelix.java.io;

namespace evdelix.javax.microedition.io
{
	public class Connector
	{
		public const int READ = 1;
		public const int READ_WRITE = 3;
		public const int WRITE = 2;
	}
}
