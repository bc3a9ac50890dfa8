using System;
using System.Collections.Generic;
using evdelix.java.io;
using System.IO.IsolatedStorage;
using System.IO;
using evdelix.java.util;
namespace evdelix.javax.microedition.rms
{
    public class RecordStore
    {
		/**
	     * Maximum record length in bytes for a record store.
	     */
	    internal const int MAX_RECORD_LENGTH = 32768;  // 32Kb
	    
	    /**
	     * DS Version of the RecordStore. Does not represent the
	     * actual size of the RecordStore.
	     */
	    internal short version = 0;

	    /**
	     * Time of the last modification to this record store.
	     * Initialized to -1 because we need to access DS to set this
	     * value.
	     */
	    internal long lastModified = -1;

	    /**
	     * Whether this record store has been modified.
	     */
	    internal bool isModified = true;

	    /**
	     * Name of the RecordStore.
	     */
	    private string storeName;

	    /**
	     * The number of times this RecordStore is held open.
	     */
	    private int refCount;
	    
	    /**
	     * Global list of record stores.
	     */
	    private static volatile List<RecordStore> stores = new List<RecordStore>();

	    /**
	     * Event listeners to this record store.
	     */
        private List<RecordListener> listeners = new List<RecordListener>();
	    
	    /**
	     * The number of the first record. Since the RMS language spec says
	     * that "It is invalid for a record ID to be zero or negative; the
	     * first record number is 1," we add the firstRecID to the index
	     * into the list to compuate the correct record ID.
	     */
	    internal int firstRecID;
	    
	    /**
	     * The "magic number" for recordstores. This number will appear
	     * at the beginnig of all recordstore files.
	     */
	    private static sbyte MAGIC_NUMBER = 0;

	    /**
	     * Internal storage of records.
	     */
	    private List<Object> records;

	    /**
	     * Persistent storage facility.
	     */
	    private FileRecordStore ds;

	    /**
	     * Creates the recordstore.
	     * @param name Name of the record store.
	     * @param create True to create this recordstore if it
	     * does not already exist.
	     */
	    private RecordStore(string name, bool create)
	    {
		    storeName = name;
		    ds = getDS(name, create);
		    try {
			    records = new List<Object>();

			    lastModified = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
			    load(ds, create);
		    } finally {
			    ds.close();
		    }
	    }
	    
	    /**
	     * Returns a FileRecordStore instance configured with the
	     * proper jadName and create parameters.
	     *
	     * @param name Record store name
	     * @param create True to create new record store
	     *
	     * @return The configured FileRecordStore.
	     */
	    internal static FileRecordStore getDS(string name, bool create)
	    {
		    FileRecordStore _ds = new FileRecordStore();
		    _ds.setParams(name, create);
	            return _ds;
	    }

	    /**
	     * Increments the number of times this recordstore has been
	     * opened.
	     */
	    private void addRef()
	    {
		    lock (this) {
			    ++refCount;
		    }
	    }
	    
	    /**
	     * Decraements reference.
	     *
	     * @return If zero, disposes of this RecordStore and
	     * removes it from the global record store list.
	     */
	    public virtual bool removeRef()
	    {
		    bool result;
		    lock (this) {
			    result = (--refCount) <= 0;
			    save();
			    if (result) {
				    lock (stores) {
					    stores.Remove(this);
				    }
			    }	    
		    }
		    return result;
	    }
	    
