/*
 * Builds the default configuration data for a module and its channels: versioned Configuration and
 * GlobalConfiguration nodes, channel info and names, and per-port names, descriptions, types,
 * directions and Signal Monitoring entries. Execute passes the Module parameter to
 * InitConfigElement. That method sets up the module's own nodes, then its block ports, then each
 * channel and that channel's ports. Ports are split into connector ports, named by position alone,
 * and the remaining ports. Those remaining ports take a running index from a PortTypeCount, but
 * only when more than one port of that kind exists. Monitoring values are added only where a
 * Signal Monitoring node was created beforehand, which happens for SC modules.
 */
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame.Plugins;
using torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization;
using torneTec.HostCoreServer.HWSystem.Frame;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using IModulePort = Frame.IModulePort;
    using IModuleChannel = Frame.IModuleChannel;
    using SignalDirection = SystemConfiguration.SignalDirection;
    [DebuggerDisplay("{FullName}")]
    public class Initialization : ITask
    {
        /// <summary>
        /// Channel descriptions append the two-digit channel number, so channel 3 becomes "Custom
        /// I/O, Ch03".
        /// </summary>
        private const string ChannelDefaultPrefix = "Custom I/O, Ch";
        /// <summary>
        /// Path of the inner node made by CreateConfigurationNode; AddInversionSignalValue looks it
        /// up under a port's properties, so that node must exist first.
        /// </summary>
        private const string Configuration = "Configuration\\GlobalConfiguration";
        private const string DESCRIPTION = "Description";
        private const string DIAGNOSE = "Diagnose";
        private const string DefaultName = "DefaultName";
        private const string HWTTYPE = "HwtType";
        private const string Info = "Info";
        private const string MONITORING = "Monitoring";
        private const string ModulePluginMigrate = "HWSystem.Plugin.ModulePlugin";
        private const string NAME = "Name";
        private const int OFFSET_DIAGNOSE_ENABLE_REGISTER = 1;
        private const string PluginConfiguration = "Configuration";
        private const string RapidProConfiguration = "GlobalConfiguration";
        private const string RapidProMigrate = "HWSystem.Plugin.RapidProPlugin";
        private const string SignalMonitoring = "Signal Monitoring";
        private const string SignalPolarity = "Inverted";
        /// <summary>
        /// Maximum UTF-8 byte count of a name, read by NameByteLengthCheck; a longer value makes
        /// that check return Information and submit a NameByteCountTooLong message.
        /// </summary>
        internal const int NameByteCount = 64;

        /// <summary>
        /// Lock object that makes concurrent InitConfigElement calls on the same instance run one
        /// after another.
        /// </summary>
        private readonly object syncRoot = new object();

        private IModuleConfiguration module;

        public ICollection<string> DependsOn => throw new Exception("The method or operation is not implemented.");

        public string FullName => "Init.DefaultConfiguration";

        [Parameter("ConfigurationElement")]
        public IModuleConfiguration Module
        {
            get => module; set
            {
                module = value;
            }
        }

        /// <summary>
        /// Initializes the element held in Module; with no element set, nothing changes. The result
        /// is always false.
        /// </summary>
        public bool Execute()
        {
            InitConfigElement(module);
            return false;
        }

        public void InitConfigElement(IModuleConfiguration obj)
        {
            lock (syncRoot)
            {
                if (obj == null)
                {
                    return;
                }

                // The module's own versioned configuration nodes come first; the monitoring node
                // is then added before the ports so AddMonitoringSignalValue can find it.
                CreateConfigurationNode(obj.ConfigData);
                // Only SC modules with at least one port get a Signal Monitoring node; without it,
                // no port receives a monitoring value.
                if (DefaultMonitoringPossible(obj) && obj.ModulePorts.Count > 0)
                {
                    obj.ConfigData.AddNode(SignalMonitoring);
                }

                // Module-level ports are handled before the channels; each call to InitPorts
                // builds its own PortTypeCount, so numbering restarts at 1 for the module block
                // and for each channel.
                InitModuleBlockPorts(obj);
                InitializeChannels(obj);
            }
        }

        /// <summary>
        /// Adds the channel's Name value under the given configuration node, defaulting to the
        /// generated channel name, and attaches the UTF-8 byte-length check when the value supports
        /// consistency checks.
        /// </summary>
        private static IValue AddChannelNameAndChecks(IModuleConfiguration obj, int channelCount, INode configuration)
        {
            IValue value = configuration.AddValue(NAME, CreateChannelName(obj, channelCount), false);
            IDataModelValue valueTag = value as IDataModelValue;
            if (valueTag != null)
            {
                valueTag.ConsistentValue.AddCheck(new NameByteLengthCheck(valueTag.ConsistentValue));
                // Restricting the maximum number of the characters the name can hold
                valueTag.ConsistentValue.Range = new StringLengthRange(20);
            }

            return value;
        }

        private static void AddInversionSignalValue(IModulePort port)
        {
            port.Properties.GetNode(Configuration).AddValue(SignalPolarity, false, false);
        }

        private static void AddMonitoringSignalValue(IModulePort port, INode parentNode)
        {
            // Looks the node up without creating it; if it is missing, or already holds an entry
            // with this port's name, nothing is added.
            parentNode.TryGetNode(SignalMonitoring, out INode monitoringSignalNode);
            if (monitoringSignalNode != null && !monitoringSignalNode.Contains(port.Properties.Name))
            {
                // New entries start at NaN; analog signals carry the unit V, digital ones no unit,
                // and other port types get no entry.
                if (port.SignalPosition.PortType == "Analog")
                {
                    monitoringSignalNode.AddValue(port.Properties.Name, double.NaN, "V");
                }
                else if (port.SignalPosition.PortType == "Digital")
                {
                    monitoringSignalNode.AddValue(port.Properties.Name, double.NaN, string.Empty);
                }
            }
        }

        /// <summary>
        /// Joins the module configuration name with a two-digit channel number: a module named "M1"
        /// and channel 3 give "M1 Ch03", while channel 100 gives "M1 Ch100".
        /// </summary>
        private static string CreateChannelName(IModuleConfiguration obj, int channelCount)
        {
            return obj.ConfigData.Name + " Ch" + channelCount.ToString("D2");
        }

        /// <summary>
        /// Creates the required 'RapidProConfiguration' node.
        /// Node "Configuration\GlobalConfiguration".
        /// </summary>
        private static INode CreateConfigurationNode(INode parent)
        {
            // Creates the Configuration node at version 1 and GlobalConfiguration inside it, also
            // at version 1, each with its own migrate name; the inner node is returned so callers
            // can add values to it.
            INode pluginNode = parent.AddVersionNode(PluginConfiguration, 1, ModulePluginMigrate);
            parent.Add(pluginNode);

            INode configuration = pluginNode.AddVersionNode(RapidProConfiguration, 1, RapidProMigrate);
            pluginNode.Add(configuration);

            return configuration;
        }

        /// <summary>
        /// Indicate whether default monitoring is possible or not.
        /// Only module type SC allows default monitoring.
        /// </summary>
        private static bool DefaultMonitoringPossible(IModuleConfiguration block)
        {
            return block.ModulePosition.ModuleType == "SC";
        }

        private static int GetChannelSpecificSignalCount(IHWModule module)
        {
            int overallCount = 0;
            foreach (IHWChannel channel in module.Channels)
            {
                overallCount += channel.Signals.Count;
            }

            return overallCount;
        }

        /// <summary>
        /// Counts the ports that will get indexed default names: analog ports, and digital ports
        /// split into input and output. Digital ports with another direction and any other port
        /// type are not counted. Example: two analog ports and one digital input give (2, 1, 0).
        /// </summary>
        private static PortTypeCount GetCountOfPortTypes(IList<IModulePort> modulePorts)
        {
            uint analogMax = 0;
            uint digitalInMax = 0;
            uint digitalOutMax = 0;
            foreach (IModulePort port in modulePorts)
            {
                switch (port.SignalPosition.PortType)
                {
                    case "Analog":
                        analogMax++;
                        break;
                    case "Digital":
                        switch (port.Direction)
                        {
                            case (SignalDirection.Input):
                                digitalInMax++;
                                break;
                            case (SignalDirection.Output):
                                digitalOutMax++;
                                break;
                        }

                        break;
                }
            }

            return new PortTypeCount(analogMax, digitalInMax, digitalOutMax);
        }

        /// <summary>
        /// Returns the index as invariant-culture text only when more than one port of that kind
        /// exists; otherwise it returns an empty string.
        /// </summary>
        private static string GetPortSuffix(bool suffixRequired, uint count)
        {
            return suffixRequired ? count.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Same split as InitModuleBlockPorts, but for one channel's ports, with monitoring values
        /// stored under the channel's configuration data.
        /// </summary>
        private static void InitChannelPorts(IModuleConfiguration obj, IModuleChannel channel)
        {
            IList<IModulePort> modulePorts = new List<IModulePort>();
            IList<IModulePort> connectorPorts = new List<IModulePort>();

            foreach (IModulePort port in channel.ModulePorts)
            {
                if (port.SignalPosition.PortType == "Connector")
                {
                    connectorPorts.Add(port);
                }
                else
                {
                    modulePorts.Add(port);
                }
            }

            INode configurationData = channel.ConfigData;
            string signalPrefix = obj.ModulePosition.ModuleType;

            InitPorts(modulePorts, connectorPorts, configurationData, signalPrefix);
        }

        /// <summary>
        /// Connector names join the module type with IO and the port number: module type SC and
        /// port 2 give "SCIO2", with the description "I/O Signal 2".
        /// </summary>
        private static void InitConnectorPort(IModulePort port, string signalNamePrefix, uint portNo)
        {
            SetPortDataValue(port, NAME, signalNamePrefix + "IO" + portNo.ToString(CultureInfo.InvariantCulture));
            SetPortDataValue(port, DESCRIPTION, "I/O Signal " + portNo.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Initialize block ports.
        /// </summary>
        private static void InitModuleBlockPorts(IModuleConfiguration obj)
        {
            // Connector ports are separated out because they are numbered by position alone, while
            // the other ports are named by type and direction.
            IList<IModulePort> modulePorts = new List<IModulePort>();
            IList<IModulePort> connectorPorts = new List<IModulePort>();

            foreach (IModulePort port in obj.ModulePorts)
            {
                if (port.SignalPosition.PortType == "Connector")
                {
                    connectorPorts.Add(port);
                }
                else
                {
                    modulePorts.Add(port);
                }
            }

            INode configurationData = obj.ConfigData;
            string signalPrefix = obj.ModulePosition.ModuleType;

            InitPorts(modulePorts, connectorPorts, configurationData, signalPrefix);
        }

        private static void InitModulePort(IModulePort port, PortTypeCount current, INode parentNode)
        {
            // Creates the port's own configuration nodes first, since AddInversionSignalValue
            // looks up that path and would not find it otherwise.
            CreateConfigurationNode(port.Properties);
            string direction = string.Empty;
            IInventoryInfo inventoryInfo = port as IInventoryInfo;
            if (inventoryInfo != null)
            {
                // The direction text comes from inventory data when available; otherwise an empty
                // string is stored.
                string inventoryDirection = (string)inventoryInfo.GetInventoryData("Direction");
                if (inventoryDirection != null)
                {
                    direction = inventoryDirection;
                }
            }

            // Digital ports get a name based on their direction, an Inverted value defaulting to
            // false, and their type and direction. Analog ports get ANA, with an index only when
            // more than one analog port exists.
            if (port.SignalPosition.PortType == "Digital")
            {
                SetDigitalSignalDefaultName(port, current);
                AddInversionSignalValue(port);
                port.Properties.AddValue("OwnType", "Digital");
                port.Properties.AddValue("Direction", direction);
            }
            else if (port.SignalPosition.PortType == "Analog")
            {
                string suffix = GetPortSuffix(current.AnalogIndexRequired, current.CurrentAnalogIndex);
                SetPortDataValue(port, NAME, "ANA" + suffix);
                SetPortDataValue(port, DESCRIPTION, "Analog Signal");

                port.Properties.AddValue("OwnType", "Analog");
                port.Properties.AddOrUpdateValue("Direction", direction);

                // Advances after naming, so the next analog port in this batch takes the following
                // number.
                current.IncrementAnalogIndex();
            }

            // Every port, of any type, gets an HwtType value and a possible monitoring entry.
            SetHwtType(port);
            AddMonitoringSignalValue(port, parentNode);
        }

        private static void InitPorts(IList<IModulePort> modulePorts, IList<IModulePort> connectorPorts, INode configurationData, string signalPrefix)
        {
            // Counts are taken over the non-connector ports before naming, so each port knows
            // whether its kind needs an index.
            PortTypeCount portTypeCount = GetCountOfPortTypes(modulePorts);
            foreach (IModulePort port in modulePorts)
            {
                InitModulePort(port, portTypeCount, configurationData);
            }

            // Connector ports are numbered from 1 in list order.
            uint connectorPortCount = 0;
            foreach (IModulePort port in connectorPorts)
            {
                connectorPortCount++;
                InitConnectorPort(port, signalPrefix, connectorPortCount);
            }
        }

        private static void InitializeChannels(IModuleConfiguration obj)
        {
            // Channels are numbered from 1 in enumeration order; the same number feeds the default
            // name, the description and the initial Name value.
            int channelCount = 1;
            foreach (IModuleChannel channelElement in obj.Channels)
            {
                INode infoNode = channelElement.ConfigData.AddNode(Info);
                infoNode.AddValue(DefaultName, CreateChannelName(obj, channelCount));
                infoNode.AddValue(DESCRIPTION, ChannelDefaultPrefix + channelCount.ToString("D2"));

                INode configuration = CreateConfigurationNode(channelElement.ConfigData);

                // Diagnose is added as true only when the module reports a diagnose bit or gives
                // no mask at all.
                if (Prio2DiagnosePossible(obj))
                {
                    configuration.AddValue(DIAGNOSE, true, false);
                }

                AddChannelNameAndChecks(obj, channelCount, configuration);
                if (DefaultMonitoringPossible(obj) && channelElement.ModulePorts.Count > 0)
                {
                    channelElement.ConfigData.AddNode(SignalMonitoring);
                }

                // Ports come last, so the channel's Signal Monitoring node already exists when
                // monitoring values are added.
                InitChannelPorts(obj, channelElement);
                channelCount++;
            }
        }

        /// <summary>
        /// Indicate whether prio 2 diagnostic is possible or not.
        /// </summary>
        private static bool Prio2DiagnosePossible(IModuleConfiguration block)
        {
            // Defaults to true when the module has no inventory data or no DiagInfoMask entry.
            // Otherwise either priority bit enables it: mask 0x02 gives true, while mask 0x80,
            // which is InfoAvailable alone, gives 0x80 & 0x03 = 0 and so false.
            bool result = true;
            IInventoryInfo inventoryData = block as IInventoryInfo;
            if (inventoryData != null)
            {
                object inventoryMask = inventoryData.GetInventoryData("DiagInfoMask");
                if (inventoryMask != null)
                {
                    result = ((Convert.ToUInt32(inventoryMask) & (uint)DiagInfoMask.DiagnoseAvailable) != 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Digital ports with a direction other than input or output get no name or description and
        /// leave both counters unchanged. Example: three inputs give D_IN1, D_IN2 and D_IN3, while
        /// a single output gives D_OUT.
        /// </summary>
        private static void SetDigitalSignalDefaultName(IModulePort port, PortTypeCount currentCount)
        {
            string suffix;
            switch (port.Direction)
            {
                case SignalDirection.Input:
                    suffix = GetPortSuffix(currentCount.DigitalInIndexRequired, currentCount.CurrentDigitalInIndex);
                    SetPortDataValue(port, NAME, "D_IN" + suffix);
                    SetPortDataValue(port, DESCRIPTION, "Digital input");
                    currentCount.IncrementDigitalInIndex();
                    break;

                case SignalDirection.Output:
                    suffix = GetPortSuffix(currentCount.DigitalOutIndexRequired, currentCount.CurrentDigitalOutIndex);
                    SetPortDataValue(port, NAME, "D_OUT" + suffix);
                    SetPortDataValue(port, DESCRIPTION, "Digital output");
                    currentCount.IncrementDigitalOutIndex();
                    break;
            }
        }

        /// <summary>
        /// Maps analog to AI, digital input to DI and digital output to DO; any other case stores
        /// an empty HwtType.
        /// </summary>
        private static void SetHwtType(IModulePort port)
        {
            string hwtType = string.Empty;

            if ("Analog" == port.SignalPosition.PortType)
            {
                hwtType = "AI";
            }
            else if ("Digital" == port.SignalPosition.PortType)
            {
                if (port.Direction == SignalDirection.Input)
                {
                    hwtType = "DI";
                }
                else if (port.Direction == SignalDirection.Output)
                {
                    hwtType = "DO";
                }
            }

            SetPortDataValue(port, HWTTYPE, hwtType);
        }

        /// <summary>
        /// Uses AddOrUpdateValue so names, descriptions and HwtType can be set whether or not the
        /// value already exists.
        /// </summary>
        private static void SetPortDataValue(IPort port, string valueName, string newValue)
        {
            port.Properties.AddOrUpdateValue(valueName, newValue);
        }
    }
}
