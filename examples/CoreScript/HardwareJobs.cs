using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame.Builder;

namespace CoreScript
{
    /// <summary>The hardware system's task lists (075) on the device's topology, through its hardware access (042)
    /// to the stand-in's module memory: mounting and configuration written and read back, names and versions.</summary>
    internal static class HardwareJobs
    {
        internal static void Run(IDeviceHandle device, Topology frame)
        {
            HWModule sc = (HWModule)frame.GetElements("SC").First();
            // the "Init" tasks ran when the topology was built: versions compared, names read, parameters attached
            Console.WriteLine("firmware of " + sc.Name + ": " + sc.Data.GetValue("Version\\SWVer").Value + ", update required: " + sc.UpdateRequired);
            device.WriteModHWC(1, 1, 2, 1, 0, 0x1000, System.Text.Encoding.UTF8.GetBytes("IO board A\0"));
            Console.WriteLine("board names read: " + frame.RunTasks("Init.Name") + " task(s), IOBoard: " + IOBoard(frame).Data.GetValue("General\\Name").Value);

            frame.RunTasks("Read.Mounting");
            IConsistentNode mounting = sc.Properties.GetNode("Mounting Parameters");
            Console.WriteLine("mounting parameters read: " + Values(mounting));
            mounting.GetValue("UMIN").Value = 1.0;
            mounting.GetValue("UMAX").Value = 8.0;
            Console.WriteLine("mounting written: " + frame.RunTasks("Write.Mounting") + " task(s)");
            mounting.GetValue("UMIN").Value = 0.0;
            frame.RunTasks("Read.Mounting");
            Console.WriteLine("mounting read back: " + Values(sc.Properties.GetNode("Mounting Parameters")));
            // the output voltage's range comes from the mounting when the configuration is initialised (at start-up, after
            // the mounting was read): initialised again, the channels take the range of the mounting just written
            frame.RunTasks("Init.Configuration");

            IConsistentNode configuration = ((IDataModelNode)sc.ConfigElement.ConfigData).ConsistentNode;
            IConsistentValue voltage = configuration.GetValue("Channel 2\\Configuration\\Output Voltage");
            voltage.Value = 5.0;
            Console.WriteLine("configuration written: " + frame.RunTasks("Write.Configuration") + " task(s)");
            voltage.Value = 1.0;
            frame.RunTasks("Read.Configuration");
            Console.WriteLine("configuration read back, channel 2 output voltage: " + voltage.Value);
            BoardConfiguration(IOBoard(frame));

            // routing (Init.Routing): the module's pins joined to the processor's signals through the IO board's
            // routing table (the last processor of the topology takes them)
            Board io = IOBoard(frame);
            Console.WriteLine("routing table of " + io.Name + ", digital: " + string.Join(" ", io.DigitalRouting.Select(slot => string.Join(",", slot))));
            IONode processor = (IONode)frame.GetElements("MC").Last();
            foreach (Signal signal in processor.Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).Where(s => s.RoutedSignals.Count > 0 && ((Signal)s.RoutedSignals[0]).Owner == sc))
            {
                Console.WriteLine("  " + signal + " <- " + string.Join(", ", signal.RoutedSignals.Select(r => r.ToString())));
            }
            Console.WriteLine("pins of " + sc.Name + ": " + string.Join(", ", sc.Signals.Cast<Signal>().GroupBy(p => p.SignalPosition.PortType).Select(g => g.Count() + " " + g.Key)));
            ConnectorRouting(frame);
            PluginJobs(device, frame);
            MountingRanges(frame, sc);
            MountingChecks(frame, sc);
            NameWritten(device, io);
            Monitoring(device, frame, sc);
            Console.WriteLine("plugin version of " + sc.Name + " (Version\\PluginVersion): \"" + sc.Data.GetValue("Version\\PluginVersion").Value + "\", in node Version: " + sc.Properties.GetNode("Version").Contains("PluginVersion"));
        }

        private static Board IOBoard(Topology frame)
        {
            return (Board)frame.GetElements("Board").First(b => b.Name == "IOBoard");
        }

        /// <summary>The connectors' pins (from their plugins) that the routing plugin of their board (Init.Routing.Connector)
        /// joined to the modules' IO pins, each with the module signal it carries.</summary>
        private static void ConnectorRouting(Topology frame)
        {
            foreach (ConnectorObject connector in frame.GetElements("CON"))
            {
                var routed = connector.Pins.Cast<Signal>().Where(p => p.RoutedSignals.Count > 0).ToList();
                Console.WriteLine("connector " + connector.Name + " DS" + connector.DSNumber + " (" + connector.ConnectorType + ") on " + connector.Parent.Name + ": pins " + connector.Pins.Count + ", routed " + routed.Count);
                foreach (Signal pin in routed)
                {
                    Console.WriteLine("  " + pin.Name + " " + pin.SignalName + " <- " + string.Join(", ", pin.RoutedSignals.Cast<Signal>().Select(r => r.Owner.Name + " IO pin " + r.SignalPosition.SlotPinNumber + " (slot " + r.Pin.Slot + ", channel " + r.ChannelNo + ")")));
                }
            }
        }

