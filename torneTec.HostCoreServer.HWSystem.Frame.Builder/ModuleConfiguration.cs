using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>The configuration element of a module of a topology: its configuration data (filled by the module's
    /// init tasks and plugin, written to and read from the module's memory) beside the module's properties.</summary>
    public partial class ModuleConfiguration : IModuleConfiguration
    {
        private readonly HWModule module;
        private readonly INode configData = new DataNode("Configuration");

        /// <summary>One channel for each channel the inventory counts in the module's slots.</summary>
        public ModuleConfiguration(HWModule module)
        {
            this.module = module;
            uint[] channelCounts = module.GetInventoryData("ChnlCnt") as uint[] ?? new uint[0];
            for (uint slot = 0; slot < channelCounts.Length; slot++)
            {
                for (uint channel = 0; channel < channelCounts[slot]; channel++)
                {
                    Channels.Add(new ModuleChannel(Channels.Count + 1, slot));
                }
            }
        }

        public string Name { get { return module.Name; } }

        public ModulePosition ModulePosition { get { return (RapidProPlugin.RapidProPosition)module.ModulePosition; } }

        public INode ConfigData { get { return configData; } }

        public INode Properties { get { return module.Data; } }

        public IList<IModuleChannel> Channels { get; } = new List<IModuleChannel>();

        public ICollection<IModulePort> AllModulePorts { get; } = new List<IModulePort>();

        public ICollection<IModulePort> ModulePorts { get { return AllModulePorts; } }
    }

    /// <summary>A channel of a module's configuration element, with its own configuration data.</summary>
    public partial class ModuleChannel : IModuleChannel
    {
        public ModuleChannel(int channelNo, uint relativeSlot)
        {
            this.ChannelNo = (uint)channelNo;
            this.RelativeSlot = relativeSlot;
            this.ConfigData = new DataNode(Name);
        }

        public string Name { get { return "Channel " + ChannelNo; } }

        public uint ChannelNo { get; private set; }

        public uint RelativeSlot { get; private set; }

        public INode ConfigData { get; private set; }

        public ICollection<IModulePort> ModulePorts { get; } = new List<IModulePort>();
    }
}
