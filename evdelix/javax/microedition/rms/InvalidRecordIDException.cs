/*
 * RecordStoreException subtype for record IDs, with and without a message.
 */
namespace evdelix.javax.microedition.rms
{
	public class InvalidRecordIDException : RecordStoreException
	{
		public InvalidRecordIDException(System.String message) : base(message)
		{
		}
		public InvalidRecordIDException() : base()
		{
		}
	}
}
