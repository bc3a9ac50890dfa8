/*
 * Walks a list of record IDs taken from a record store, optionally filtered and sorted, using a
 * cursor that can step forward or backward. The constructor opens the store again by name, builds
 * the ID list, moves the cursor to before the first entry, and then applies the keep-updated
 * setting. When kept updated, the object registers itself as a record listener and edits the ID
 * list as records are added or deleted, instead of rebuilding it. destroy clears the filter and
 * comparator, unregisters the listener and closes the store.
 */
using System.Collections.Generic;

namespace evdelix.javax.microedition.rms
{
    internal class RecordStoreEnumerationImpl : RecordEnumeration, RecordListener
    {
        private RecordFilter filter;

        private RecordComparator comparator;

        private RecordStore store;

        private bool isKeepUpdated;

        /// <summary>
        /// Record IDs in enumeration order; position indexes into this list, with -1 meaning before
        /// the first entry.
        /// </summary>
        private volatile List<int> recIDS;

        private int position;

        public RecordStoreEnumerationImpl(RecordStore store, RecordFilter filter, RecordComparator comparator, bool keepUpdated)
        {
            this.store = store;

            try
            {
                // Errors are ignored here; destroy later calls closeRecordStore on the same store.
                RecordStore.openRecordStore(store.getName(), false);
            }
            catch (RecordStoreException)
            {

            }

            this.filter = filter;
            this.comparator = comparator;

            // rebuild must run before keepUpdated, because rebuild returns early once
            // isKeepUpdated is true.
            rebuild();
            reset();

            this.keepUpdated(keepUpdated);
        }

        public virtual bool isKeptUpdated()
        {
            return isKeepUpdated;
        }

        public virtual bool hasNextElement()
        {
            return position + 1 < recIDS.Count;
        }

        public virtual void keepUpdated(bool b)
        {
            // The list is rebuilt only when switching from false to true, and before the flag is
            // set, since rebuild does nothing while the flag is true.
            if (!isKeepUpdated)
            {
                if (b)
                {
                    rebuild();
                }
            }

            isKeepUpdated = b;

            if (isKeepUpdated)
            {
                store.addRecordListener(this);
            }
            else
            {
                store.removeRecordListener(this);
            }
        }

        public virtual void reset()
        {
            position = -1;
        }

        public virtual void rebuild()
        {
            // While kept updated, the listener callbacks maintain the list, so rebuild leaves it
            // unchanged.
            if (store == null || isKeepUpdated)
            {
                return;
            }

            recIDS = store.getRecordIDS(filter);

            if (comparator != null)
            {
                // Each comparison fetches both records, so the comparator compares record data
                // rather than IDs.
                recIDS.Sort((id1, id2) => comparator.compare(store.getRecord(id1), store.getRecord(id2)));
            }
        }

        public virtual int previousRecordId()
        {
            // Position 0 means the first entry was already returned. From -1 the cursor wraps to
            // the last entry; with 3 IDs, position becomes 2.
            if (position == 0 || recIDS.Count == 0)
            {
                throw new InvalidRecordIDException();
            }

            if (position <= -1)
            {
                position = recIDS.Count - 1;
            }
            else
            {
                position--;
            }

            return recIDS[position];
        }

        public virtual sbyte [] previousRecord()
        {
            checkOpen();

            return store.getRecord(previousRecordId());
        }

        public virtual int numRecords()
        {
            if (recIDS != null)
            {
                return recIDS.Count;
            }

            // A return of -1 means the list was never built, for example when store was null at
            // construction.
            return -1;
        }

        public virtual int nextRecordId()
        {
            // With 3 IDs, a call is allowed only while position is at most 1; from -1, the first
            // call returns index 0.
            if (position >= recIDS.Count - 1)
            {
                throw new InvalidRecordIDException();
            }

            if (position == -1)
            {
                position = 0;
            }
            else
            {
                position++;
            }

            return recIDS[position];
        }

        public virtual sbyte [] nextRecord()
        {
            checkOpen();

            return store.getRecord(nextRecordId());
        }

        public virtual bool hasPreviousElement()
        {
            return position - 1 >= 0;
        }

        public virtual void destroy()
        {
            filter = null;
            comparator = null;

            // This runs before store is set to null, because keepUpdated calls methods on store.
            this.keepUpdated(false);

            if (store != null)
            {
                try
                {
                    store.closeRecordStore();
                }
                catch (RecordStoreException)
                {
                }
            }
            
            store = null;
        }

        public virtual void recordDeleted(RecordStore recordStore, int ID)
        {
            if (!isKeepUpdated)
            {
                return;
            }

            // Removes the matching ID value, not an index.
            recIDS.Remove(ID);
        }

        public virtual void recordChanged(RecordStore recordStore, int ID)
        {
        }

        public virtual void recordAdded(RecordStore recordStore, int ID)
        {
            if (!isKeepUpdated)
            {
                return;
            }

            if (filter != null)
            {
                // If getRecord throws, rec stays null and filter.matches receives null.
                sbyte[] rec = null;
                try
                {
                    rec = store.getRecord(ID);
                }
                catch (RecordStoreException)
                {
                }

                if (!filter.matches(rec))
                {
                    return;
                }
            }

            // New IDs are appended at the end, and the comparator is not applied to them.
            recIDS.Add(ID);
        }

        private void checkOpen()
        {
            // store is null after destroy, or when the object was built with a null store.
            if (store == null)
            {
                throw new RecordStoreNotOpenException();
            }
        }
    }
}
