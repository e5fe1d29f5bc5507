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

            IConsistentNode configuration = ((IDataModelNode)sc.ConfigElement.ConfigData).ConsistentNode;
            IConsistentValue voltage = configuration.GetValue("Channel 2\\Configuration\\Output Voltage");
            voltage.Value = 5.0;
            Console.WriteLine("configuration written: " + frame.RunTasks("Write.Configuration") + " task(s)");
            voltage.Value = 0.0;
            frame.RunTasks("Read.Configuration");
            Console.WriteLine("configuration read back, channel 2 output voltage: " + voltage.Value);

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
                    Console.WriteLine("  " + pin.Name + " " + pin.SignalName + " <- " + string.Join(", ", pin.RoutedSignals.Cast<Signal>().Select(r => r.Owner.Name + " IO pin " + r.SignalPosition.SlotPinNumber + " (slot " + r.SignalPosition.Slot + ", channel " + r.ChannelNo + ")")));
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
                { 1631, new KeyValuePair<string, object>("Mounting Parameters\\Input Voltage Range", 2.5) },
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

        private static string Values(IConsistentNode node)
        {
            return node == null ? "none" : string.Join(", ", node.OfType<IConsistentValue>().Select(v => v.Name + "=" + v.Value));
        }
    }
}
