/*
 * Describes a power board to the host core server. It attaches configuration and monitoring
 * parameter sets, converts them to and from module memory blocks, labels connector pins and routes
 * pins between module, backplane and board slots. The static lookup tables drive the pin work:
 * SetPinDescriptions and GetConnectedPins both turn a slot pin number into a table index, and
 * Power routing chains GetFixBackplanePin into GetConnectorInfo. Every parameter operation goes
 * through the single PluginDataManager built in the constructor under the plugin identifier.
 * System Monitoring is the only measurement type handled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    [HWSystemPlugin("Board plugin", "Description", HWSystemPluginInternalUse.None)]
    public class DS1651Plugin : IBoardPlugin
    {
        #region Definitions
        #region Member variables
        private static string identifier = "DS1651";
        /// <summary>
        /// Holds five migrate entries, all at version 1. InitConfigElement records this table on
        /// each configuration block it initializes.
        /// </summary>
        private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(new NodeMigrateInfo(1, "DefaultModuleMigrate"), new NodeMigrateInfo(1, "DefaultChannelMigrate"), new NodeMigrateInfo(1, "DefaultPortMigrate"), new NodeMigrateInfo(1, "DefaultPortMigrate"), new NodeMigrateInfo(1, "DefaultMountingMigrate"));

        /// <summary>
        /// Shared by every parameter method below and created once per instance, so all parameter
        /// generation and attaching uses the DS1651 identifier.
        /// </summary>
        PluginDataManager dataManager;
        // Index is power supply pinnumber - 1, value is respecitve boardslotnumber
        private int[] PSPinNo2BoardSlotNoMap = {
                    8,20,7,19,6,18,5,17,
                    12,24,11,23,10,22,9,21,
                    4,16,3,15,2,14,1,13,
                    29,41,28,40,27,39,26,38,
                    33,45,32,44,31,43,30,42,
                    37,49,36,48,35,47,34,46
                    };

        // Index is boardslotnumber + (((nModulePos+1)/2)*50); value is respective Connector Pin (165105-02)
        private int[] BoardSlotNo2ConnectorPinNoMap_165105 = {
                    156,  81,  71,  61,  51,  41,  31,  21,  11,   1,
                    181, 171, 161,  86,  76,  66,  56,  46,  36,  26,  16,  6,
                    186, 176, 166, 205, 146, 136, 126, 116, 106, 
                    276, 266, 256, 246, 236, 226, 216,
                    151, 141, 131, 121, 111, 101, 
                    271, 261, 251, 241, 231, 221, 204, 201, 203, 202,
                    300, 301, 302, 303
                    };
        #endregion
        #region Parameter definitions
        #region Fix cabling components
        // Calculation based on Backplane Connector Pin 
        // Index is slot pin number, -1 means no Connection
        private static int[] FCSystemSlotPins = {
                            0,  25,  50,  51,  52,  53,  54,  55,  56,  57  };
        // Index is slot pin number
        private static string[] FCSystemPinName = {
                            "KL15", "KL15", "USB_VBUS", "USB_D+", "USB_D-", "USB_GND", "GND1", "UBAT1", "GND2", "UBAT2"};
        // Index is FC system pin name
        private static ConnectorPinType[] FCSystemPinType = {
                        ConnectorPinType.Input,ConnectorPinType.Input,ConnectorPinType.Output,
                        ConnectorPinType.Output, ConnectorPinType.Output,ConnectorPinType.Output,
                        ConnectorPinType.Power,ConnectorPinType.Power,ConnectorPinType.Power,ConnectorPinType.Power,
                    };
        // Index is FC system pin name
        private static string[] FCSystemPinDesc = {
                        "Remote control input","Remote control input","USB_VBUS","USB_D+","USB_D-","USB_GND",
                        "Power supply ground (rail 1)","Power supply input (rail 1)",
                        "Power supply ground (rail 2)","Power supply input (rail 2)"};
        #endregion
        #region RC subunit description
        // Index is slot pin number, 90...99 
        private static string[] RCSystemPinName = {
                        "DGND", "SPI_MOSI", "SPI_MISO", "SPI_SCK", "SPI_CS0", "AGND", "WDT", "KL15", "ENABLE"};
        /// <summary>
        /// Indexed by RCMapIndex values 0 to 8, kept in step with RCSystemPinName and
        /// RCSystemPinDesc, which need the same order.
        /// </summary>
        private static ConnectorPinType[] RCSystemPinType = {
                        ConnectorPinType.Power,ConnectorPinType.Input,ConnectorPinType.Input,
                        ConnectorPinType.Input, ConnectorPinType.Input,ConnectorPinType.Power,
                        ConnectorPinType.Power,ConnectorPinType.Power,ConnectorPinType.Power
                    };
        private static string[] RCSystemPinDesc = {
                        "Digital ground", "SPI: data input (master out - slave in)",
                        "SPI: data output (master in - slave out)", "SPI: clock output",
                        "SPI: chip select", "Analog ground", "Watchdog timer input", 
                        "Remote control input", "Enable/disable input"};
        /// <summary>
        /// Lists the slot pins recognised on the IndependentModuleSupply connector.
        /// SetPinDescriptions uses a pin's position in this array as ID, and RCMapIndex[ID] then
        /// picks the label; pin 47 is ID 7, mapped to entry 2, SPI_MISO.
        /// </summary>
        private static int[] RCSystemSlotPins = {
                            40, 41,  42,  43,  44,  45,  46,  47,  48,  49,
                            90, 91,  92,  93,  94,  95,  96,  97,  98,  99 };
        /// <summary>
        /// Parallel to RCSystemSlotPins, so several pins share one label. Pins 40 to 45 all become
        /// DGND and pins 90 to 96 all become AGND, while 97, 98 and 99 map to WDT, KL15 and ENABLE.
        /// </summary>
        private static int[] RCMapIndex = {
                        0,0,0,0,0,0,1,2,3,4,5,5,5,5,5,5,5,6,7,8
                    };

        #endregion
        #endregion
        #endregion

        #region Construction
        public DS1651Plugin()
        {
            this.dataManager = new PluginDataManager(DS1651Plugin.identifier);
        }
        #endregion

        #region Implementation of IPlugin
        public string RequiredVersion
        {
            // The result comes from the shared version table, looked up by the plugin identifier.
            get { return RequiredVersionTable.GetVersionInfo(DS1651Plugin.identifier); }
        }
        #endregion

        #region Implementation of IConfigPluginBase
        /// <summary>
        /// Builds a fresh System Monitoring parameter set and copies its core values into
        /// configurationData. The variant is passed unchanged here, whereas the measurement and
        /// init methods below replace a variant of 0 with 1.
        /// </summary>
        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            IConsistentNode monBlock = dataManager.GenerateParameters("System Monitoring", position.Variant);
            PluginAssistance.SynchronizeCoreValues(monBlock, configurationData);
        }


        // Mapping of Modul Pins to board pins (additional to bus bar)
        public int GetConnectorInfo(uint MyModulePosition, uint ModulePinSlotNo, ConnectorType ActConnectorType)
        {

            // FC connector
            if (ConnectorType.IndependentModuleSupply == ActConnectorType)
            {
                // slave system
                if (2 == MyModulePosition)
                {
                    // Supply pins on module position 2 map directly to a zero-based board slot, so
                    // pin 5 gives 4.
                    return (int)(ModulePinSlotNo - 1);
                }
                // Any other position has no supply mapping, and -1 tells callers there is no
                // connection.
                return -1;
            }

            // remote control connector
            if (ConnectorType.Power == ActConnectorType)
            {
                // single system or master system
                if (1 == MyModulePosition)
                {
                    // Pin numbers are 1-based and valid from 1 to 48. Pin 1 gives board slot 8 and
                    // pin 2 gives 20, while a number above 48 throws IndexOutOfRangeException.
                    // GetConnectedPins relies on this branch for Power pins.
                    return this.PSPinNo2BoardSlotNoMap[ModulePinSlotNo - 1];
                }
                return -1;
            }

            // Connector types other than these two have no mapping.
            return -1;
        }

        public string BoardType
        {
            get { return "Power"; }
        }

        /// <summary>
        /// Works as the inverse of GetConnectorType: Power sits at slot 1, and every other type,
        /// Undefined included, is reported at slot 2.
        /// </summary>
        public int GetConnectorSlotNo(ConnectorType myConnectorType)
        {
            if (myConnectorType == ConnectorType.Power)
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Labels pins through setPinProperties by looking up each pin's index in the slot-pin
        /// tables. Unlisted pins, connectors with null Pins and connectors of other types are left
        /// untouched.
        /// </summary>
        public void SetPinDescriptions(System.Collections.Generic.ICollection<IConnector> connectors, PinPropertiesSetter setPinProperties, IHardwareObject obj)
        {
            foreach (IConnector eachConnector in connectors)
            {
                // FC Connector
                if (((ConnectorType.Power == eachConnector.ConnectorType) && (null != eachConnector.Pins)))
                {
                    for (int pv_SlotPin = 0; pv_SlotPin < eachConnector.Pins.Count; pv_SlotPin++)
                    {
                        // A pin index is found only if it is listed. Index 25 gives ID 1, which
                        // labels the pin KL15 as an Input, and index 53 gives ID 5, which labels
                        // it USB_GND.
                        int ID = Array.IndexOf(DS1651Plugin.FCSystemSlotPins, pv_SlotPin);
                        if (ID != -1)
                        {
                            setPinProperties(eachConnector.Pins[pv_SlotPin], DS1651Plugin.FCSystemPinName[ID], DS1651Plugin.FCSystemPinDesc[ID], DS1651Plugin.FCSystemPinType[ID]);
                        }
                    }
                }

                // Remote Control Connector
                if (((ConnectorType.IndependentModuleSupply == eachConnector.ConnectorType) && (null != eachConnector.Pins)))
                {
                    for (int pv_SlotPin = 0; pv_SlotPin < eachConnector.Pins.Count; pv_SlotPin++)
                    {
                        // ID indexes RCMapIndex rather than the name arrays, because twenty slot
                        // pins share nine labels.
                        int ID = Array.IndexOf(DS1651Plugin.RCSystemSlotPins, pv_SlotPin);
                        if (ID != -1)
                        {
                            setPinProperties(eachConnector.Pins[pv_SlotPin],
                                DS1651Plugin.RCSystemPinName[DS1651Plugin.RCMapIndex[ID]],
                                DS1651Plugin.RCSystemPinDesc[DS1651Plugin.RCMapIndex[ID]],
                                DS1651Plugin.RCSystemPinType[DS1651Plugin.RCMapIndex[ID]]);
                        }
                    }
                }
            }
        }
        #endregion
        #region Implementation of IMeasurementDataPluginBase
        /// <summary>
        /// No measurement action memory is provided for any type; both action methods return null.
        /// </summary>
        public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channels, string measurementType, ModulePosition position)
        {
            return null;
        }

        public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
        {
            return null;
        }

        /// <summary>
        /// Returns the readable memory of a freshly generated System Monitoring set. A null or any
        /// other measurement type gives null.
        /// </summary>
        public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            if (measurementType == null)
                return null;

            // Variant 0 is treated as variant 1, as InitConfigElement does, so both request
            // parameters for the same variant.
            uint variant = (position.Variant == 0 ? 1 : position.Variant);

            switch (measurementType)
            {

                case "System Monitoring":
                        IConsistentNode monBlock = dataManager.GenerateParameters("System Monitoring", variant);
                        return PluginAssistance.CumulateMemory(monBlock, false, ParameterAccessibility.Readable);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes measured memory into the working tree's System Monitoring node. Null inputs,
        /// other types or a missing node make it return without changes.
        /// </summary>
        public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node, string measurementType)
        {
            if (rapidProMem == null)
                return;

            if (node == null || measurementType == null)
                return;

            IWorkingNode monNode;
            switch (measurementType)
            {
                case "System Monitoring":
                    if (node.TryGetNode("System Monitoring", out monNode))
                        PluginAssistance.UpdateMonitoringParameters(rapidProMem, monNode);
                    break;
            }
        }

        #endregion
        #region Implementation of IGeneralConfigPlugin
        /// <summary>
        /// Collects readable memory from the block's configuration data, or returns null for a null
        /// block.
        /// </summary>
        public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
        {
            if (moduleBlock != null)
                return PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);

            return null;
        }

        /// <summary>
        /// Differs from GetConfigParameterMemory only in passing true and ReadWritable instead of
        /// false and Readable.
        /// </summary>
        public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
        {
            return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Works in the reverse direction: memory blocks update the setup parameters held in
        /// configData.
        /// </summary>
        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
        {
            PluginAssistance.UpdateSetupParameters(rapidProMem, configData);	
        }

        /// <summary>
        /// Builds the configuration tree in order: Configuration parameters, then the System
        /// Monitoring node and its parameters, then the migrate version. pluginBlock and its
        /// ModulePosition are not null-checked, so both must be set.
        /// </summary>
        public void InitConfigElement(IGeneralConfigBlock pluginBlock)
        {
            uint variant = (pluginBlock.ModulePosition.Variant == 0 ? 1 : pluginBlock.ModulePosition.Variant);
            dataManager.AttachParameters(pluginBlock.ConfigData, "Configuration", "Configuration", variant);
            // Only a single unit keeps Watchdog enable; other positions drop it right after the
            // Configuration parameters are attached.
            if (!pluginBlock.ModulePosition.IsSingleUnit)
            {
                pluginBlock.ConfigData.GetNode("Configuration").Remove("Watchdog enable");
            }

            IConsistentNode monNode;
            // EnsureSetupStructure returns the System Monitoring node, which then receives its
            // parameters. On non-single units, Watchdog trigger state is removed from it.
            monNode = dataManager.EnsureSetupStructure(pluginBlock.ConfigData, "System Monitoring", "System Monitoring", variant);
            dataManager.AttachParameters(monNode, "System Monitoring", variant);
            if (!pluginBlock.ModulePosition.IsSingleUnit)
            {
                monNode.Remove("Watchdog trigger state");
            }

            PluginDataManager.UpdateConfigMigrateVersion(pluginBlock, DS1651Plugin.pluginMigrateTable);
        }
        #endregion
        #region Implementation of IRoutingPlugin
        /// <summary>
        /// Returns the pins linked to a given pin as PinInfo values sharing its system, rack, layer
        /// and board. Supply pins come back together with the original pin, a Power pin returns
        /// only its board pin, and other port types give null.
        /// </summary>
        public IPinPosition[] GetConnectedPins(IPinPosition pin)
        {
            ModulePosition pos = pin.Parent.ModulePosition;

            switch (pin.Type)
            {
                case PortType.IndependentModuleSupply:
                    // Pin n maps to slot 10, pin n + 49, so pin 3 links to 52; pin 0 has no
                    // partner and is returned alone.
                    if (pin.PinNumber != 0)
                    {
                        return new IPinPosition[] 
                        {
                            new PinInfo(pos.System, pos.Rack, pos.Layer, pos.Board, 10, pin.PinNumber + 50-1, pin.Type, pin.Parent),
                            pin
                        };
                    }
                    else
                        return new IPinPosition[] { pin };
                case PortType.IndependentModuleSupplyMaster:
                    // The master form maps pin n to slot 10, pin n - 1, so pin 3 links to 2. The
                    // pin 0 check keeps the unsigned subtraction from wrapping.
                    if (pin.PinNumber != 0)
                    {
                        return new IPinPosition[] 
                        {
                            new PinInfo(pos.System, pos.Rack, pos.Layer, pos.Board, 10, pin.PinNumber - 1, pin.Type, pin.Parent),
                            pin
                        };
                    }
                    else
                        return new IPinPosition[] { pin };
                case PortType.Power:
                    // Turns slot and pin into a backplane pin and then a board slot: slot 2, pin 3
                    // gives 8 × 1 + 3 = 11, and PSPinNo2BoardSlotNoMap[10] maps that to 11 on slot
                    // 9. Position 1 is passed so that GetConnectorInfo takes the Power table
                    // branch.
                    int fixBackplanePin = DS1651Plugin.GetFixBackplanePin(8, (int)pin.Slot, (int)pin.PinNumber);
                    int boardPinSlotNumber = GetConnectorInfo(1, (uint)fixBackplanePin, ConnectorType.Power);
                    return new IPinPosition[] { new PinInfo(pos.System, pos.Rack, pos.Layer, pos.Board, 9, (uint)boardPinSlotNumber, pin.Type, pin.Parent) };
            }

            return null;
        }
        // Based on Backplane Connector Pin 165105-02 --> GetFixBackplanePin(8,slotnumer,pinnumber)

        static public int GetFixBackplanePin(int slotPinCount, int slotNo, int pinNo)
        {
            // Numbers pins across slots in blocks of slotPinCount; slot numbers start at 1. With 8
            // pins, slot 1 covers 1 to 8, and slot 3, pin 2 gives 18.
            return slotPinCount * (slotNo - 1) + pinNo;
        }

        /// <summary>
        /// Decides the type from the slot alone: slot 1 is Power, slot 2 IndependentModuleSupply
        /// and anything else Undefined.
        /// </summary>
        public ConnectorType GetConnectorType(IConnector connector)
        {
            ModulePosition pos = connector.ModulePosition;

            if (pos.Slot == 1)
            {
                return ConnectorType.Power;
            }

            if (pos.Slot == 2)
            {
                return ConnectorType.IndependentModuleSupply;
            }

            return ConnectorType.Undefined;
        }
        #endregion

        /// <summary>
        /// Position value returned by GetConnectedPins, marked non-CLS-compliant because its public
        /// properties are uint. Only Parent is settable, and since this is a struct, setting it on
        /// one copy leaves other copies unchanged.
        /// </summary>
        [CLSCompliant(false)]
        public struct PinInfo : IPinPosition
        {
            internal PinInfo(uint system, uint rack, uint layer, uint board, uint slot, uint pinNumber, PortType type, IHardwareObject parent)
            {
                this.system = system;
                this.rack = rack;
                this.layer = layer;
                this.board = board;
                this.slot = slot;
                this.pinNumber = pinNumber;
                this.type = type;
                this.parent = parent;
            }

            /// <summary>
            /// The slot comes from pos.Address, indexed by the signal's slot, not from the signal
            /// position itself.
            /// </summary>
            internal PinInfo(ModulePosition pos, SignalPosition sigPos, bool finished, IHardwareObject parent)
            {
                this.system = pos.System;
                this.rack = pos.Rack;
                this.layer = pos.Layer;
                this.board = pos.Board;
                this.slot = pos.Address[(int)sigPos.Slot];
                this.pinNumber = sigPos.SlotPinNumber;
                this.type = sigPos.PortType;
                this.parent = parent;
            }


            uint system;
            uint rack;
            uint layer;
            uint board;
            uint slot;
            uint pinNumber;
            PortType type;
            IHardwareObject parent;

            #region IPinPosition Members

            public uint System
            {
                get { return this.system; }
            }

            public uint Rack
            {
                get { return this.rack; }
            }

            public uint Layer
            {
                get { return this.layer; }
            }

            public uint Board
            {
                get { return this.board; }
            }

            public uint Slot
            {
                get { return this.slot; }
            }

            public uint PinNumber
            {
                get { return this.pinNumber; }
            }

            public PortType Type
            {
                get { return this.type; }
            }

            public IHardwareObject Parent
            {
                get { return this.parent; }
                set { this.parent = value; }
            }

            #endregion

        };
    }
}
