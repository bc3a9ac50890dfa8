/*
 * A two-way cursor over stored records that returns either record bytes or record IDs. It can be
 * reset or rebuilt, and keepUpdated controls whether it tracks changes to the store. destroy
 * releases it.
 */
namespace evdelix.javax.microedition.rms
{
    public interface RecordEnumeration
    {
        bool isKeptUpdated();

        int numRecords();
        sbyte[] nextRecord();
        int nextRecordId();
        sbyte[] previousRecord();
        int previousRecordId();
        bool hasNextElement();
        bool hasPreviousElement();
        void reset();
        void rebuild();
        void keepUpdated(bool keepUpdated);
        void destroy();
    }
}
