using System;
using System.Buffers;
using torneTec.SignalStream.Internal;

namespace torneTec.SignalStream.Helper
{
    /// <summary>
    /// Used to access the buffers within the <see cref="DynamicBufferAdvanced{T}"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class BufferSegment<T> : ReadOnlySequenceSegment<T>
    {
        /// <summary>
        /// Hides the protected base setters so the sequence builder can set Memory and Next from
        /// outside.
        /// </summary>
        public new ReadOnlyMemory<T> Memory
        {
            get { return base.Memory; }
            set { base.Memory = value; }
        }

        public new ReadOnlySequenceSegment<T> Next
        {
            get { return base.Next; }
            set { base.Next = value; }
        }
    }
}
