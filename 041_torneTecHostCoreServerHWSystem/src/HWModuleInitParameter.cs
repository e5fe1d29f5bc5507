namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Used to initialize an HWModule with the given data block.
    /// </summary>
    public class HWModuleInitParameter
    {

        /// <summary>
        /// Each map is a jagged array with one inner array per dimension; the single-array
        /// constructors wrap their input as a one-element outer array.
        /// </summary>
        private readonly uint[][] anaChnlMap;

        private readonly uint[][] digChnlMap;

        private readonly uint[][] iopChnlMap;

        private readonly int[] digInMask;

        private readonly int[] digOutMask;

        private readonly int[] slotChanNo;

        /// <summary>
        /// List of virtual ports used for data transfer
        /// Every entry consists of a KeyValue element containing a path, represendted as an array SignalPosition objects,
        /// and the number of channels used to traverse this path.
        /// </summary>
        private IList<KeyValuePair<SignalPosition[], int>> virtualPorts;

        private readonly int genericFlags;

        private readonly int diagInfoMask;

        /// <summary>
        /// Initializes a new instance of the <see cref="HWModuleInitParameter"/> class.
        /// </summary>
        /// <param name="anaChnlMap">The ANA chnl map.</param>
        /// <param name="digChnlMap">The dig chnl map.</param>
        /// <param name="iopChnlMap">The iop chnl map.</param>
        /// <param name="digInMask">The dig in mask.</param>
        /// <param name="digOutMask">The dig out mask.</param>
        /// <param name="slotChanNo">The slot chan no.</param>
        /// <param name="genericFlags">The generic flags.</param>
        [CLSCompliant(false)]
        [Obsolete("Irgendwie fehlt ein Parameter diagInfoMask")]
        public HWModuleInitParameter(uint[] anaChnlMap, uint[] digChnlMap, uint[] iopChnlMap, int digInMask, int digOutMask, int slotChanNo, int genericFlags)
        {
            // A null map stays null rather than becoming a one-element array holding null,
            // matching what CheckIfAllDimensionsAreNull produces.
            if (anaChnlMap != null)
            {
                this.anaChnlMap = new uint[][] { anaChnlMap };
            }
            if (digChnlMap != null)
            {
                this.digChnlMap = new uint[][] { digChnlMap };
            }
            if (iopChnlMap != null)
            {
                this.iopChnlMap = new uint[][] { iopChnlMap };
            }
            // Masks and slot channel numbers are always wrapped even when zero, so these arrays
            // are never null on this path.
            this.digInMask = new int[] { digInMask };
            this.digOutMask = new int[] { digOutMask };
            this.slotChanNo = new int[] { slotChanNo };
            this.genericFlags = genericFlags;
            // The obsolete constructors have no diagInfoMask input and always store 0.
            this.diagInfoMask = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HWModuleInitParameter"/> class.
        /// </summary>
        /// <param name="anaChnlMap">The ANA chnl map.</param>
        /// <param name="digChnlMap">The dig chnl map.</param>
        /// <param name="iopChnlMap">The iop chnl map.</param>
        /// <param name="digInMask">The dig in mask.</param>
        /// <param name="digOutMask">The dig out mask.</param>
        /// <param name="slotChanNo">The slot chan no.</param>
        /// <param name="genericFlags">The generic flags.</param>
        [CLSCompliant(false)]
        [Obsolete("Irgendwie fehlt ein Parameter diagInfoMask")]
        public HWModuleInitParameter(uint[][] anaChnlMap, uint[][] digChnlMap, uint[][] iopChnlMap, int[] digInMask, int[] digOutMask, int[] slotChanNo, int genericFlags)
        {
            // An outer array whose entries are all null is collapsed to null, so consumers only
            // need one null test.
            anaChnlMap = CheckIfAllDimensionsAreNull(anaChnlMap);
            digChnlMap = CheckIfAllDimensionsAreNull(digChnlMap);
            iopChnlMap = CheckIfAllDimensionsAreNull(iopChnlMap);

            this.anaChnlMap = anaChnlMap;
            this.digChnlMap = digChnlMap;
            this.iopChnlMap = iopChnlMap;
            // The mask arrays are stored as given, without copying and without checks that their
            // lengths match the maps.
            this.digInMask = digInMask;
            this.digOutMask = digOutMask;
            this.slotChanNo = slotChanNo;
            this.genericFlags = genericFlags;
            this.diagInfoMask = 0;
        }

        [CLSCompliant(false)]
        public HWModuleInitParameter(uint[] anaChnlMap, uint[] digChnlMap, uint[] iopChnlMap, int digInMask, int digOutMask, int slotChanNo, int genericFlags, int diagInfoMask)
        {
            if (anaChnlMap != null)
            {
                this.anaChnlMap = new uint[][] { anaChnlMap };
            }
            if (digChnlMap != null)
            {
                this.digChnlMap = new uint[][] { digChnlMap };
            }
            if (iopChnlMap != null)
            {
                this.iopChnlMap = new uint[][] { iopChnlMap };
            }
            this.digInMask = new int[] { digInMask };
            this.digOutMask = new int[] { digOutMask };
            this.slotChanNo = new int[] { slotChanNo };
            this.genericFlags = genericFlags;
            this.diagInfoMask = diagInfoMask;
        }

        [CLSCompliant(false)]
        public HWModuleInitParameter(uint[][] anaChnlMap, uint[][] digChnlMap, uint[][] iopChnlMap, int[] digInMask, int[] digOutMask, int[] slotChanNo, int genericFlags, int diagInfoMask)
        {
            this.anaChnlMap = CheckIfAllDimensionsAreNull(anaChnlMap);
            this.digChnlMap = CheckIfAllDimensionsAreNull(digChnlMap);
            this.iopChnlMap = CheckIfAllDimensionsAreNull(iopChnlMap);
            this.digInMask = digInMask;
            this.digOutMask = digOutMask;
            this.slotChanNo = slotChanNo;
            this.genericFlags = genericFlags;
            this.diagInfoMask = diagInfoMask;
        }

        /// <summary>
        /// Returns null for a null array, an empty array, or one whose entries are all null;
        /// otherwise returns the same array unchanged. Example: { null, null } gives null, { null,
        /// {1} } gives the original.
        /// </summary>
        private static T[][] CheckIfAllDimensionsAreNull<T>(T[][] array)
        {
            var nulltest = true;
            if (array != null)
            {
                foreach (var dim in array)
                {
                    if (dim != null)
                    {
                        nulltest = false;
                    }
                }
            }
            return !nulltest ? array : null;
        }

        /// <summary>
        /// virtualPorts is left null by every constructor except the two that take it.
        /// </summary>
        [CLSCompliant(false)]
        public HWModuleInitParameter(uint[][] anaChnlMap, uint[][] digChnlMap, uint[][] iopChnlMap, int[] digInMask, int[] digOutMask, int[] slotChanNo, int genericFlags, int diagInfoMask, IList<KeyValuePair<SignalPosition[], int>> virtualPorts)
            : this(anaChnlMap, digChnlMap, iopChnlMap, digInMask, digOutMask, slotChanNo, genericFlags, diagInfoMask)
        {
            this.virtualPorts = virtualPorts;
        }

        [CLSCompliant(false)]
        public HWModuleInitParameter(uint[] anaChnlMap, uint[] digChnlMap, uint[] iopChnlMap, int digInMask, int digOutMask, int slotChanNo, int genericFlags, int diagInfoMask, IList<KeyValuePair<SignalPosition[], int>> virtualPorts)
            : this(anaChnlMap, digChnlMap, iopChnlMap, digInMask, digOutMask, slotChanNo, genericFlags, diagInfoMask)
        {
            this.virtualPorts = virtualPorts;
        }

        #region Properties (7)

        /// <summary>
        /// Gets the ANA chnl map.
        /// </summary>
        /// <value>The ANA chnl map.</value>
        [CLSCompliant(false)]
        public uint[][] AnaChnlMap
        {
            get
            {
                return this.anaChnlMap;
            }
        }

        /// <summary>
        /// Gets the dig chnl map.
        /// </summary>
        /// <value>The dig chnl map.</value>
        [CLSCompliant(false)]
        public uint[][] DigChnlMap
        {
            get
            {
                return this.digChnlMap;
            }
        }

        /// <summary>
        /// Gets the iop chnl map.
        /// </summary>
        /// <value>The iop chnl map.</value>
        [CLSCompliant(false)]
        public uint[][] IopChnlMap
        {
            get
            {
                return this.iopChnlMap;
            }
        }

        /// <summary>
        /// Gets the dig in mask.
        /// </summary>
        /// <value>The dig in mask.</value>
        public int[] DigInMask
        {
            get
            {
                return this.digInMask;
            }
        }

        /// <summary>
        /// Gets the dig out mask.
        /// </summary>
        /// <value>The dig out mask.</value>
        public int[] DigOutMask
        {
            get
            {
                return this.digOutMask;
            }
        }

        /// <summary>
        /// Gets the slot chan no.
        /// </summary>
        /// <value>The slot chan no.</value>
        public int[] SlotChanNo
        {
            get
            {
                return this.slotChanNo;
            }
        }

        /// <summary>
        /// List of virtual ports used for data transfer.
        /// Every entry consists of a KeyValue element containing a path, represendted as an array SignalPosition objects,
        /// and the number of channels used to traverse this path.
        /// </summary>
        public IList<KeyValuePair<SignalPosition[], int>> VirtualPorts
        {
            get
            {
                return this.virtualPorts;
            }
            // The only settable member; the other properties are fixed at construction, though the
            // arrays they return can still be changed.
            set
            {
                this.virtualPorts = value;
            }
        }

        /// <summary>
        /// Gets the generic flags.
        /// </summary>
        /// <value>The generic flags.</value>
        public int GenericFlags
        {
            get
            {
                return this.genericFlags;
            }
        }

        /// <summary>
        /// Gets the diag info mask.
        /// </summary>
        /// <value>The diag info mask.</value>
        public int DiagInfoMask
        {
            get
            {
                return this.diagInfoMask;
            }
        }
        #endregion
    }
}
