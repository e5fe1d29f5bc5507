/*
 * Runs a series of system configuration jobs on a PSSC application "Appl2" in a project "Jobs"
 * created in a fresh temporary folder, printing every result. The hardware comes from the first
 * device whose Device is an ITopology; without one the run stops before anything is created. The
 * jobs run in a fixed order against the same application and folder: editing, file export, removal
 * and re-insertion, migration and translation, comparison and import. The module block Edit
 * returns is passed on to TakeOutAndPutIn, and Compare and ImportVersionOne write their
 * configuration files into the shared folder. Reopen uses a project of its own, while Store and
 * TopologyTable do not touch the application. At the end the "Jobs" project is removed and the
 * folder deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.DataAccess.ImportExportHelper;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.Serialization;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;
using torneTec.HostCoreServer.Translation;
using FrameModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
using IModuleBlock = torneTec.HostCoreServer.HWSystem.IModuleBlock;
using IModuleChannel = torneTec.HostCoreServer.HWSystem.IModuleChannel;
using IModulePort = torneTec.HostCoreServer.HWSystem.IModulePort;
using IPort = torneTec.HostCoreServer.SystemConfiguration.IPort;

namespace CoreScript
{
    /// <summary>
    /// The system configuration jobs of an application, each run on input made here: editing,
    /// file export, migration and translation, comparison, storage packages, topology tables.
    /// </summary>
    internal static class ConfigurationJobs
    {
        public static void Run(ICoreManagement core, CorePlatformManager platformManager)
        {
            torneTec.HostCoreServer.HWSystem.ITopology deviceTopology = null;
            // The ?? keeps the first device that is an ITopology; as gives null for any other
            // device, so the search moves on.
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                deviceTopology = deviceTopology ?? device.Device as torneTec.HostCoreServer.HWSystem.ITopology;
            }
            // Returns before any folder or project exists, so there is nothing to clean up.
            if (deviceTopology == null)
            {
                Console.WriteLine("no device: no hardware for the configuration jobs");
                return;
            }
            string folder = Path.Combine(Path.GetTempPath(), "CoreScript-cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Jobs", folder);
            ICoreApplication application = project.Applications.Create("Appl2", "PSSC");
            ISystemConfiguration sc = (ISystemConfiguration)application.SystemConfigurationComp;
            // The device topology is added to the hardware component before Edit, which builds its
            // block from that topology's modules.
            ISystemConfigurationComponent hardware = sc.GetComponent(ComponentType.HardwareTopology);
            Console.WriteLine("hardware component: " + hardware.GetType().FullName + " (" + hardware.Name + ")");
            ((ITopologyComponent)hardware).AddToTopology(deviceTopology);

            // Export runs after Edit and before TakeOutAndPutIn, so it writes Edit's
            // configuration.
            IModuleBlock module = Edit(sc, deviceTopology);
            Export(sc, folder);
            TakeOutAndPutIn(sc, module);
            MigrateAndTranslate(sc);
            Compare(application, folder);
            ImportVersionOne(application, folder);
            Reopen(projects, folder, deviceTopology);
            Store(folder);
            TopologyTable();
            // Only "Jobs" is removed here; Reopen removes "Bench" itself.
            projects.Remove("Jobs");
            Directory.Delete(folder, true);
        }

        // the device's DS1626 module block with two of its channels in the configuration (053), a link between ports of a
        // channel and a second one to the single-link port, an arrangement; a duplicate name; a tree item that is no module
        private static IModuleBlock Edit(ISystemConfiguration sc, torneTec.HostCoreServer.HWSystem.ITopology deviceTopology)
        {
            // First throws if no module has DSNumber 1626.
            torneTec.HostCoreServer.HWSystem.IHWModule ds1626 = deviceTopology.SCModules.First(m => m.DSNumber == 1626);
            IModuleBlock module = (IModuleBlock)sc.CreateBlock(ds1626);
            Console.WriteLine("module block " + ((IBlock)module).Name + " (class " + ((torneTec.HostCoreServer.TopologyEditing.ITopologyElement)module).GetTopologyClass().Name + ") of the tree item " + ds1626 + ", channels:");
            foreach (IModuleChannel channel in module.Channels)
            {
                Console.WriteLine("  " + channel.Name + ": inner ports " + string.Join(", ", channel.InnerPorts.Cast<IModulePort>().Select(p => p.Name + " (" + p.OwnType + " pin " + p.SignalPosition.SlotPinNumber + ", " + p.Direction + ")"))
                    + "; outer ports " + string.Join(", ", channel.ConnectorPorts.Select(p => p.Name + " (pin " + p.GetConnectorPin().Name + ")")));
            }
            // After NewConfiguration, only the first and third channels are added.
            sc.NewConfiguration();
            sc.AddToConfiguration(module.Channels[0]);
            sc.AddToConfiguration(module.Channels[2]);
            Console.WriteLine("configuration blocks: " + string.Join(", ", sc.GetAllBlocks().Select(b => b.Name)) + "; channels used: " + string.Join(", ", module.Channels.Where(c => c.IsUsed).Select(c => c.Name)));
            // Takes the first digital module port of the first channel; both links below start
            // from this one port.
            IModulePort digital = module.Channels[0].ModulePorts.First(p => p.SignalPosition.PortType == PortType.Digital);
            ILink link = sc.CreateLink(digital, module.Channels[0].ConnectorPorts[0]);
            // The second link targets the third channel's first connector port; its state and the
            // link count at the digital port show what was kept.
            ILink second = sc.CreateLink(digital, module.Channels[2].ConnectorPorts[0]);
            Console.WriteLine("link " + link.OuterPort.Name + " -> " + link.InnerPort.Name + ": " + link.State + "; second link to the single-link port: " + second.State + "; links at " + digital.Name + ": " + digital.Links.Count);
            IArrangement view = sc.CreateArrangement("View_1");
            view.Add(module);
            Console.WriteLine("arrangement " + sc.GetArrangementByName("View_1").Name + " ports: " + view.Ports.Count);
            // Only DuplicatedNameException is caught, and any other exception propagates out of
            // Run.
            try
            {
                sc.CreateArrangement("View_1");
            }
            catch (DuplicatedNameException e)
            {
                Console.WriteLine("duplicate arrangement: " + e.GetType().Name + ": " + e.Message);
            }
            try
            {
                // The first sub tree item is cast to ITreeItem; only InvalidBlockTypeException is
                // caught.
                sc.CreateBlock((ITreeItem)deviceTopology.SubTreeItems.Cast<object>().First());
            }
            catch (InvalidBlockTypeException e)
            {
                Console.WriteLine("invalid block type: " + e.GetType().Name + ": " + e.Message);
            }
            return module;
        }

        // the DS1662 put in by the hardware component's builder, a link at its connector port (channel 3) to the DS1626's
        // analog port among the block's links; the DS1662 taken out by the builder, the DS1626 by RemoveFromConfiguration,
        // each with its links; both put in again by the builder
        private static void TakeOutAndPutIn(ISystemConfiguration sc, IModuleBlock module)
        {
            // Both insertions and the DS1662's removal below go through this builder.
            ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
            IModuleBlock ps = PutIn(builder, "DS1662");
            // Index 2 is the DS1662's third channel; its first connector port is linked to the
            // DS1626's first analog port.
            IPort analog = module.Channels[0].ModulePorts.First(p => p.SignalPosition.PortType == PortType.Analog), psio = ps.Channels[2].ConnectorPorts[0];
            sc.CreateLink(analog, psio);
            // Each link is shown as the outer port's channel and name, then the inner port and the
            // link state.
            Console.WriteLine(((IBlock)ps).Name + " put in by the builder: links of the block " + string.Join(", ", sc.GetLinksFromBlock(ps).Select(l => ((IModuleChannel)((ICorePort)l.OuterPort).Parent).Name + "/" + l.OuterPort.Name + " -> " + l.InnerPort.Name + " " + l.State)));
            // After the builder deletes the block, the link counts at both ends are printed.
            builder.DeleteElement((ITopologyElement)ps);
            Console.WriteLine(((IBlock)ps).Name + " taken out by the builder: " + Membership(sc, ps) + ", links left at " + psio.Name + " " + psio.Links.Count + " and at " + analog.Name + " " + analog.Links.Count);
            sc.RemoveFromConfiguration(module);
            // The hardware component's GetBlock(module.Id) shows whether the block still exists
            // there after leaving the configuration.
            Console.WriteLine(((IBlock)module).Name + " taken out by RemoveFromConfiguration: " + Membership(sc, module) + ", still a hardware block " + (((ICoreSystemConfigurationComponent)sc.GetComponent(ComponentType.HardwareTopology)).GetBlock(module.Id) != null) + ", links left " + sc.GetLinksFromBlock(module).Count);
            // Both modules are made again by the builder, as new blocks.
            IModuleBlock[] again = { PutIn(builder, "DS1626"), PutIn(builder, "DS1662") };
            Console.WriteLine("put in again by the builder: " + string.Join("; ", again.Select(b => ((IBlock)b).Name + " " + Membership(sc, b))));
        }

        private static IModuleBlock PutIn(ITopologyBuilder builder, string moduleClass)
        {
            // Single throws unless exactly one creatable class has this name.
            return (IModuleBlock)builder.CreateElement(builder.GetCreatableElementClasses(null, null).Single(c => c.Name == moduleClass), null, null);
        }

        private static string Membership(ISystemConfiguration sc, IModuleBlock block)
        {
            // Two used channels out of eight, for example, read "its channels used 2 of 8".
            return "part of the configuration " + sc.IsPartOfConfiguration(block) + ", configuration blocks (" + string.Join(", ", sc.GetAllBlocks().Select(b => b.Name))
                + "), its channels used " + block.Channels.Count(c => c.IsUsed) + " of " + block.Channels.Count;
        }

        // CSV (used channels only and complete), HWT (used channels) and XLS export of the configuration's hardware (023); a missing path
        private static void Export(ISystemConfiguration sc, string folder)
        {
            // The variable stays set in this process for the rest of the run.
            Environment.SetEnvironmentVariable("TORNETEC_ROOT", folder);
            // The first word is the format, and "complete" sets the third argument; the extension
            // is that word lower-cased, so "Csv complete" overwrites the wiring.csv of "Csv".
            foreach (string type in new[] { "Csv", "Csv complete", "Hwt", "Xls" })
            {
                string file = Path.Combine(folder, "wiring." + type.Split(' ')[0].ToLowerInvariant());
                try
                {
                    bool exported = sc.ExportFile(type.Split(' ')[0], file, type.EndsWith("complete"));
                    Console.WriteLine(type + " export: " + exported);
                    string[] lines = exported ? File.ReadAllLines(file) : new string[0];
                    // If a "[I/O Routing]" line exists, printing starts there and stops before
                    // "[Diagnosis]:"; otherwise every line is printed. Empty lines are skipped.
                    int routing = Array.IndexOf(lines, "[I/O Routing]");
                    foreach (string line in routing < 0 ? lines : lines.Skip(routing).TakeWhile(l => l != "[Diagnosis]:"))
                        if (line.Length > 0)
                            Console.WriteLine("  " + line);
                }
                catch (Exception e)
                {
                    Console.WriteLine(type + " export failed: " + e.GetType().Name + " at " + e.TargetSite.Name);
                }
            }
            // The "missing" subfolder is never created, and this call has no try around it.
            Console.WriteLine("Csv export to a missing folder: " + sc.ExportFile("Csv", Path.Combine(folder, "missing", "wiring.csv"), true));
        }

        // a stored version 1 configuration is migrated (026) when read; a value translated by the registered translators (029)
        private static void MigrateAndTranslate(ISystemConfiguration sc)
        {
            // An in-memory version 1 node with a Models child and a Library child that holds a
            // Function.
            ICoreSerializeNode v1 = new CoreSerializeNodeClass("SystemConfiguration");
            v1.Version = 1;
            v1.Nodes.Create("Models");
            v1.Nodes.Create("Library").Nodes.Create("Function");
            // Either outcome is printed; the catch label reads the exception as coming after
            // migration.
            try
            {
                ((ICoreSerialize)sc).Read(v1);
                Console.WriteLine("version 1 configuration read");
            }
            catch (Exception e)
            {
                Console.WriteLine("version 1 configuration migrated, then refused: " + e.GetType().Name + ": " + e.Message);
            }
            ITranslationContext context = TranslatorFactory.CreateTranslationContext("en-US");
            ConsistentNode node = new ConsistentNode("Module");
            node.Add(new ReadOnlyValue("Frequency", "Hz", 2500000.0));
            // The indexer yields the working value that Translate changes in place; its Value and
            // Unit are printed afterwards.
            IWorkingValue working = (IWorkingValue)new WorkingNode(node)["Frequency"];
            context.Translate(working, TranslatableProperty.Value, "SmartHilTopology");
            Console.WriteLine("2500000 Hz translated (SmartHilTopology): " + working.Value + " " + working.Unit);
        }

        // the stored configuration compared with the application types (053's comparer); module positions sorted (034)
        private static void Compare(ICoreApplication application, string folder)
        {
            // Both directories point to the folder and the file name is set before Save, so the
            // comparer finds Appl2.cfg there.
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION, folder);
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT, folder);
            application.ConfigurationFileName = "Appl2.cfg";
            ((ISerializeApplication)application).Save();
            IConfigurationCompare comparer = new SystemConfigComparerFactory().GetConfigurationComparer();
            foreach (int applicationType in new[] { 2, 3 })
            {
                object message;
                // The message is appended only when it is not null.
                bool matches = comparer.Match(Path.Combine(folder, "Appl2.cfg"), applicationType, out message);
                Console.WriteLine("stored configuration matches application type " + applicationType + ": " + matches + (message != null ? " (" + message + ")" : ""));
            }
            // The positions differ in their fifth argument, 5, 3, 4 and 2 with the carrier's 0.
            // They are listed out of order and include the carrier itself, and the printed IDs
            // show the order GetDirectSubelements returns.
            FrameModulePosition carrier = new FrameModulePosition(1, 1, 2, 0, 0, 0, "MC");
            FrameModulePosition[] modules = { new FrameModulePosition(1, 1, 2, 0, 5, 0, "CON"), new FrameModulePosition(1, 1, 2, 0, 3, 0, "COM"), new FrameModulePosition(1, 1, 2, 0, 4, 1635, "PS"), carrier, new FrameModulePosition(1, 1, 2, 0, 2, 0, "CON") };
            IModulePositionCompare positions = ModulePositionCompareFactory.GetComparer();
            Console.WriteLine("modules of the carrier, sorted: " + string.Join(", ", new List<FrameModulePosition>(positions.GetDirectSubelements(modules, carrier)).ConvertAll(p => p.GetId())));
        }

        // version 1 configuration files of an application, with and without library content, imported into the
        // PSSC application: migrated (026, 053) to what a PSSC configuration holds
        private static void ImportVersionOne(ICoreApplication application, string folder)
        {
            // Both rounds write Old.cfg, so the second overwrites the first; each import's result
            // is printed.
            foreach (bool library in new[] { true, false })
            {
                ICoreSerializeNode stored = new CoreSerializeNodeClass("Application");
                stored.Attributes.Create("Name").Value = "Old";
                ICoreSerializeNode v1 = stored.Nodes.Create("SystemConfiguration");
                v1.Version = 1;
                v1.Nodes.Create("Models");
                if (library)
                    v1.Nodes.Create("Library").Nodes.Create("Function");
                string file = Path.Combine(folder, "Old.cfg");
                // The using closes the file before ImportConfiguration reads it.
                using (StreamWriter writer = new StreamWriter(file))
                    new XmlSerializer().Write(writer, stored);
                Console.WriteLine("version 1 configuration " + (library ? "with" : "without") + " library content imported: " + ((ISerializeApplication)application).ImportConfiguration(file));
            }
            ((ISerializeApplication)application).ExportConfiguration(Path.Combine(folder, "Migrated.cfg"));
            Console.WriteLine("migrated configuration: " + Shown(Path.Combine(folder, "Migrated.cfg")));
        }

        // a project with two applications, each with blocks, a link and a working view, saved and reopened (043):
        // each application is created again with its name and type and reads its own configuration, its hardware topology
        // built again from the device's inventory written with it; the DS1662 put in, linked at its connector port and taken
        // out before saving is not back, its channels free, and is put in again; a file naming an application twice is refused
        private static void Reopen(ICoreProjects projects, string folder, torneTec.HostCoreServer.HWSystem.ITopology deviceTopology)
        {
            ICoreProject project = projects.Create("Bench", folder);
            // RigAlpha uses channel index 1 and RigBeta index 2.
            int channel = 1;
            foreach (string name in new[] { "RigAlpha", "RigBeta" })
            {
                ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create(name, "PSSC").SystemConfigurationComp;
                ((ITopologyComponent)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(deviceTopology);
                IModuleBlock module = (IModuleBlock)sc.CreateBlock(deviceTopology.SCModules.First(m => m.DSNumber == 1626));
                IModuleChannel used = module.Channels[channel++];
                sc.NewConfiguration();
                sc.AddToConfiguration(used);
                sc.CreateLink(used.ModulePorts.First(p => p.SignalPosition.PortType == PortType.Digital), used.ConnectorPorts[0]);
                sc.CreateArrangement("View_" + name).Add(used);
                // The DS1662 is linked from the used channel's analog port to its third channel's
                // connector port and then taken out before the save.
                IModuleBlock ps = PutIn(sc.GetTopologyBuilder(ComponentType.HardwareTopology), "DS1662");
                sc.CreateLink(used.ModulePorts.First(p => p.SignalPosition.PortType == PortType.Analog), ps.Channels[2].ConnectorPorts[0]);
                sc.RemoveFromConfiguration(ps);
            }
            string file = Path.Combine(folder, "Bench.xml");
            project.Save(file);
            Console.WriteLine("project Bench saved: " + Shown(file));
            // Removed before reopening, so the applications printed below come from Bench.xml.
            projects.Remove("Bench");
            ICoreProject reopened = projects.Open(file);
            foreach (string name in (string[])reopened.Applications.Names)
            {
                ISystemConfiguration sc = (ISystemConfiguration)reopened.Applications.Item(name).SystemConfigurationComp;
                ICollection<IBlock> blocks = sc.GetAllBlocks();
                // The last part inserts a DS1662 again as a side effect of building the printed
                // line.
                Console.WriteLine("reopened application " + name + ": configuration blocks " + string.Join(", ", blocks.Select(b => b.Name + " (channels used " + string.Join(", ", ((IModuleBlock)b).Channels.Where(c => c.IsUsed).Select(c => c.Name)) + ")"))
                    + "; links " + string.Join(", ", blocks.SelectMany(sc.GetLinksFromBlock).Distinct().Select(l => l.OuterPort.Name + " -> " + l.InnerPort.Name + " " + l.State))
                    + "; working views " + string.Join(", ", sc.GetArrangements().Select(a => a.Name + " (ports " + string.Join(", ", a.Ports.Select(p => p.Name)) + ")"))
                    + "; its own hardware topology: " + (sc.GetComponent(ComponentType.HardwareTopology).TreeRoots[0] != deviceTopology)
                    + "; channels used in its hardware: " + string.Join(", ", ((IHwConfigurationComponent)sc.GetComponent(ComponentType.HardwareTopology)).AllChannels.Where(c => c.IsUsed).Select(c => c.Name))
                    + "; DS1662 put in again: " + sc.IsPartOfConfiguration(PutIn(sc.GetTopologyBuilder(ComponentType.HardwareTopology), "DS1662")));
            }
            // Every occurrence of RigBeta becomes RigAlpha, including the view names, so the file
            // names RigAlpha twice.
            projects.Remove("Bench");
            File.WriteAllText(file, File.ReadAllText(file).Replace("RigBeta", "RigAlpha"));
            try
            {
                // ArgumentException is the expected outcome, and the project count is printed with
                // it.
                projects.Open(file);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("project naming RigAlpha twice: " + e.GetType().Name + ": " + e.Message + "; projects: " + projects.Count);
            }
        }

        // a stored file on one line, the inventories of its hardware topologies (thousands of numbers) only counted
        private static string Shown(string file)
        {
            // Joins the lines without separators, drops each double space and replaces an
            // inventory's numbers with their count; Name="Inventory">1 2 3 becomes
            // Name="Inventory">(3 words).
            return Regex.Replace(string.Join("", File.ReadAllLines(file)).Replace("  ", ""), "(Name=\"Inventory\">)([0-9 ]+)", m => m.Groups[1].Value + "(" + m.Groups[2].Value.Split(' ').Length + " words)");
        }

        // a package zipped and unzipped; a storage transaction committed and one aborted (046)
        private static void Store(string folder)
        {
            // The factory is created by type name from torneTec.Hcs.DataStorageManager.dll.
            IDataStorageManagerFactory factory = AssemblyLoader.CreateObjectFromAssemblyEx<IDataStorageManagerFactory>("torneTec.HostCoreServer.DataStoring.DataStorageManagerFactory", "torneTec.Hcs.DataStorageManager.dll");
            string source = Path.Combine(folder, "package");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "A");
            // The package folder, holding a.txt, is zipped to package.zip and unzipped to
            // "unzipped".
            factory.GetZipHelper().ZipDirectory(Path.Combine(folder, "package.zip"), source, true);
            factory.GetZipHelper().Unzip(Path.Combine(folder, "package.zip"), Path.Combine(folder, "unzipped"));
            Console.WriteLine("unzipped: " + string.Join(", ", Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "unzipped")), Path.GetFileName)));

            string root = Path.Combine(folder, "storage");
            // Every registration gets a new ID made from a new object, while the storage root
            // stays the same.
            IApplicationStorage storage = factory.GetDataStorageManager().RegisterApplication(CfgDeskApplicationId.GetId(new object()), root);
            IStoragePart unit = storage.RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Transactional);
            // The first round writes kept.xml and commits; the second writes dropped.xml and
            // aborts. The inner using closes the stream before either.
            foreach (bool commit in new[] { true, false })
            {
                using (IStorageTransaction transaction = unit.BeginTransaction())
                {
                    using (StreamWriter writer = new StreamWriter(unit.GetStorageItem(commit ? "kept.xml" : "dropped.xml").Open(StorageItemMode.Write, transaction.TransactionToken)))
                    {
                        writer.Write(commit ? "<kept/>" : "<dropped/>");
                    }
                    if (commit)
                        Console.WriteLine("transaction committed: " + transaction.Commit());
                    else
                        transaction.Abort();
                }
            }
            // A second registration on the same root reads both items, and a FileNotFoundException
            // is printed for any item that is not there.
            IStoragePart reopened = factory.GetDataStorageManager().RegisterApplication(CfgDeskApplicationId.GetId(new object()), root).RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Transactional);
            foreach (string item in new[] { "kept.xml", "dropped.xml" })
            {
                try
                {
                    using (StreamReader reader = new StreamReader(reopened.GetStorageItem(item).Open(StorageItemMode.Read, null)))
                        Console.WriteLine("reopened package " + item + ": " + reader.ReadToEnd());
                }
                catch (FileNotFoundException e)
                {
                    Console.WriteLine("reopened package " + item + ": " + e.GetType().Name);
                }
            }
        }

        // a topology table and its CRC (062)
        private static void TopologyTable()
        {
            // The working directory is switched to the application's base folder while the table
            // is built and filled, then restored before the text is read.
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            TopologyTable table = new TopologyTable(TopologyTableType.BoardSummary);
            table.AddRow(new[] { "3", "Digital IO A", "Digital IO", "32" });
            Directory.SetCurrentDirectory(current);
            // The CRC is computed over the text with its tabs; only the console copy shows tabs as
            // '|'.
            string text = table.GetAlignedContents().ToString();
            Console.Write("board summary:" + Environment.NewLine + text.Replace('\t', '|'));
            // The UTF-8 bytes of the text are hashed and the result is printed as eight hex
            // digits.
            Console.WriteLine("CRC-32: 0x" + CommonHelper.CalculateCRC(Encoding.UTF8.GetBytes(text)).ToString("X8"));
        }
    }
}
