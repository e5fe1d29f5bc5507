/*
 * Pairs a byte array with its location (slot, region, start address) and offers static helpers
 * that search an array of such blocks for an exact location match. Each helper walks the array in
 * order and acts on the first block whose Slot, Region and Start all equal the requested values.
 * The overloads that take a location object unpack it and delegate to the overloads that take
 * separate values. The Slot, Region and Start properties read and write through the stored
 * location object, and cell writes change the block's Content array in place.
 */
namespace torneTec.HostCoreServer.HWSystem
{
    using System;



    /// <summary>
    /// Repraesentiert einen Speicherbereich auf einem DS1006
    /// </summary>
    [CLSCompliant(false)]
    public class RapidProMemoryBlock
    {

        /// <summary>
        /// Backing store for Slot, Region and Start; when set by the second constructor or the
        /// Location setter, this is the caller's own instance, so changes through either side are
        /// visible to both.
        /// </summary>
        private RapidProMemoryBlockLocation location;

        private byte[] content;

        /// <summary>
        /// Builds a new location object, so a block made this way shares its location with no other
        /// holder.
        /// </summary>
        public RapidProMemoryBlock(byte slot, RapidProMemoryRegion region, uint start, byte[] content)
        {
            this.location = new RapidProMemoryBlockLocation(slot, region, start);
            this.content = content;
        }

        public RapidProMemoryBlock(RapidProMemoryBlockLocation location, byte[] content)
        {
            this.location = location;
            this.content = content;
        }

        #region Operations

        /// <summary>
        /// Delegates to the overload that takes separate values; it returns true as soon as any
        /// block matches all three location values.
        /// </summary>
        public static bool FindMemoryBlock(RapidProMemoryBlock[] rapidProMem, RapidProMemoryBlockLocation location)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            return FindMemoryBlock(rapidProMem, location.Slot, location.Region, location.Start);
        }

        public static bool FindMemoryBlock(RapidProMemoryBlock[] rapidProMem, byte slot, RapidProMemoryRegion region, uint startAddress)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            // Only an exact start address counts, so an address inside a block's range is not
            // found: a block starting at 256 with 16 bytes of content does not match a query for
            // start 260.
            foreach (RapidProMemoryBlock rapidProMemBlock in rapidProMem)
            {
                if ((rapidProMemBlock.Slot == slot) && (rapidProMemBlock.Region == region) && (rapidProMemBlock.Start == startAddress))
                {
                    return true;
                }
            }
            return false;
        }

        public static RapidProMemoryBlock ReadMemoryBlock(RapidProMemoryBlock[] rapidProMem, RapidProMemoryBlockLocation location)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            if (location == null)
            {
                throw new ArgumentNullException("location", "Array was null");
            }
            return ReadMemoryBlock(rapidProMem, location.Slot, location.Region, location.Start);
        }

        /// <summary>
        /// Returns the first matching block itself, not a copy, or null when no block matches.
        /// </summary>
        public static RapidProMemoryBlock ReadMemoryBlock(RapidProMemoryBlock[] rapidProMem, byte slot, RapidProMemoryRegion region, uint startAddress)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            foreach (RapidProMemoryBlock rapidProMemBlock in rapidProMem)
            {
                if ((rapidProMemBlock.Slot == slot) && (rapidProMemBlock.Region == region) && (rapidProMemBlock.Start == startAddress))
                {
                    return rapidProMemBlock;
                }
            }
            return null;
        }

        public static bool ReadMemoryBlockCell(RapidProMemoryBlock[] rapidProMem, RapidProMemoryBlockLocation location, uint cellIndex, out byte content)
        {
            return ReadMemoryBlockCell(rapidProMem, location.Slot, location.Region, location.Start, cellIndex, out content);
        }

        public static bool ReadMemoryBlockCell(RapidProMemoryBlock[] rapidProMem, byte slot, RapidProMemoryRegion region, uint startAddress, uint cellIndex, out byte content)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            // Set to 0 before the search so the out value is 0 whenever false is returned.
            content = 0;
            foreach (RapidProMemoryBlock rapidProMemBlock in rapidProMem)
            {
                if ((rapidProMemBlock.Slot == slot) && (rapidProMemBlock.Region == region) && (rapidProMemBlock.Start == startAddress))
                {
                    // A matching block that is too short is skipped, and the search moves on to
                    // later blocks with the same location: with 4 bytes of content, cellIndex 3
                    // returns the last byte, while cellIndex 4 looks further.
                    if (rapidProMemBlock.Content.Length > cellIndex)
                    {
                        content = rapidProMemBlock.Content[cellIndex];
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool WriteMemoryBlockCell(ref RapidProMemoryBlock[] rapidProMem, RapidProMemoryBlockLocation location, uint cellIndex, byte cellContent)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            return WriteMemoryBlockCell(ref rapidProMem, location.Slot, location.Region, location.Start, cellIndex, cellContent);
        }

        public static bool WriteMemoryBlockCell(ref RapidProMemoryBlock[] rapidProMem, byte slot, RapidProMemoryRegion region, uint startAddress, uint cellIndex, byte cellContent)
        {
            if (rapidProMem == null)
            {
                throw new ArgumentNullException("rapidProMem", "Array was null");
            }
            // Only the first matching block is written; an index at or beyond its Content length
            // throws IndexOutOfRangeException from the array access instead of returning false.
            for (int i = 0; i < rapidProMem.Length; i++)
            {
                if (rapidProMem[i].Slot == slot && rapidProMem[i].Region == region && rapidProMem[i].Start == startAddress)
                {
                    // der Speicherblock koennte anders zugewiesen werden. 
                    // Aber das Array-Objekt wird nur hier wirksam manipuliert.
                    rapidProMem[i].Content[cellIndex] = cellContent;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Writes into the shared location object, so every block or caller holding the same
        /// RapidProMemoryBlockLocation sees the new slot; Region and Start behave the same way.
        /// </summary>
        public byte Slot
        {
            get
            {
                return this.location.Slot;
            }
            set
            {
                this.location.Slot = value;
            }
        }

        public RapidProMemoryRegion Region
        {
            get
            {
                return this.location.Region;
            }
            set
            {
                this.location.Region = value;
            }
        }

        public uint Start
        {
            get
            {
                return this.location.Start;
            }
            set
            {
                this.location.Start = value;
            }
        }

        public RapidProMemoryBlockLocation Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        /// <summary>
        /// Returns the array itself, so callers that edit it change this block's contents directly,
        /// as WriteMemoryBlockCell does.
        /// </summary>
        public byte[] Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
            }
        }
        #endregion
    }
}
