/*
 * RecordStoreException subtype for a full store, with an optional message.
 */
namespace evdelix.javax.microedition.rms
{
	public class RecordStoreFullException:RecordStoreException
	{
		public RecordStoreFullException(System.String message) : base(message)
		{
		}
		public RecordStoreFullException() : base()
		{
		}
	}
}
