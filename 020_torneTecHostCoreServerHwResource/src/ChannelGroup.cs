namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// This class defines a n-tuple (i.e. with variable size) of elements
    /// of the same type.
    /// </summary>
    public class ChannelGroup
    {
        /// <summary>
        /// A link to the channel type of the group
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChannelType type;

        /// <summary>
        /// The amount of elements.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numberOfChannels;

        /// <summary>
        /// Initializes a new instance of the ChannelGroup class
        /// </summary>
        /// <param name="type">The type of the elements.</param>
        /// <param name="size">The number of elements</param>
        internal ChannelGroup(ChannelType type, int size)
        {
            // Type is dereferenced when instances are created, so null is refused here.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            this.type = type;
            this.numberOfChannels = size;
        }

        /// <summary>
        /// Gets the amount of elements.
        /// </summary>
        public int NumberOfChannels
        {
            [DebuggerStepThrough]
            get { return this.numberOfChannels; }
        }

        /// <summary>
        /// Gets the type of the elements contained within the group.
        /// </summary>
        public ChannelType Type
        {
            [DebuggerStepThrough]
            get { return this.type; }
        }

        internal ResourceProvider CreateInstance(string name)
        {
            ResourceProvider instance = new ResourceProvider(name);

            // The "Type" property set here on the group instance is the group's type name.
            instance.AddProperty("Type", this.type.Name);

            // Channel names are 1-based ("Channel_1" .. "Channel_N"); a size of zero or less
            // creates no channels.
            for (int i = 1; i <= this.numberOfChannels; i++)
            {
                string subName = "Channel_" + i.ToString();

                instance.AddAtomicResource(this.type.CreateInstance(subName));
            }

            return instance;
        }
    }
}
