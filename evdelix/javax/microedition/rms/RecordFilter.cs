/*
 * A predicate that decides whether a raw sbyte record is included in a filtered result.
 */
namespace evdelix.javax.microedition.rms
{
    public interface RecordFilter
    {
        bool matches(sbyte[] candidate);
    }
}
