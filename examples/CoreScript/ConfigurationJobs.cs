using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.DataAccess.ImportExportHelper;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.Serialization;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.Translation;
using FrameModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;

namespace CoreScript
{
    /// <summary>
    /// The system configuration jobs of an application (issue 4), each run on input made here: editing,
    /// file export, migration and translation, comparison, storage packages, topology tables.
    /// </summary>
    internal static class ConfigurationJobs
    {
        public static void Run(ICoreManagement core, CorePlatformManager platformManager)
        {
            torneTec.HostCoreServer.HWSystem.ITopology deviceTopology = null;
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                deviceTopology = deviceTopology ?? device.Device as torneTec.HostCoreServer.HWSystem.ITopology;
            }
            string folder = Path.Combine(Path.GetTempPath(), "CoreScript-cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Jobs", folder);
            ICoreApplication application = project.Applications.Create("Appl2", "PSSC");
            ISystemConfiguration sc = (ISystemConfiguration)application.SystemConfigurationComp;
            ISystemConfigurationComponent hardware = sc.GetComponent(ComponentType.HardwareTopology);
            Console.WriteLine("hardware component: " + hardware.GetType().FullName + " (" + hardware.Name + ")");
            if (deviceTopology != null)
            {
                ((ITopologyComponent)hardware).AddToTopology(deviceTopology);
            }

            Edit(sc, deviceTopology);
            Export(sc, folder);
            MigrateAndTranslate(sc);
            Compare(application, folder);
            ImportVersionOne(application, folder);
            Reopen(projects, folder);
            Store(folder);
            TopologyTable();
            projects.Remove("Jobs");
            Directory.Delete(folder, true);
        }

