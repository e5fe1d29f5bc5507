using System;
using System.Collections.Generic;

using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem
{
    namespace Plugin
    {
        /// <summary>
        /// Board plugin for board DS1621.
        /// </summary>
        [HWSystemPlugin("Board plugin",
            "Description")]
        public class DS1621Plugin : IBoardPlugin, IGeneralConfigPlugin, IVersionCompare
        {
            /// <summary>
            /// Key shared by the data manager and the required-version lookup, so both resolve the
            /// same board entries.
            /// </summary>
            static private string identifier = "DS1621";

            private PluginDataManager dataManager;

            #region ConfigMigrate
            /// <summary>
            /// One migrate entry per node kind, each at version 1. InitConfigElement passes this
            /// table when it records the config's migrate version.
            /// </summary>
            static private PluginMigrateTable PluginMigrateTable = new PluginMigrateTable(
                            new NodeMigrateInfo(1, "DefaultModuleMigrate"),
                            new NodeMigrateInfo(1, "DefaultChannelMigrate"),
                            new NodeMigrateInfo(1, "DefaultPortMigrate"),
                            new NodeMigrateInfo(1, "DefaultPortMigrate"),
                            new NodeMigrateInfo(1, "DefaultMountingMigrate"));
            #endregion
            #region Channels,Slots,Pins

            /// <summary>
            /// Backplane pin indices that get names on rack-mounted boards. Each position matches
            /// the same position in FCSystemPinNameRack, FCSystemPinDescRack and
            /// FCSystemPinTypeRack.
            /// </summary>
            static private int[] FCSystemSlotPinsRack = { 100, 101, 102, 103 };
            /// <summary>
            /// Backplane pin indices that get names on single-unit boards. Position k here labels
            /// pin FCSystemSlotPinsSU[k] with entry k of the SU name, description and type arrays,
            /// so all four arrays must keep the same length and order.
            /// </summary>
            static private int[] FCSystemSlotPinsSU = {  0, 1, 17, 33,
                                                        100, 101, 102, 103 };
            /// <summary>
            /// Parallel to FCSystemSlotPinsSU. For example, pin 17 sits at position 2 and is
            /// therefore named "KL15".
            /// </summary>
            static private string[] FCSystemPinNameSU = {  "UBAT", "KL15_PU", "KL15", "GND",
                                                        "USB_VBUS", "USB_D+", "USB_D-", "USB_GND"};

            /// <summary>
            /// Parallel to FCSystemSlotPinsSU and FCSystemPinNameSU, entry for entry.
            /// </summary>
            static private ConnectorPinType[] FCSystemPinTypeSU = { ConnectorPinType.PowerPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.PowerPin,
                                                                 ConnectorPinType.CommunicationPin, ConnectorPinType.CommunicationPin, ConnectorPinType.CommunicationPin, ConnectorPinType.CommunicationPin};
            /// <summary>
            /// Parallel to FCSystemSlotPinsRack: pin 100 is "USB_VBUS" and pin 103 is "USB_GND".
            /// </summary>
            static private string[] FCSystemPinNameRack = {
                                                        "USB_VBUS", "USB_D+", "USB_D-", "USB_GND"};

            /// <summary>
            /// Parallel to FCSystemSlotPinsRack, entry for entry.
            /// </summary>
            static private ConnectorPinType[] FCSystemPinTypeRack = {ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin,};

            /// <summary>
            /// Parallel to FCSystemSlotPinsSU. The USB entries reuse the pin names as their
            /// descriptions.
            /// </summary>
            static private string[] FCSystemPinDescSU = {   "Power supply input",
                                                        "Power supply output for continuous operation",
                                                        "Remote control input",
                                                        "Power supply ground",
                                                        "USB_VBUS",
                                                        "USB_D+",
                                                        "USB_D-",
                                                        "USB_GND"};

            /// <summary>
            /// Parallel to FCSystemSlotPinsRack.
            /// </summary>
            static private string[] FCSystemPinDescRack = {
                                                        "USB_VBUS",
                                                        "USB_D+",
                                                        "USB_D-",
                                                        "USB_GND"};

            /// <summary>
            /// Distinct signal names on the object connector. Pins reach this array only through
            /// RCMapIndex, so several pins can share one name.
            /// </summary>
            static private string[] RCSystemPinName = {"DGND", "SPI_MOSI", "SPI_MISO", "SPI_SCK", "SPI_CS0", "AGND", "WDT", "KL15", "ENABLE" };

            /// <summary>
            /// Indexed the same way as RCSystemPinName, one entry per distinct signal.
            /// </summary>
            static private ConnectorPinType[] RCSystemPinType = { ConnectorPinType.PowerPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.SignalPin, ConnectorPinType.PowerPin, ConnectorPinType.PowerPin, ConnectorPinType.PowerPin, ConnectorPinType.PowerPin};
            /// <summary>
            /// Indexed the same way as RCSystemPinName, one entry per distinct signal.
            /// </summary>
            static private string[] RCSystemPinDesc = { "Digital ground", "SPI: data input (master out - slave in)", "SPI: data output (master in - slave out)", "SPI: clock output", "SPI: chip select", "Analog ground", "Watchdog timer input", "Remote control input", "Enable/disable input" };
            /// <summary>
            /// Object-connector pin indices that get names. Position k is translated through
            /// RCMapIndex[k], so this array and RCMapIndex must have the same length (20).
            /// </summary>
            static private int[] RCSystemSlotPins = { 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99 };

            /// <summary>
            /// Maps a position in RCSystemSlotPins to an index into the RC name, description and
            /// type arrays. Pins 40–45 all map to 0 ("DGND"), and pins 91–97 all map to 5 ("AGND").
            /// For example, pin 46 is at position 6, maps to 1, and becomes "SPI_MOSI".
            /// </summary>
            static private int[] RCMapIndex = { 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 5, 5, 5, 5, 5, 5, 5, 6, 7, 8 };
            #endregion Channels,Slots,Pins
            public DS1621Plugin()
            {
                // Every parameter set this plugin generates or attaches is looked up under the
                // board identifier.
                this.dataManager = new PluginDataManager(identifier);
            }

            #region IVersionCompare

            public string RequiredVersion
            {
                // The required version is looked up by board identifier, not stored in the plugin.
                get { return RequiredVersionTable.GetVersionInfo(identifier); }
            }

            #endregion
            #region IGeneralConfigPlugin

            #region board mapping
            //SCSlot1 PinNo <=> BoardSlot ,SCSlot2 PinNo same value as BoardSlot


            //slot35.pin0- 17 <=> Boardslot No 35~18<=> Connctor FC300, pin35~pin17
            //slot35 pin18-36 <=> Boardslot No 2 ~ 20 <=> Connector FC305, pin2 ~ pin20
            //slot36 pin 0-17 <=> Boardslot No 36~19<=> Connctor FC301, pin36~pin19
            //slot36 pin18-36 <=> Boardslot No 3 ~ 21 <=> Connector FC305, pin3 ~ pin21
            //slot37 pin0- 17 <=> Boardslot No 37~20<=> Connctor FC302, pin37~pin20
            //slot37 pin18-36 <=> Boardslot No 4 ~ 22 <=> Connector FC305, pin4 ~ pin22
            //slot38 pin0- 17 <=> Boardslot No 38~21<=> Connctor FC303, pin38~pin21
            //slot38 pin18-36 <=> Boardslot No 5 ~ 23 <=> Connector FC305, pin5 ~ pin23
            //slot39 pin0- 17 <=> Boardslot No 39~22<=> Connctor FC310, pin39~pin22
            //slot39 pin18-36 <=> Boardslot No 6 ~ 24 <=> Connector FC305, pin6 ~ pin24
            //slot40 pin0- 17 <=> Boardslot No 40~23<=> Connctor FC311, pin40~pin23
            //slot40 pin18-36 <=> Boardslot No 7 ~ 25 <=> Connector FC305, pin7 ~ pin25
            //slot41 pin0- 17 <=> Boardslot No 41~24<=> Connctor FC312, pin41~pin24
            //slot41 pin18-36 <=> Boardslot No 8 ~ 26 <=> Connector FC305, pin8 ~ pin26
            //slot42 pin0- 17 <=> Boardslot No 42~25<=> Connctor FC313, pin42~pin25
            //slot42 pin18-36 <=> Boardslot No 9 ~ 27 <=> Connector FC305, pin9 ~ pin27
            //slot43 pin0- 17 <=> Boardslot No 43~26<=> Connctor FC320, pin43~pin26
            //slot43 pin18-36 <=> Boardslot No 10 ~ 28 <=> Connector FC305, pin10 ~ pin28
            //slot44 pin0- 17 <=> Boardslot No 44~27<=> Connctor FC321, pin44~pin27
            //slot44 pin18-36 <=> Boardslot No 11 ~ 29 <=> Connector FC305, pin11 ~ pin29
            //slot45 pin0- 17 <=> Boardslot No 45~28<=> Connctor FC322, pin45~pin28
            //slot45 pin18-36 <=> Boardslot No 12 ~ 30 <=> Connector FC305, pin12 ~ pin30
            //slot46 pin0- 17 <=> Boardslot No 46~29<=> Connctor FC323, pin46~pin29
            //slot46 pin18-36 <=> Boardslot No 13 ~ 31 <=> Connector FC305, pin13 ~ pin31

            //slot85 pin0- 17 <=> Boardslot No 85~68<=> Connctor FC330, pin85~pin68
            //slot85 pin18-36 <=> Boardslot No 52~70 <=> Connector FC325, pin52 ~ pin70
            //slot86 pin0- 17 <=> Boardslot No 86~69<=> Connctor FC331, pin86~pin69
            //slot86 pin18-36 <=> Boardslot No 53~71 <=> Connector FC325, pin53 ~ pin71
            //slot87 pin0 - 17<=> Boardslot No 87~70 <=> Connctor FC332, pin87~pin70
            //slot87 pin18-36 <=> Boardslot No 54~72 <=> Connector FC325, pin54 ~ pin72
            //slot88 pin0 - 17<=> Boardslot No 88~71 <=> Connctor FC333, pin88~pin71
            //slot88 pin18-36 <=> Boardslot No 55~73 <=> Connector FC325, pin55 ~ pin73
            //slot89 pin0- 17 <=> Boardslot No 89~72<=> Connctor FC340, pin89~pin72
            //slot89 pin18-36 <=> Boardslot No 56~74 <=> Connector FC325, pin56 ~ pin74
            //slot90 pin0- 17 <=> Boardslot No 90~73<=> Connctor FC341, pin90~pin73
            //slot90 pin18-36 <=> Boardslot No 57~75 <=> Connector FC325, pin57 ~ pin75
            //slot91 pin0- 17 <=> Boardslot No 91~74<=> Connctor FC342, pin91~pin74
            //slot91 pin18-36 <=> Boardslot No 58~76 <=> Connector FC325, pin58 ~ pin76
            //slot92 pin0- 17 <=> Boardslot No 92~75<=> Connctor FC343, pin92~pin75
            //slot92 pin18-36 <=> Boardslot No 59~77 <=> Connector FC325, pin59 ~ pin77
            //slot93 pin0- 17 <=> Boardslot No 93~76<=> Connctor FC350, pin93~pin76
            //slot93 pin18-36 <=> Boardslot No 60~78 <=> Connector FC325, pin60 ~ pin78
            //slot94 pin0- 17 <=> Boardslot No 94~77<=> Connctor FC351, pin94~pin77
            //slot94 pin18-36 <=> Boardslot No 61~79 <=> Connector FC325, pin61 ~ pin79
            //slot95 pin0- 17 <=> Boardslot No 95~78<=> Connctor FC352, pin95~pin78
            //slot95 pin18-36 <=> Boardslot No 62~80 <=> Connector FC325, pin62 ~ pin80
            //slot96 pin0- 17 <=> Boardslot No 96~79<=> Connctor FC353, pin96~pin79
            //slot96 pin18-36 <=> Boardslot No 63~81 <=> Connector FC325, pin63 ~ pin81

            private int[] SCPinNo2BoardSlotNoMap =
            {
                35,  18, 2, 
                36,  19, 3, 
                37,  20, 4, 
                38,  21, 5, 
                39,  22, 6,
                40,  23, 7, 
                41,  24, 8, 
                42,  25, 9,
                43,  26, 10, 
                44,  27, 11, 
                45,  28, 12, 
                46,  29, 13, 
                85,  68, 52,
                86,  69, 53,
                87,  70, 54,
                88,  71, 55,
                89,  72, 56,
                90,  73, 57,
                91,  74, 58,
                92,  75, 59,
                93,  76, 60,
                94,  77, 61,
                95,  78, 62,
                96,  79, 63
            };
            #endregion
            /// <summary>
            /// Fills the given configuration node with the default "System Monitoring" parameters
            /// for the module's variant.
            /// </summary>
            public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
            {
                // As in the measurement and config paths, variant 0 is mapped to 1 first.
                uint variant = (0 == position.Variant) ? 1u : position.Variant;
                PluginAssistance.SynchronizeCoreValues(this.dataManager.GenerateParameters("System Monitoring", variant), configurationData);
            }

            /// <summary>
            /// Translates a module pin slot number into a board slot number, or returns -1. Object
            /// pins pass through unchanged, but only at module position 2. Backplane pins go
            /// through SCPinNo2BoardSlotNoMap, but only at module position 1. Any other combination
            /// returns -1.
            /// </summary>
            public int GetConnectorInfo(uint MyModulePosition, uint ModulePinSlotNo, ConnectorType ActConnectorType)
            {
                if (ConnectorType.ObjectPin == ActConnectorType)
                {
                    if (2 == MyModulePosition)
                    {
                        return (int)ModulePinSlotNo;
                    }
                    return -1;
                }
                if (ActConnectorType == ConnectorType.BackplanePin)
                {
                    if (1 == MyModulePosition)
                    {
                        // The map is 1-based. ModulePinSlotNo must be between 1 and 72, the map
                        // length. A value of 0 or anything above 72 makes the index fall outside
                        // the array and throws IndexOutOfRangeException. For example, pin 4 reads
                        // entry 3 and returns 36.
                        return SCPinNo2BoardSlotNoMap[(int)(ModulePinSlotNo) - 1];
                    }
                    return -1;
                }

                return -1;
            }

            public string BoardType
            {
                get { return "SC"; }
            }

            /// <summary>
            /// The inverse of GetConnectorType: backplane is slot 1, and every other connector type
            /// is reported as slot 2.
            /// </summary>
            public int GetConnectorSlotNo(ConnectorType myConnectorType)
            {
                if (myConnectorType == ConnectorType.BackplanePin)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }

            /// <summary>
            /// Labels pins on backplane and object connectors. A pin's index in con.Pins is looked
            /// up in the slot-pin tables. Pins that are not listed, and connectors whose Pins is
            /// null, are left untouched.
            /// </summary>
            public void SetPinDescriptions(ICollection<IConnector> connectors, PinPropertiesSetter setPinProperties, IHardwareObject obj)
            {
                foreach (IConnector con in connectors)
                {
                    if (con.ConnectorType == ConnectorType.BackplanePin && null != con.Pins)
                    {
                        int[] slotPin;
                        string[] pinNames;
                        string[] pinDescs;
                        ConnectorPinType[] pinTypes;
                        // Single-unit boards expose supply, remote-control and USB pins. Rack
                        // boards expose only the four USB pins.
                        if (con.ModulePosition.IsSingleUnit)
                        {
                            slotPin = FCSystemSlotPinsSU;
                            pinNames = FCSystemPinNameSU;
                            pinDescs = FCSystemPinDescSU;
                            pinTypes = FCSystemPinTypeSU;
                        }
                        else
                        {
                            slotPin = FCSystemSlotPinsRack;
                            pinNames = FCSystemPinNameRack;
                            pinDescs = FCSystemPinDescRack;
                            pinTypes = FCSystemPinTypeRack;
                        }

                        for (int i = 0; i < con.Pins.Count; i++)
                        {
                            // The search is linear in the slot-pin table. Pin indices at or beyond
                            // con.Pins.Count are never reached, so table entries above the
                            // connector's pin count are simply unused.
                            int indexOfFCPin = Array.IndexOf(slotPin, i);
                            if ((indexOfFCPin) != -1)
                            {
                                setPinProperties(con.Pins[i], pinNames[indexOfFCPin], pinDescs[indexOfFCPin], pinTypes[indexOfFCPin]);
                            }
                        }
                    }
                    if (con.ConnectorType == ConnectorType.ObjectPin && null != con.Pins)
                    {
                        for (int i = 0; i < con.Pins.Count; i++)
                        {
                            // The position found here indexes RCMapIndex, not the name arrays
                            // directly.
                            int indexOfFCPin = Array.IndexOf(RCSystemSlotPins, i);
                            if ((indexOfFCPin) != -1)
                            {
                                setPinProperties(con.Pins[i], RCSystemPinName[RCMapIndex[indexOfFCPin]], RCSystemPinDesc[RCMapIndex[indexOfFCPin]], RCSystemPinType[RCMapIndex[indexOfFCPin]]);
                            }
                        }
                    }
                }
            }
            #endregion IGeneralConfigPlugin


            #region IMeasurementDataPlugin

            /// <summary>
            /// This board provides no measurement action memory and always returns null.
            /// </summary>
            public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channels, string measurementType, ModulePosition position)
            {
                return null;
            }

            /// <summary>
            /// Always returns null. The given blocks are not modified.
            /// </summary>
            public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
            {
                return null;
            }

            /// <summary>
            /// Only "System Monitoring" yields memory. A null or any other measurement type returns
            /// null.
            /// </summary>
            public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
            {
                if (measurementType == null)
                    return null;
                // For example, variant 0 becomes 1, and variant 3 stays 3.
                uint variant = (0 == position.Variant) ? 1u : position.Variant;//position maybe with variant zero, but within the data model the variant starts at 1.
                if (measurementType == "System Monitoring")
                    return PluginAssistance.CumulateMemory(this.dataManager.GenerateParameters("System Monitoring", variant), false, ParameterAccessibility.Readable);
                return null;
            }

            public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node,
                string measurementType)
            {
                // A null argument of any kind makes this a no-op rather than an exception.
                if (null == rapidProMem || null == node || null == measurementType)
                    return;
                if (measurementType == "System Monitoring")
                {
                    IWorkingNode subNode;
                    // If the working node has no "System Monitoring" child, nothing is updated.
                    if (node.TryGetNode("System Monitoring", out subNode))
                        PluginAssistance.UpdateMonitoringParameters(rapidProMem, subNode);
                }
            }

            #endregion IMeasurementDataPlugin

            #region IConfigPlugin

            /// <summary>
            /// Attaches the configuration and monitoring parameters for the module's variant, with
            /// variant 0 treated as 1. It then removes the watchdog parameters on rack boards and
            /// records the config migrate version. The migrate version is recorded last, after the
            /// parameter structure is complete.
            /// </summary>
            public void InitConfigElement(IGeneralConfigBlock pluginBlock)
            {
                uint variant = (0 == pluginBlock.ModulePosition.Variant) ? 1u : pluginBlock.ModulePosition.Variant;
                this.dataManager.AttachParameters(pluginBlock.ConfigData, "Configuration", "Configuration", variant);
                // The watchdog parameters are kept only for single-unit boards, so they are
                // removed from the node right after being attached.
                if (false == pluginBlock.ModulePosition.IsSingleUnit)
                {
                    pluginBlock.ConfigData.GetNode("Configuration").Remove("Watchdog enable");
                }
                // The monitoring node has to exist before parameters can be attached to it or
                // removed from it.
                IConsistentNode monitorParameterNode = this.dataManager.EnsureSetupStructure(pluginBlock.ConfigData, "System Monitoring", "System Monitoring", variant);
                this.dataManager.AttachParameters(monitorParameterNode, "System Monitoring", variant);
                if (false == pluginBlock.ModulePosition.IsSingleUnit)
                {
                    monitorParameterNode.Remove("Watchdog trigger state");
                }
                PluginDataManager.UpdateConfigMigrateVersion(pluginBlock, PluginMigrateTable);
            }

            /// <summary>
            /// Returns only readable memory from the module's config data. A null block returns
            /// null.
            /// </summary>
            public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
            {
                if (null != moduleBlock)
                {
                    return PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Read-writable parameters only, with the flag set to true, unlike the read paths,
            /// which pass false.
            /// </summary>
            public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
            {
                return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
            }

            public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
            {
                PluginAssistance.UpdateSetupParameters(rapidProMem, configData);
            }
            #endregion

            #region IRoutingPlugin
            /// <summary>
            /// Returns the pins wired to the given pin. The result includes the pin itself for
            /// power and signal outputs. Pin number 0 returns only the pin itself. Port types that
            /// are not handled return null.
            /// </summary>
            public IPinPosition[] GetConnectedPins(IPinPosition pin)
            {
                ModulePosition modPos = pin.Parent.ModulePosition;
                switch (pin.Type)
                {
                    case PortType.PowerOutput:
                        if (pin.PinNumber != 0)
                        {
                            // A power output pin n is connected to slot 12, pin n + 49. For
                            // example, pin 1 maps to pin 50.
                            return new IPinPosition[] { 
                                new PinInfo(modPos.System, modPos.Rack, modPos.Layer, modPos.Board, 12, pin.PinNumber + 50 - 1, pin.Type,pin.Parent), 
                                pin };
                        }
                        else
                        {
                            return new IPinPosition[] { pin };
                        }
                    case PortType.ModuleSignalOut:
                        if (pin.PinNumber != 0)
                        {
                            // A signal output pin n is connected to slot 12, pin n - 1. The check
                            // for 0 above keeps this uint subtraction from wrapping.
                            return new IPinPosition[] { 
                                new PinInfo(modPos.System, modPos.Rack, modPos.Layer, modPos.Board, 12, pin.PinNumber - 1, pin.Type,pin.Parent), 
                                pin };
                        }
                        else
                        {
                            return new IPinPosition[] { pin };
                        }
                    case PortType.BackplaneConnectorPin:
                        // Flattens the slot and pin into one backplane pin number, using 9 pins
                        // per slot, before it is looked up in the connector map.
                        int fixPin = GetFixBackplanePin(9, (int)pin.Slot, (int)pin.PinNumber);
                        // Position 1 selects the backplane branch of GetConnectorInfo. The
                        // flattened pin therefore has to fall in the range 1 to 72.
                        int connInfo = GetConnectorInfo(1, (uint)fixPin, ConnectorType.BackplanePin);
                        return new IPinPosition[] { 
                                new PinInfo(modPos.System, modPos.Rack, modPos.Layer, modPos.Board, 11, (uint)connInfo, pin.Type, pin.Parent) };
                    default:
                        return null;
                }
            }
            /// <summary>
            /// Pin numbers within a slot continue from the previous slot. For example, with 9 pins
            /// per slot, slot 2 pin 3 gives 9 * 1 + 3 = 12.
            /// </summary>
            public static int GetFixBackplanePin(int slotPinCount, int slotNo, int pinNo)
            {
                return (slotPinCount * (slotNo - 1)) + pinNo;
            }

            /// <summary>
            /// Slot 1 is the backplane connector and slot 2 is the object connector. Every other
            /// slot has no connector type.
            /// </summary>
            public ConnectorType GetConnectorType(IConnector connector)
            {
                switch (connector.ModulePosition.Slot)
                {
                    case 1:
                        return ConnectorType.BackplanePin;

                    case 2:
                        return ConnectorType.ObjectPin;

                    default:
                        return ConnectorType.None;
                }
            }
            #endregion IRoutingPlugin

            /// <summary>
            /// Position of a pin connected to a pin of this board.
            /// </summary>
            [CLSCompliant(false)]
            public struct PinInfo : IPinPosition
            {
                /// <summary>
                /// A value copy of a pin position. All fields are fixed at construction, except
                /// Parent, which can be reassigned.
                /// </summary>
                private uint system;
                private uint rack;
                private uint layer;
                private uint board;
                private uint slot;
                private uint pinNumber;
                private PortType type;
                private IHardwareObject parent;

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

                internal PinInfo(ModulePosition pos, SignalPosition sigPos, bool finished, IHardwareObject parent)
                {
                    this.system = pos.System;
                    this.rack = pos.Rack;
                    this.layer = pos.Layer;
                    this.board = pos.Board;
                    // The slot is resolved through the module's address table, indexed by the
                    // signal's slot. The signal's slot must therefore be a valid index into
                    // pos.Address.
                    this.slot = pos.Address[(int)sigPos.Slot];
                    // The finished argument is not stored.
                    this.pinNumber = sigPos.SlotPinNumber;
                    this.type = sigPos.PortType;
                    this.parent = parent;
                }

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
                    // Parent is the only settable member. Because this is a struct, setting it on
                    // a copy does not change the original.
                    set { this.parent = value; }
                }
            }
        }
    }
}
