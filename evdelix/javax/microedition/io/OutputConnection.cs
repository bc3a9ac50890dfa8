/*
 * Opens the output side of a connection as either a raw stream or a data stream.
 */
namespace evdelix.javax.microedition.io
{
    using java.io;

    internal interface OutputConnection
    {
        DataOutputStream openDataOutputStream();
        OutputStream openOutputStream();
    }
}
