namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    /// <summary>
    /// This class stores the channel masks.
    /// </summary>
    public class SignalInventoryInformation
    {
        /// <summary>
        /// Indexed by slot; each slot holds its own array of channel mask words.
        /// </summary>
        private readonly uint[][] channelMask;
        private readonly int[] inMask;
        private readonly int[] outMask;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalInventoryInformation"/> class.
        /// </summary>
        /// <param name="channelMap">Contains the channel mask for each slot.</param>
        public SignalInventoryInformation(uint[][] channelMap)
        {
            // The array is stored by reference, so later changes by the caller show through
            // ChannelMask.
            this.channelMask = channelMap;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalInventoryInformation"/> class.
        /// </summary>
        /// <param name="channelMap">Contains the channel mask for each slot.</param>
        /// <param name="inMask">Contains the input signal counts for each slot.</param>
        /// <param name="outMask">Contains the output signal counts for each slot.</param>
        public SignalInventoryInformation(uint[][] channelMap, int[] inMask, int[] outMask)
            : this(channelMap)
        {
            // Despite the name, these hold per-slot signal counts, not bit masks.
            this.inMask = inMask;
            this.outMask = outMask;
        }

        /// <summary>
        /// Gets channel mask for each slot.
        /// </summary>
        public uint[][] ChannelMask
        {
            get { return this.channelMask; }
        }

        /// <summary>
        /// Gets the input signal counts for each slot.
        /// </summary>
        public int[] InMask
        {
            get { return this.inMask; }
        }

        /// <summary>
        /// Gets the output signal counts for each slot.
        /// </summary>
        public int[] OutMask
        {
            get { return this.outMask; }
        }
    }
}
