/*
 * Wraps System.Random behind Java-style methods; every value comes from the one wrapped generator,
 * which setSeed replaces.
 */
using System;

namespace evdelix.java.util
{
    public class Random
    {
        private System.Random random;

        public Random()
        {
            random = new System.Random();
        }

        public Random(long seed)
        {
            // The cast keeps only the low 32 bits, so seeds 5 and 0x100000005 give the same
            // sequence.
            random = new System.Random((int)seed);
        }

        public double nextDouble()
        {
            return random.NextDouble();
        }

        public float nextFloat()
        {
            return (float)random.NextDouble();
        }

        public int nextInt()
        {
            // One Next() call picks the sign by its low bit and a second call gives the magnitude,
            // so results run from -(int.MaxValue-1) to int.MaxValue-1.
            if ((random.Next() & 1) != 0)
                return random.Next();
            return -random.Next();
        }

        public int nextInt(int n)
        {
            return random.Next() % n;
        }

        public long nextLong()
        {
            long high = (long)random.Next() << 32;
            long low = random.Next();
            long value = high | low;
            if ((random.Next() & 1) != 0)
                return value;
            return -value;
        }

        public void setSeed(long seed)
        {
            random = new System.Random((int)seed);
        }
    }
}
