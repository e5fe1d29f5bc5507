using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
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
using torneTec.HostCoreServer.SystemConfigurationComponents;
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
            // The first argument chooses the screenshot folder, otherwise deskshots under the temp
            // folder; CreateDirectory does nothing if the folder already exists.
            shots = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "deskshots");
            Directory.CreateDirectory(shots);
            // Relative paths such as "Layout/ConfigurationDeskViews.xml" resolve against the
            // current directory, so it is set to the executable's folder; started from elsewhere,
            // the layout would not be found.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // the core as CoreScript starts it, with its platform manager finding the stand-in device
            ICoreManagement core = new CoreManagement();
            IComponentsManagement management = (IComponentsManagement)core.Components;
            management.Create("torneTec.HostCoreServer.AssemblyLoaderCoreComponent, torneTec.Hcs.AssemblyLoaderCoreComponent");
            management.Create("torneTec.HostCoreServer.CorePlatformManager, 030_torneTecHostCoreServer");
            // The platform manager is looked up under "HardwarePeripheryManager", not under the
            // type name it was created with.
            CorePlatformManager platformManager = (CorePlatformManager)core.Components.Item("HardwarePeripheryManager");
            platformManager.CompleteStartup();
            // Polls up to 200 times 50 ms, so 10 s at most, until the list has a device whose
            // first handle carries its Device; after that it carries on regardless, so
            // deviceTopology may stay null.
            for (int wait = 0; wait < 200 && (platformManager.DeviceList.Count == 0 || ((IDeviceHandle)platformManager.GenerateDeviceList()[0]).Device == null); wait++)
                System.Threading.Thread.Sleep(50);
            ITopology deviceTopology = null;
            // The first device that is an ITopology wins; the ?? keeps it against later ones.
            foreach (IDeviceHandle device in platformManager.DeviceList)
                deviceTopology = deviceTopology ?? device.Device as ITopology;

            // A fresh GUID folder per run keeps repeated runs apart; it is deleted recursively at
            // the end.
            string folder = Path.Combine(Path.GetTempPath(), "DeskViews-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            ICoreProject project = projects.Create("Desk", folder);
            ICoreApplication application = project.Applications.Create("Appl1", "PSSC");
            ISystemConfiguration sc = (ISystemConfiguration)application.SystemConfigurationComp;
            // The cast is needed for TreeRoots, Blocks, HWConfig and TopologyBuilder, which the
            // later steps use.
            HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
            if (deviceTopology != null)
                hardware.AddToTopology(deviceTopology);
            Console.WriteLine("hardware component " + hardware.GetType().FullName + ": tree roots " + hardware.TreeRoots.Count + ", blocks from the device topology " + string.Join(", ", hardware.Blocks.Select(b => b.Name)));
            // the device's DS1626 module block with two of its channels in the configuration, a channel's digital port linked to its I/O port
            sc.NewConfiguration();
            IModuleBlock module = (IModuleBlock)sc.CreateBlock(deviceTopology.SCModules.First(m => m.DSNumber == 1626));
            // Both channels are configured, but only channel 0 gets a link: its first digital
            // module port to its first connector port. First throws if it has no digital port.
            sc.AddToConfiguration(module.Channels[0]);
            sc.AddToConfiguration(module.Channels[1]);
            sc.CreateLink(module.Channels[0].ModulePorts.First(p => p.SignalPosition.PortType == PortType.Digital), module.Channels[0].ConnectorPorts[0]);

            // the desk host's start
            new ServiceProvider().RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);
            Init.Apply();
            torneTec.ApplicationManagement.CfgDeskSolutionDefault.Initializer.Init();
            // The data model has to know the system configuration's components before the
            // interpreter builds views over them.
            DataModel.AddSystemConfigurationComponents(sc);
            // View settings of "HardwareBlocks" are saved as HardwareViews.xml in the project
            // folder; Settings reads that file back, and RemoveFileName undoes the mapping.
            SerializeHelper.ApplicationPath = folder;
            SerializeHelper.SetFileName("HardwareBlocks", "HardwareViews.xml");
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
            PrintViews();

            // Order matters: Menus deletes the module and creates a block, so Forests, Settings
            // and StatusTexts see that configuration; WorkingViews swaps the data model to another
            // application, so it runs last.
            Menus(sc, hardware, module);
            Forests(sc, hardware, deviceTopology);
            Settings(sc, folder);
            StatusTexts(sc, hardware);
            WorkingViews(project, sc);

            // Teardown runs in reverse of setup: file mapping, project, folder, then the device
            // connection.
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
                // Cast throws if a column is not a PropertyColumn<object>.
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
                // "" + value prints a null cell as empty; each level indents two more spaces.
                Console.WriteLine(indent + string.Join(" | ", columns.Select(c => "" + c.GetValue(node))) + "  (" + node.GetType().Name + ")");
                PrintRows(forest, forest.Children(node), columns, indent + "  ");
            }
        }

        private static void Menus(ISystemConfiguration sc, HWSysSpec hardware, IModuleBlock module)
        {
            ITreeViewData view = DataModel.TreeViewData("HardwareView");
            Display display = new Display();
            // While installed, the menu items' messages go to the console and every question is
            // answered yes; removed at the end of Menus.
            MessageWrapper.InstallDisplay(display);
            // the host's hooks answer what the application is: a HIL application is a "BDH" one (034's HIL comparer
            // serves that context), and whether a configuration exists is the system configuration's to say
            SystemConfigurationChangerMenuItems.HilApplicationFunctor = () => sc.ApplicationType == "BDH";
            SystemConfigurationChangerMenuItems.ConfigurationExistFunctor = () => sc.ConfigurationExists;
            IChangeSet<object> selection = DataModel.StandardChangeSet("HardwareSelection");
            // The change set is the one the view's context menu reads, so it must hold exactly the
            // module.
            selection.Clear();
            selection.Add(module);
            ContextMenuStrip menu = view.ContextMenu(null, null);
            // This is the "PSSC" application, so the HIL hook answers false.
            Console.WriteLine("context menu of HardwareView with " + Name(module) + " selected in the " + sc.ApplicationType + " application (topology editing only in a HIL application): " + string.Join(", ", menu.Items.OfType<ToolStripItem>().Select(i => i.Text)));

            // 054's topology items for the hardware component's own builder: the licence stand-in says no, so the start's licence gate refuses each
            ITopologyBuilder builder = hardware.TopologyBuilder;
            // Unsubscribed before WorkingViews subscribes its own handler, so no refusal is
            // printed twice.
            EventHandler<LicenseMessageEventArgs> licenceMessage = (s, e) => Console.WriteLine("licence message: " + e.RequestedMessage + " for \"" + e.MenuText + "\", required " + e.RequiredLicense + ", current " + e.CurrentLicense);
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage += licenceMessage;
            List<object> items = new List<object>();
            SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(items, "DeskViews", builder, selection, true);
            ((GeneralMenuItem)items[0]).PerformClick();
            Console.WriteLine(((GeneralMenuItem)items[0]).Text + " of " + Name(module) + " refused: hardware configuration \"" + Configured(hardware) + "\"");
            selection.Clear();

            // behind the check: the builder's call that the item's action makes
            builder.DeleteElement((ITopologyElement)module);
            Console.WriteLine("behind the check, " + Name(module) + " deleted through the builder: hardware configuration \"" + Configured(hardware) + "\"");

            items.Clear();
            SystemConfigurationChangerMenuItems.AddCreateChildTopologyElementSubMenu(items, "DeskViews", builder, new Set<object>(), true);
            GeneralMenuItem createChild = (GeneralMenuItem)items[0];
            // Drop-down items are filled only on this call; without it DropDownItems is empty.
            createChild.FillDropDownItems();
            Console.WriteLine("CreateChild offers: " + string.Join(", ", createChild.DropDownItems.OfType<GeneralMenuItem>().Select(i => i.Text)));
            // A copy is iterated so a click that rebuilds the drop-down does not break the loop.
            foreach (GeneralMenuItem item in createChild.DropDownItems.OfType<GeneralMenuItem>().ToList())
                item.PerformClick();
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage -= licenceMessage;
            Console.WriteLine("hardware configuration after the refused items: \"" + Configured(hardware) + "\"");

            // behind the check: the builder's call that the items' actions make
            ITopologyClass moduleClass = builder.GetCreatableElementClasses(null, null).First();
            builder.CreateElement(moduleClass, null, null);
            Console.WriteLine("behind the check, a " + moduleClass.Name + " created through the builder: hardware configuration \"" + Configured(hardware) + "\"");
            PrintViews();
            MessageWrapper.RemoveDisplay(display);
        }

        private static string Configured(HWSysSpec hardware)
        {
            // Empty string when nothing is configured.
            return string.Join(", ", hardware.HWConfig.Cast<IBlock>().Select(b => b.Name));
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
            // Assigned null first so the lambda can call itself.
            Action<object, string> walk = null;
            walk = (node, indent) =>
            {
                Console.WriteLine(indent + Name(node) + " (" + node.GetType().Name + ")");
                if (node is IPin) pins.Add((IPin)node);
                // Indents start at 2 and grow by 2, so nodes at indent 12 print but are not
                // expanded: at most 6 levels.
                if (indent.Length < 12)
                    foreach (object child in items.Children(node))
                        walk(child, indent + "  ");
            };
            Console.WriteLine("tree item forest of the hardware component:");
            foreach (object top in items.TopNodes)
                walk(top, "  ");
            HWPinSignalPortForest<object> pinForest = new HWPinSignalPortForest<object>(sc) { HWPinToSignalPort = true, HWPinToChannel = true };
            // Only the first pin's signal ports and channels are shown; with no pins only the
            // count is printed.
            Console.WriteLine("pins in the topology: " + pins.Count + (pins.Count > 0 ? ", signal ports/channels of " + pins[0].Name + ": " + string.Join(", ", pinForest.Children(pins[0]).Select(Name)) : ""));
        }

        private static void Settings(ISystemConfiguration sc, string folder)
        {
            DataModel model = DataModel.GetDataModel("HardwareBlocks");
            // This only starts the timer; the modal dialog opened by the next line blocks, and the
            // timer drives it from inside that dialog's message loop, so it must start first.
            AddCustomForest("ByType");
            model.GetForest("Manage custom levelled Forests ...");
            string file = Path.Combine(folder, "HardwareViews.xml");
            // Newlines are replaced to print the saved settings on one line.
            Console.WriteLine("view settings saved: " + File.ReadAllText(file).Replace(Environment.NewLine, " "));
            // The cast picks the overload for a null forest.
            model.SetForest("ByType", (ILevelledForest<object>)null);
            Console.WriteLine("custom forest ByType after clearing: " + (model.GetForest("ByType") != null));
            // Interpreting the layout again reads the saved custom forest back.
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
            Console.WriteLine("custom forest ByType read back with the layout: " + (model.GetForest("ByType") != null));
        }

        private static void StatusTexts(ISystemConfiguration sc, HWSysSpec hardware)
        {
            foreach (IBlock block in hardware.Blocks)
                Console.WriteLine("status text of " + block.Name + ": \"" + DataModel.GetObjectStateInfo(sc, block) + "\"");
            // A non-element; a null answer prints as "null".
            Console.WriteLine("status text of a string: " + (DataModel.GetObjectStateInfo(sc, "not an element") ?? "null"));
            // 36 words of 6 letters plus 35 spaces: 251 characters to beautify.
            Console.WriteLine("beautified:" + Environment.NewLine + DataModel.Beautify(string.Join(" ", Enumerable.Repeat("status", 36))));
        }

        // A "BDH" (HIL) application of the project becomes the desk's application; its working views in the
        // WorkingView view, whose items (054, through 053's working-view builder) the start's licence gate refuses; then
        // what they would do, called behind the check
        private static void WorkingViews(ICoreProject project, ISystemConfiguration pssc)
        {
            ISystemConfiguration rig = (ISystemConfiguration)project.Applications.Create("Rig", "BDH").SystemConfigurationComp;
            rig.NewConfiguration();
            IBlock device = (IBlock)rig.GetTopologyBuilder(ComponentType.DeviceTopology).CreateElement(new ElementClass(ComponentType.DeviceTopology, "Sensor").AddPort("Out", SignalDirection.Outport, "Analog", true), null, null);
            IBlock function = (IBlock)rig.GetTopologyBuilder(ComponentType.FunctionLibrary).CreateElement(new ElementClass(ComponentType.FunctionLibrary, "VoltageIn").AddPort("Signal", SignalDirection.Outport, "Analog", false), null, null);
            ILink link = rig.CreateLink(device.InnerPorts.Cast<IPort>().First(), function.OuterPorts.Cast<IPort>().First());
            ITopologyBuilder builder = rig.ArrangementBuilder;
            ITopologyClass viewClass = builder.GetCreatableElementClasses(null, null).First(c => c.Name == "Arrangement");
            ITopologyClass groupClass = builder.GetCreatableElementClasses(null, null).First(c => c.Name == "ArrangementGroup");
            IArrangement view = (IArrangement)builder.CreateElement(viewClass, null, null);
            view.Add(link);

            // The PSSC components leave the data model before the rig's are added, then the layout
            // is interpreted again so the views are built over the rig.
            DataModel.RemoveSystemConfigurationComponents(pssc);
            DataModel.AddSystemConfigurationComponents(rig);
            new Interpreter(rig).Interpret("Layout/ConfigurationDeskViews.xml");
            // The earlier hooks capture the PSSC configuration, so they are set again for the rig.
            SystemConfigurationChangerMenuItems.HilApplicationFunctor = () => rig.ApplicationType == "BDH";
            SystemConfigurationChangerMenuItems.ConfigurationExistFunctor = () => rig.ConfigurationExists;
            Console.WriteLine("the desk's application: " + rig.ApplicationType + " application Rig, blocks " + string.Join(", ", rig.GetAllBlocks().Select(b => b.Name)) + ", link " + Name(link) + " " + link.State);
            PrintViews();

            Display display = new Display();
            MessageWrapper.InstallDisplay(display);
            EventHandler<LicenseMessageEventArgs> licenceMessage = (s, e) => Console.WriteLine("licence message: " + e.RequestedMessage + " for \"" + e.MenuText + "\", required " + e.RequiredLicense + ", current " + e.CurrentLicense);
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage += licenceMessage;
            IChangeSet<object> selection = DataModel.StandardChangeSet("WorkingViewSelection");
            selection.Clear();
            selection.Add(view);
            ContextMenuStrip menu = DataModel.TreeViewData("WorkingView").ContextMenu(null, null);
            // Only GeneralMenuItem entries are kept; separators drop out.
            List<GeneralMenuItem> items = menu.Items.OfType<GeneralMenuItem>().ToList();
            Console.WriteLine("context menu of WorkingView with " + view.Name + " selected in the HIL application: " + string.Join(", ", items.Select(i => i.Text)));
            foreach (GeneralMenuItem item in items)
            {
                item.FillDropDownItems();
                // An item without a drop-down is clicked itself, otherwise each leaf; the array
                // copy keeps the loop stable if a click changes the drop-down.
                foreach (GeneralMenuItem leaf in item.DropDownItems.Count == 0 ? new[] { item } : item.DropDownItems.OfType<GeneralMenuItem>().ToArray())
                    leaf.PerformClick();
            }
            HcsProviderLicenseHelper.LicenseHelper.LicenseMessage -= licenceMessage;
            MessageWrapper.RemoveDisplay(display);
            Console.WriteLine("working views after the refused items: " + string.Join(", ", rig.GetTopLevelArrangementGroups().Select(g => g.Name)));

            // behind the check: the builder's calls that the items' actions make
            IArrangement second = (IArrangement)builder.CreateElement(viewClass, null, null);
            IArrangementGroup group = (IArrangementGroup)builder.CreateElement(groupClass, null, null);
            builder.DeleteElement(view);
            Console.WriteLine("behind the check, through " + builder.GetType().Name + ": " + second.Name + " and " + group.Name + " created, " + view.Name + " deleted: working views "
                + string.Join(", ", rig.GetTopLevelArrangementGroups().Select(g => g.Name)));
            PrintViews();
        }

        private static string Name(object o)
        {
            // The first matching type wins for an object of several types; links print as "Link",
            // anything else as its type name.
            return o is IBlock ? ((IBlock)o).Name : o is ICorePort ? ((ICorePort)o).Name : o is ILink ? "Link" : o is ITreeItem ? ((ITreeItem)o).Name : o is IPin ? ((IPin)o).Name : o.GetType().Name;
        }

        private static void Shot(Form form, string name)
        {
            using (Bitmap bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                // Mono's DrawToBitmap paints the form's background only: the picture is taken from the (X) screen
                form.Refresh();
                // Pending paint messages are processed so the screen shows the refreshed form
                // before it is copied.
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
            // A Windows Forms timer ticks on this thread through the message loop, which keeps
            // running while the modal dialog is open.
            Timer timer = new Timer { Interval = 200 };
            int step = 0;
            // Steps: 0 clicks Add once the manage dialog is open, 1 enters the name and confirms,
            // 2 waits for the name dialog to close, then shoots and confirms the manage dialog.
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<ConfigureCustomForestsDialog>().FirstOrDefault();
                Form nameDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Set Name for Custom forest");
                if (step == 0 && dialog != null)
                {
                    step++;
                    // The click is posted rather than made here, so this tick returns before the
                    // name dialog's modal loop begins.
                    dialog.Controls.Find("dsAddForest", true)[0].BeginInvoke((Action)(() => ((Button)dialog.Controls.Find("dsAddForest", true)[0]).PerformClick()));
                }
                else if (step == 1 && nameDialog != null)
                {
                    step++;
                    // Single throws unless the name dialog has exactly one text box.
                    nameDialog.Controls.OfType<TextBox>().Single().Text = name;
                    nameDialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }
                else if (step == 2 && nameDialog == null)
                {
                    // Stopped first so no further tick runs once the dialog closes.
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
            /// <summary>
            /// Every question is answered yes.
            /// </summary>
            public DialogResultCode Answer(IMessage msg) { Messages.Add(msg); Console.WriteLine("question: " + msg.GetType().Name + ": " + msg + " -> yes"); return DialogResultCode.YES; }
        }
    }
}