	    /**
	     * Load record store from persistent storage.
	     * @param ds The persistent storage.
	     * @param create True to create this recordstore if it
	     * does not already exist.
	     */
	    private void load(FileRecordStore ds, bool create)
	    {
		    firstRecID = 1;
		    
		    if (ds.isEmpty()) {
			    return;
		    }

		    ByteArrayOutputStream bos = new ByteArrayOutputStream();
		    sbyte[] buf = null;
		    
		    // First accumulate all of the data from the recordstore
		    // into a single byte[] so we can wrap it in a
		    // DataInputStream.
		    try {
			    ds.startReader();
			    for (sbyte[] part = ds.read(); part != null && part.Length != 0;
				 part = ds.read()) {
				    bos.write(part);
			    }
			    buf = bos.toByteArray();
			    bos.close();
		    } catch (IOException e) {
			    if (create) {
				    return;
			    } else {
				    throw new RecordStoreException("Exception:" + e.Message);
				    
			    }
		    }
		    
		    // Create a DataInputStream from the bytes we read in.
		    ByteArrayInputStream bis = new ByteArrayInputStream(buf);
		    DataInputStream loadStream = new DataInputStream(bis);
		    
		    try {
			// Start at zero
			loadStream.getMark();
			
			// Read the magic number, make sure this is a valid
			// recordstore.
			if (loadStream.readByte() != MAGIC_NUMBER) {
			    if (create) {
				return;
			    } else {
				throw new RecordStoreNotFoundException("Magic Number invalid");
			    }
			}
			loadStream.getMark();
			
			// Read lastModified and version.
			lastModified = loadStream.readLong();
			loadStream.getMark();
			version = loadStream.readShort();
			
			// Read the number of records in this recordstore
			loadStream.getMark();
			short numRecords = loadStream.readShort();
			
			// Load in each record in the recordstore
			loadStream.getMark();
			short recId = 0;
			for (int i = 0; i < numRecords; ++i) {
			    if (i == 0) {
				firstRecID = loadStream.readShort();
				recId = (short)firstRecID;
			    } else {
				recId = loadStream.readShort();
			    }

			    // Read the recordsize
			    int recSize = loadStream.readShort() & 0xFFFF;

			    // Read the record
			    sbyte[] record = new sbyte[recSize];
			    loadStream.read(record);
			    
			    // Add the record to the list
			    _addRecord(recId - firstRecID + 1, record);
			}
		    } catch (IOException e) {
			throw new RecordStoreException
			    ("Reason: unknown error while load recordstore." +
			     e.Message + ", " + e
			     );
		    } finally {
			try {
			    loadStream.close();
			    bis.close();
			} catch (IOException) {
			    throw new RecordStoreException();
			}
		    }
		    
		    isModified = false;
	    }
	    
	    /**
	     * Saves to persistent storage (if
	     * necessary).
	     */
	    private void save()
	    {
		if (!isModified) {
		    return;
		}

		short numRecords = (short) getNumRecords();

		if (numRecords <= 0 && records.Count == 0) {
		    return;
		}

		ByteArrayOutputStream bos = new ByteArrayOutputStream();
		DataOutputStream saveStream = new DataOutputStream(bos);
		sbyte[] buf = null;
		try {
		    saveStream.writeByte(MAGIC_NUMBER);
		    saveStream.writeLong(lastModified);
		    saveStream.writeShort(version);
		    saveStream.writeShort(numRecords);
		    for (int i = 0; i < records.Count; ++i) {
			sbyte[] rec = (sbyte[]) records[i];
			if (rec != null) {
			    saveStream.writeShort((short)(i + firstRecID));
			    saveStream.writeShort((short)rec.Length);
			    saveStream.write(rec);
			}
		    }
		} catch (IOException) {
		    throw new RecordStoreException();
		} finally {
		    try {
			saveStream.close();
			buf = bos.toByteArray();
			bos.close();
		    } catch (IOException) {
			throw new RecordStoreException();
		    }
		}
		
		int idx = 0;
		ds.startWriter();
		while (idx < buf.Length) {
		    ds.write(buf, idx,
			     Math.Min(MAX_RECORD_LENGTH, buf.Length - idx));
		    idx += MAX_RECORD_LENGTH;
		}

		ds.close();
		isModified = false;
	    }

	    /**
	     * Updates the last modified attribute.
	     */
	    private void touch()
	    {
		lastModified = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
	    }

	    /**
	     * Increments the version number and sets the recordStore as
	     * being modified.
	     */
	    private void modified()
	    {
		this.version++;
		this.isModified = true;
	    }

	    /**
	     * Adds the data without invoking anything.
	     * @param id The record id, as returned from addRecord.
	     * @param rec The data, as provided to addRecord. This byte array
	     * is not cloned so must not be modified by the caller.
	     */
	    private void _addRecord(int id, sbyte[] rec)
	    {
		lock (records) {
		    int size = Math.Max(records.Count, id);
		    int lastPos = records.Count;

		    if (lastPos > 0) {
			// Resize only once
			Object[] tmp = new Object[lastPos];
			records.CopyTo(0, tmp, 0, lastPos);
			records.Clear();

			// Create a new ArrayList only once
			records = new List<Object>();

			// Fill up "slots" between records and id
			for (int i = 0; i < size; ++i) {
			    if (i < lastPos) {
				records.Add(tmp[i]);
			    } else {
				records.Add(null);
			    }
			}
		    } else {
			for (int i = 0; i < size; ++i) {
			    records.Add(null);
			}
		    }
		    
		    records[id-1] = rec;
	    	}
	    }

