/*
 * Converts between an int bit mask and a bool array in which index 0 is the least significant bit.
 * For example, 5 corresponds to [true, false, true].
 */
using System;
using System.Collections;

namespace Common.Utilities
{
    public static class Masks
    {
        public static bool[] ParseMask(int mask)
        {
            // ParseMask always returns 32 entries, so -1 gives all true.
            BitArray bits = new BitArray(new[] { mask });
            var retn = new bool[bits.Count];
            bits.CopyTo(retn, 0);
            return retn;
        }

        public static int CreateMask(bool[] values)
        {
            var maskCount = values.Length;
            if (maskCount == 0)
                return 0;

            // Empty input gives 0, and more than 32 values throw ArgumentException.
            BitArray bits = new BitArray(maskCount);
            for (int i = 0; i < maskCount; i++)
            {
                bits[i] = values[i];
            }

            return IntFromBitArray(bits);
        }

        private static int IntFromBitArray(BitArray bitArray)
        {
            if (bitArray.Length > 32)
                throw new ArgumentException("bitArray length cannot be > 32");

            int[] array = new int[1];
            bitArray.CopyTo(array, 0);
            return array[0];
        }
    }
}