        /// <summary>Each hardware plugin's job on the stand-in: the object, its plugin and required version and a value
        /// written to its memory and read back through the tasks of its plugin: a module's configuration or mounting
        /// value, a board's name, the signals of a processor, the pins of a connector.</summary>
        private static void PluginJobs(IDeviceHandle device, Topology frame)
        {
            var values = new Dictionary<uint, KeyValuePair<string, object>>
            {
                { 1626, new KeyValuePair<string, object>("Channel 3\\Configuration\\Output Voltage", 2.5) },
                { 1631, new KeyValuePair<string, object>("Configuration\\Input Voltage", "unipolar") },
                { 1635, new KeyValuePair<string, object>("Channel 2\\Configuration\\Input Gain", 8) },
                { 1638, new KeyValuePair<string, object>("Channel 2\\Configuration\\Thermocouple Type", "J") },
                { 1662, new KeyValuePair<string, object>("Channel 2\\Configuration\\Clamping Voltage", "not equipped") },
            };
            var written = new Dictionary<HWModule, object>();
            foreach (HWModule module in frame.GetElements(null).OfType<HWModule>().Where(m => values.ContainsKey(m.DSNumber)))
            {
                IConsistentValue value = Value(module, values[module.DSNumber].Key);
                written[module] = value.Value;
                value.Value = values[module.DSNumber].Value;
            }
            foreach (Board board in frame.GetElements("Board"))
            {
                device.WriteModHWC(1, 1, board.ModulePosition.Layer, 1, 0, 0x1000, System.Text.Encoding.UTF8.GetBytes(board.Name + " " + board.DSNumber + "\0"));
            }
            frame.RunTasks("Write.Configuration");
            frame.RunTasks("Write.Mounting");
            foreach (KeyValuePair<HWModule, object> entry in written)
            {
                Value(entry.Key, values[entry.Key.DSNumber].Key).Value = entry.Value;
            }
            // the device takes written blocks once the routing of their layer is not being updated: read until they are back
            for (int wait = 0; wait < 40 && !written.Keys.All(m => Convert.ToString(Value(m, values[m.DSNumber].Key).Value) == Convert.ToString(values[m.DSNumber].Value)); wait++)
            {
                System.Threading.Thread.Sleep(250);
                frame.RunTasks("Read.Configuration");
                frame.RunTasks("Read.Mounting");
            }
            frame.RunTasks("Init.Name");
            foreach (HardwareObject element in frame.GetElements(null).Cast<HardwareObject>())
            {
                // the plugin of the object, as 075's loader finds it by DS number
                IVersionCompare plugin = torneTec.HostCoreServer.AssemblyLoad.AssemblyLoader.CreateObject<IVersionCompare>(HWSystemClassStrings.BuildPluginString(element.DSNumber.ToString()));
                if (plugin == null)
                {
                    continue;
                }
                string job = "";
                HWModule module = element as HWModule;
                if (module != null)
                {
                    job = values.ContainsKey(module.DSNumber) ? values[module.DSNumber].Key + " written " + values[module.DSNumber].Value + ", read back " + Value(module, values[module.DSNumber].Key).Value
                        : "configuration memory from its plugin: " + (((IHWModulePlugin)plugin).ConvertConfigParametersToModuleMem(Configuration(module)) == null ? "none" : "blocks");
                }
                else if (element is Board)
                {
                    job = "name written and read back: " + element.Data.GetValue("General\\Name").Value;
                }
                else if (element is IONode)
                {
                    var signals = ((IONode)element).Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).ToList();
                    job = "signals " + signals.Count + " (" + string.Join(", ", signals.GroupBy(s => s.SignalPosition.PortType).Select(g => g.Count() + " " + g.Key)) + "), routed " + signals.Count(s => s.RoutedSignals.Count > 0);
                }
                else if (element is ConnectorObject)
                {
                    job = "pins " + ((ConnectorObject)element).Pins.Count + ", type " + ((ConnectorObject)element).ConnectorType;
                }
                Console.WriteLine("DS" + element.DSNumber + " " + element.Name + ": plugin " + plugin.GetType().Name + ", required version \"" + plugin.RequiredVersion + "\", " + job);
            }
        }

        /// <summary>A value of the module's mounting parameters (its properties) or of its configuration.</summary>
        private static IConsistentValue Value(HWModule module, string path)
        {
            return (path.StartsWith("Mounting", StringComparison.Ordinal) ? module.Properties : Configuration(module)).GetValue(path);
        }

        private static IConsistentNode Configuration(HWModule module)
        {
            return ((IDataModelNode)module.ConfigElement.ConfigData).ConsistentNode;
        }

        /// <summary>Mounting UMIN/UMAX written, the configuration initialised again: each channel's output voltage keeps to
        /// their range, a value committed outside it is refused.</summary>
        private static void MountingRanges(Topology frame, HWModule sc)
        {
            IConsistentNode mounting = sc.Properties.GetNode("Mounting Parameters");
            mounting.GetValue("UMIN").Value = 2.5;
            mounting.GetValue("UMAX").Value = 7.5;
            frame.RunTasks("Write.Mounting");
            frame.RunTasks("Init.Configuration");
            IConsistentNode channel = ((IDataModelNode)sc.ConfigElement.ConfigData).ConsistentNode.GetNode("Channel 3");
            MinMaxRange<double> range = (MinMaxRange<double>)channel.GetValue("Configuration\\Output Voltage").Range;
            IWorkingValue voltage = (IWorkingValue)channel.GetValue("Configuration\\Output Voltage").CreateWorking();
            voltage.Value = 12.0;
            bool high = voltage.Commit();
            voltage.Value = 6.0;
            Console.WriteLine("output voltage range of channel 3 from UMIN 2.5/UMAX 7.5: " + range.MinValue + ".." + range.MaxValue + " V; 12 V committed: " + high + ", 6 V committed: " + voltage.Commit()
                + "; channel name " + channel.GetValue("Configuration\\GlobalConfiguration\\Name").Value + ", diagnosis " + channel.GetValue("Configuration\\GlobalConfiguration\\Diagnose").Value);
        }

        /// <summary>The plugin's check on the mounting (UMIN &lt;= UMAX) refuses a commit; the module's memory keeps the mounting.</summary>
        private static void MountingChecks(Topology frame, HWModule sc)
        {
            IWorkingNode working = (IWorkingNode)sc.Properties.GetNode("Mounting Parameters").CreateWorking();
            working.GetValue("UMIN").Value = 9.5;
            working.GetValue("UMAX").Value = 1.0;
            Console.WriteLine("UMIN 9.5 > UMAX 1 committed: " + working.Commit());
            frame.RunTasks("Write.Mounting");
            frame.RunTasks("Read.Mounting");
            Console.WriteLine("mounting in the module's memory: " + Values(sc.Properties.GetNode("Mounting Parameters")));
        }

        /// <summary>A board name committed in the data model is written to the board's name memory.</summary>
        private static void NameWritten(IDeviceHandle device, Board io)
        {
            IWorkingNode general = (IWorkingNode)io.Properties.GetNode("General").CreateWorking();
            general.GetValue("Name").Value = "IO rack 7";
            bool committed = general.Commit();
            Console.WriteLine("board name committed: " + committed + ", name memory of " + io.Name + ": " + System.Text.Encoding.UTF8.GetString(device.ReadModHWC(1, 1, 2, 1, 0, 0x1000, 64)).TrimEnd('\0'));
        }

        /// <summary>The IO board's configuration element, set up by its plugin's init task and written and read back with the
        /// module's above.</summary>
        private static void BoardConfiguration(Board io)
        {
            IConsistentNode configuration = ((IDataModelNode)io.ConfigElement.ConfigData).ConsistentNode;
            Console.WriteLine("board configuration of " + io.Name + ": " + string.Join(", ", configuration.Select(e => e is IConsistentValue ? e.Name + "=" + ((IConsistentValue)e).Value : e.Name + " (" + ((IConsistentNode)e).Count + ")")));
        }

        /// <summary>Monitoring switched on (analog acquisition enabled for the module's channels), its values read from the
        /// module's measurement memory (temperature, the channels' output voltage monitors), then switched off.</summary>
        private static void Monitoring(IDeviceHandle device, Topology frame, HWModule sc)
        {
            // the module's measurements as the device holds them, in its specific region (base from its memory header)
            uint specific = BitConverter.ToUInt16(device.ReadModHWC(1, 1, 2, 1, 3, 0, 32), 6);
            device.WriteModHWC(1, 1, 2, 1, 3, specific + 16, new byte[] { 38 });
            device.WriteModHWC(1, 1, 2, 1, 3, specific + 8, new byte[] { 25, 51, 0, 74 });
            Console.WriteLine("monitoring of " + sc.Name + " on: " + frame.RunTasks("Monitoring.Activation.Analog") + " task(s), analog enable register 0x" + device.ReadModHWC(1, 1, 2, 1, 0, 0x1A2, 1)[0].ToString("X2"));
            IConsistentNode configuration = ((IDataModelNode)sc.ConfigElement.ConfigData).ConsistentNode;
            frame.RunTasks("Monitoring.Execution.System Monitoring");
            frame.RunTasks("Monitoring.Execution.Signal Monitoring");
            Console.WriteLine("monitoring values read: temperature " + configuration.GetValue("System Monitoring\\Actual Temperature").Value + " degC, output voltage monitors "
                + string.Join(", ", Enumerable.Range(1, 4).Select(n => configuration.GetValue("Channel " + n + "\\Signal Monitoring\\Output Voltage Monitor").Value + " V")));
            Console.WriteLine("monitoring of " + sc.Name + " off: " + frame.RunTasks("Monitoring.Deactivation.Analog") + " task(s), analog enable register 0x" + device.ReadModHWC(1, 1, 2, 1, 0, 0x1A2, 1)[0].ToString("X2"));
        }

        private static string Values(IConsistentNode node)
        {
            return node == null ? "none" : string.Join(", ", node.OfType<IConsistentValue>().Select(v => v.Name + "=" + v.Value));
        }
    }
}