	    /**
	     * Keeps track of base records indexes.
	     * Throws InvalidRecordIDException if out of range.
	     * @param index The calculated record index.
	     * @throws InvalidRecordIDException if the result is out-of-range.
	     * @return the calculated index.
	     */
	    private int checkTranstaleID(int index)
	    {
		index -= firstRecID;
		if (index >= 0 && index < records.Count) {
		    return index;
		} else {
		    throw new InvalidRecordIDException();
		}
	    }
	    
	    /**
	     * Checks Opened status. Called with lock on "this" event.
	     * @throws RecordStoreNotOpenException
	     */
	    private void checkOpen()
	    {
		if (records == null) {
		    throw new RecordStoreNotOpenException();
		}
	    }

	    /**
	     * Notifies all registered listeners that a record has
	     * been added.
	     */
	    private void invokeAddRecord(int recID)
	    {
		if (listeners == null) {
		    return;
		}
		foreach (RecordListener l in listeners) {
	            l.recordAdded(this, recID);
		}
	    }

	    /**
	     * Notifies all registered listeners that a record has
	     * been changed.
	     */
	    private void invokeChangeRecord(int recID)
	    {
		if (listeners == null) {
		    return;
		}
		foreach (RecordListener l in listeners) {
	            l.recordChanged(this, recID);
		}
	    }

	    /**
	     * Notifies all registered listeners that a record has
	     * been deleted.
	     */
	    private void invokeDeleteRecord(int recID)
	    {
		if (listeners == null) {
		    return;
		}
		foreach (RecordListener l in listeners) {
	            l.recordDeleted(this, recID);
		}
	    }

		public virtual int addRecord(sbyte[] data, int offset, int numBytes)
	    {
		    int _recId;
		    lock (this) {
			    checkOpen();
			
			    sbyte[] rec = new sbyte[numBytes];
			
			    Array.Copy(data, offset, rec, 0, numBytes);
			
			    touch();
			    
			    modified();

			    _addRecord(records.Count + 1, rec);
			    _recId = records.Count - 1 + firstRecID;
			    invokeAddRecord(_recId);
		    }
		    return _recId;
	    }

	    public virtual void addRecordListener(RecordListener listener)
	    {
		    lock (this) {
			    if (listeners == null) {
				    listeners = new List<RecordListener>();
			    }
			    if (!listeners.Contains(listener)) {
				    listeners.Add(listener);
			    }
		    }
	    }

	    public virtual void closeRecordStore()
	    {
		    lock (this) {
			    checkOpen();
			    
			    if (removeRef())
			    {
				    records = null;
				    listeners = null;
			    }
		    }
	    }

	    public virtual void deleteRecord(int recordId)
	    {
		    lock (this) {
			    checkOpen();
			    
			    invokeDeleteRecord(recordId);

			    recordId = checkTranstaleID(recordId);

			    records[recordId] = null;

			    modified();
			    touch();
	    	}
	    }

	    public virtual RecordEnumeration enumerateRecords(RecordFilter filter, RecordComparator comparator, bool keepUpdated)
	    {
		    checkOpen();
		    return new RecordStoreEnumerationImpl(this, filter, comparator,
					     keepUpdated);
	    }

	    public virtual long getLastModified()
	    {
		    long _lm;
		    lock (this) {
			    checkOpen();
			    _lm = lastModified;
		    }
		    return _lm;
	    }

	    public virtual string getName()
	    {
		    checkOpen();
		    return storeName;
	    }

	    public virtual int getNextRecordID()
	    {
		    int _v;
		    lock (this) {
			    checkOpen();
			    _v = records.Count + firstRecID;
		    }
		    return _v;
	    }

	    public virtual int getNumRecords()
	    {
		    int count;
		    int result;
		    lock (this) {
			    checkOpen();
			    
			    count = 0;
			    foreach (Object o in records) {
				    if (o != null) {
					    count++;
				    }
			    }
			    result = count;
		     }
		     return result;
	    }

	    public virtual int getSize()
	    {
		    int count;
		    int result;
		    lock (this) {
			    checkOpen();
			    
			    count = 0;
			    foreach (Object o in records) {
				    if (o != null) {
					    count += ((sbyte[]) o).Length;
				    }
			    }
			    result = count + (getNumRecords() << 4);
		    }
		    return result;
	    }

