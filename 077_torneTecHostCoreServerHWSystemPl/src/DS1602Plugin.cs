/*
 * Describes one processor board to the hardware-system host. It reports the required firmware
 * versions, lists the microcontroller's I/O components, labels special pins and answers routing
 * queries. CreateMCModule builds every component the same way: GetMCCompPart fills a part,
 * BuildComponentList wraps it, and the caller's factory delegate turns it into a component that is
 * added to the caller's collection. SetPinDescriptions names pins on MC connectors from three
 * parallel static tables. RequiredVersion reads the shared RequiredVersionTable under the
 * identifier key, and GetConnectedPins reports no connections.
 */
using System.Collections.Generic;
using System;


using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;





namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    [HWSystemPluginAttribute("Processor plugin", "Description", 0)]
    public class DS1602Plugin : IComputationNodePlugin, IVersionCompare, IRoutingPlugin
    {
        /// <summary>
        /// Key looked up in RequiredVersionTable; with the shown table it yields
        /// "Version\BfWVer=1.3|Version\IoPLVer=1.0".
        /// </summary>
        static string identifier = "DS1602";







        /// <summary>
        /// Zero-based pin positions to describe. Entry k here pairs with entry k of FCSystemPinName
        /// and FCSystemPinDesc, so all three must keep the same length and order. While this table
        /// is empty, SetPinDescriptions matches no pin.
        /// </summary>
        static int[] FCSystemSlotPins = new int[] { };

        static string[] FCSystemPinName = new string[] { };

        static string[] FCSystemPinDesc = new string[] { };

        /// <summary>
        /// Copies each argument onto a new part exactly as given, with no range or null checks.
        /// </summary>
        MCComponentPart GetMCCompPart(string name, string baseFunc, string typeName, uint startPinNo, uint nameIndex, uint numberOfChannels, uint startChan, SystemConfiguration.PortType sigType, SystemConfiguration.PortDirection sigDir)
        {
            MCComponentPart mcComponentPart = new MCComponentPart();
            mcComponentPart.Name = name;
            mcComponentPart.BaseFunc = baseFunc;
            mcComponentPart.TypeName = typeName;
            mcComponentPart.StartPinNo = startPinNo;
            mcComponentPart.NameIndex = nameIndex;
            mcComponentPart.NumberOfChannels = numberOfChannels;
            mcComponentPart.StartChan = startChan;
            mcComponentPart.SigType = sigType;
            mcComponentPart.SigDir = sigDir;
            return mcComponentPart;
        }
        /// <summary>
        /// Wraps one part in a new single-element list, because the CreateMCComponent factory takes
        /// a list of parts.
        /// </summary>
        List<MCComponentPart> BuildComponentList(MCComponentPart MCCompPart)
        {
            return new List<MCComponentPart>() { MCCompPart };
        }

        #region IVersionCompare メンバ

        /// <summary>
        /// Queries RequiredVersionTable on every read, so it returns that table's pipe-joined text,
        /// or "" if the identifier has no entry.
        /// </summary>
        public string RequiredVersion
        {
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        #endregion

        #region IComputationNodePlugin メンバ

        /// <summary>
        /// The order of the Add calls sets the order of components in the caller's collection. Each
        /// call builds a fresh part, list and component.
        /// </summary>
        public void CreateMCModule(ICollection<ICNComponent> components, CreateMCComponent CreateMCComp)
        {
            // Digital start pins continue from one part to the next. BIT spans 40 channels from
            // pin 1, so TPU_A starts at 41, TPU_B at 41 + 16 = 57 and TPU_C at 73.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("BIT", "PLD Bit I/O", "BIT_IO", 1, 1, 40, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TPU_A", "TPU A", "TPU", 41, 1, 16, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TPU_B", "TPU B", "TPU", 57, 2, 16, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TPU_C", "TPU C", "TPU", 73, 3, 16, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
            {
                // MIOS is a container with no channels and start pin 0. Its pins come from the
                // PWMSM (89 to 100) and DASM (101 to 110) subcomponents, which are attached before
                // the container is added.
                ICNComponent part = CreateMCComp(BuildComponentList(GetMCCompPart("MIOS", "MIOS", "MIOS", 0, 1, 0, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O)));
                part.SubComponents.Add(CreateMCComp(BuildComponentList(GetMCCompPart("PWMSM", "PWMSM", "MIOS", 89, 1, 12, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
                part.SubComponents.Add(CreateMCComp(BuildComponentList(GetMCCompPart("DASM", "DASM", "MIOS", 101, 1, 10, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
                components.Add(part);
            }
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("SER", "DSSER I/O", "SER", 113, 1, 4, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("ADCTRIG", "QADC Trigger", "ADCTRIG", 119, 1, 2, 0, SystemConfiguration.PortType.Digital, SystemConfiguration.PortDirection.Input))));
            // The analog QADC part and the parts after it number their start pins from 1 again,
            // rather than continuing the digital sequence.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("QADC", "QADC", "QADC", 1, 1, 40, 0, SystemConfiguration.PortType.Analog, SystemConfiguration.PortDirection.Input))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TouCAN_A", "CAN_A", "CAN", 1, 1, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TouCAN_B", "CAN_B", "CAN", 3, 2, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("TouCAN_C", "CAN_C", "CAN", 5, 3, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("SER_A", "Serial A", "SER", 7, 1, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("SER_B", "Serial B", "SER", 9, 2, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("SER_C", "Serial C", "SER", 11, 3, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("SER_D", "Serial D", "SER", 12, 4, 1, 0, SystemConfiguration.PortType.CAN, SystemConfiguration.PortDirection.I_O))));
        }

        /// <summary>
        /// Only connectors of type MC with a non-null Pins collection are visited; others are
        /// skipped without error. The lookup uses the pin's index within its connector, so the same
        /// positions are described on every MC connector.
        /// </summary>
        public void SetPinDescriptions(System.Collections.Generic.ICollection<IConnector> connectors, PinPropertiesSetter setPinProperties, IHardwareObject obj)
        {
            foreach (IConnector connector in connectors)
            {
                if ((connector.ConnectorType == ConnectorType.MC) && (connector.Pins != null))
                {
                    for (int i = 0; i < connector.Pins.Count; i++)
                    {
                        // A pin is described only when the slot-pin table lists its position,
                        // and it is then marked as a power pin.
                        int iNameIndex = Array.IndexOf(FCSystemSlotPins, i);
                        if (iNameIndex != -1)
                        {
                            setPinProperties(connector.Pins[i], FCSystemPinName[iNameIndex], FCSystemPinDesc[iNameIndex], ConnectorPinType.Power);
                        }
                    }
                }
            }
        }

        #endregion

        #region IRoutingPlugin メンバ

        /// <summary>
        /// Returns null for every pin, so callers receive null rather than an empty array.
        /// </summary>
        public IPinPosition[] GetConnectedPins(IPinPosition pin)
        {



            return null;
        }

        #endregion
    }
}
