/*
 * Notifies about records being added, changed or deleted, passing the store and the record ID each
 * time.
 */
namespace evdelix.javax.microedition.rms
{
    public interface RecordListener
    {
        void recordAdded(RecordStore recordstore, int ID);
        void recordChanged(RecordStore recordstore, int ID);
        void recordDeleted(RecordStore recordstore, int ID);
    }
}
