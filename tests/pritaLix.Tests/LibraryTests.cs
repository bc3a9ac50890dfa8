/*
 * Checks the stream, resource and record-store classes. One test writes every primitive through
 * DataOutputStream and reads it back with DataInputStream, and another reads a Content file
 * through SupportClass and expects null for a missing one. A third shows a RecordStore keeping its
 * records across close and reopen, enumerated in the order a comparator sets.
 */
using System.IO;
using evdelix.java.io;
using evdelix.javax.microedition.rms;
using Xunit;

namespace pritaLix.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void DataInputStreamReadsWhatDataOutputStreamWrote()
        {
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            DataOutputStream dos = new DataOutputStream(bos);
            dos.writeByte(-5);
            dos.writeShort(-2);
            dos.writeInt(0x12345678);
            dos.writeLong(-1234567890123L);
            // é and € become multi-byte in the modified UTF-8 that writeUTF uses, so the round
            // trip covers more than single bytes.
            dos.writeUTF("Zé €");
            dos.writeChar('Q');

            DataInputStream dis = new DataInputStream(new ByteArrayInputStream(bos.toByteArray()));
            Assert.Equal(-5, dis.readByte());
            Assert.Equal(-2, dis.readShort());
            Assert.Equal(0x12345678, dis.readInt());
            Assert.Equal(-1234567890123L, dis.readLong());
            Assert.Equal("Zé €", dis.readUTF());
            Assert.Equal('Q', dis.readChar());
            // Reading past the end throws EndOfStreamException rather than returning a value.
            Assert.Throws<EndOfStreamException>(() => dis.readByte());
        }

        [Fact]
        public void AResourceIsReadFromTheContentFolderAndAMissingOneIsNull()
        {
            byte[] expected = File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Content", "sk"));
            InputStream stream = SupportClass.getResourceAsStream("sk");
            Assert.Equal(expected.Length, stream.available());
            sbyte[] read = new sbyte[expected.Length];
            Assert.Equal(expected.Length, stream.read(read));
            // The file's bytes are converted to sbyte before comparing, since the stream reads
            // signed bytes.
            Assert.Equal(SupportClass.convertByteToSByte(expected), read);
            Assert.Equal(-1, stream.read());
            Assert.Null(SupportClass.getResourceAsStream("no-such-resource"));
        }

        [Fact]
        public void RecordStoreKeepsItsRecordsAcrossOpens()
        {
            // A store left by an earlier run is deleted first. If none exists, the
            // RecordStoreException is ignored.
            try { RecordStore.deleteRecordStore("libtest"); } catch (RecordStoreException) { }
            RecordStore store = RecordStore.openRecordStore("libtest", true);
            // Record ids start at 1 and rise by one with each add.
            Assert.Equal(1, store.addRecord(new sbyte[] { 1, -2, 3 }, 0, 3));
            Assert.Equal(2, store.addRecord(new sbyte[] { 9 }, 0, 1));
            // With only its last byte set, the 40000-byte record shows that a large record is kept
            // whole, up to its end.
            sbyte[] big = new sbyte[40000];
            big[39999] = 7;
            Assert.Equal(3, store.addRecord(big, 0, big.Length));
            store.closeRecordStore();

            store = RecordStore.openRecordStore("libtest", false);
            Assert.Equal(new sbyte[] { 1, -2, 3 }, store.getRecord(1));
            Assert.Equal(new sbyte[] { 9 }, store.getRecord(2));
            Assert.Equal(big, store.getRecord(3));
            // a comparator orders the enumeration: here the longest record first
            RecordEnumeration records = store.enumerateRecords(null, new LongestFirst(), false);
            Assert.Equal(new[] { 3, 1, 2 }, new[] { records.nextRecordId(), records.nextRecordId(), records.nextRecordId() });
            records.destroy();
            store.closeRecordStore();

            RecordStore.deleteRecordStore("libtest");
            Assert.Throws<RecordStoreException>(() => RecordStore.openRecordStore("libtest", false));
        }

        private class LongestFirst : RecordComparator
        {
            public int compare(sbyte[] rec1, sbyte[] rec2)
            {
                // rec2 is compared with rec1, the reverse order, so longer records come first:
                // lengths 40000, 3 and 1 give ids 3, 1 and 2.
                return rec2.Length.CompareTo(rec1.Length);
            }
        }
    }
}
