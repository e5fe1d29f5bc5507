/*
 * Holds a growable run of values in a single array rented from the shared ArrayPool, with a start
 * offset so that values can be dropped from the front without copying. The live values sit at
 * data[startIndex .. startIndex + size). Append grows the array by doubling when the tail runs
 * out, and Reserve, Clear and PrepareFor reallocate the array or compact the run back to index 0.
 * Replaced arrays are returned to the pool, and Dispose returns the last one.
 */
using System;
using System.Buffers;
using System.Linq;

namespace torneTec.SignalStream.Internal
{
    public class DynamicBuffer<T> : IDisposable
    {
        public DynamicBuffer()
        {
            size = 0;
            data = ArrayPool<T>.Shared.Rent(Granularity);
        }

        public DynamicBuffer(int initialSize)
        {
            // Rounds the requested size up to a multiple of Granularity, e.g. 10 becomes 3 * 4 =
            // 12. The buffer then reports a size of 10, and those elements hold whatever the
            // rented array contained.
            var actualSize = (int)(initialSize / Granularity + (initialSize % Granularity == 0 ? 0 : 1)) * Granularity;

            size = initialSize;
            data = ArrayPool<T>.Shared.Rent(actualSize);
        }

        public DynamicBuffer(int initialSize, int initialCapacity)
        {
            // A capacity smaller than the size is replaced by the size rounded up to a multiple of
            // 4; otherwise the given capacity is rented as is.
            initialCapacity = initialSize > initialCapacity
                ? (int)(initialSize / Granularity + (initialSize % Granularity == 0 ? 0 : 1)) * Granularity
                : initialCapacity;


            size = initialSize;
            data = ArrayPool<T>.Shared.Rent(initialCapacity);
        }

        public DynamicBuffer(params T[] initialValues)
            : this(new ReadOnlySpan<T>(initialValues))
        {
        }

        public DynamicBuffer(ReadOnlySpan<T> initialValues)
        {
            this.size = initialValues.Length;

            // Uses the same rounding as above. Capacity reports the actual rented array length,
            // which may exceed this request.
            var actualSize = (int)(size / Granularity + (size % Granularity == 0 ? 0 : 1)) * Granularity;
            data = ArrayPool<T>.Shared.Rent(actualSize);

            var span = new Span<T>(data, 0, size);
            initialValues.CopyTo(span);
        }

        public int Capacity
        {
            get { return data.Length; }
        }

        public int Size
        {
            get { return size; }
        }

        public Memory<T> Data
        {
            // Aliases the internal array rather than copying it, so the view only reflects the
            // buffer until the next call that swaps the array.
            get { return new Memory<T>(data, startIndex, size); }
        }

        public T this[int index]
        {
            get
            {
                // Indices are relative to the first live value, not to the array.
                if (index >= 0 && index < size)
                    return data[startIndex + index];
                else
                    throw new IndexOutOfRangeException();
            }

            set
            {
                if (index >= 0 && index < size)
                    data[startIndex + index] = value;
                else
                    throw new IndexOutOfRangeException();
            }
        }

        public void Append(params T[] newValues)
            => Append(new ReadOnlySpan<T>(newValues));

        public void Append(ReadOnlySpan<T> newValues)
        {
            // May swap in a larger array and reset startIndex, so the slice below must be taken
            // afterwards.
            EnsureCapacity(newValues.Length);

            var sliceInBuffer = new Span<T>(data, size + startIndex, newValues.Length);
            newValues.CopyTo(sliceInBuffer);

            size += newValues.Length;
        }

        public void RemoveFront(int numberOfValues)
        {
            if (numberOfValues >= 0)
            {
                // Only the offset moves; dropped values remain in the array until they are
                // overwritten.
                this.startIndex += numberOfValues;
                this.size -= numberOfValues;

                // Removing more than the buffer holds, e.g. 5 from a size of 3, leaves an empty
                // buffer at offset 0 instead of a negative size.
                if (this.size < 0 || this.startIndex > data.Length)
                {
                    this.startIndex = 0;
                    this.size = 0;
                }
            }
            else
                throw new ArgumentOutOfRangeException("numberOfValues", "Value must lie within [0,int.Max]");
        }

        /// <summary>
        /// Without an argument the array is kept and only emptied. With an argument, Reserve drops
        /// the content and grows the array if needed.
        /// </summary>
        public void Clear(int? reallocateTo = null)
        {
            if (reallocateTo.HasValue)
                Reserve(reallocateTo.Value, false);
            else
            {
                this.size = 0;
                this.startIndex = 0;
            }
        }

        public void Reserve(int newCapacity, bool retainContent = false)
        {
            var newSize = this.size;

            if (newCapacity > data.Length)
            {
                T[] newData = ArrayPool<T>.Shared.Rent(newCapacity);

                if (retainContent)
                {
                    // Copies at most newCapacity live values, so reserving less than the current
                    // size with retention truncates the content.
                    newSize = new[] { newCapacity, data.Length, newSize }.Min();

                    var retainedSlice = new Span<T>(data, this.startIndex, newSize);
                    var buffer = new Span<T>(newData);

                    retainedSlice.CopyTo(buffer);
                }
                else
                    newSize = 0;

                if (data != null)
                    ArrayPool<T>.Shared.Return(data, false);

                data = newData;
            }
            else if (retainContent)
            {
                // When no growth is needed, retention moves the live run down to index 0 in place;
                // Span.CopyTo handles the overlapping ranges.
                newSize = new[] { newCapacity, data.Length, newSize }.Min();

                var retainedSlice = new Span<T>(data, this.startIndex, newSize);
                var buffer = new Span<T>(data);

                retainedSlice.CopyTo(buffer);
            }
            else
                newSize = 0;

            // Every path ends with the content starting at index 0.
            this.size = newSize;
            this.startIndex = 0;
        }

        public void PrepareFor(int numberOfAdditionalElements)
        {
            // When this test holds, Reserve is called with retention for the current size plus the
            // new elements. That call either rents a larger array or compacts the run to index 0.
            if (startIndex + this.size + numberOfAdditionalElements > this.data.Length - this.startIndex)
                this.Reserve(this.size + numberOfAdditionalElements, true);
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes a second Dispose a no-op, so the array is returned to the pool
            // only once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (data != null)
                    {
                        ArrayPool<T>.Shared.Return(data, false);
                        data = null;
                    }
                }

                disposedValue = true;
            }
        }

        #endregion

        #region Private Implementation

        private const int Granularity = 4;
        private int startIndex;

        private void EnsureCapacity(int additionalRequirement)
        {
            // Free space counts only the tail after startIndex; front space freed by RemoveFront
            // is not reused here.
            if (this.data.Length - this.startIndex < (this.size + additionalRequirement))
            {
                // Doubles from twice the current length (at least 4) until the run fits. For
                // example, length 4 holding 4 values plus 5 more gives 8, then 16.
                int size = Math.Max(this.data.Length * 2, Granularity);
                while (size < (this.size + additionalRequirement))
                    size *= 2;

                var newData = ArrayPool<T>.Shared.Rent(size);

                // Only the live range is copied, to the start of the new array, which is why
                // startIndex becomes 0.
                var allocatedSlice = new Span<T>(this.data, startIndex, this.size);
                var newDataSlice = new Span<T>(newData, 0, this.size);
                allocatedSlice.CopyTo(newDataSlice);

                if (data != null)
                    ArrayPool<T>.Shared.Return(data, false);

                this.data = newData;
                this.startIndex = 0;
            }
        }

        private T[] data;
        private int size;
        private bool disposedValue = false; // To detect redundant calls

        #endregion
    }
}
