/*
 * Thrown by the record enumeration's checkOpen after destroy; both constructors defer entirely to
 * RecordStoreException.
 */
using System;

namespace evdelix.javax.microedition.rms
{
    public class RecordStoreNotOpenException : RecordStoreException
    {

        public RecordStoreNotOpenException(String message)
            : base(message)
        {

        }

        public RecordStoreNotOpenException()
            : base()
        {

        }
    }
}
