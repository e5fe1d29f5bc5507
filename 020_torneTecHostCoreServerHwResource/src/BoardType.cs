namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Class for describing abstract hardware and its properties for use
    /// in resource management
    /// </summary>
    public class BoardType
    {
        /// <summary>
        /// The name of the hardware
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// The hardware type Id to be mapped.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        /// <summary>
        /// A list of channel groups.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ChannelGroup> groups;

        /// <summary>
        /// A list of channel types
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ChannelType> types;

        /// <summary>
        /// Initializes a new instance of the BoardType class with a given
        /// name and an Id.
        /// </summary>
        /// <param name="name">The name of the board</param>
        /// <param name="id">The hardware type Id to be mapped.</param>
        public BoardType(string name, string id)
        {
            this.name = name;
            this.id = id;
            this.groups = new List<ChannelGroup>();
            this.types = new List<ChannelType>();
        }

        /// <summary>
        /// Gets the resource's Id
        /// </summary>
        public string Id
        {
            [DebuggerStepThrough]
            get { return this.id; }
        }

        /// <summary>
        /// Gets the resource's name
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }
        }

        /// <summary>
        /// Gets a collection containing all the subunits
        /// </summary>
        public ICollection<ChannelGroup> ChannelGroups
        {
            [DebuggerStepThrough]
            get { return this.groups; }
        }

        /// <summary>
        /// Gets a list of all supported channel types
        /// </summary>
        public IList<ChannelType> ChannelTypes
        {
            [DebuggerStepThrough]
            get { return this.types; }
        }

        /// <summary>
        /// Public method for retrieving the capacity of the given type.
        /// </summary>
        /// <param name="channelType">The channel type</param>
        /// <param name="allowMultipleGroups">If true, the returned value will
        /// contain the maximum amount supported by the board.</param>
        /// <returns>The board capacity.</returns>
        public int GetCapacity(ChannelType channelType, bool allowMultipleGroups)
        {
            // Contains uses reference equality unless ChannelType overrides Equals, so an equal
            // but separate type instance counts as unsupported.
            if (!this.ChannelTypes.Contains(channelType))
            {
                return 0;
            }

            int countOverAll = 0;
            int countOfBiggestUnit = 0;

            foreach (ChannelGroup group in this.ChannelGroups)
            {
                // Only groups of the requested channel type are counted. With groups of
                // 8 and 4 channels, the method returns 12 when several groups are allowed and 8
                // otherwise.
                if (!object.Equals(group.Type, channelType))
                {
                    continue;
                }

                int count = group.NumberOfChannels;

                countOfBiggestUnit = Math.Max(countOfBiggestUnit, count);

                countOverAll += count;
            }

            if (allowMultipleGroups)
            {
                return countOverAll;
            }

            return countOfBiggestUnit;
        }

        /// <summary>
        /// A convenience method for adding a channel group containing a specified
        /// number of elements of a given type.
        /// </summary>
        /// <param name="type">The type of the group elements</param>
        /// <param name="size">The group size</param>
        public void AddChannelGroup(ChannelType type, int size)
        {
            this.AddChannelGroup(new ChannelGroup(type, size));
        }

        /// <summary>
        /// Adds a subunit to this provider
        /// </summary>
        /// <param name="group">The channel group</param>
        public void AddChannelGroup(ChannelGroup group)
        {
            this.groups.Add(group);
            // Keeps ChannelTypes free of duplicates while groups may share one type.
            if (!this.types.Contains(group.Type))
            {
                this.types.Add(group.Type);
            }
        }

        /// <summary>
        /// Create an instance of the hardware type
        /// </summary>
        /// <param name="id">The instance Id</param>
        /// <returns>The resource provider instance.</returns>
        public virtual ResourceProvider CreateInstance(string id)
        {
            ResourceProvider instance = new ResourceProvider(id);

            Dictionary<string, int> groupStatistics = new Dictionary<string, int>();
            foreach (ChannelGroup group in this.groups)
            {
                string memberType = group.Type.Name;
                // Numbers groups per type name starting at 1, so two "DIO" groups on board "B1"
                // become "B1.DIO_1" and "B1.DIO_2".
                if (!groupStatistics.ContainsKey(memberType))
                {
                    groupStatistics.Add(memberType, 1);
                }
                else
                {
                    groupStatistics[memberType]++;
                }

                // A null type name concatenates as empty, giving a name such as "B1._1".
                string name = id + "." + group.Type.Name + "_" + groupStatistics[memberType];

                instance.AddSubunit(group.CreateInstance(name));
            }

            return instance;
        }

        /// <summary>
        /// Returns a string representation.
        /// </summary>
        /// <returns>BoardType: Name (Id)</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "BoardType: {0} ({1})", this.name, this.id);
        }
    }
}
