/*
 * Exercises the wiring export of a system configuration to CSV, HWT and XLS files and the ways it
 * fails. FakeHardware turns a table of member names and values into proxies for the hardware
 * interfaces. Configuration wires such proxies into a real project's hardware topology as a rack,
 * a board, one module and two channels, then adds only channel 1 to the configuration. The tests
 * call ExportFile and compare the lines written, while a Collector installed through
 * MessageWrapper gathers the messages reported along the way. Each test works in its own temporary
 * folder, which its finally block deletes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.CoreFileExport;
using torneTec.HostCoreServer.CoreFileExport.Messages;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A test double for any of the hardware interfaces: a property or method answers the value given
    /// under its name (a <see cref="Func{T}"/> is called), else the default of its type.
    /// </summary>
    internal sealed class FakeHardware : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// Member name to answer; Set fills it and Invoke reads it, and a later Set of the same
        /// name replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The proxy's nominal type is ITreeItem, but CanCastTo lets the same proxy be cast to any
        /// other interface as well.
        /// </summary>
        private FakeHardware() : base(typeof(ITreeItem)) { }

        /// <summary>
        /// The arguments alternate name and value, so Create("Name", "Ch1", "ChannelNo", 1u)
        /// answers Name with "Ch1" and ChannelNo with 1.
        /// </summary>
        public static object Create(params object[] nameValues)
        {
            object proxy = new FakeHardware().GetTransparentProxy();
            Set(proxy, nameValues);
            return proxy;
        }

        /// <summary>
        /// Works on a proxy made by Create, reached back through its real proxy; an odd count of
        /// arguments throws IndexOutOfRangeException on the last name.
        /// </summary>
        public static void Set(object proxy, params object[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                ((FakeHardware)RemotingServices.GetRealProxy(proxy)).values[(string)nameValues[i]] = nameValues[i + 1];
        }

        public string TypeName { get; set; }
        /// <summary>
        /// Saying yes to every interface lets one proxy pass as IModuleBlock, IPort, ITopology and
        /// so on, while a cast to a class type fails.
        /// </summary>
        public bool CanCastTo(Type fromType, object o) { return fromType.IsInterface; }

        /// <summary>
        /// Arguments of a call are never looked at, so a method such as GetRoutedCNSignal answers
        /// the same value whatever it is passed.
        /// </summary>
        public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
        {
            var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            // Stripping "get_" makes a property and a method share one entry: get_Name reads
            // "Name", and FindSCModule reads "FindSCModule".
            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            object value;
            // Equals and GetHashCode are answered here so proxies compare by identity and can
            // serve as dictionary keys; Equals is true only for this very proxy.
            if (name == "Equals")
                value = ReferenceEquals(call.Args[0], GetTransparentProxy());
            else if (name == "GetHashCode")
                value = RuntimeHelpers.GetHashCode(this);
            else if (!values.TryGetValue(name, out value))
                value = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            // A Func<object> is called again on every read, so the answer can change while the
            // test runs.
            if (value is Func<object>)
                value = ((Func<object>)value)();
            return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }

    public class Part023Tests
    {
        /// <summary>
        /// Records every IMessage shown; the lock guards the list should messages arrive from
        /// several threads, and object displays are ignored.
        /// </summary>
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { lock (Messages) Messages.Add(msg); }
            public void Show(object obj) { }
        }

        /// <summary>
        /// Builds a property tree from alternating backslash paths and values; for example
        /// Node("Info\\Serial", "4711", "Info\\Description", "x") yields one Info node holding both
        /// values, and Node() gives an empty root.
        /// </summary>
        private static ConsistentNode Node(params string[] pathValues)
        {
            ConsistentNode root = new ConsistentNode("Properties");
            for (int i = 0; i < pathValues.Length; i += 2)
            {
                ConsistentNode node = root;
                string[] names = pathValues[i].Split('\\');
                for (int n = 0; n < names.Length - 1; n++)
                {
                    IConsistentNode sub;
                    // Reusing an existing intermediate node keeps paths with a common prefix under
                    // one branch instead of adding a duplicate.
                    if (!node.TryGetNode(names[n], out sub))
                        node.Add(sub = new ConsistentNode(names[n]));
                    node = (ConsistentNode)sub;
                }
                node.Add(new ConsistentValue(names[names.Length - 1], pathValues[i + 1]));
            }
            return root;
        }

        /// <summary>
        /// An application of a project (024) with its system configuration (053), whose hardware holds a
        /// rack of one IO board with module DS2655 in slot 2: two channels, each with connector pin
        /// FX00n and a module port routed to MC signal BIT_n. Channel 1 is added to the configuration.
        /// </summary>
        private static ISystemConfiguration Configuration(string folder)
        {
            // A new core and project per call, so configurations built by different tests share no
            // state.
            ICoreManagement core = new CoreManagement();
            ICoreProject project = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects.Create("P", folder);
            ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create("A", "PSSC").SystemConfigurationComp;
            HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);

            // The same position object is given to the SC module and the module block, so both
            // report slot 2.
            ModulePosition position = new ModulePosition(0, 1, 1, 0, 2, new uint[] { 2 }, 2655, 0, 1281, "DS2655");
            // This is what the module's FindSCModule answers; its name becomes the Module column,
            // and its four connector pins make the HWT export list FX-01 to FX-03.
            object scModule = FakeHardware.Create("Name", "DS2655M1", "ConnPinCount", 4, "ModulePosition", position,
                "Properties", Node("Info\\Serial", "4711", "Version\\HWVer", "2"));
            // The module's own port lists are empty; its channels are set after the loop because
            // each channel points back to the module as ParentBlock.
            object module = FakeHardware.Create("Id", "DS2655_1", "Name", "DS2655", "Component", ComponentType.HardwareTopology,
                "BlockState", BlockState.Ok, "ModulePosition", position, "FindSCModule", scModule, "Properties", Node("Info\\Serial", "4711"),
                "ModulePorts", new List<IModulePort>(), "ConnectorPorts", new List<IConnectorPort>(), "InnerPorts", new ArrayList(), "OuterPorts", new ArrayList());
            List<IModuleChannel> channels = new List<IModuleChannel>();
            for (uint no = 1; no <= 2; no++)
            {
                // ConfigData's description becomes the Channel Description column of the CSV row.
                object channel = FakeHardware.Create("Name", "Ch" + no, "ChannelNo", no, "ParentBlock", module, "ConfigData", Node("Info\\Description", "channel " + no));
                // The pin name FX00n and the port's Name and Description fill the pin, Signal and
                // Signal Description columns.
                object connectorPort = FakeHardware.Create("Name", "Sig" + no, "MainBlock", module, "Properties", Node("Name", "Sig" + no, "Description", "signal " + no),
                    "GetConnectorPin", FakeHardware.Create("Name", "FX00" + no), "Position", new SignalPosition(0, no, PortType.Digital));
                // HwtType "MSP" shows up as the first field of the channel's HWT row.
                object modulePort = FakeHardware.Create("Name", "In" + no, "MainBlock", module, "Properties", Node("Name", "In" + no, "Description", "input " + no, "HwtType", "MSP"),
                    "GetHWSignals", new IHWSignal[] { (IHWSignal)FakeHardware.Create("Name", "hw" + no) });
                // The channel variable is declared inside the loop, so each IsUsed closure sees
                // its own channel; evaluated at export time, it is true for channel 1 only, which
                // is why Ch2 is left out of the exports.
                FakeHardware.Set(channel, "ConnectorPorts", new List<IConnectorPort> { (IConnectorPort)connectorPort }, "OuterPorts", new ArrayList { connectorPort },
                    "ModulePorts", new List<IModulePort> { (IModulePort)modulePort }, "InnerPorts", new ArrayList { modulePort },
                    "IsUsed", (Func<object>)(() => sc.IsPartOfConfiguration((ISubBlock)channel)));
                channels.Add((IModuleChannel)channel);
            }
            // Channels and SubBlocks share one list of the two channel proxies.
            FakeHardware.Set(module, "Channels", channels, "SubBlocks", channels);

            // BoardType "IO" is what appears as the Unit Type column and as "IO Unit" in the HWT
            // row.
            object board = FakeHardware.Create("BoardType", "IO", "ModulePosition", new ModulePosition(0, 1, 1, 0, 0, new uint[0], 0, 0, 1281, "Board"),
                "Properties", Node(), "SubTreeItems", new ArrayList { scModule }, "Connectors", new List<IConnector>());
            // ConfigID and RoutingID become the ":7" and ":9029" lines of the HWT file.
            object rack = FakeHardware.Create("SubTreeItems", new ArrayList { board }, "Properties", Node("General\\ConfigID", "7", "General\\RoutingID", "74565"));
            // GetRoutedCNSignal returns BIT_1 for every port, since arguments are ignored; its
            // Desc fills the MC Channel column.
            hardware.AddToTopology((ITopology)FakeHardware.Create("SubTreeItems", new ArrayList { rack }, "GetBoard", board,
                "GetRoutedCNSignal", FakeHardware.Create("Name", "BIT_1", "Desc", "MC Unit 1, Ch 1")));
            hardware.Blocks.Add((IBlock)module);

            // The configuration has to exist before a port can be added; adding channel 1's
            // connector port is what makes that channel used.
            sc.NewConfiguration();
            sc.AddToConfiguration((IPort)((IModuleChannel)channels[0]).ConnectorPorts[0]);
            return sc;
        }

        private static string[] Fields(string row)
        {
            // Drops the leading colon of an HWT line and trims each comma-separated field, so ":
            // DI, F1-22, x" gives DI, F1-22 and x; a value that itself contains a comma is split
            // too.
            return Array.ConvertAll(row.Substring(1).Split(','), f => f.Trim());
        }

        private static string Folder()
        {
            // A fresh GUID name keeps tests from reading each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "Part023-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void WiringOfTheConfigurationIsExportedToCsvHwtAndXls()
        {
            string folder = Folder();
            Collector collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            // The variable's old value is kept so the finally block can put it back after it has
            // pointed at the temporary folder.
            string root = Environment.GetEnvironmentVariable("TORNETEC_ROOT");
            Environment.SetEnvironmentVariable("TORNETEC_ROOT", folder);
            try
            {
                ISystemConfiguration sc = Configuration(folder);

                Assert.True(sc.ExportFile("Csv", Path.Combine(folder, "wiring.csv"), false));
                // One row per port of the used channel: the connector port with its pin and an
                // empty MC Channel, then the module port with an empty pin and the routed signal;
                // the file ends with an empty line.
                Assert.Equal(new[]
                {
                    "\"F-Connector, Pin\",\"MC Channel\",\"Signal\",\"Signal Description\",\"Channel\",\"Channel Name\",\"Channel Description\",\"Module\",\"Layer\",\"Unit Type\",\"Slot\"",
                    "\"FX001\",\"\",\"Sig1\",\"signal 1\",\"1\",\"Ch1\",\"channel 1\",\"DS2655M1\",\"1\",\"IO\",\"2\"",
                    "\"\",\"MC Unit 1, Ch 1\",\"In1\",\"input 1\",\"1\",\"Ch1\",\"channel 1\",\"DS2655M1\",\"1\",\"IO\",\"2\"",
                    "",
                }, File.ReadAllLines(Path.Combine(folder, "wiring.csv")));

                Assert.True(sc.ExportFile("Hwt", Path.Combine(folder, "wiring.hwt"), false));
                string[] hwt = File.ReadAllLines(Path.Combine(folder, "wiring.hwt"));
                Assert.Contains(":7", hwt);
                Assert.Contains(":9029", hwt); // the low 16 bits of the routing id 74565 (0x12345)
                // The serial 4711 is zero-padded to ten digits, pin FX001 is written FX-1, and the
                // last field is built from SignalDirection.In instead of being spelled out.
                Assert.Equal(new[] { "MSP", "FX-1", "Sig1", "IO Unit", "Layer 1", "SN: 0000004711", "DS2655 Slot 2", "Ch1", "DS2655M1", "In1", "\"Ch1\"", "BIT" + SignalDirection.In.ToString().ToUpper() + "_1" },
                    Fields(Array.Find(hwt, l => l.Contains("Sig1"))));
                // the routed pin of slot 2 is padded with dummy pins up to the module's four pins
                Assert.Equal(new[] { "FX-01", "FX-02", "FX-03" }, Array.ConvertAll(Array.FindAll(hwt, l => l.Contains("FCPIN_")), l => Fields(l)[1]));
                // Channel 2 is not part of the configuration, so no HWT line names it.
                Assert.DoesNotContain(hwt, l => l.Contains("Ch2"));
                // The final line holds a hexadecimal number written with an upper-case 0X.
                Assert.Matches("^: 0X[0-9A-F]+$", hwt[hwt.Length - 1]);

                // Excel (the stand-in) starts, but the macro workbook that builds the table is not installed
                Assert.True(sc.ExportFile("Xls", "", false));
                // The export fails, yet table.csv is left next to the requested file and
                // ExcelMacroNotFound is reported.
                Assert.False(sc.ExportFile("Xls", Path.Combine(folder, "table.xls"), false));
                Assert.True(File.Exists(Path.Combine(folder, "table.csv")));
                Assert.Contains(collector.Messages, m => m is ExcelMacroNotFound);
            }
            finally
            {
                // Restored before the folder is removed, so later tests see the variable as it was
                // before this one.
                Environment.SetEnvironmentVariable("TORNETEC_ROOT", root);
                MessageWrapper.RemoveDisplay(collector);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportsOfTheDeviceConfigurationListItsUsedChannelsWithTheirPinsAndRouting()
        {
            string folder = Folder();
            // Disconnected in the finally block even when an assertion fails.
            CorePlatformManager manager = new CorePlatformManager(true);
            try
            {
                ITopology topology = Part075Tests.StandInTopology(manager);
                object[] args = { CfgDeskApplicationId.GetId(new object()), "PSSC" };
                // The system configuration is loaded by type name from its assembly, with a fresh
                // application id and the PSSC kind.
                ISystemConfiguration sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
                ((ITopologyComponent)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(topology);
                // Single throws unless exactly one SC module has DS number 1626.
                IModuleBlock module = (IModuleBlock)sc.CreateBlock(topology.SCModules.Single(m => m.DSNumber == 1626));
                sc.NewConfiguration();
                // Channels[1] and Channels[3] are zero-based, so the rows below show channel
                // numbers 2 and 4.
                sc.AddToConfiguration(module.Channels[1]);
                sc.AddToConfiguration(module.Channels[3]);
                string file = Path.Combine(folder, "wiring.csv");

                // channel, signal and its pin or controller signal of each row
                Func<string[]> rows = () => File.ReadAllLines(file).Skip(1).Where(l => l.Length > 0).Select(l => l.Substring(1, l.Length - 2).Split(new[] { "\",\"" }, StringSplitOptions.None))
                    .Select(f => f[4] + " " + f[2] + " " + f[0] + f[1]).ToArray();
                Assert.True(sc.ExportFile("Csv", file, false));
                Assert.Equal(new[] { "2 SCIO1 F1, 022", "2 ANA not usable", "2 D_IN PLD Bit I/O, Ch17", "4 SCIO1 F1, 040", "4 ANA not usable", "4 D_IN PLD Bit I/O, Ch19" }, rows());
                // With the flag set, SCModule rows name channels 1 to 4, not just the two added;
                // Distinct keeps the order the channels first appear in.
                Assert.True(sc.ExportFile("Csv", file, true));
                Assert.Equal(new[] { "1", "2", "3", "4" }, File.ReadAllLines(file).Where(l => l.Contains("\"SCModule\"")).Select(l => l.Split(new[] { "\",\"" }, StringSplitOptions.None)[4]).Distinct());

                file = Path.Combine(folder, "wiring.hwt");
                Assert.True(sc.ExportFile("Hwt", file, false));
                // Routing lines start with ": " and have more than nine fields; field 7 is the
                // channel name.
                string[] routing = File.ReadAllLines(file).Where(l => l.StartsWith(": ") && Fields(l).Length > 9).ToArray();
                Assert.Equal(new[] { "Ch2", "Ch4" }, routing.Select(l => Fields(l)[7]).Distinct());
                Assert.Contains(routing, l => l.StartsWith(": DI,") && Fields(l)[1] == "F1-22" && l.EndsWith("BITINPUT, Ch17"));
                Assert.Contains(routing, l => l.StartsWith(": DI,") && Fields(l)[1] == "F1-40" && l.EndsWith("BITINPUT, Ch19"));
            }
            finally
            {
                manager.Disconnect();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportToAReadOnlyFileAMissingFolderOrNoNameFailsWithItsMessage()
        {
            string folder = Folder();
            Collector collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            try
            {
                ISystemConfiguration sc = Configuration(folder);
                // A read-only file with known content shows that a failed export leaves it
                // untouched.
                string readOnly = Path.Combine(folder, "old.hwt");
                File.WriteAllText(readOnly, "old");
                File.SetAttributes(readOnly, FileAttributes.ReadOnly);

                Assert.False(sc.ExportFile("Hwt", readOnly, false));
                Assert.Equal("old", File.ReadAllText(readOnly));
                Assert.False(sc.ExportFile("Csv", Path.Combine(folder, "missing", "wiring.csv"), false));
                Assert.False(sc.ExportFile("Csv", null, false));
                // An empty name returns true, while null fails with FileNameEqualsNull.
                Assert.True(sc.ExportFile("Csv", "", false));
                // An unknown format name fails without the assertions below needing a message for
                // it.
                Assert.False(sc.ExportFile("Pdf", Path.Combine(folder, "wiring.pdf"), false));

                Assert.Contains(collector.Messages, m => m is FileIsReadOnly);
                Assert.Contains(collector.Messages, m => m is FilePathDoesNotExist);
                Assert.Contains(collector.Messages, m => m is FileNameEqualsNull);
                // The read-only flag is cleared so Directory.Delete can remove the file.
                File.SetAttributes(readOnly, FileAttributes.Normal);
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HwtChecksumIsTheStandardCrc32()
        {
            // The private static CRC routine is reached through reflection with data, length and a
            // start value of 0.
            MethodInfo crc = typeof(HwtFileExport).GetMethod("dscrc32_calculation", BindingFlags.NonPublic | BindingFlags.Static);
            byte[] data = System.Text.Encoding.ASCII.GetBytes("123456789");
            // 0xCBF43926 is the widely known CRC-32 check value of the ASCII string "123456789".
            Assert.Equal(0xCBF43926u, (uint)crc.Invoke(null, new object[] { data, (uint)data.Length, 0u }));
        }

        [Fact]
        public void ExportOfATopologyWithoutRacksFails()
        {
            string folder = Folder();
            try
            {
                // The component's Topology answers a proxy whose SubTreeItems list is empty, so
                // the tree holds no rack.
                var hardware = (ISystemConfigurationComponent)FakeHardware.Create("Topology", FakeHardware.Create("SubTreeItems", new ArrayList()));

                // Both exporters are built directly on the component with the flag off and must
                // return false instead of writing a file.
                Assert.False(new CsvFileExport(hardware, false).ExportFile(Path.Combine(folder, "wiring.csv")));
                Assert.False(new HwtFileExport(hardware, false).ExportFile(Path.Combine(folder, "wiring.hwt")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HwtListsTheDiagnosisOfAModuleWithOnlyAGlobalErrorPattern()
        {
            string folder = Folder();
            try
            {
                ISystemConfiguration sc = Configuration(folder);
                // Configuration adds exactly one module block, which Single relies on.
                IModuleBlock module = ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks.OfType<IModuleBlock>().Single();
                // Replacing Properties through Set changes what the existing module proxy answers
                // from now on.
                FakeHardware.Set(module, "Properties", Node("Info\\Serial", "4711", "GlobalErrorPattern", "5"));
                // FindSCModule returns the SC module proxy itself, so the new GlobalErrorPattern 5
                // and the empty channel list apply to what the export reads.
                FakeHardware.Set(module.FindSCModule(), "Properties", Node("Info\\Serial", "4711", "GlobalErrorPattern", "5"), "Channels", new List<IHWChannel>());
                string file = Path.Combine(folder, "wiring.hwt");

                Assert.True(sc.ExportFile("Hwt", file, false));
                // The diagnosis line carries the module name, 0 and the pattern 5.
                Assert.Contains(File.ReadAllLines(file), l => l.StartsWith(": DS2655M1, 0, 5,"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
