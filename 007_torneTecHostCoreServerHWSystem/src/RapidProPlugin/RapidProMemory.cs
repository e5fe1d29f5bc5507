/*
 * Holds a fixed array of memory blocks for counting, indexing and enumeration, where each block
 * carries a slot, a start address, a region and byte content. RapidProMemoryWrapper builds these
 * objects from, and unpacks them into, the HWSystem-level block type. The array is stored by
 * reference, so later changes to it show through every member.
 */
using System;
using System.Collections;
using System.Diagnostics;
using torneTec.HostCoreServer.HWSystem.Frame;
using System.Runtime.CompilerServices;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin {
    public class RapidProMemory : IEnumerable, IHardwareDescription {
        private readonly RapidProMemoryBlock[] memoryBlocks;

        /// <summary>
        /// RapidProMemoryWrapper.Convert never passes null here; for null input it returns null
        /// instead of building an instance.
        /// </summary>
        public RapidProMemory(RapidProMemoryBlock[] memoryBlocks) {
            this.memoryBlocks = memoryBlocks;
        }

        /// <summary>
        /// Explicit implementation, so foreach yields the blocks in array order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return memoryBlocks.GetEnumerator();
        }

        public int Length
        {
            get 
            { 
                return memoryBlocks.Length; 
            }
        }

        /// <summary>
        /// Read-only; an index outside 0 to Length-1 throws IndexOutOfRangeException from the
        /// array.
        /// </summary>
        public RapidProMemoryBlock this[int index] 
        {
            get
            {
                return memoryBlocks[index];
            }
        }
    }

    /// <summary>
    /// The uint Start property is not CLS-compliant; all four properties are plain get/set with no
    /// checks, so Content may be null.
    /// </summary>
    [CLSCompliant(false)]
    public class RapidProMemoryBlock {

        #region Public Properties

        public byte[] Content {
            [DebuggerStepThrough]
            get { 
                return content;
            }
            [DebuggerStepThrough]
            set {
                content = value;
            }
        }

        public RapidProMemoryRegion Region {
            [DebuggerStepThrough]
            get { 
                return region;
            }
            [DebuggerStepThrough]
            set {
                region = value;
            }
        }

        public Byte Slot {
            get { 
                return slot;
            }
            set {
                slot = value;
            }
        }

        public uint Start {
            [DebuggerStepThrough]
            get { 
                return start;
            }
            [DebuggerStepThrough]
            set {
                start = value;
            }
        }
        #endregion

        #region Private Fields
        private byte[] content;
        private RapidProMemoryRegion region;
        private byte slot;
        private uint start;
        #endregion

    }
}
