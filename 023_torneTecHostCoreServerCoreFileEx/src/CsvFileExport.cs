/*
 * Writes the hardware configuration's pin and signal assignments to a CSV file, with rows grouped
 * by the boards of the first rack. ExportFile checks the target path. It then collects module rows
 * into one list per board, indexed by the module's layer minus one. The rows come either from the
 * configured module blocks, where only used channels are included, or from a walk of the whole
 * tree, where every channel is included. It then writes the header, each board's collected rows,
 * and that board's system connector pins. Each row is built by CreateEntry with the same eleven
 * columns as WriteHeader and rendered by WriteLine.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Globalization;
using torneTec.HostCoreServer.CoreFileExport.Messages;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.CoreFileExport
{
    public class CsvFileExport : ICoreFileExport
    {
        /// <summary>
        /// Invariant number format, so layer, channel and board numbers are written with the same
        /// digits whatever the host culture is.
        /// </summary>
        static NumberFormatInfo format = CultureInfo.InvariantCulture.NumberFormat;
        private ITopology topo;

        /// <summary>
        /// When true, every channel and module is exported whether or not it is marked used, and
        /// ExportFile walks the tree instead of the HWConfig list.
        /// </summary>
        bool isCompleteConf;
        ISystemConfigurationComponent hwTopoRoot;
        /// <summary>
        /// Set once in the constructor from the first board of the first rack. It decides whether
        /// the second column holds rear connector pin names or routed signal descriptions, and
        /// which system pins are written.
        /// </summary>
        internal bool isSingleUnit;

        internal torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper mW;

        public CsvFileExport(ISystemConfigurationComponent hwTopologyRoot, bool isCompleteConfig)
        {
            mW = MessageMgr.MessageWrapperInstance;
            isCompleteConf = isCompleteConfig;
            hwTopoRoot = hwTopologyRoot;
            // hwTopologyRoot must also implement IHWSystem; otherwise this cast throws
            // InvalidCastException.
            topo = ((IHWSystem)hwTopologyRoot).Topology;
            isSingleUnit = Helper.CreateSingleUnitInfo(topo);
        }

        /// <summary>
        /// Returns false when the name is null (after submitting a message), when CheckFile rejects
        /// the path, or when there is no topology or rack. It returns true when the file was
        /// written, and also for an empty name.
        /// </summary>
        public bool ExportFile(string fileName)
        {
            if (fileName == null)
            {
                FileNameEqualsNull mes = new FileNameEqualsNull("CSV");
                mW.Submit(mes);
                return false;
            }
            // An empty name counts as success, but no file is created or written.
            if (fileName.Length == 0)
                return true;
            if (!Helper.CheckFile("CSV", fileName, mW))
                return false;

            if (topo == null)
                return false;
            IRack rack = Helper.GetFirstElement(topo.SubTreeItems) as IRack;
            if (rack == null)
                return false;

            // One row list per board in the rack. Rows go to index Layer - 1, so module layers are
            // 1-based and must not exceed the board count. For example, a layer-3 module in a
            // two-board rack would throw IndexOutOfRangeException.
            List<IList<string>>[] modEntries = new List<IList<string>>[rack.SubTreeItems.Count];
            for (int i = 0; i < modEntries.Length; i++)
            {
                modEntries[i] = new List<IList<string>>();
            }

            if (!isCompleteConf)
            {
                // Only module blocks that have an SC module contribute rows. Within a module, the
                // channel rows are added before the module's own rows.
                foreach (IModuleBlock mod in ((IHWSystem)hwTopoRoot).HWConfig)
                {
                    if (mod.FindSCModule() != null)
                    {
                        CreateChannelSpecEntries(modEntries, mod);
                        CreateModuleSpecEntries(modEntries, mod);
                    }
                }
            }
            else
            {
                // The walk starts from the first root only, so TreeRoots must not be empty.
                CreateEntries(modEntries, (ITreeItem)hwTopoRoot.TreeRoots[0]);
            }

            // File.CreateText replaces the content of an existing file at this path.
            using (StreamWriter sw = File.CreateText(fileName))
            {
                WriteHeader(sw);
                int i = 0;
                // Board index i is both the modEntries index and the layer number minus one, so
                // each board's module rows are followed directly by that board's system pins.
                foreach (IBoard board in rack.SubTreeItems)
                {
                    foreach(IList<string> entry in modEntries[i])
                    {
                        WriteLine(sw, entry);
                    }
                    // A blank row separates the system pins from the next board. It is written
                    // only when at least one system pin row was written.
                    if (WriteSystemPins(sw, i, board))
                        WriteLine(sw, new List<string>());
                    i++;
                }
                sw.Close();
            }

            return true;
        }

        /// <summary>
        /// Depth-first walk that adds rows in pre-order. A node contributes only when its type is
        /// "SC" or "PS", it has a block, and that block has an SC module. Children are visited
        /// whether or not the node itself matched.
        /// </summary>
        private void CreateEntries(List<IList<string>>[] modEntries, ITreeItem item)
        {
            // Only the first existing block of a tree item is looked at.
            IBlock block = (item.ExistingBlocks.Count > 0) ? (IBlock)item.ExistingBlocks[0] : null;
            if (block != null)
            {
                switch (item.TreeItemType)
                {
                    case "SC":
                    case "PS":
                        // For these item types the block must be an IModuleBlock; otherwise the
                        // cast throws.
                        IModuleBlock mod = (IModuleBlock)block;
                        if (mod.FindSCModule() != null)
                        {
                            CreateChannelSpecEntries(modEntries, mod);
                            CreateModuleSpecEntries(modEntries, mod);
                        }
                        break;
                }
            }
            if (item.SubTreeItems != null)
            {
                foreach (ITreeItem subItem in item.SubTreeItems)
                {
                    CreateEntries(modEntries, subItem);
                }
            }
        }

        /// <summary>
        /// Eleven column titles in the same order as the CreateEntry fields. "F-Connector, Pin"
        /// contains a comma, but WriteLine wraps every field in quote characters, so it stays one
        /// column.
        /// </summary>
        private void WriteHeader(StreamWriter sw)
        {
            List<string> output = new List<string>();

            output.Add("F-Connector, Pin");
            if (isSingleUnit)
                output.Add("R-Connector, Pin");
            else
                output.Add("MC Channel");
            output.Add("Signal");
            output.Add("Signal Description");
            output.Add("Channel");
            output.Add("Channel Name");
            output.Add("Channel Description");
            output.Add("Module");
            output.Add("Layer");

            // The last two columns hold the board type and the module's slot address.
            output.Add("Unit Type");
            output.Add("Slot");

            WriteLine(sw, output);
        }

        /// <summary>
        /// Writes the board's system pins connector by connector, in the order signal, supply,
        /// ground. Returns true if any row was written, which tells ExportFile to add a separating
        /// blank row.
        /// </summary>
        private bool WriteSystemPins(StreamWriter sw, int boardNo, IBoard board)
        {
            bool ret = false;
            foreach (IConnector conn in board.Connectors)
            {
                if (conn.ConnectorType == ConnectorType.Standard)
                {
                    ret |= WriteTypeSpecificSystemPins(sw, boardNo, board, conn, ConnectorPinType.Signal);
                    if (isSingleUnit)
                    {
                        ret |= WriteTypeSpecificSystemPins(sw, boardNo, board, conn, ConnectorPinType.Supply);
                        ret |= WriteTypeSpecificSystemPins(sw, boardNo, board, conn, ConnectorPinType.Ground);
                    }
                    else if ((!isSingleUnit) && ( board.BoardType == "Control") )
                    {
                        // In multi-unit setups only boards of type "Control" list their supply and
                        // ground pins; other boards list signal pins only.
                        ret |= WriteTypeSpecificSystemPins(sw, boardNo, board, conn, ConnectorPinType.Supply);
                        ret |= WriteTypeSpecificSystemPins(sw, boardNo, board, conn, ConnectorPinType.Ground);
                    }
                }
                // Rear connectors are listed only in single-unit mode, with their pin names in the
                // second column under the "R-Connector, Pin" header.
                if ( (isSingleUnit) && (conn.ConnectorType == ConnectorType.Rear))
                {
                    ret |= WriteTypeSpecificSystemPinsSU(sw, boardNo, board, conn, ConnectorPinType.Signal);
                    ret |= WriteTypeSpecificSystemPinsSU(sw, boardNo, board, conn, ConnectorPinType.Supply);
                    ret |= WriteTypeSpecificSystemPinsSU(sw, boardNo, board, conn, ConnectorPinType.Ground);
                }
            }
            return ret;
        }

        /// <summary>
        /// Single-unit rear-pin variant: the pin name goes in the second column. The module column
        /// holds "System", and the layer column holds boardNo + 1, matching the 1-based layer
        /// numbering of module rows. Board 0 therefore shows as "1".
        /// </summary>
        private static bool WriteTypeSpecificSystemPinsSU(StreamWriter sw, int boardNo, IBoard board, IConnector conn, ConnectorPinType connPinType)
        {
            bool ret = false;
            foreach (IConnectorPin pin in conn.Pins)
            {
                if (pin.ConnectorPinType == connPinType)
                {
                    WriteLine(sw, CreateEntry("", pin.Name, pin.SignalName, pin.SignalDescription, "", "", "", "System", (boardNo + 1).ToString(format), board.BoardType, ""));
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Front-connector variant: the pin name goes in the first column, and the channel and slot
        /// fields stay empty.
        /// </summary>
        private static bool WriteTypeSpecificSystemPins(StreamWriter sw, int boardNo, IBoard board, IConnector conn, ConnectorPinType connPinType)
        {
            bool ret = false;
            foreach (IConnectorPin pin in conn.Pins)
            {
                if (pin.ConnectorPinType == connPinType)
                {
                    WriteLine(sw, CreateEntry(pin.Name, "", pin.SignalName, pin.SignalDescription, "", "", "", "System", (boardNo + 1).ToString(format), board.BoardType, ""));
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds rows for signals that belong to the module as a whole, not to one channel. Module
        /// ports come first, then connector ports, then a blank row. Nothing is added for a module
        /// with no used channel unless the whole configuration is exported.
        /// </summary>
        private void CreateModuleSpecEntries(List<IList<string>>[] ModEntries, IModuleBlock mod)
        {
            if (IsChanInModSelected(mod) || isCompleteConf)
            {
                foreach (IModulePort modSpecModPort in mod.ModulePorts)
                {
                    foreach (IHWSignal hwSig in modSpecModPort.GetHWSignals())
                    {
                        CreateModSpecMCPin(ModEntries, mod, modSpecModPort, hwSig);
                    }
                }

                foreach (IConnectorPort modSpecConnPort in mod.ConnectorPorts)
                {
                    string pinName = "";
                    if (modSpecConnPort.GetConnectorPin() != null)
                        pinName = modSpecConnPort.GetConnectorPin().Name;

                    // A connector port without a pin still gets a row, with an empty pin name. The
                    // "Name" and "Description" properties must exist and be non-null, or this line
                    // throws.
                    ModEntries[mod.ModulePosition.Layer - 1].Add(
                        CreateEntry(pinName, "", 
                                    modSpecConnPort.Properties.GetValue("Name").Value.ToString(),
                                    modSpecConnPort.Properties.GetValue("Description").Value.ToString(), "",
                                    "", "", mod.FindSCModule().Name, mod.ModulePosition.Layer.ToString(format),
                                    topo.GetBoard(mod.ModulePosition).BoardType, FormatSlots(mod)));
                }
                // a dummy entry for nicer csv file
                ModEntries[mod.ModulePosition.Layer - 1].Add(new List<string>());
            }
        }

        /// <summary>
        /// True if at least one channel is marked used. It is false for a module with no channels.
        /// </summary>
        private static bool IsChanInModSelected(IModuleBlock mod)
        {
            bool chanIsUsed = false;
            foreach (IModuleChannel modChan in mod.Channels)
            {
                if (modChan.IsUsed)
                    chanIsUsed = true;
            }
            return chanIsUsed;
        }

        /// <summary>
        /// For each used channel, or for every channel in a complete export, connector port rows
        /// are added first, then one row per hardware signal of each module port.
        /// </summary>
        private void CreateChannelSpecEntries(List<IList<string>>[] modEntries, IModuleBlock mod)
        {
            foreach (IModuleChannel modChan in mod.Channels)
            {
                if (modChan.IsUsed || isCompleteConf)
                {
                    foreach (IConnectorPort chSpecConnPort in modChan.ConnectorPorts)
                    {
                        CreateChanSpecConnPin(ref modEntries, mod, modChan, chSpecConnPort);
                    }
                    foreach (IModulePort chSpecModPort in modChan.ModulePorts)
                    {
                        foreach (IHWSignal hwSig in chSpecModPort.GetHWSignals())
                        {
                            // The second column gets the rear connector pin in single-unit mode,
                            // or the routed signal description otherwise.
                            if (isSingleUnit)
                            {
                                CreateSUChanSpecRearPin(ref modEntries, mod, modChan, chSpecModPort, hwSig);
                            }
                            else
                            {
                                CreateChanSpecMCPin(ref modEntries, mod, modChan, chSpecModPort, hwSig);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A module-wide signal row. The channel column lists every channel number of the module
        /// via BuildChanStr; for example, 3 channels give "1,2,3". In single-unit mode the second
        /// column stays empty when the signal has no rear connector pin.
        /// </summary>
        private void CreateModSpecMCPin(List<IList<string>>[] modEntries, IModuleBlock mod, IModulePort modSpecModPort, IHWSignal hwSig)
        {
            string mcNameStr = "";
            if(isSingleUnit)
            {
                if (hwSig.RearConnectorPin != null)
                {
                    mcNameStr = hwSig.RearConnectorPin.Name;                    
                }
            }
            else
            {
                mcNameStr = GetMCDesc(topo, hwSig);
            }
            modEntries[mod.ModulePosition.Layer - 1].Add(
                CreateEntry("", mcNameStr,
                            modSpecModPort.Properties.GetValue("Name").Value.ToString(),
                            modSpecModPort.Properties.GetValue("Description").Value.ToString(),
                            BuildChanStr(mod.Channels.Count),
                            "", "", mod.FindSCModule().Name, mod.ModulePosition.Layer.ToString(format),
                            topo.GetBoard(mod.ModulePosition).BoardType, FormatSlots(mod)));
        }

        /// <summary>
        /// Returns the description of the signal that the topology routes this hardware signal to,
        /// or "not usable" when there is no routed signal.
        /// </summary>
        private static string GetMCDesc(ITopology topo, IHWSignal hwSig)
        {
            string mcDesc = "not usable";

            ICNSignal cnSignal = topo.GetRoutedCNSignal(hwSig);
            if (cnSignal != null)
            {
                mcDesc = cnSignal.Desc;
            }

            return mcDesc;
        }

        /// <summary>
        /// A channel signal row for multi-unit setups. It fills the channel number, name and the
        /// "Info\Description" configuration value, which must exist, or the row cannot be built.
        /// </summary>
        private void CreateChanSpecMCPin(ref List<IList<string>>[] modEntries, IModuleBlock mod, IModuleChannel modChan, IModulePort chSpecModPort, IHWSignal hwSig)
        {
            modEntries[mod.ModulePosition.Layer - 1].Add(
                                CreateEntry("", GetMCDesc(topo,hwSig),
                                            chSpecModPort.Properties.GetValue("Name").Value.ToString(),
                                            chSpecModPort.Properties.GetValue("Description").Value.ToString(),
                                            modChan.ChannelNo.ToString(format), modChan.Name.ToString(),
                                            modChan.ConfigData.GetValue(@"Info\Description").Value.ToString(),
                                            mod.FindSCModule().Name, mod.ModulePosition.Layer.ToString(format), 
                                            topo.GetBoard(mod.ModulePosition).BoardType, FormatSlots(mod)));
        }
        /// <summary>
        /// Single-unit counterpart of CreateChanSpecMCPin. The second column holds the rear
        /// connector pin name, or stays empty when the signal has none.
        /// </summary>
        private void CreateSUChanSpecRearPin(ref List<IList<string>>[] modEntries, IModuleBlock mod, IModuleChannel modChan, IModulePort chSpecModPort, IHWSignal hwSig)
        {
            if (mod.FindSCModule() != null)
            {
                string rearPinName = "";
                IConnectorPin pin = hwSig.RearConnectorPin;
                if (pin != null)
                    rearPinName = pin.Name;
                modEntries[mod.ModulePosition.Layer - 1].Add(
                                        CreateEntry("", rearPinName,
                                                    chSpecModPort.Properties.GetValue("Name").Value.ToString(),
                                                    chSpecModPort.Properties.GetValue("Description").Value.ToString(),
                                                    modChan.ChannelNo.ToString(format), modChan.Name.ToString(),
                                                    modChan.ConfigData.GetValue(@"Info\Description").Value.ToString(), 
                                                    mod.FindSCModule().Name, mod.ModulePosition.Layer.ToString(format), 
                                                    topo.GetBoard(mod.ModulePosition).BoardType, FormatSlots(mod)));
            }
        }

        /// <summary>
        /// A channel connector row with the front pin name in the first column. The pin name stays
        /// empty when the port has no connector pin.
        /// </summary>
        private void CreateChanSpecConnPin(ref List<IList<string>>[] modEntries, IModuleBlock mod, IModuleChannel modChan, IConnectorPort chSpecConnPort)
        {
            if (mod.FindSCModule() != null)
            {
                string pinName = "";
                if (chSpecConnPort.GetConnectorPin() != null)
                    pinName = chSpecConnPort.GetConnectorPin().Name;
                modEntries[mod.ModulePosition.Layer - 1].Add(
                                                CreateEntry(pinName, "",
                                                            chSpecConnPort.Properties.GetValue("Name").Value.ToString(),
                                                            chSpecConnPort.Properties.GetValue("Description").Value.ToString(),
                                                            modChan.ChannelNo.ToString(format), modChan.Name.ToString(),
                                                            modChan.ConfigData.GetValue(@"Info\Description").Value.ToString(),
                                                            mod.FindSCModule().Name, mod.ModulePosition.Layer.ToString(format),
                                                            topo.GetBoard(mod.ModulePosition).BoardType, FormatSlots(mod)));
            }
        }

        /// <summary>
        /// Joins the module's position address with ", ". For example, an address of {2, 5} gives
        /// "2, 5".
        /// </summary>
        private static string FormatSlots(IModuleBlock obj)
        {
            uint[] addins = obj.ModulePosition.Address;
            string stringified = string.Empty;
            foreach (uint i in addins)
            {
                stringified += i;
                if (addins[addins.Length - 1] != i)
                {
                    stringified += ", ";
                }
            }
            return stringified;
        }

        /// <summary>
        /// Wraps each field in the quote character from Helper.QuotationMark and separates fields
        /// with commas, with no trailing comma. For example, ["a", "b"] is written as the two
        /// quoted fields joined by a single comma. An empty list writes an empty line.
        /// </summary>
        private static void WriteLine(TextWriter sw, IList<string> output)
        {
            char tick = Helper.QuotationMark();
            String comma = ",";
            StringBuilder sb = new StringBuilder("");
            int i = 0;
            foreach (string outputelement in output)
            {
                sb.Append(tick); sb.Append(outputelement); sb.Append(tick);
                if (i < output.Count - 1)
                    sb.Append(comma);
                i++;
            }
            sw.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Lists 1 to noChan separated by commas without spaces; 4 gives "1,2,3,4", and 0 or less
        /// gives an empty string.
        /// </summary>
        private static string BuildChanStr(int noChan)
        {
            StringBuilder sb = new StringBuilder("");
            for (int nom = 1; nom <= noChan; nom++)
            {
                sb.Append(nom.ToString(format));
                if (nom < noChan)
                    sb.Append(",");
            }
            return sb.ToString();

        }

        /// <summary>
        /// Fixes the column order of every data row so it lines up with WriteHeader: pin, second
        /// pin or signal description, signal, signal description, channel number, channel name,
        /// channel description, module, layer, board type, slot.
        /// </summary>
        private static IList<string> CreateEntry(string pinName, string mcName, string SigName, string sigDesc,
                                      string chanNo, string chanName, string chanDesc, string modName,
                                      string boardNo, string boardType, string modSlotNo)
            
        {
            List<string> output = new List<string>();
            output.Add(pinName);
            output.Add(mcName);
            output.Add(SigName);
            output.Add(sigDesc);
            output.Add(chanNo);
            output.Add(chanName);
            output.Add(chanDesc);
            output.Add(modName);
            output.Add(boardNo);
            output.Add(boardType);
            output.Add(modSlotNo);
            return output;
        }

    }

}
