/*
 * Emulates the Java Hashtable API on top of a Dictionary keyed and valued by Object. Lookups, put
 * and remove return null for an absent key instead of throwing, and keys and elements hand out
 * enumerations over the dictionary's live collections.
 */
using System;
using System.Collections.Generic;

namespace evdelix.java.util
{
    public class Hashtable
    {
        private Dictionary<Object, Object> _dictionary;

        public Hashtable()
        {
            _dictionary = new Dictionary<Object, Object>();
        }

        public Hashtable(int initialCapacity)
        {
            _dictionary = new Dictionary<Object, Object>(initialCapacity);
        }

        public void clear()
        {
            _dictionary.Clear();
        }

        public bool contains(Object value)
        {
            return _dictionary.ContainsValue(value);
        }

        public bool containsKey(Object key)
        {
            return _dictionary.ContainsKey(key);
        }

        public Enumeration elements()
        {
            return new EnumerationImpl(_dictionary.Values.GetEnumerator());
        }

        /// <summary>
        /// The indexer throws for a missing or null key, and catching that turns both into null, so
        /// a stored null value and an absent key look the same.
        /// </summary>
        public Object get_Renamed(Object key)
        {
            try
            {
                return _dictionary[key];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool isEmpty()
        {
            return _dictionary.Count == 0;
        }

        public Enumeration keys()
        {
            return new EnumerationImpl(_dictionary.Keys.GetEnumerator());
        }

        /// <summary>
        /// Returns the previous value or null; a null key passes the lookup but throws when
        /// assigned.
        /// </summary>
        public Object put(Object key, Object value)
        {
            Object _result = get_Renamed(key);
            _dictionary[key] = value;
            if (_result == null)
            {
                return null;
            }
            return _result;
        }

        protected void rehash()
        {
            //You don't need rehashing on C#
        }

        public Object remove(object key)
        {
            if (_dictionary.ContainsKey(key))
            {
                object _result = _dictionary[key];
                _dictionary.Remove(key);
                return _result;
            }
            return null;
        }

        public int size()
        {
            return _dictionary.Count;
        }
        public string toString()
        {
            // Dictionary does not override ToString, so this gives the type name, not the entries.
            return (string)_dictionary.ToString();
        }

    }
}
