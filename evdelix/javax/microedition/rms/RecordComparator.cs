/*
 * A comparison callback over raw sbyte records; the struct below names its three result values.
 */
namespace evdelix.javax.microedition.rms
{
    public interface RecordComparator
    {
        int compare(sbyte[] rec1, sbyte[] rec2);
    }
    public struct RecordComparator_Fields
    {
        public const int EQUIVALENT = 0;
        public const int FOLLOWS = 1;
        public const int PRECEDES = -1;
    }
}
