/*
 * Describes a connection's content by its encoding, its length as a long, and its type string.
 */
namespace evdelix.javax.microedition.io
{
    internal interface ContentConnection
    {
        string getEncoding();
        long getLength();
        string getType();
    }
}
