/*
 * Stores a growable list of ints in an array: mSize counts used slots and the array length is the
 * capacity. When the array fills, increaseSize grows it by mIncrement slots (10 by default); an
 * increment of -1 makes growth throw IndexOutOfRangeException instead. Reads and removals check
 * indices against mSize, not capacity. Clearing only resets the count, so old values stay in the
 * array until they are overwritten.
 */
namespace iPhoneUtil.util
{
    using System;

    public class intVector
    {
        private const bool DEBUG = true;
        private const int DEFAULT_INITIAL_CAPACITY = 10;
        private const int DEFAULT_INCREMENT = 10;
        private int[] mContents;
        private int mSize;
        /// <summary>
        /// Slots added per growth; -1 means a fixed capacity.
        /// </summary>
        private int mIncrement;

        public virtual bool Empty
        {
            get
            {
                return this.mSize == 0;
            }
        }

        public intVector()
        {
            this.mContents = new int[10];
            this.mIncrement = 10;
        }

        public intVector(int initial)
        {
            this.mContents = new int[initial];
            this.mIncrement = 10;
        }

        public intVector(int initial, int increment)
        {
            this.mContents = new int[initial];
            this.mIncrement = increment;
        }

        /// <summary>
        /// Shifts elements from index onward one slot right, then writes number. Callers must keep
        /// index between 0 and mSize, because the method does not check it. Example: [4,7] with
        /// add(1,9) gives [4,9,7].
        /// </summary>
        public virtual void add(int index, int number)
        {
            if (this.mSize == this.mContents.Length)
            {
                this.increaseSize();
            }
            for (int i = this.mSize; i >= index + 1; i--)
                this.mContents[i] = this.mContents[i - 1];
            this.mContents[index] = number;
            this.mSize++;
        }

        /// <summary>
        /// Grows once at most one free slot remains, so this method never fills the last array
        /// slot. With capacity 10 and size 9, the array grows to 20 before slot 9 is written.
        /// </summary>
        public virtual void add(int number)
        {
            if (this.mSize >= this.mContents.Length - 1)
            {
                this.increaseSize();
            }
            this.mContents[this.mSize++] = number;
        }

        public virtual void addElement(int number)
        {
            this.add(number);
        }

        /// <summary>
        /// Returns the array length; the argument is not used.
        /// </summary>
        public virtual int capacity(int number)
        {
            return this.mContents.Length;
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public virtual int clear(int number)
        {
            this.mSize = 0;
            return this.mSize;
        }

        public virtual bool contains(int number)
        {
            for (int i = 0; i < this.mSize; i++)
            {
                if (this.mContents[i] == number)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reallocates to exactly the larger of minCapacity and the current count, so capacity can
        /// also shrink. With size 3 and capacity 20, ensureCapacity(5) leaves capacity 5.
        /// </summary>
        public virtual void ensureCapacity(int minCapacity)
        {
            int num = Math.Max(minCapacity, this.mSize);
            int[] array = new int[num];
            System.Array.Copy(this.mContents, 0, array, 0, this.mSize);
            this.mContents = array;
        }

        public virtual int elementAt(int index)
        {
            if (index < 0 || index >= this.mSize)
            {
                throw new IndexOutOfRangeException();
            }
            return this.mContents[index];
        }

        /// <summary>
        /// The argument order is the reverse of add(index, number).
        /// </summary>
        public virtual void insertElementAt(int number, int index)
        {
            this.add(index, number);
        }

        public virtual int firstElement()
        {
            if (this.mSize == 0)
            {
                throw new IndexOutOfRangeException();
            }
            return this.mContents[0];
        }

        /// <summary>
        /// Behaves the same as elementAt.
        /// </summary>
        public virtual int get_Renamed(int index)
        {
            if (index < 0 || index >= this.mSize)
            {
                throw new IndexOutOfRangeException();
            }
            return this.mContents[index];
        }

        /// <summary>
        /// Shifts later elements one slot left; the old last slot keeps its value beyond mSize.
        /// </summary>
        public virtual void removeElementAt(int index)
        {
            if (index < 0 || index >= this.mSize)
            {
                throw new IndexOutOfRangeException();
            }
            for (int i = index; i < this.mSize - 1; i++)
            {
                this.mContents[i] = this.mContents[i + 1];
            }
            this.mSize--;
        }

        /// <summary>
        /// Removes only the first occurrence, and does nothing when the value is absent.
        /// </summary>
        public virtual void removeElement(int element)
        {
            int index = -1;
            for (int i = 0; i < this.mSize; i++)
            {
                if (this.mContents[i] == element)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                this.removeElementAt(index);
            }
        }

        public virtual void removeAllElements()
        {
            this.mSize = 0;
        }

        public virtual int size()
        {
            return this.mSize;
        }

        /// <summary>
        /// Copies only the mSize used elements into the larger array.
        /// </summary>
        private void increaseSize()
        {
            if (this.mIncrement == -1)
            {
                throw new IndexOutOfRangeException();
            }
            int[] array = new int[this.mContents.Length + this.mIncrement];
            System.Array.Copy(this.mContents, 0, array, 0, this.mSize);
            this.mContents = array;
        }
    }
}
