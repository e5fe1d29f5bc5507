/*
 * Flattens a multi-segment sequence into one array, and sums a sequence's length as a 64-bit
 * count.
 */
using System;
using System.Buffers;

namespace torneTec.SignalStream.Helper
{
    internal static class ReadOnlySequenceExtensions
    {
        public static T[] ToArray<T>(this ReadOnlySequence<T> seq)
        {
            ulong size = 0;
            foreach(var mem in seq)
            {
                size += (ulong)mem.Length;
            }

            // The work takes two passes: the first totals all segment lengths, and the second
            // copies each segment at its running offset. A total above int.MaxValue cannot fit one
            // array and throws instead.
            if (size <= int.MaxValue)
            {
                var ret = new T[size];

                int idx = 0;
                foreach (var mem in seq)
                {
                    mem.CopyTo(new Memory<T>(ret).Slice(idx, mem.Length));
                    idx += mem.Length;
                }

                return ret;
            }
            else
                throw new Exception();
        }

        public static ulong TotalLength<T>(this ReadOnlySequence<T> seq)
        {
            ulong ret = 0;
            foreach (var mem in seq)
            {
                ret += (ulong)mem.Length;
            }

            return ret;
        }
    }

}
