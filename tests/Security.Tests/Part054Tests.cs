using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.Messages;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;
using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
using DataNode = torneTec.HostCoreServer.HWSystem.Frame.Builder.DataNode;
using TopologyBuilder = torneTec.HostCoreServer.HWSystem.Frame.Builder.TopologyBuilder;
using Xunit;

namespace Security.Tests
{
    // Clicks menu items, whose process-wide licence gate Part013 (Init.Apply) and Part025 set too.
    [Collection("CfgDeskSolution")]
    public class Part054Tests : IClassFixture<X11Display>
    {
        // Collects the submitted messages and answers questions with a fixed button.
        private class Display : IShowMessage, IAnswerMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public DialogResultCode Reply = DialogResultCode.YES;
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
            public DialogResultCode Answer(IMessage msg) { return Reply; }
        }

        // A PSSC configuration (053) whose hardware component holds a topology with the given number of DS1626
        // modules of one channel, built as the inventory reader builds a device's (063): its topology builder
        // offers their module blocks.
        internal static ISystemConfiguration Hardware(int modules)
        {
            object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), "PSSC" };
            ISystemConfiguration sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
            TopologyBuilder builder = new TopologyBuilder();
            ITopology topology = builder.CreateTopology("RapidPro", new ModulePosition(1, 0, 0, 0, 0, new uint[0], 0, 0, 0, "System"));
            builder.CreateRack("Rack", new ModulePosition(1, 1, 0, 0, 0, new uint[0], 0, 0, 0, "Rack"), new DataNode("Rack"));
            builder.CreateBoard("IOBoard", new ModulePosition(1, 1, 1, 1, 0, new uint[0], 1621, 0, 0, "Board"), new DataNode("IOBoard"), null);
            for (uint slot = 1; slot <= modules; slot++)
                builder.CreateHWModule("SCModule" + slot, new DataNode("SCModule" + slot), new ModulePosition(1, 1, 1, 1, slot, new uint[] { slot }, 1626, 1, 0, "SC"),
                    new Dictionary<string, object> { { "ChnlCnt", new uint[] { 1 } } });
            topology.InitializeStructure();
            ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(topology);
            return sc;
        }

        internal static int Configured(ISystemConfiguration sc)
        {
            return ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).HWConfig.Cast<object>().Count();
        }

        // Types each text into the open number dialog and presses OK.
        internal static void Answer(params string[] inputs)
        {
            Queue<string> queue = new Queue<string>(inputs);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                NewElementsDialog dialog = Application.OpenForms.OfType<NewElementsDialog>().FirstOrDefault();
                if (dialog == null || queue.Count == 0)
                    return;
                Control[] all = Flatten(dialog).ToArray();
                all.OfType<NumericUpDown>().First().Text = queue.Dequeue();
                all.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                if (queue.Count == 0)
                    timer.Stop();
            };
            timer.Start();
        }

        private static IEnumerable<Control> Flatten(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in Flatten(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void MultipleNewElementsAreCreatedAfterTheNumberIsChecked()
        {
            ISystemConfiguration sc = Hardware(3);
            ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
            Display display = new Display();
            MessageWrapper.InstallDisplay(display);
            try
            {
                SystemConfigurationChangerMenuItems.ConfigurationExistFunctor = () => true;
                List<object> menu = new List<object>();
                SystemConfigurationChangerMenuItems.AddCreateChildTopologyElementSubMenu(menu, "test", builder, new Set<object>(), true);
                GeneralMenuItem createChild = (GeneralMenuItem)menu.Single();
                createChild.FillDropDownItems();
                GeneralMenuItem multiple = createChild.DropDownItems.OfType<GeneralMenuItem>().First(i => i.OriginalText.StartsWith("Multiple"));
                
                Answer("501", "0", "abc", "3");
                multiple.PerformClick();

                Assert.Equal(new[] { typeof(ErrorNewElementsNumberExceedsMaximum), typeof(ErrorNewElementsNumberExceedsMinimum), typeof(ErrorNewElementsNumberNotValid) },
                    display.Messages.Select(m => m.GetType()).Where(t => t.Namespace == typeof(ErrorNewElementsNumberNotValid).Namespace).ToArray());
                Assert.Equal(3, Configured(sc));
            }
            finally
            {
                MessageWrapper.RemoveDisplay(display);
            }
        }

        [Fact]
        public void DeleteFromTopologyRemovesTheElementOnlyWhenConfirmed()
        {
            ISystemConfiguration sc = Hardware(1);
            ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
            Display display = new Display { Reply = DialogResultCode.NO };
            MessageWrapper.InstallDisplay(display);
            try
            {
                ITopologyElement element = builder.CreateElement(builder.GetCreatableElementClasses(null, null).Single(), null, null);
                Set<object> items = new Set<object>();
                items.Add(element);
                List<object> menu = new List<object>();
                SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(menu, "test", builder, items, true);
                GeneralMenuItem delete = (GeneralMenuItem)menu.Single();

                delete.PerformClick();
                Assert.Equal(1, Configured(sc));
                Assert.IsType<QuestionDeleteFromTopology>(display.Messages.Last());

                display.Reply = DialogResultCode.YES;
                delete.PerformClick();
                Assert.Equal(0, Configured(sc));
            }
            finally
            {
                MessageWrapper.RemoveDisplay(display);
            }
        }

        [Fact]
        public void MenuItemWithoutLicenceIsRefused()
        {
            ISystemConfiguration sc = Hardware(1);
            ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
            ITopologyElement element = builder.CreateElement(builder.GetCreatableElementClasses(null, null).Single(), null, null);
            Set<object> items = new Set<object>();
            items.Add(element);
            List<object> menu = new List<object>();
            SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(menu, "test", builder, items, false);
            List<string> asked = new List<string>();
            GeneralMenuItem.LicenseAvailableFunctor = item => { asked.Add(item.OriginalText + "/" + item.StaticEnv); return false; };
            try
            {
                ((GeneralMenuItem)menu.Single()).PerformClick();
            }
            finally
            {
                GeneralMenuItem.LicenseAvailableFunctor = null;
            }

            Assert.Equal(new[] { "DeleteFromTopology/AddDeleteFromTopologyMenuItem" }, asked);
            Assert.Equal(1, Configured(sc));
        }
    }
}
