using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    /// <summary>The configuration element of a module or board of a topology: its configuration data (named after
    /// it, filled by its init tasks and plugin, written to and read from its memory) beside its properties.</summary>
    public class ModuleConfiguration : IModuleConfiguration
    {
        private readonly HardwareObject module;
        private readonly DataNode configData;
        private readonly List<IModulePort> modulePorts = new List<IModulePort>();

        /// <summary>One channel for each channel the inventory counts in the module's slots, whose data is the
        /// configuration's node "Channel n"; one port for each signal of a module, in the channel of the signal's
        /// channel number (a module port where no channel has it), named "Port k" in the order of the signals.</summary>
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

            HWModule hwModule = module as HWModule;
            foreach (Frame.IHWSignal signal in hwModule != null ? hwModule.Signals : new List<Frame.IHWSignal>())
            {
                IModuleChannel channel = ((List<IModuleChannel>)Channels).Find(c => c.ChannelNo == signal.ChannelNo);
                ICollection<IModulePort> ports = channel != null ? channel.ModulePorts : modulePorts;
                ModulePort port = new ModulePort("Port " + (ports.Count + 1), signal.SignalPosition, Direction(hwModule, signal.SignalPosition));
                ports.Add(port);
                AllModulePorts.Add(port);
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
        public ICollection<IModulePort> ModulePorts { get { return modulePorts; } }

        /// <summary>A digital pin is an input where the inventory's input mask of its slot marks it, an output where the
        /// output mask does; other pins have no direction of their own.</summary>
        private static SignalDirection Direction(HWModule module, SignalPosition position)
        {
            uint pin = 1u << (int)(position.SlotPinNumber - 1);
            return position.PortType != "Digital" ? SignalDirection.Undefined
                : (module.Mask("DigInMask", (int)position.Slot) & pin) != 0 ? SignalDirection.Input
                : (module.Mask("DigOutMask", (int)position.Slot) & pin) != 0 ? SignalDirection.Output : SignalDirection.Undefined;
        }
    }

    /// <summary>A channel of a module's configuration element: its node of the configuration data and its ports.</summary>
    public class ModuleChannel : IModuleChannel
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

    /// <summary>A port of a module's configuration element: the signal position of its pin (the slot counted from the
    /// module's first), its direction and its data node.</summary>
    public class ModulePort : IModulePort
    {
        public ModulePort(string name, SignalPosition position, SignalDirection direction)
        {
            this.Properties = new DataNode(name);
            this.SignalPosition = position;
            this.Direction = direction;
        }

        public INode Properties { get; private set; }

        public SignalPosition SignalPosition { get; private set; }

        public SignalDirection Direction { get; private set; }

        public override string ToString() { return Properties.Name + " (" + SignalPosition.PortType + ")"; }
    }
}
