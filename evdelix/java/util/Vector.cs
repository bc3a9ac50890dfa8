/*
 * Java-style growable list backed by a List<Object>. Every operation forwards to that list, so its
 * index rules and exceptions apply, and elements() hands the list's enumerator to EnumerationImpl.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace evdelix.java.util
{
    public class Vector
    {
        private List<Object> _list;
        protected int capacityIncrement;
        protected int elementCount;
        protected Object[] elementData;

        public Vector()
        {
            _list = new List<Object>();
        }

        public Vector(int initialCapacity)
        {
            _list = new List<Object>(initialCapacity);
        }

        public Vector(int initialCapacity, int capacityIncrement)
        {
            _list = new List<Object>(initialCapacity);
            this.capacityIncrement = capacityIncrement;
        }

        public void addElement(Object obj)
        {
            _list.Add(obj);
        }

        public int capacity()
        {
            return _list.Capacity;
        }

        public bool contains(Object elem)
        {
            return _list.Contains(elem);
        }

        /// <summary>
        /// Copies only as many elements as both the list and the array hold: four elements into a
        /// length-3 array copies the first three, and a null array is ignored.
        /// </summary>
        public void copyInto(Object[] anArray)
        {
            if (anArray != null)
                _list.CopyTo(0, anArray, 0, Math.Min(_list.Count, anArray.Length));
        }

        public Object elementAt(int index)
        {
            return _list[index];
        }

        /// <summary>
        /// The enumeration reads the first element now; changing the vector afterwards makes the
        /// List enumerator throw on its next advance.
        /// </summary>
        public Enumeration elements()
        {
            return new EnumerationImpl(_list.GetEnumerator());
        }

        /// <summary>
        /// Only grows the capacity; a smaller request leaves it unchanged.
        /// </summary>
        public void ensureCapacity(int minCapacity)
        {
            if (minCapacity > _list.Capacity)
                _list.Capacity = minCapacity;
        }

        /// <summary>
        /// Enumerable.First here and Last in lastElement throw InvalidOperationException on an
        /// empty vector.
        /// </summary>
        public Object firstElement()
        {
            return _list.First();
        }

        public int indexOf(Object elem)
        {
            return _list.IndexOf(elem);
        }

        /// <summary>
        /// Searches forward from index to the end, and returns -1 when the element is absent.
        /// </summary>
        public int indexOf(Object elem, int index)
        {
            return _list.IndexOf(elem, index);
        }

        public void insertElementAt(Object obj, int index)
        {
            _list.Insert(index, obj);
        }

        public bool isEmpty()
        {
            return _list.Count == 0;
        }

        public Object lastElement()
        {
            return _list.Last();
        }

        public int lastIndexOf(Object elem)
        {
            return _list.LastIndexOf(elem);
        }

        /// <summary>
        /// Searches backward from index toward the start.
        /// </summary>
        public int lastIndexOf(Object elem, int index)
        {
            return _list.LastIndexOf(elem, index);
        }

        public void removeAllElements()
        {
            _list.Clear();
        }

        public bool removeElement(Object obj)
        {
            return _list.Remove(obj);
        }

        public void removeElementAt(int index)
        {
            _list.RemoveAt(index);
        }

        public void setElementAt(Object obj, int index)
        {
            _list[index] = obj;
        }

        /// <summary>
        /// Pads with nulls or truncates: [a,b,c] with newSize 5 becomes [a,b,c,null,null], and with
        /// newSize 2 becomes [a,b].
        /// </summary>
        public void setSize(int newSize)
        {
            int count = _list.Count;
            if (count > 0)
            {
                Object[] items = new Object[newSize];
                _list.CopyTo(0, items, 0, Math.Min(count, newSize));
                _list.Clear();
                _list = new List<Object>(newSize);
                for (int i = 0; i < newSize; i++)
                {
                    if (i < count)
                        _list.Add(items[i]);
                    else
                        _list.Add(null);
                }
                return;
            }

            // An empty list just gets newSize nulls appended.
            for (int i = 0; i < newSize; i++)
                _list.Add(null);
        }

        public int size()
        {
            return _list.Count;
        }

        /// <summary>
        /// List.ToString gives the list's type name, not its elements.
        /// </summary>
        public String toString()
        {
            return _list.ToString();
        }

        public void trimToSize()
        {
            // TrimExcess leaves capacity alone when the list already fills most of it.
            _list.TrimExcess();
        }
    }
}
