/*
 * Base exception for record-store failures, built with or without a message.
 */
using System;

namespace evdelix.javax.microedition.rms {
	public class RecordStoreException:System.Exception
	{
		public RecordStoreException(System.String message) : base(message)
		{
		}
		public RecordStoreException() : base()
		{
		}
	}
}
