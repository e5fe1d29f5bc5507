using System;
using torneTec.SignalStream.Exceptions;

namespace torneTec.SignalStream.Helper
{
    /// <summary>
    /// Represents a virtual range of samples
    /// </summary>
    internal struct SampleRange : IEquatable<SampleRange>
    {
        /// <summary>
        /// Half-open ranges are implied by Length = End - Begin, e.g. 3 to 7 gives 4; Begin equal
        /// to End is an empty range.
        /// </summary>
        public ulong Begin;
        public ulong End;

        /// <summary>
        /// Consturctor
        /// </summary>
        /// <param name="begin">Specifies the beginning of the SampleRange</param>
        /// <param name="end">Specifies the end of the SampleRange</param>
        /// <exception cref="InvalidSampleRangeException">Indicates that <paramref name="begin"/> was greater than <paramref name="end"/></exception>
        public SampleRange(ulong begin, ulong end)
        {
            if (begin <= end)
            {
                Begin = begin;
                End = end;
            }
            else
            {
                // The check guarantees Begin is never greater than End, so Length cannot
                // underflow.
                throw new InvalidSampleRangeException();
            }
        }

        public ulong Length => End - Begin;

        public bool Equals(SampleRange other)
        {
            return Begin == other.Begin && End == other.End;
        }
    }
}
