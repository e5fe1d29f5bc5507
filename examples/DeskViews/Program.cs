using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;
using torneTec.Common.Foundation.GUIDataStructures.Column;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.Common.LicenseSet;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.ServiceProvider;
using torneTec.Common.ServiceProviderInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter;
using torneTec.ConfigurationDesk.Initialize;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace DeskViews
{
    /// <summary>
    /// Does the desk host's part: starts the core, creates a project, an application and its system
    /// configuration with the stand-in device's hardware, runs the desk's start, interprets the view
    /// layout and prints the views, their menus, forests, settings and status texts.
    /// </summary>
    public static class Program
    {
        private static string shots;

        [STAThread]
        public static int Main(string[] args)
        {
            shots = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "deskshots");
            Directory.CreateDirectory(shots);
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // the core as CoreScript starts it, with its platform manager finding the stand-in device
            ICoreManagement core = new CoreManagement();
            IComponentsManagement management = (IComponentsManagement)core.Components;
            management.Create("torneTec.HostCoreServer.AssemblyLoaderCoreComponent, torneTec.Hcs.AssemblyLoaderCoreComponent");
            management.Create("torneTec.HostCoreServer.CorePlatformManager, 030_torneTecHostCoreServer");
            CorePlatformManager platformManager = (CorePlatformManager)core.Components.Item("HardwarePeripheryManager");
            platformManager.CompleteStartup();
            for (int wait = 0; wait < 200 && (platformManager.DeviceList.Count == 0 || ((IDeviceHandle)platformManager.GenerateDeviceList()[0]).Device == null); wait++)
                System.Threading.Thread.Sleep(50);
            ITopology deviceTopology = null;
            foreach (IDeviceHandle device in platformManager.DeviceList)
                deviceTopology = deviceTopology ?? device.Device as ITopology;

            string folder = Path.Combine(Path.GetTempPath(), "DeskViews-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Desk", folder);
            ICoreApplication application = project.Applications.Create("Appl1", "PSSC");
            ISystemConfiguration sc = (ISystemConfiguration)application.SystemConfigurationComp;
            HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
            if (deviceTopology != null)
                hardware.AddToTopology(deviceTopology);
            Console.WriteLine("hardware component " + hardware.GetType().FullName + ": tree roots " + hardware.TreeRoots.Count + ", blocks from the device topology " + hardware.Blocks.Count);
            sc.NewConfiguration();
            if (hardware.Blocks.Count == 0)
            {
                // the device's hardware objects are no blocks: a board and a connector through the hardware component
                Block board = (Block)sc.CreateBlock(new Block("Board1"));
                Block connector = (Block)sc.CreateBlock(new Block("Connector1"));
                sc.AddToConfiguration(board);
                sc.AddToConfiguration(connector);
                sc.CreateLink(new Port(connector, "Pin1", false), new Port(board, "In1", true));
            }
            // the hardware component hands out no topology builder for a PSSC application: the host's one
            Builder builder = new Builder(sc);
            hardware.TopologyBuilder = builder;

            // the desk host's start
            new ServiceProvider().RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);
            Init.Apply();
            torneTec.ApplicationManagement.CfgDeskSolutionDefault.Initializer.Init();
            DataModel.AddSystemConfigurationComponents(sc);
            SerializeHelper.ApplicationPath = folder;
            SerializeHelper.SetFileName("HardwareBlocks", "HardwareViews.xml");
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
            PrintViews();

            Menus(sc, builder);
            Forests(sc, hardware, deviceTopology);
            Settings(sc, folder);
            StatusTexts(sc, hardware);

            SerializeHelper.RemoveFileName("HardwareBlocks");
            projects.Remove("Desk");
            Directory.Delete(folder, true);
            platformManager.Disconnect();
            return 0;
        }

        private static void PrintViews()
        {
            foreach (string name in DataModel.TreeViewDataNames)
            {
                ITreeViewData view = DataModel.TreeViewData(name);
                List<PropertyColumn<object>> columns = view.Columns.Cast<PropertyColumn<object>>().ToList();
                Console.WriteLine("view " + name + ": columns " + string.Join(", ", columns.Select(c => c.Caption)));
                IForest<object> forest = ((ForestLevelledForest<object>)view.Forest).Forest;
                PrintRows(forest, forest.TopNodes, columns, "  ");
            }
        }

        private static void PrintRows(IForest<object> forest, IEnumerable<object> nodes, List<PropertyColumn<object>> columns, string indent)
        {
            foreach (object node in nodes)
            {
                Console.WriteLine(indent + string.Join(" | ", columns.Select(c => "" + c.GetValue(node))) + "  (" + node.GetType().Name + ")");
                PrintRows(forest, forest.Children(node), columns, indent + "  ");
            }
        }

        private static void Menus(ISystemConfiguration sc, Builder builder)
        {
            ITreeViewData view = DataModel.TreeViewData("HardwareView");
            Display display = new Display();
            MessageWrapper.InstallDisplay(display);
            // the host's hooks answer what the application is: a HIL application is a "BDH" one (034's HIL comparer
            // serves that context), and whether a configuration exists is the system configuration's to say
            SystemConfigurationChangerMenuItems.HilApplicationFunctor = () => sc.ApplicationType == "BDH";
            SystemConfigurationChangerMenuItems.ConfigurationExistFunctor = () => sc.ConfigurationExists;
            IChangeSet<object> selection = DataModel.StandardChangeSet("HardwareSelection");
            selection.Clear();
            ContextMenuStrip menu = view.ContextMenu(null, null);
            Console.WriteLine("context menu of HardwareView in the " + sc.ApplicationType + " application (topology editing only in a HIL application): " + string.Join(", ", menu.Items.OfType<ToolStripItem>().Select(i => i.Text)));

            // 054's topology items for the builder: the licence stand-in says no, so the start's licence gate refuses each
            builder.CreateElement(Builder.Class, null, null);
            selection.Add(builder.Elements[0]);
            List<object> items = new List<object>();
            SystemConfigurationChangerMenuItems.AddCreateChildTopologyElementSubMenu(items, "DeskViews", builder, new Set<object>(), true);
            SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(items, "DeskViews", builder, selection, true);
            GeneralMenuItem createChild = (GeneralMenuItem)items[0];
            createChild.FillDropDownItems();
            List<GeneralMenuItem> gated = createChild.DropDownItems.OfType<GeneralMenuItem>().Concat(items.Skip(1).OfType<GeneralMenuItem>()).ToList();
            Console.WriteLine("topology items: CreateChild (" + string.Join(", ", createChild.DropDownItems.OfType<GeneralMenuItem>().Select(i => i.Text)) + "), " + ((GeneralMenuItem)items[1]).Text);
            EventHandler<LicenseMessageEventArgs> licenceMessage = (s, e) => Console.WriteLine("licence message: " + e.RequestedMessage + " for \"" + e.MenuText + "\", required " + e.RequiredLicense + ", current " + e.CurrentLicense);
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage += licenceMessage;
            foreach (GeneralMenuItem item in gated)
                item.PerformClick();
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage -= licenceMessage;
            Console.WriteLine("elements after the refused items: " + string.Join(", ", builder.Elements.Select(e => ((IBlock)e).Name)));
            selection.Clear();

            // behind the check: the builder's calls that the items' actions make
            builder.CreateElement(Builder.Class, null, null);
            builder.CreateElement(Builder.Class, null, null);
            Console.WriteLine("behind the check, 2 elements created through the builder: " + string.Join(", ", builder.Elements.Select(e => ((IBlock)e).Name)));
            PrintViews();
            builder.DeleteElement(builder.Elements[0]);
            Console.WriteLine("the first deleted through the builder: left " + string.Join(", ", builder.Elements.Select(e => ((IBlock)e).Name)));
            MessageWrapper.RemoveDisplay(display);
        }

        private static void Forests(ISystemConfiguration sc, HWSysSpec hardware, ITopology deviceTopology)
        {
            IForest<object> blocks = ForestCreator.BlockSubBlockPortHierarchy<object>(sc, hardware, true, true);
            ParentForest<object> parents = new ParentForest<object>();
            IForest<object> links = ForestCreator.PortLinkPortHierarchy<object>(true);
            IForest<object> mapping = ForestCreator.MappingHierarchy<object>(true);
            foreach (IBlock block in blocks.TopNodes.OfType<IBlock>())
            {
                Console.WriteLine("forest: block " + block.Name + " children " + string.Join(", ", blocks.Children(block).Select(Name)));
                foreach (object child in blocks.Children(block))
                {
                    Console.WriteLine("  parent of " + Name(child) + ": " + string.Join(", ", parents.Children(child).Select(Name)));
                    foreach (object link in links.Children(child))
                        Console.WriteLine("  link of " + Name(child) + " leads to " + string.Join(", ", links.Children(link).Select(Name)));
                }
                foreach (ICorePort outer in block.OuterPorts)
                    Console.WriteLine("  mapping of outer port " + outer.Name + ": " + string.Join(", ", mapping.Children(outer).Select(Name)));
            }
            IForest<object> items = ForestCreator.TreeItemHierarchy<object>(hardware, sc);
            List<IPin> pins = new List<IPin>();
            Action<object, string> walk = null;
            walk = (node, indent) =>
            {
                Console.WriteLine(indent + Name(node) + " (" + node.GetType().Name + ")");
                if (node is IPin) pins.Add((IPin)node);
                if (indent.Length < 12)
                    foreach (object child in items.Children(node))
                        walk(child, indent + "  ");
            };
            Console.WriteLine("tree item forest of the hardware component:");
            foreach (object top in items.TopNodes)
                walk(top, "  ");
            HWPinSignalPortForest<object> pinForest = new HWPinSignalPortForest<object>(sc) { HWPinToSignalPort = true, HWPinToChannel = true };
            Console.WriteLine("pins in the topology: " + pins.Count + (pins.Count > 0 ? ", signal ports/channels of " + pins[0].Name + ": " + string.Join(", ", pinForest.Children(pins[0]).Select(Name)) : ""));
        }

        private static void Settings(ISystemConfiguration sc, string folder)
        {
            DataModel model = DataModel.GetDataModel("HardwareBlocks");
            AddCustomForest("ByType");
            model.GetForest("Manage custom levelled Forests ...");
            string file = Path.Combine(folder, "HardwareViews.xml");
            Console.WriteLine("view settings saved: " + File.ReadAllText(file).Replace(Environment.NewLine, " "));
            model.SetForest("ByType", (ILevelledForest<object>)null);
            Console.WriteLine("custom forest ByType after clearing: " + (model.GetForest("ByType") != null));
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
            Console.WriteLine("custom forest ByType read back with the layout: " + (model.GetForest("ByType") != null));
        }

        private static void StatusTexts(ISystemConfiguration sc, HWSysSpec hardware)
        {
            foreach (IBlock block in hardware.Blocks)
                Console.WriteLine("status text of " + block.Name + ": \"" + DataModel.GetObjectStateInfo(sc, block) + "\"");
            Console.WriteLine("status text of a string: " + (DataModel.GetObjectStateInfo(sc, "not an element") ?? "null"));
            Console.WriteLine("beautified:" + Environment.NewLine + DataModel.Beautify(string.Join(" ", Enumerable.Repeat("status", 36))));
        }

        private static string Name(object o)
        {
            return o is IBlock ? ((IBlock)o).Name : o is ICorePort ? ((ICorePort)o).Name : o is ILink ? "Link" : o is ITreeItem ? ((ITreeItem)o).Name : o is IPin ? ((IPin)o).Name : o.GetType().Name;
        }

        private static void Shot(Form form, string name)
        {
            using (Bitmap bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                // Mono's DrawToBitmap paints the form's background only: the picture is taken from the (X) screen
                form.Refresh();
                Application.DoEvents();
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
                string file = Path.Combine(shots, name + ".png");
                bitmap.Save(file, ImageFormat.Png);
                Console.WriteLine("screenshot: " + file);
            }
        }

        // Adds a custom forest named name in the custom forest dialog (031) and confirms.
        private static void AddCustomForest(string name)
        {
            Timer timer = new Timer { Interval = 200 };
            int step = 0;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<ConfigureCustomForestsDialog>().FirstOrDefault();
                Form nameDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Set Name for Custom forest");
                if (step == 0 && dialog != null)
                {
                    step++;
                    dialog.Controls.Find("dsAddForest", true)[0].BeginInvoke((Action)(() => ((Button)dialog.Controls.Find("dsAddForest", true)[0]).PerformClick()));
                }
                else if (step == 1 && nameDialog != null)
                {
                    step++;
                    nameDialog.Controls.OfType<TextBox>().Single().Text = name;
                    nameDialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }
                else if (step == 2 && nameDialog == null)
                {
                    timer.Stop();
                    Shot(dialog, "ConfigureCustomForestsDialog");
                    ((Button)dialog.Controls.Find("dsOk", true)[0]).PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>Prints the submitted messages and answers questions with yes.</summary>
        private sealed class Display : IShowMessage, IAnswerMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); Console.WriteLine("message: " + msg.GetType().Name + ": " + msg); }
            public void Show(object obj) { Console.WriteLine("message: " + obj); }
            public DialogResultCode Answer(IMessage msg) { Messages.Add(msg); Console.WriteLine("question: " + msg.GetType().Name + ": " + msg + " -> yes"); return DialogResultCode.YES; }
        }

        /// <summary>
        /// The host's topology builder of the hardware component: it creates signal blocks in the configuration
        /// (through the hardware component) and deletes them again.
        /// </summary>
        private sealed class Builder : ITopologyBuilder
        {
            private sealed class TopologyClass : ITopologyClass
            {
                public string Name { get { return "Signal"; } }
                public override string ToString() { return Name; }
            }
            public static readonly ITopologyClass Class = new TopologyClass();
            private readonly ISystemConfiguration sc;
            public readonly List<ITopologyElement> Elements = new List<ITopologyElement>();
            private int count;
            public Builder(ISystemConfiguration sc) { this.sc = sc; }
            public ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent, ITopologyElement follower) { return new[] { Class }; }
            public ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent, ITopologyElement follower)
            {
                Block block = (Block)sc.CreateBlock(new Block(topologyClass.Name + (++count)));
                sc.AddToConfiguration(block);
                Elements.Add(block);
                return block;
            }
            public bool IsDeletable(ITopologyElement element) { return Elements.Contains(element); }
            public void DeleteElement(ITopologyElement element)
            {
                sc.RemoveFromConfiguration((IBlock)element);
                ((ICoreSystemConfigurationComponent)sc.GetComponent(ComponentType.HardwareTopology)).DeleteBlock((IBlock)element);
                Elements.Remove(element);
            }
            public bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
            public void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { }
            public ITopologyElement CopyElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower, bool deepCopy) { return null; }
            public bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
            public bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
        }

        /// <summary>A block made by the host: a tree item that the hardware component creates a block for.</summary>
        private sealed class Block : IBlock, ITreeItem, ITopologyElement
        {
            public readonly ArrayList Inner = new ArrayList();
            public readonly ArrayList Outer = new ArrayList();
            public Block(string id) { Id = id; Name = id; }
            public string Id { get; }
            public BlockType BlockType { get { return BlockType.SubBlock; } }
            public BlockState BlockState { get { return BlockState.Ok; } }
            public string Name { get; }
            public ComponentType Component { get { return ComponentType.HardwareTopology; } }
            public ITreeItem TreeItem { get { return this; } }
            public ICollection SubBlocks { get { return new ArrayList(); } }
            public ICollection InnerPorts { get { return Inner; } }
            public ICollection OuterPorts { get { return Outer; } }
            public IConsistentNode ConfigData { get { return null; } }
            public bool Visible { get { return true; } }
            public ISubBlock ParentBlock { get { return null; } }
            public bool IsDeletable { get { return true; } }
            public bool IsBlockCreatable() { return true; }
            public ITreeItem Parent { get { return null; } }
            public ICollection SubTreeItems { get { return new ArrayList(); } }
            public IConsistentNode Properties { get { return null; } }
            public IList ExistingBlocks { get { return new ArrayList { this }; } }
            public string TreeItemType { get { return BlockType.ToString(); } }
            public ItemState State { get { return ItemState.Persistent; } }
            public ITopologyClass GetTopologyClass() { return Builder.Class; }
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
