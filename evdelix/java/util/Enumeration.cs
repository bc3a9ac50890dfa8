/*
 * An iteration contract that tests for more elements and fetches the next one as an object.
 */
namespace evdelix.java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
