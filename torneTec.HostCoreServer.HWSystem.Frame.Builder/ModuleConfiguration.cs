using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>The configuration element of a module or board of a topology: its configuration data (named after
    /// it, filled by its init tasks and plugin, written to and read from its memory) beside its properties.</summary>
    public partial class ModuleConfiguration : IModuleConfiguration
    {
        private readonly HardwareObject module;
        private readonly DataNode configData;

        /// <summary>One channel for each channel the inventory counts in the module's slots, whose data is the
        /// configuration's node "Channel n"; the ports come from the module's pins (<see cref="AddPorts"/>).</summary>
        public ModuleConfiguration(HardwareObject module)
        {
            this.module = module;
            configData = new DataNode(module.Name);
            uint[] channelCounts = module.GetInventoryData("ChnlCnt") as uint[] ?? new uint[0];
            for (uint slot = 0; slot < channelCounts.Length; slot++)
            {
                for (uint channel = 0; channel < channelCounts[slot]; channel++)
                {
                    int channelNo = Channels.Count + 1;
                    Channels.Add(new ModuleChannel(channelNo, slot, configData.AddNode("Channel " + channelNo)));
                }
            }
        }

        public string Name { get { return module.Name; } }

        public ModulePosition ModulePosition { get { return (RapidProPlugin.RapidProPosition)module.ModulePosition; } }

        public INode ConfigData { get { return configData; } }

        public INode Properties { get { return module.Data; } }

        public IList<IModuleChannel> Channels { get; } = new List<IModuleChannel>();

        /// <summary>The ports of the module and of its channels.</summary>
        public ICollection<IModulePort> AllModulePorts { get; } = new List<IModulePort>();

        /// <summary>The ports that belong to no channel.</summary>
        public ICollection<IModulePort> ModulePorts { get; } = new List<IModulePort>();
    }

    /// <summary>A channel of a module's configuration element: its node of the configuration data and its ports.</summary>
    public partial class ModuleChannel : IModuleChannel
    {
        private const string NamePath = @"Configuration\GlobalConfiguration\Name";

        public ModuleChannel(int channelNo, uint relativeSlot, INode configData)
        {
            this.ChannelNo = (uint)channelNo;
            this.RelativeSlot = relativeSlot;
            this.ConfigData = configData;
        }

        /// <summary>The channel's configured name (the one written to and read from the module), "Channel n" until it has one.</summary>
        public string Name
        {
            get
            {
                IValue name;
                return ConfigData.TryGetValue(NamePath, out name) && name.Value is string ? (string)name.Value : "Channel " + ChannelNo;
            }
        }

        public uint ChannelNo { get; private set; }

        public uint RelativeSlot { get; private set; }

        public INode ConfigData { get; private set; }

        public ICollection<IModulePort> ModulePorts { get; } = new List<IModulePort>();
    }
}
