/*
 * Builds PSSC configurations with a chosen number of DS1626 modules for other tests, and drives
 * the modal number dialog from a WinForms timer. It also checks that link creation goes through
 * the static Implementor of SystemConfigurationChanger. Answer must be called before ShowDialog:
 * the dialog blocks the test thread, and the timer's ticks, run by the dialog's message loop, type
 * each queued text and press OK. Implementor is static, so it is set back to null in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
using DataNode = torneTec.HostCoreServer.HWSystem.Frame.Builder.DataNode;
using TopologyBuilder = torneTec.HostCoreServer.HWSystem.Frame.Builder.TopologyBuilder;
using Xunit;

namespace Security.Tests
{
    [Collection("CfgDeskSolution")]
    public class Part054Tests : IClassFixture<X11Display>
    {
        // A PSSC configuration (053) whose hardware component holds a topology with the given number of DS1626
        // modules of one channel, built as the inventory reader builds a device's (063): its topology builder
        // offers their module blocks.
        internal static ISystemConfiguration Hardware(int modules)
        {
            object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), "PSSC" };
            ISystemConfiguration sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
            // The builder makes the topology, a rack, an IOBoard and one module per slot, each
            // with one channel set by ChnlCnt. InitializeStructure runs once all parts exist and
            // before the topology is added to the hardware component.
            TopologyBuilder builder = new TopologyBuilder();
            ITopology topology = builder.CreateTopology("RapidPro", new ModulePosition(1, 0, 0, 0, 0, new uint[0], 0, 0, 0, "System"));
            builder.CreateRack("Rack", new ModulePosition(1, 1, 0, 0, 0, new uint[0], 0, 0, 0, "Rack"), new DataNode("Rack"));
            builder.CreateBoard("IOBoard", new ModulePosition(1, 1, 1, 1, 0, new uint[0], 1621, 0, 0, "Board"), new DataNode("IOBoard"), null);
            // With 0 modules the loop never runs. Slots are numbered from 1, and the slot is also
            // the single entry of the position's uint array.
            for (uint slot = 1; slot <= modules; slot++)
                builder.CreateHWModule("SCModule" + slot, new DataNode("SCModule" + slot), new ModulePosition(1, 1, 1, 1, slot, new uint[] { slot }, 1626, 1, 0, "SC"),
                    new Dictionary<string, object> { { "ChnlCnt", new uint[] { 1 } } });
            topology.InitializeStructure();
            ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(topology);
            return sc;
        }

        internal static int Configured(ISystemConfiguration sc)
        {
            // Counts the HWConfig entries, the modules currently in the configuration.
            return ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).HWConfig.Cast<object>().Count();
        }

        // Types each text into the open number dialog and presses OK.
        internal static void Answer(params string[] inputs)
        {
            Queue<string> queue = new Queue<string>(inputs);
            Timer timer = new Timer { Interval = 50 };
            // Every 50 ms tick does nothing while no NewElementsDialog is open or the queue is
            // empty. Otherwise it answers once: the next text goes into the first NumericUpDown
            // and OK is clicked, so a refused value leaves the dialog open for the next text. The
            // timer stops after the last text.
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

        /// <summary>
        /// Depth first, yielding each child before its descendants, so First() finds the earliest
        /// control in that order.
        /// </summary>
        private static IEnumerable<Control> Flatten(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in Flatten(child))
                    yield return grandChild;
            }
        }

        // An editing layer set as Implementor: it makes the links.
        private sealed class LinkMaker : SystemConfigurationChanger
        {
            public readonly ILink Link = new Fake<ILink>().Obj;
            /// <summary>
            /// Both overloads return the same fixed link, so the test can check identity for either
            /// CreateLink form.
            /// </summary>
            public override ILink CreateLinkMethod(ISystemConfiguration sC, IArrangement wV, IEnumerable<object> set) { return Link; }
            public override ILink CreateLinkMethod(ISystemConfiguration sC, object port1, object port2) { return Link; }
        }

        [Fact]
        public void LinksAreMadeByTheImplementorSet()
        {
            LinkMaker maker = new LinkMaker();
            SystemConfigurationChanger.Implementor = maker;
            try
            {
                // The overload with an object array and the one with two ports are both expected
                // to reach the maker.
                Assert.Same(maker.Link, SystemConfigurationChanger.CreateLink(null, null, new object[] { "Out", "In" }));
                Assert.Same(maker.Link, SystemConfigurationChanger.CreateLink(null, "Out", "In"));
            }
            finally
            {
                SystemConfigurationChanger.Implementor = null;
            }
        }

        // Behind the licence gate of the "Multiple..." items (refused without licence): the number dialog they show.
        [Fact]
        public void TheNumberDialogRefusesNumbersOutsideItsRangeAndGivesAValidOne()
        {
            List<NewElementsDialog.ValueCheck> refused = new List<NewElementsDialog.ValueCheck>();
            using (NewElementsDialog dialog = new NewElementsDialog { DisplayErrorMessageBox = false })
            {
                // The texts are tried in order: 501 is above the maximum 500, 0 is below the
                // minimum 1, abc is not a number, and 3 is accepted and closes the dialog with OK.
                // Each refusal is recorded once, in that order.
                dialog.SetCurrentNumericUpDownMinimumFromInt32(1);
                dialog.SetCurrentNumericUpDownMaximumFromInt32(500);
                dialog.ValueValidationFailed += (s, e) => refused.Add(e.ValueCheck);
                Answer("501", "0", "abc", "3");
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(3, dialog.GetCurrentNumericUpDownValueAsNullableInt32());
            }

            Assert.Equal(new[] { NewElementsDialog.ValueCheck.ValueExceedsMax, NewElementsDialog.ValueCheck.ValueExceedsMin, NewElementsDialog.ValueCheck.ValueIsNaN }, refused.ToArray());
        }

        [Fact]
        public void ARefusedNumberIsReportedWithTheDialogsBounds()
        {
            List<int> bounds = new List<int>();
            using (NewElementsDialog dialog = new NewElementsDialog { DisplayErrorMessageBox = false })
            {
                dialog.SetCurrentNumericUpDownMinimumFromInt32(1);
                dialog.SetCurrentNumericUpDownMaximumFromInt32(500);
                // The value starts at 2. 501 is refused and reports the dialog's bounds 1 and 500,
                // then 3 is accepted, so exactly one pair is recorded.
                dialog.SetCurrentNumericUpDownValueFromInt32(2);
                dialog.ValueValidationFailed += (s, e) => bounds.AddRange(new[] { e.MinValue, e.MaxValue });
                Answer("501", "3");
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }

            Assert.Equal(new[] { 1, 500 }, bounds);
        }
    }
}