	    public virtual int getSizeAvailable()
	    {
		    int _sa;
		    lock (this) {
			    checkOpen();
			    
			    _sa = 100;
		    }
		    return _sa;
	    }

	    public virtual int getVersion()
	    {
		    int _v;
		    lock (this) {
			    checkOpen();
			    
			    _v = version;
		    }
		    return _v;
	    }

	    public static void deleteRecordStore(string recordStoreName)
	    {
		    lock(typeof(RecordStore)) {
			    lock (stores) {
				    foreach (RecordStore rs in stores) {
					if (rs.getName().Equals(recordStoreName)) 
					{
		                  			throw new RecordStoreException("RecordStore still open");
					}
				    }
			    }
			
			    FileRecordStore _ds = getDS(recordStoreName, false);
			    _ds.delete();
		    }
	    }

	    public static RecordStore openRecordStore(string recordStoreName, bool createIfNecessary)
	    {
		    RecordStore _rs;
		    lock(typeof(RecordStore)) {
			    _rs = getRecordStore(recordStoreName, createIfNecessary);
		    }
		    return _rs;
	    }

	    public virtual void removeRecordListener(RecordListener listener)
	    {
		    lock (this) {
			    if (listeners == null) {
				    return;
			    }
			    listeners.Remove(listener);
		    }
	    }

	    public virtual void setRecord(int recordId, sbyte[] newData, int offset, int numBytes)
	    {
		    checkOpen();

		    invokeChangeRecord(recordId);

		    recordId = checkTranstaleID(recordId);
		    
		    sbyte[] rec = new sbyte[numBytes];
		    Array.Copy(newData, offset, rec, 0, numBytes);
		    records[recordId] = rec;

		    modified();
	    }

	    internal static RecordStore getRecordStore(string name, bool create)
	    {
		    RecordStore _rs = null;
		    lock (stores) {
			    // Check to see if this recordstore is already open
			    foreach (RecordStore rs in stores) {
				    if (rs.getName().Equals(name)) {
					    rs.addRef();
					    _rs = rs;
					    break;
				    }
			    }
			    if (_rs == null) {
				    _rs = new RecordStore(name, create);
				    _rs.addRef();
				    stores.Add(_rs);
			    }
	    	}
	    	return _rs;
	    }

        public virtual sbyte[] getRecord(int recordId)
	    {
		    lock (this) {
			    checkOpen();
			
			    recordId = checkTranstaleID(recordId);
			
			    sbyte[] rec = (sbyte[]) records[recordId];

			    if (rec == null)
			    {
				    throw new InvalidRecordIDException();
			    }
			
			    if (rec.Length == 0)
			    {
				    return null;
			    } else {
				    sbyte[] data = new sbyte[rec.Length];
				    Array.Copy(rec, 0, data, 0, rec.Length);
				    return data;
			    }
		    }
	    }

	    public virtual int getRecord(int recordId, sbyte[] buffer, int offset)
	    {
		    int _bytes;
		    lock (this) {
			    checkOpen();
			
			    sbyte[] rec = getRecord(recordId);
			    if (rec == null) rec = new sbyte[0];
			    Array.Copy(rec, 0, buffer, offset, rec.Length);
			    _bytes = rec.Length;
		    }
		    return _bytes;
	    }

	    public virtual int getRecordSize(int recordId)
	    {
		    int _rs;
		    lock (this) {
			    checkOpen();

			    recordId = checkTranstaleID(recordId);
			
			    sbyte[] rec = (sbyte[]) records[recordId];
			    _rs = rec.Length;

		    }
		    return _rs;
	    }

	    internal virtual List<int> getRecordIDS(RecordFilter filter)
	    {
		    List<int> v;
		    List<int> result;
		    lock (this) {
			    v = new List<int>();
			    for (int i = 0; i < records.Count; i++) {
				    if (records[i] != null) {
					    if (filter == null) {
						    v.Add(i+firstRecID);
					    }
					    else if (filter.matches((sbyte []) records[i])) {
						    v.Add(i+firstRecID);
					    }
				    }
			    }
			    result = v;
		    }
		    return result;
	    }

	    public static String[] listRecordStores()
	    {
		    IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication();
		    string[] retVal = file.GetFileNames("*.rms");
		    for (int i = 0; i < retVal.Length; ++i) {
			    int x = retVal[i].LastIndexOf(".rms");
			    if (x != -1) {
				    retVal[i] = retVal[i].Remove(x);
			    }
		    }
		    return (String[]) retVal;
	    }
	    
		
	}
}
