/*
 * Error type for a record store that cannot be found; both constructors defer entirely to
 * RecordStoreException.
 */
using System;

namespace evdelix.javax.microedition.rms
{
    public class RecordStoreNotFoundException : RecordStoreException
    {
        public RecordStoreNotFoundException(String message)
            : base(message)
        {

        }

        public RecordStoreNotFoundException()
            : base()
        {

        }
    }
}
