using System;
using System.Linq;
using torneTec.HostCoreServer;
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
            Console.WriteLine("board names read: " + frame.RunTasks("Init.Name") + " task(s), IOBoard: " + ((Board)frame.GetElements("Board").Last()).Data.GetValue("General\\Name").Value);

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
            BoardConfiguration((Board)frame.GetElements("Board").Last());

            // routing (Init.Routing): the module's pins joined to the processor's signals through the IO board's
            // routing table; the connector's pins from its plugin; the board's plugin routes no connector-type pin
            Board io = (Board)frame.GetElements("Board").Last();
            Console.WriteLine("routing table of " + io.Name + ", digital: " + string.Join(" ", io.DigitalRouting.Select(slot => string.Join(",", slot))));
            IONode processor = (IONode)frame.GetElements("MC").First();
            foreach (Signal signal in processor.Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).Where(s => s.RoutedSignals.Count > 0))
            {
                Console.WriteLine("  " + signal + " <- " + string.Join(", ", signal.RoutedSignals.Select(r => r.ToString())));
            }
            ConnectorObject connector = (ConnectorObject)frame.GetElements("CON").First();
            Console.WriteLine("connector pins of " + connector.Name + ": " + connector.Pins.Count + ", routed: " + connector.Pins.Cast<Signal>().Count(p => p.RoutedSignals.Count > 0));

            MountingRanges(frame, sc);
            MountingChecks(frame, sc);
            NameWritten(device, io);
            Monitoring(device, frame, sc);
            Console.WriteLine("plugin version of " + sc.Name + " (Version\\PluginVersion): \"" + sc.Data.GetValue("Version\\PluginVersion").Value + "\", in node Version: " + sc.Properties.GetNode("Version").Contains("PluginVersion"));
        }

        /// <summary>Mounting UMIN/UMAX written, the configuration initialised again: each channel's output voltage keeps to
        /// their range, a value committed outside it is refused (issue 18).</summary>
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

        /// <summary>The plugin's check on the mounting (UMIN &lt;= UMAX) refuses a commit; the module's memory keeps the mounting (issue 18).</summary>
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

        /// <summary>A board name committed in the data model is written to the board's name memory (issue 18).</summary>
        private static void NameWritten(IDeviceHandle device, Board io)
        {
            IWorkingNode general = (IWorkingNode)io.Properties.GetNode("General").CreateWorking();
            general.GetValue("Name").Value = "IO rack 7";
            bool committed = general.Commit();
            Console.WriteLine("board name committed: " + committed + ", name memory of " + io.Name + ": " + System.Text.Encoding.UTF8.GetString(device.ReadModHWC(1, 1, 2, 1, 0, 0x1000, 64)).TrimEnd('\0'));
        }

        /// <summary>The IO board's configuration element, set up by its plugin's init task and written and read back with the
        /// module's above (issue 18).</summary>
        private static void BoardConfiguration(Board io)
        {
            IConsistentNode configuration = ((IDataModelNode)io.ConfigElement.ConfigData).ConsistentNode;
            Console.WriteLine("board configuration of " + io.Name + ": " + string.Join(", ", configuration.Select(e => e is IConsistentValue ? e.Name + "=" + ((IConsistentValue)e).Value : e.Name + " (" + ((IConsistentNode)e).Count + ")")));
        }

        /// <summary>Monitoring switched on (analog acquisition enabled for the module's channels), its values read from the
        /// module's measurement memory (temperature, the channels' output voltage monitors), then switched off (issue 18).</summary>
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
