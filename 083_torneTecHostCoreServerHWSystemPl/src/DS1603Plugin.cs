/*
 * Describes one processor board to the host. It supplies a required-version string looked up under
 * "DS1603", fills a caller's collection with the board's fixed set of MC components, and names
 * three pins on slot-channel connectors. Components are built in layers: GetMCCompPart packs the
 * arguments into one part, BuildComponentList wraps it in a new list that can take more parts, and
 * the caller's CreateMCComp delegate turns each list into one component. The static identifier and
 * pin tables are only read, never written.
 */
using System.Collections.Generic;
using System.Diagnostics;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Defines the plug-in for the DS1603
    /// </summary>
    [HWSystemPlugin("Processor plugin", "Description", 0)]
    public class DS1603Plugin : IComputationNodePlugin, IVersionCompare, IRoutingPlugin
    {
        /// <summary>
        /// Key into RequiredVersionTable; with the table as shown, RequiredVersion returns
        /// "Version\BfWVer=1.2|Version\IoPLVer=1.2".
        /// </summary>
        private static string identifier = "DS1603";
        /// <summary>
        /// These three arrays are parallel: a value's position here selects the name and
        /// description at the same position, so all three must keep the same length and order.
        /// Values are zero-based positions in a connector's Pins list.
        /// </summary>
        private static int[] FCSystemSlotPins = new int[] { 29, 30, 31 };
        private static string[] FCSystemPinName = new string[] { "P_TXD", "P_RXD", "P_GND" };
        private static string[] FCSystemPinDesc = new string[] { "For internal use", "For internal use", "For internal use" };

        ///////////////////////////////////////////////////////////////////////////////
        // IComputationNodePlugin Members

        /// <summary>
        /// Traces the given config block
        /// </summary>
        /// <param name="obj"></param>
        public void InitConfigElement(IGeneralConfigBlock obj)
        {
            // Concatenation turns a null block into an empty string, so null input does not throw
            // here.
            Trace.WriteLine("1603 InitConfig " + obj);
        }


        /// <summary>
        /// Gets the required version of plugin
        /// </summary>
        /// <value>Required version.</value>
        public string RequiredVersion
        {
            // Looked up on every read; an identifier missing from the table yields an empty
            // string, not null.
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        /// <summary>
        /// Gets the MC component part.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="baseFunc">The base function.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="startPinNo">The start pin no.</param>
        /// <param name="nameIndex">Index of the name.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        /// <param name="startChan">The start chan.</param>
        /// <param name="sigType">Type of the sig.</param>
        /// <param name="sigDir">The sig dir.</param>
        /// <returns></returns>
        public MCComponentPart GetMCCompPart(string name, string baseFunc, string typeName, uint startPinNo, uint nameIndex, uint numberOfChannels, uint startChan, PortType sigType, PortDirection sigDir)
        {
            // Arguments are copied one-to-one with no checks, so ranges are taken exactly as
            // passed.
            return new MCComponentPart { Name = name, BaseFunc = baseFunc, TypeName = typeName, StartPinNo = startPinNo, NameIndex = nameIndex, NumberOfChannels = numberOfChannels, StartChan = startChan, SigType = sigType, SigDir = sigDir };
        }


        /// <summary>
        /// Builds the list of components.
        /// </summary>
        /// <param name="MCCompPart">The MC comp part.</param>
        /// <returns></returns>
        public List<MCComponentPart> BuildComponentList(MCComponentPart MCCompPart)
        {
            // A fresh list per call lets a caller append more parts of the same component.
            List<MCComponentPart> compList = new List<MCComponentPart>();
            compList.Add(MCCompPart);

            return compList;
        }


        /// <summary>
        /// Adds the MC module components.
        /// </summary>
        /// <param name="components">The components.</param>
        /// <param name="CreateMCComp">The CMCC.</param>
        public void CreateMCModule(ICollection<ICNComponent> components, CreateMCComponent CreateMCComp)
        {
            // The order of the Add calls fixes the order of components in the collection. A
            // single-part component covers one contiguous run, e.g. PLD Bit I/O spans 20 channels
            // from start pin 1, channel 0 onward.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("PLD Bit I/O", "PLD Bit I/O", "BIT_IO", 1, 1, 20, 0, PortType.Digital, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eTPU A", "eTPU A", "eTPU", 41, 1, 32, 0, PortType.Digital, PortDirection.InOut))));

            // eTPU B joins four pin runs into channels 0 to 31: 16 from pin 73 (0–15), 8 from pin
            // 25 (16–23), 6 output-only from pin 33 (24–29) and 2 from pin 39 (30–31). All parts
            // are appended before the list goes to CreateMCComp.
            List<MCComponentPart> eTPUB = BuildComponentList(GetMCCompPart("eTPU B", "eTPU B", "eTPU", 73, 2, 16, 0, PortType.Digital, PortDirection.InOut));
            eTPUB.Add(GetMCCompPart("eTPU B", "eTPU B", "eTPU", 25, 2, 8, 16, PortType.Digital, PortDirection.InOut));
            eTPUB.Add(GetMCCompPart("eTPU B", "eTPU B", "eTPU", 33, 2, 6, 24, PortType.Digital, PortDirection.Out));
            eTPUB.Add(GetMCCompPart("eTPU B", "eTPU B", "eTPU", 39, 2, 2, 30, PortType.Digital, PortDirection.InOut));
            components.Add(CreateMCComp(eTPUB));

            // eMIOS joins three runs into channels 0 to 23, listed out of channel order: 12 from
            // pin 89 starting at channel 12, 2 from pin 21 at channel 10, and 10 from pin 101 at
            // channel 0.
            List<MCComponentPart> eMIOS = BuildComponentList(GetMCCompPart("eMIOS", "eMIOS", "eMIOS", 89, 1, 12, 12, PortType.Digital, PortDirection.InOut));
            eMIOS.Add(GetMCCompPart("eMIOS", "eMIOS", "eMIOS", 21, 1, 2, 10, PortType.Digital, PortDirection.InOut));
            eMIOS.Add(GetMCCompPart("eMIOS", "eMIOS", "eMIOS", 101, 1, 10, 0, PortType.Digital, PortDirection.InOut));
            components.Add(CreateMCComp(eMIOS));

            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("DSSER I/O", "DSSER I/O", "SER_IO", 113, 1, 4, 0, PortType.Digital, PortDirection.InOut))));

            // The trigger names alternate between A and B, so nameIndex 1 to 4 and start channels
            // 0 to 3 are what set the four components apart.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC Trigger A", "eQADC Trigger A", "eQADC_TRIG", 119, 1, 1, 0, PortType.Digital, PortDirection.Input))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC Trigger B", "eQADC Trigger B", "eQADC_TRIG", 120, 2, 1, 1, PortType.Digital, PortDirection.Input))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC Trigger A", "eQADC Trigger A", "eQADC_TRIG", 23, 3, 1, 2, PortType.Digital, PortDirection.Input))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC Trigger B", "eQADC Trigger B", "eQADC_TRIG", 24, 4, 1, 3, PortType.Digital, PortDirection.Input))));

            // These two analog components differ only in nameIndex.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC", "eQADC", "eQADC", 1, 1, 40, 0, PortType.Analog, PortDirection.Input))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eQADC", "eQADC", "eQADC", 1, 2, 40, 0, PortType.Analog, PortDirection.Input))));

            // The bus interfaces below use PortType.Unknown and one channel each.
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("CAN_A", "CAN_A", "CAN", 1, 1, 1, 0, PortType.Unknown, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("CAN_B", "CAN_B", "CAN", 3, 2, 1, 1, PortType.Unknown, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("CAN_C", "CAN_C", "CAN", 5, 3, 1, 2, PortType.Unknown, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("DSPI", "DSPI", "DSPI", 1, 1, 1, 0, PortType.Unknown, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eSCI_A", "eSCI_A", "eSCI", 1, 1, 1, 0, PortType.Unknown, PortDirection.InOut))));
            components.Add(CreateMCComp(BuildComponentList(GetMCCompPart("eSCI_B", "eSCI_B", "eSCI", 1, 2, 1, 0, PortType.Unknown, PortDirection.InOut))));
        }

        /// <summary>
        /// Sets the pin descriptions for FCS Plugin.
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <param name="setPinProperties">The SPP.</param>
        /// <param name="obj">The obj.</param>
        public void SetPinDescriptions(ICollection<IConnector> connectors, PinPropertiesSetter setPinProperties, IHardwareObject obj)
        {
            // Connectors of other types, and slot-channel connectors with a null pin list, are
            // left untouched.
            foreach (IConnector con in connectors)
            {
                if (con.ConnectorType == ConnectorType.SlotChannel)
                {
                    if (con.Pins != null)
                    {
                        for (int i = 0; i < con.Pins.Count; i++)
                        {
                            // The loop index itself is looked up, so only positions 29, 30 and 31
                            // are set; e.g. i = 30 gives inx = 1 and the pin becomes P_RXD. A list
                            // of 29 or fewer pins gets no names.
                            int inx = System.Array.IndexOf(FCSystemSlotPins, i);
                            if (inx != -1)
                            {
                                // The pin is marked SoftWired through the caller's setter.
                                setPinProperties(con.Pins[i], FCSystemPinName[inx], FCSystemPinDesc[inx], ConnectorPinType.SoftWired);
                            }
                        }
                    }
                }

            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        //  IRoutingPlugin Members

        /// <summary>
        /// Returns the connected pins; this plug-in has none
        /// </summary>
        /// <param name="pin"></param>
        /// <returns></returns>
        public IPinPosition[] GetConnectedPins(IPinPosition pin)
        {
            // Callers receive null, not an empty array, for any pin.
            return null;
        }

        ////////////////////////////////////////////////////////////////////////////////////////
    }
}
