/*
 * Adapts an IEnumerator<Object> to the Enumeration interface by reading one element ahead, so
 * hasMoreElements can answer without moving the enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace evdelix.java.util
{
    public class EnumerationImpl : Enumeration
    {
        public IEnumerator<Object> enumerator;
        public Object value;
        public Boolean hasNext;

        public EnumerationImpl(IEnumerator<Object> enumerator)
        {
            this.enumerator = enumerator;
            // Because of this priming, the first element is fetched at construction rather than at
            // the first nextElement call.
            this.hasNext = enumerator.MoveNext();
            this.value = enumerator.Current;
        }

        public Boolean hasMoreElements()
        {
            return hasNext;
        }

        public Object nextElement()
        {
            Object result = value;
            hasNext = enumerator.MoveNext();
            value = enumerator.Current;
            return result;
        }
    }
}
