/*
 * Holds a growable run of values spread across a list of pooled arrays, each requested at no more
 * than MAXBUFFERSIZE elements, so that very large runs need no single huge array. The run starts
 * at startIndex in the first array and continues from index 0 in each following array; size counts
 * its elements. Append and PrepareFor add arrays at the end through EnsureCapacity, RemoveFront
 * returns fully consumed leading arrays to the pool, and Reserve rebuilds the list. Data exposes
 * the run as a ReadOnlySequence over the arrays without copying.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using torneTec.SignalStream.Helper;

namespace torneTec.SignalStream.Internal
{
    public class DynamicBufferAdvanced<T> : IDisposable
    {
        /// <summary>
        /// 1024 * 1024 = 1,048,576 elements, the cap on each array length requested by growth and
        /// by Reserve.
        /// </summary>
        private const int MAXBUFFERSIZE = 1024 * 1024; // = 1 M

        public DynamicBufferAdvanced()
        {
            buffers = new List<T[]>();
            size = 0;
            startIndex = 0;
        }

        public DynamicBufferAdvanced(int initialSize)
        {
            buffers = new List<T[]>();
            // Always rounds up past initialSize to the next multiple of 32, e.g. 10 becomes 32 and
            // 64 becomes 96. Size is then set to this rounded count.
            var actualSize = (uint)(((initialSize / 32) + 1) * 32);
            if (actualSize > MAXBUFFERSIZE)
            {
                // Above the cap, ceil(actualSize / MAXBUFFERSIZE) full-size arrays are rented.
                var numberOfBuffers = (actualSize / MAXBUFFERSIZE) + ((actualSize % MAXBUFFERSIZE !=0) ? 1 : 0);

                for (int i = 0; i < numberOfBuffers; i++)
                {
                    buffers.Add(ArrayPool<T>.Shared.Rent(MAXBUFFERSIZE));
                }
            }
            else
                buffers.Add(ArrayPool<T>.Shared.Rent((int)actualSize));

            size = actualSize;
            startIndex = 0;
        }

        public DynamicBufferAdvanced(ReadOnlySpan<T> initialValues)
        {
            buffers = new List<T[]>();
            this.size = (ulong)initialValues.Length;
            // All initial values go into one array, whatever their count.
            var newBuffer = ArrayPool<T>.Shared.Rent(initialValues.Length);

            this.buffers.Add(newBuffer);
            this.startIndex = 0;

            initialValues.CopyTo(new Span<T>(newBuffer));
        }

        /// <summary>
        /// Sums the lengths of all arrays, including unused space before startIndex and after the
        /// content.
        /// </summary>
        public ulong Capacity
            => this.buffers.Aggregate(0UL, ArrayLengthAccumulator);

        public ulong Size
            => this.size;

        public ReadOnlySequence<T> Data
        {
            get
            {
                if (buffers.Count > 0)
                {
                    // The first segment starts at startIndex and holds either the whole run or the
                    // rest of the first array, whichever is shorter.
                    var currentLength = ((ulong)(this.buffers[0].Length - this.startIndex)) >= this.size
                            ? (int)this.size : this.buffers[0].Length - this.startIndex;
                    var firstSegment = new BufferSegment<T>()
                    {
                        Memory = new ReadOnlyMemory<T>(buffers[0])
                            .Slice(startIndex, currentLength)
                    };

                    var rem = this.size - (ulong)currentLength;

                    if (buffers.Count == 1)
                        return new ReadOnlySequence<T>(firstSegment, 0, firstSegment, firstSegment.Memory.Length);
                    else
                    {
                        var latestSegment = firstSegment; // necessary if more than one buffer is in use

                        BufferSegment<T> currentSegment = null;
                        for (int i = 1; i < buffers.Count; i++)
                        {
                            var currentBufferLength = (ulong)(buffers[i].Length);

                            // Each later array contributes up to the elements still left. For
                            // example, arrays of 8 and 8 with startIndex 3 and size 10 give
                            // segments of 5 and 5; arrays past the content give empty segments.
                            currentSegment = new BufferSegment<T>()
                            {
                                Memory = new ReadOnlyMemory<T>(buffers[i])
                                    .Slice(0, (int)(currentBufferLength > rem ? rem : currentBufferLength))
                            };

                            rem -= (ulong)currentSegment.Memory.Length; 

                            latestSegment.Next = currentSegment;
                            latestSegment = currentSegment ;
                        }

                        // The sequence ends at the last array's segment, so all arrays are chained
                        // even when the content ends earlier.
                        return new ReadOnlySequence<T>(firstSegment, 0, currentSegment, currentSegment.Memory.Length);
                    }
                }
                else
                {
                    return new ReadOnlySequence<T>();
                }
            }
        }

        /// <summary>
        /// Returns a reference, so callers can write elements in place.
        /// </summary>
        public ref T this[ulong index]
        {
            get
            {
                if (index < size && buffers.Count > 0)
                {
                    if (this.buffers.Count == 1)
                        return ref this.buffers[0][(int)((long)index + startIndex)];

                    ulong remainingIndex = index;
                    var bufferIndex = 0;
                    var internalStartIndex = startIndex;



                    // Walks the arrays, subtracting each one's usable length. With arrays of 8 and
                    // 8, startIndex 3 and index 6, the first array holds 5, leaving element 1 of
                    // the second array.
                    while (remainingIndex >= (uint)this.buffers[bufferIndex].Length - (uint)internalStartIndex)
                    {
                        remainingIndex -= (uint)this.buffers[bufferIndex].Length - (uint)internalStartIndex;
                        internalStartIndex = 0;
                        bufferIndex++;
                    }

                    return ref this.buffers[bufferIndex][(ulong)((long)remainingIndex + internalStartIndex)];
                }
                else
                    throw new IndexOutOfRangeException();
            }
        }

        public void Append(params T[] newValues)
            => this.Append(new ReadOnlySpan<T>(newValues));

        public void Append(ReadOnlySpan<T> newValues)
        {
            // Guarantees room for all new values after the run before the write position is
            // located.
            EnsureCapacity((ulong)newValues.Length);

            ulong remainingStartIndex = this.size;
            var bufferIndex = 0;
            var internalStartIndex = startIndex;

            // Finds the array and offset where the logical position size falls, using the same
            // walk as the indexer.
            while (remainingStartIndex >= (uint)this.buffers[bufferIndex].Length - (uint)internalStartIndex)
            {
                remainingStartIndex -= (ulong)this.buffers[bufferIndex].Length - (ulong)internalStartIndex;
                bufferIndex++;
                internalStartIndex = 0;
            }

            var currentBuffer = this.buffers[bufferIndex];
            var rest = currentBuffer.Length - (int)remainingStartIndex - internalStartIndex;
            if (rest >= newValues.Length)
            {
                newValues.CopyTo(new Span<T>(currentBuffer).Slice((int)remainingStartIndex + internalStartIndex, newValues.Length));
            }
            else
            {
                // Spills across arrays. With arrays of 8 and 8, size 6 and 5 new values, 2 go to
                // the end of the first array and the remaining 3 to the start of the second.
                var copiedSoFar = 0;
                while (copiedSoFar < newValues.Length)
                {
                    currentBuffer = this.buffers[bufferIndex];
                    var sourceSlice = newValues.Slice(copiedSoFar, rest);
                    sourceSlice.CopyTo(new Span<T>(currentBuffer).Slice((int)remainingStartIndex + internalStartIndex, rest));
                    bufferIndex++;
                    internalStartIndex = 0;
                    remainingStartIndex = 0;

                    copiedSoFar += rest;

                    if (bufferIndex >= buffers.Count)
                        break;

                    rest = (newValues.Length - copiedSoFar) < this.buffers[bufferIndex].Length ? newValues.Length - copiedSoFar : this.buffers[bufferIndex].Length;
                }
            }

            this.size += (ulong)newValues.Length;
        }

        public void RemoveFront(ulong numberOfValues)
        {
            // Requests beyond the content are clamped to size.
            numberOfValues = Math.Min(numberOfValues, size);

            ulong remainindNumberOfValues = numberOfValues;

            // Leading arrays whose remaining part is fully consumed are returned to the pool and
            // dropped. For example, arrays of 8 and 8 with startIndex 3, removing 6, drop the
            // first array (5 left in it) and set startIndex to 1.
            while (this.buffers.Count > 0 && ((ulong)this.buffers[0].Length - (ulong)startIndex <= remainindNumberOfValues))
            {
                remainindNumberOfValues -= ((ulong)this.buffers[0].Length - (ulong)startIndex);
                this.startIndex = 0;
                ArrayPool<T>.Shared.Return(this.buffers[0], false);
                this.buffers.RemoveAt(0);
            }

            // The leftover count only shifts startIndex inside the new first array.
            if (remainindNumberOfValues > 0)
                this.startIndex += (int)remainindNumberOfValues;

            this.size -= numberOfValues;
        }

        /// <summary>
        /// Without an argument the arrays are kept and only emptied. With an argument, Reserve
        /// rebuilds the list without content.
        /// </summary>
        public void Clear(ulong? reallocateTo = null)
        {
            if (reallocateTo.HasValue)
                Reserve(reallocateTo.Value, false);
            else
            {
                this.size = 0;
                this.startIndex = 0;
            }
        }

        public void Reserve(ulong newCapacity, bool retainContent = false)
        {
            // Old arrays are kept for copying only when content is retained.
            var helpList = new List<T[]>(buffers.Count);
            if (retainContent)
            {
                helpList.AddRange(buffers);
            }

            var oldStartIndex = this.startIndex;
            var remaining = this.size;
            this.buffers.Clear();
            this.startIndex = 0;
            this.size = 0;

            // Splits the new capacity into full-size arrays plus one remainder array, e.g.
            // 2,500,000 gives two arrays of 1,048,576 and one of 402,848.
            var rest = newCapacity % MAXBUFFERSIZE;
            var numberOfMaxDimBuffers = newCapacity / MAXBUFFERSIZE;

            for (ulong i = 0; i < numberOfMaxDimBuffers; i++)
                this.buffers.Add(ArrayPool<T>.Shared.Rent(MAXBUFFERSIZE));
            
            if (rest != 0)
                this.buffers.Add(ArrayPool<T>.Shared.Rent((int)rest));

            if (retainContent)
            {
                // Content is re-added through Append, so EnsureCapacity adds arrays if newCapacity
                // is smaller than the content. Each old array is returned to the pool once copied.
                foreach (var sourceArray in helpList)
                {
                    // Only the first old array is read from its old startIndex; later ones are
                    // read from index 0.
                    var count = (int)Math.Min(remaining, (ulong)(sourceArray.Length - oldStartIndex));
                    if (count > 0)
                        this.Append(new ReadOnlySpan<T>(sourceArray, oldStartIndex, count));
                    remaining -= (ulong)count;
                    oldStartIndex = 0;

                    ArrayPool<T>.Shared.Return(sourceArray, false);
                } 
            }
        }

        /// <summary>
        /// The argument is a number of additional elements to fit after the content, not a total
        /// capacity.
        /// </summary>
        public void PrepareFor(ulong requiredCapacity)
        {
            this.EnsureCapacity(requiredCapacity);
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var buffer in buffers)
                        ArrayPool<T>.Shared.Return(buffer, false);
                }

                disposedValue = true;
            }
        }

        #endregion

        #region Private Implementation
        private void EnsureCapacity(ulong requiredCapacity)
        {
            // Free space is what lies after the content: total length minus startIndex minus size.
            var available = this.Capacity - this.size - (ulong)this.startIndex;
            while (available < requiredCapacity)
            {
                // Each new array is twice the current size, or the requirement when the buffer is
                // empty, at least the requirement and at most MAXBUFFERSIZE. For example, size 100
                // needing 50 more with 20 free rents 200. When the cap applies, the loop keeps
                // adding arrays until the requirement fits.
                var currentSize = this.size != 0 ? this.size * 2 : requiredCapacity;
                currentSize = Math.Max(currentSize, requiredCapacity);

                currentSize = currentSize > MAXBUFFERSIZE ? MAXBUFFERSIZE : currentSize;

                var newData = ArrayPool<T>.Shared.Rent((int)currentSize);
                this.buffers.Add(newData);

                available = this.Capacity - this.size - (ulong)this.startIndex;
            }
        }

        /// <summary>
        /// Adds one array's length to a 64-bit running total; Capacity folds this over all arrays.
        /// </summary>
        private static readonly Func<ulong, T[], ulong> ArrayLengthAccumulator =
            (ulong acc, T[] a) => acc + (ulong)a.Length;

        private readonly List<T[]> buffers;
        private int startIndex;
        private ulong size;

        private bool disposedValue = false; // To detect redundant calls

        #endregion

    }
}