        // 2: blocks and ports, a link, link states, an arrangement, a removed block; a duplicate name and an invalid block type
        private static void Edit(ISystemConfiguration sc, torneTec.HostCoreServer.HWSystem.ITopology deviceTopology)
        {
            Block board = (Block)sc.CreateBlock(new Block("Board1", BlockType.SubBlock));
            Port input = new Port(board, "In1", true);
            Block connector = (Block)sc.CreateBlock(new Block("Connector1", BlockType.Port));
            Port pin = new Port(connector, "Pin1", false);
            sc.NewConfiguration();
            sc.AddToConfiguration(board);
            sc.AddToConfiguration(pin);
            ILink link = sc.CreateLink(pin, input);
            ILink second = sc.CreateLink(pin, input);
            IArrangement view = sc.CreateArrangement("View_1");
            view.Add(board);
            Console.WriteLine("configuration blocks: " + string.Join(", ", new List<IBlock>(sc.GetAllBlocks()).ConvertAll(b => b.Name)));
            Console.WriteLine("link " + link.OuterPort.Name + " -> " + link.InnerPort.Name + ": " + link.State + "; second link to the single-link port: " + second.State);
            Console.WriteLine("arrangement " + sc.GetArrangementByName("View_1").Name + " ports: " + view.Ports.Count);
            sc.RemoveFromConfiguration(connector);
            Console.WriteLine("Connector1 removed: still a hardware block " + (((ICoreSystemConfigurationComponent)sc.GetComponent(ComponentType.HardwareTopology)).GetBlock("Connector1") != null) + ", links left at In1: " + input.Links.Count);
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
                sc.CreateBlock(deviceTopology != null ? (ITreeItem)deviceTopology : new Block("NoBlock", BlockType.SubBlock) { Creatable = false });
            }
            catch (InvalidBlockTypeException e)
            {
                Console.WriteLine("invalid block type: " + e.GetType().Name + ": " + e.Message);
            }
        }

        // 3: CSV, HWT and XLS export of the configuration's hardware (023); a missing path
        private static void Export(ISystemConfiguration sc, string folder)
        {
            Environment.SetEnvironmentVariable("TORNETEC_ROOT", folder);
            foreach (string type in new[] { "Csv", "Xls", "Hwt" })
            {
                string file = Path.Combine(folder, "wiring." + type.ToLowerInvariant());
                try
                {
                    bool exported = sc.ExportFile(type, file, true);
                    Console.WriteLine(type + " export: " + exported + (exported ? ", " + File.ReadAllLines(file).Length + " line(s): " + File.ReadAllLines(file)[0] : ""));
                }
                catch (Exception e)
                {
                    Console.WriteLine(type + " export failed: " + e.GetType().Name + " at " + e.TargetSite.Name);
                }
            }
            Console.WriteLine("Csv export to a missing folder: " + sc.ExportFile("Csv", Path.Combine(folder, "missing", "wiring.csv"), true));
        }

        // 4: a stored version 1 configuration is migrated (026) when read; a value translated by the registered translators (029)
        private static void MigrateAndTranslate(ISystemConfiguration sc)
        {
            ICoreSerializeNode v1 = new CoreSerializeNodeClass("SystemConfiguration");
            v1.Version = 1;
            v1.Nodes.Create("Models");
            v1.Nodes.Create("Library").Nodes.Create("Function");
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
            IWorkingValue working = (IWorkingValue)new WorkingNode(node)["Frequency"];
            context.Translate(working, TranslatableProperty.Value, "SmartHilTopology");
            Console.WriteLine("2500000 Hz translated (SmartHilTopology): " + working.Value + " " + working.Unit);
        }

        // 5: the stored configuration compared with the application types (053's comparer); module positions sorted (034)
        private static void Compare(ICoreApplication application, string folder)
        {
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION, folder);
            application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT, folder);
            application.ConfigurationFileName = "Appl2.cfg";
            ((ISerializeApplication)application).Save();
            IConfigurationCompare comparer = new SystemConfigComparerFactory().GetConfigurationComparer();
            foreach (int applicationType in new[] { 2, 3 })
            {
                object message;
                bool matches = comparer.Match(Path.Combine(folder, "Appl2.cfg"), applicationType, out message);
                Console.WriteLine("stored configuration matches application type " + applicationType + ": " + matches + (message != null ? " (" + message + ")" : ""));
            }
            FrameModulePosition carrier = new FrameModulePosition(1, 1, 2, 0, 0, 0, "MC");
            FrameModulePosition[] modules = { new FrameModulePosition(1, 1, 2, 0, 5, 0, "CON"), new FrameModulePosition(1, 1, 2, 0, 3, 0, "COM"), new FrameModulePosition(1, 1, 2, 0, 4, 1635, "PS"), carrier, new FrameModulePosition(1, 1, 2, 0, 2, 0, "CON") };
            IModulePositionCompare positions = ModulePositionCompareFactory.GetComparer();
            Console.WriteLine("modules of the carrier, sorted: " + string.Join(", ", new List<FrameModulePosition>(positions.GetDirectSubelements(modules, carrier)).ConvertAll(p => p.GetId())));
        }

        // 5b: version 1 configuration files of an application, with and without library content, imported into the
        // PSSC application: migrated (026, 053) to what a PSSC configuration holds
        private static void ImportVersionOne(ICoreApplication application, string folder)
        {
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
                using (StreamWriter writer = new StreamWriter(file))
                    new XmlSerializer().Write(writer, stored);
                Console.WriteLine("version 1 configuration " + (library ? "with" : "without") + " library content imported: " + ((ISerializeApplication)application).ImportConfiguration(file));
            }
            ((ISerializeApplication)application).ExportConfiguration(Path.Combine(folder, "Migrated.cfg"));
            Console.WriteLine("migrated configuration: " + string.Join("", File.ReadAllLines(Path.Combine(folder, "Migrated.cfg"))).Replace("  ", ""));
        }

        // 5c: a project with two applications, each with blocks, a link and a working view, saved and reopened (043):
        // each application is created again with its name and type and reads its own configuration; a file naming
        // an application twice is refused
        private static void Reopen(ICoreProjects projects, string folder)
        {
            ICoreProject project = projects.Create("Bench", folder);
            foreach (string name in new[] { "RigAlpha", "RigBeta" })
            {
                ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create(name, "PSSC").SystemConfigurationComp;
                Block board = (Block)sc.CreateBlock(new Block(name + "Board", BlockType.SubBlock));
                Block connector = (Block)sc.CreateBlock(new Block(name + "Connector", BlockType.Port));
                Port input = new Port(board, "In1", true);
                Port pin = new Port(connector, "Pin1", false);
                sc.NewConfiguration();
                sc.AddToConfiguration(board);
                sc.AddToConfiguration(connector);
                sc.CreateLink(pin, input);
                sc.CreateArrangement("View_" + name).Add(board);
            }
            string file = Path.Combine(folder, "Bench.xml");
            project.Save(file);
            Console.WriteLine("project Bench saved: " + string.Join("", File.ReadAllLines(file)).Replace("  ", ""));
            projects.Remove("Bench");
            ICoreProject reopened = projects.Open(file);
            foreach (string name in (string[])reopened.Applications.Names)
            {
                ISystemConfiguration sc = (ISystemConfiguration)reopened.Applications.Item(name).SystemConfigurationComp;
                Console.WriteLine("reopened application " + name + ": working views " + string.Join(", ", new List<IArrangement>(sc.GetArrangements()).ConvertAll(a => a.Name + " (" + a.Ports.Count + " port(s))"))
                    + ", configuration blocks " + sc.GetAllBlocks().Count);
            }
            projects.Remove("Bench");
            File.WriteAllText(file, File.ReadAllText(file).Replace("RigBeta", "RigAlpha"));
            try
            {
                projects.Open(file);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("project naming RigAlpha twice: " + e.GetType().Name + ": " + e.Message + "; projects: " + projects.Count);
            }
        }

        // 6: a package zipped and unzipped; a storage transaction committed and one aborted (046)
        private static void Store(string folder)
        {
            IDataStorageManagerFactory factory = AssemblyLoader.CreateObjectFromAssemblyEx<IDataStorageManagerFactory>("torneTec.HostCoreServer.DataStoring.DataStorageManagerFactory", "torneTec.Hcs.DataStorageManager.dll");
            string source = Path.Combine(folder, "package");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "A");
            factory.GetZipHelper().ZipDirectory(Path.Combine(folder, "package.zip"), source, true);
            factory.GetZipHelper().Unzip(Path.Combine(folder, "package.zip"), Path.Combine(folder, "unzipped"));
            Console.WriteLine("unzipped: " + string.Join(", ", Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "unzipped")), Path.GetFileName)));

            string root = Path.Combine(folder, "storage");
            IApplicationStorage storage = factory.GetDataStorageManager().RegisterApplication(CfgDeskApplicationId.GetId(new object()), root);
            IStoragePart unit = storage.RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Transactional);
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

        // 7: a topology table and its CRC (062)
        private static void TopologyTable()
        {
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            TopologyTable table = new TopologyTable(TopologyTableType.BoardSummary);
            table.AddRow(new[] { "3", "Digital IO A", "Digital IO", "32" });
            Directory.SetCurrentDirectory(current);
            string text = table.GetAlignedContents().ToString();
            Console.Write("board summary:" + Environment.NewLine + text.Replace('\t', '|'));
            Console.WriteLine("CRC-32: 0x" + CommonHelper.CalculateCRC(Encoding.UTF8.GetBytes(text)).ToString("X8"));
        }

        /// <summary>A block made by the script: a tree item that a block can be created for.</summary>
        private sealed class Block : IBlock, ITreeItem
        {
            public readonly ArrayList Inner = new ArrayList();
            public readonly ArrayList Outer = new ArrayList();
            public Block(string id, BlockType type) { Id = id; Name = id; BlockType = type; Creatable = true; }
            public bool Creatable { get; set; }
            public string Id { get; }
            public BlockType BlockType { get; }
            public BlockState BlockState { get { return BlockState.Ok; } }
            public string Name { get; }
            public ComponentType Component { get { return ComponentType.HardwareTopology; } }
            public ITreeItem TreeItem { get { return this; } }
            public ICollection SubBlocks { get { return null; } }
            public ICollection InnerPorts { get { return Inner; } }
            public ICollection OuterPorts { get { return Outer; } }
            public IConsistentNode ConfigData { get { return null; } }
            public bool Visible { get { return true; } }
            public ISubBlock ParentBlock { get { return null; } }
            public bool IsDeletable { get { return true; } }
            public bool IsBlockCreatable() { return Creatable; }
            public ITreeItem Parent { get { return null; } }
            public ICollection SubTreeItems { get { return new ArrayList(); } }
            public IConsistentNode Properties { get { return null; } }
            public IList ExistingBlocks { get { return new ArrayList { this }; } }
            public string TreeItemType { get { return BlockType.ToString(); } }
            public ItemState State { get { return ItemState.Persistent; } }
        }

        private sealed class Port : ICorePort
        {
            private readonly ArrayList links = new ArrayList();
            private readonly Block block;
            public Port(Block block, string name, bool inner)
            {
                this.block = block;
                IsInnerPort = inner;
                Name = name;
                (inner ? block.Inner : block.Outer).Add(this);
            }
            public string Name { get; }
            public ICollection Links { get { return links; } }
            public string OwnType { get { return "Analog"; } }
            public SignalDirection Direction { get { return SignalDirection.In; } }
            public int Width { get { return 1; } }
            public bool MultipleLinksAllowed { get { return false; } }
            public IConsistentNode Properties { get { return null; } }
            public PortState PortState { get { return default(PortState); } }
            public PortDirection ViewDirection { get { return PortDirection.In; } }
            public bool Enabled { get { return true; } }
            public ISubBlock Parent { get { return block; } }
            public IBlock MainBlock { get { return block; } }
            public bool IsInnerPort { get; }
            public bool IsDeletable { get { return true; } }
            public void AddLink(ILink link) { links.Add(link); }
            public void LinkCreated(ILink link) { }
            public void RemoveLink(ILink link) { links.Remove(link); }
            public string GetId() { return block.Id + "/" + Name; }
        }
    }
}
