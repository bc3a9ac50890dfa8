/*
 * The base connection contract, whose single operation releases the connection through close.
 */
namespace evdelix.javax.microedition.io
{
    public interface Connection
    {
        void close();
    }
}
