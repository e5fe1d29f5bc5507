namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using torneTec.HostCoreServer.DataModelFactory;

    /// <summary>
    /// Hintergrund:
    /// Datenaustausch zwischen Rapid-Pro (auf XScale) und C Code Prozessor wird ueber Shared memory geregelt.
    /// Die Technik ist noch beinflussst von DS1006. 
    /// Darueber hinaus sind Datenaustausche, die nur auf Rapid-Pro Prozessor von Interesse sind (z.B. Inventory-Daten), 
    /// ebenfalls bei den Shared-Memory-Bloecken vertreten.
    /// Die Adressen sind abstrakt.
    /// </summary>
    [CLSCompliant(false)]
    public class RapidProMemoryBlockLocation
    {
        /// <summary>
        /// Slot, in dem sich das DS1006-Modul befinden muss
        /// </summary>
        private byte slot;
        /// <summary>
        /// Region in den Shared-Memory-Bereich des Board-Controller.
        /// </summary>
        private RapidProMemoryRegion region;
        /// <summary>
        /// Start-Adresse im Shared-Memory Bereich des Board-Controller
        /// </summary>
        private uint start;

        #region Properties
        public byte Slot
        {
            get
            {
                return this.slot;
            }
            set
            {
                this.slot = value;
            }
        }

        public RapidProMemoryRegion Region
        {
            get
            {
                return this.region;
            }
            set
            {
                this.region = value;
            }
        }

        public uint Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default location is slot 0, start 0 in the SpecificReadWrite region.
        /// </summary>
        public RapidProMemoryBlockLocation()
        {
            this.slot = 0;
            this.region = RapidProMemoryRegion.SpecificReadWrite;
            this.start = 0;
        }

        /// <summary>
        /// Marked as the constructor the data model factory uses to build this type.
        /// </summary>
        [DataModelFactoryConstructor]
        public RapidProMemoryBlockLocation(byte slot, RapidProMemoryRegion region, uint start)
        {
            this.slot = slot;
            this.region = region;
            this.start = start;
        }
        #endregion
    }
}
