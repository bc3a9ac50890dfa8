/*
 * Opens the input side of a connection as either a raw stream or a data stream.
 */
namespace evdelix.javax.microedition.io
{
    using java.io;

    internal interface InputConnection
    {
        DataInputStream openDataInputStream();
        InputStream openInputStream();
    }
}
