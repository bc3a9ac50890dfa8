/*
 * A storage backend contract: setParams gives the store name and create flag, startWriter and
 * startReader begin the write and read phases, and delete, close and isEmpty manage the stored
 * data.
 */
namespace evdelix.javax.microedition.rms
{
    using System.IO.IsolatedStorage;
    using Microsoft.Xna.Framework;

    interface RecordStoreDS
    {
        void setParams(string name, bool create);

        void startWriter();
        bool write(sbyte[] data,int offset,int recLength);

        void startReader();
        sbyte[] read();

        void delete();
        void close();

        bool isEmpty();
    }
}
