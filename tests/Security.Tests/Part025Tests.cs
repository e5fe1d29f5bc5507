/*
 * Tests for a signal chain built over a system configuration, plus the appearance-preset menus and
 * the working-view pin read set. Each signal-chain test builds its own `Configuration`, then
 * creates the chain by reflection through `SignalChainForWorkingViews`. It then checks which
 * blocks land in which column and which links and pins the chain reports. `DataModel` and
 * `AppearanceConfigurator` keep static, process-wide state. For that reason the tests put
 * `ApplyAdjusterFunctor` back to null and remove the configuration's components in `finally`
 * blocks. The `Collection` attribute keeps these tests from running alongside the other classes
 * that use the same creation functor.
 */
using Block = Security.Tests.ConfigurationBlock;
using Port = Security.Tests.ConfigurationPort;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.ApplicationManagement.CfgDeskSolutionDefault;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.SignalChain;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.SignalChain;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    // DataModel builds a solution through the process-wide creation functor, which Part015Tests and
    // Part066Tests set too.
    [Collection("CfgDeskSolution")]
    public class Part025Tests : IClassFixture<X11Display>
    {
        // A configuration made as 024's ApplicationType setter makes it, holding a device, a function
        // and a model block; the function's outer port is linked to the device, its inner port to
        // the model. View_1 holds the function block.
        private class Configuration
        {
            public readonly ISystemConfiguration Sc;
            public readonly Block Device = new Block("Device1", BlockType.Decoration);
            public readonly Block Function = new Block("Function1", BlockType.Application);
            public readonly Block Model = new Block("Model1", BlockType.Platform);
            /// <summary>
            /// `DeviceLink` joins the device pin to the function's `Out` port, and `ModelLink`
            /// joins the function's `In` port to the model's `Signal` port. The tests compare chain
            /// results against these exact link objects.
            /// </summary>
            public readonly ILink DeviceLink, ModelLink;
            public readonly IArrangement View;

            public Configuration()
            {
                // The two constructor arguments are an application id made from a fresh object and
                // the string "PSSC". Both are passed as they stand to the class loaded below.
                object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), "PSSC" };
                // The concrete class is loaded by type and assembly name, so the test gets a real
                // implementation behind `ISystemConfiguration`.
                Sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
                // The tests read these ports back as `Function.Outer[0]`, `Function.Inner[0]` and
                // `Model.Outer[0]`. So the flag false places a port on the outer side and true on
                // the inner side.
                Port devicePin = new Port(Device, "Pin", true);
                Port functionOut = new Port(Function, "Out", false);
                Port functionIn = new Port(Function, "In", true);
                Port modelPort = new Port(Model, "Signal", false);
                ((HWSysSpec)Sc.GetComponent(ComponentType.HardwareTopology)).Blocks.AddRange(new IBlock[] { Device, Function, Model });
                Sc.NewConfiguration();
                foreach (Block b in new[] { Device, Function, Model })
                    Sc.AddToConfiguration(b);
                // The links run device → function → model, which is the order the chain later
                // shows in columns 0, 1 and 2.
                DeviceLink = Sc.CreateLink(devicePin, functionOut);
                ModelLink = Sc.CreateLink(functionIn, modelPort);
                // `View_1` holds only the function block. The working-view tests depend on that:
                // only the function's two ports count as its pins.
                View = Sc.CreateArrangement("View_1");
                View.Add(Function);
            }
        }

        // A pin forest: the pins of a block are its outer ports.
        private class PinForest : StoreTopNodesEnumerableForestBase<object>
        {
            /// <summary>
            /// A node that is not a `Block`, including null, has no children. A block's children
            /// are its outer ports, whether the forest is used for the left or the right side.
            /// </summary>
            public override IEnumerable<object> Children(object t)
            {
                Block b = t as Block;
                return b == null ? new object[0] : b.Outer.Cast<object>();
            }
        }

        /// <summary>
        /// The generic chain type is looked up by name in the assembly of `SignalChainMenuItems`,
        /// closed over object, and its static factory is invoked with a null target. Null `views`
        /// means all blocks, while an empty list admits none.
        /// </summary>
        private static ISignalChain<object> SignalChainForWorkingViews(ISystemConfiguration sc, IEnumerable views)
        {
            Type chain = typeof(SignalChainMenuItems).Assembly.GetType("torneTec.ConfigurationDesk.HCSAccess.SignalChain.HCSSignalChain`1").MakeGenericType(typeof(object));
            return (ISignalChain<object>)chain.GetMethod("SignalChainForWorkingViews").Invoke(null, new object[] { sc, views });
        }

        /// <summary>
        /// Materialises one column so that `Assert.Equal` can compare it element by element.
        /// </summary>
        private static object[] Column(ISignalChain<object> chain, int c)
        {
            return chain.BlocksOfColumn(c).ToArray();
        }

        [Fact]
        public void SignalChainPutsTheBlocksOfTheWorkingViewsIntoColumnsAndShowsTheirLinks()
        {
            Configuration c = new Configuration();

            // With no view list every block is placed, giving three columns that follow the link
            // direction.
            ISignalChain<object> all = SignalChainForWorkingViews(c.Sc, null);
            Assert.Equal(3, all.NumberOfColumns);
            Assert.Equal(new object[] { c.Device }, Column(all, 0));
            Assert.Equal(new object[] { c.Function }, Column(all, 1));
            Assert.Equal(new object[] { c.Model }, Column(all, 2));

            IArrangement modelView = c.Sc.CreateArrangement("View_M");
            modelView.Add(c.Model);
            // The list mixes a real arrangement with a plain string. The chain is expected to
            // ignore the string and still build from `View_M`, which holds only the model.
            ISignalChain<object> view = SignalChainForWorkingViews(c.Sc, new object[] { modelView, "no view" });
            Assert.Empty(Column(view, 0));
            Assert.Empty(Column(view, 1));
            Assert.Equal(new object[] { c.Model }, Column(view, 2));
            object modelPort = c.Model.Outer[0];
            // The model's port is on a working-view block, so its link is shown even though the
            // function block at the link's other end is not in the chain.
            Assert.Equal(new object[] { c.ModelLink }, view.ConnectionsOfPin(modelPort).ToArray());
            // A connection's pins come back inner port first, then outer port.
            Assert.Equal(new object[] { c.ModelLink.InnerPort, c.ModelLink.OuterPort }, view.PinsOfConnection(c.ModelLink).ToArray());
            // A block is neither a pin nor a connection, so asking for its connections or pins
            // yields an empty sequence.
            Assert.Empty(view.ConnectionsOfPin(c.Model));
            Assert.Empty(view.PinsOfConnection(c.Model));

            // links that touch no port of the working views stay hidden unless all links are shown
            object functionOut = c.Function.Outer[0];
            // `DeviceLink` touches only the device pin and the function's outer port. Neither
            // belongs to a block in `View_M`, so the link is hidden.
            Assert.Empty(view.ConnectionsOfPin(functionOut));
            ((ISignalChainManipulator<object>)view).ShowAllLinks = true;
            // With `ShowAllLinks` set on the manipulator side of the same object, the hidden link
            // appears.
            Assert.Equal(new object[] { c.DeviceLink }, view.ConnectionsOfPin(functionOut).ToArray());

            // an empty list of working views lets no block into the chain
            Assert.Empty(Column(SignalChainForWorkingViews(c.Sc, new object[0]), 1));
        }

        [Fact]
        public void PinForestsOfANamedSignalChainForestAreTakenWithOneChange()
        {
            Configuration c = new Configuration();
            ISignalChain<object> chain = SignalChainForWorkingViews(c.Sc, null);
            // `functionOut` is the port linked to the device and `functionIn` the port linked to
            // the model.
            object functionOut = c.Function.Outer[0], functionIn = c.Function.Inner[0];

            // without pin forests the ports of the block itself are its pins
            Assert.Equal(new[] { functionOut }, chain.LeftPinsOfBlock(c.Function).TopNodes.ToArray());
            Assert.Equal(new[] { functionIn }, chain.RightPinsOfBlock(c.Function).TopNodes.ToArray());

            PinForest left = new PinForest();
            // Forests are registered in static `DataModel` under a name. The right side gets a
            // separate instance so that `Assert.Same` can tell which forest landed on the left.
            DataModel.SetLeftPinForest("Part025", left);
            DataModel.SetRightPinForest("Part025", new PinForest());
            int changes = 0;
            chain.Changed += (s, e) => changes++;

            // Installing both named forests counts as a single change of the chain.
            Assert.True(SignalChainMenuItems.SetSignalChainForest(chain, "Part025"));
            Assert.Equal(1, changes);
            Assert.Same(left, ((ISignalChainManipulator<object>)chain).LeftPinForest);
            // the pins of a block then are its children in the named forest
            Assert.Equal(new[] { functionOut }, chain.LeftPinsOfBlock(c.Function).TopNodes.ToArray());
            // `PinForest` returns outer ports on both sides, so the right pins switch from the
            // inner port to the outer one.
            Assert.Equal(new[] { functionOut }, chain.RightPinsOfBlock(c.Function).TopNodes.ToArray());

            // a change of a forest in use is a change of the chain
            left.RaiseEvent(null);
            // An event raised by a forest in use is passed on as exactly one `Changed`.
            Assert.Equal(2, changes);
            ((ISignalChainManipulator<object>)chain).LeftPinForest = null;
            // Clearing the left forest is itself one change. Afterwards the chain no longer
            // listens to that forest, so the next raise adds nothing.
            Assert.Equal(3, changes);
            left.RaiseEvent(null);
            Assert.Equal(3, changes);
        }

        [Fact]
        public void SignalChainForestIsNotSetOnAChainThatCannotBeChanged()
        {
            // A fake built for `ISignalChain<object>` is expected to be refused with false, not
            // with an exception.
            Assert.False(SignalChainMenuItems.SetSignalChainForest(new Fake<ISignalChain<object>>().Obj, "Part025"));
        }

        [Fact]
        public void AppearancePresetsAnswerTheirPropertiesAndAreAppliedFromTheMenu()
        {
            AppearanceConfigurator.SetAdjuster("Part025Warnings", "Color", "Red");
            // The functor answers a property from the named preset, and otherwise hands back the
            // default passed in: "Color" gives "Red" instead of "Black", while "Width" keeps 5.
            Functor<string, object, object> warnings = AppearanceConfigurator.AdjusterFunctor("Part025Warnings");
            Assert.Equal("Red", warnings("Color", "Black"));
            Assert.Equal(5, warnings("Width", 5));
            AppearanceConfigurator.SetAdjuster("Part025Warnings", "Width", 2);
            // The functor was fetched before `Width` was set and still sees the new value 2, so it
            // reads the preset at call time.
            Assert.Equal(2, warnings("Width", 5));
            // An unknown preset name and a null name both give no functor.
            Assert.Null(AppearanceConfigurator.AdjusterFunctor("Part025Unknown"));
            Assert.Null(AppearanceConfigurator.AdjusterFunctor(null));

            List<string> applied = new List<string>();
            object target = null;
            // The apply functor is static. It is cleared in `finally` so that later tests, such as
            // the one that expects no menu, start without it.
            AppearanceConfigurator.ApplyAdjusterFunctor = (t, name) => applied.Add(t + "/" + name);
            try
            {
                List<object> menu = new List<object>();
                // The arguments are the target getter, the getter for the currently used preset,
                // and a callback that runs after a preset is applied.
                AppearanceConfigurator.AddSetAppearanceSubMenu(menu, "test", () => target, () => "Part025Warnings", name => applied.Add("applied " + name));
                GeneralMenuItem appearances = (GeneralMenuItem)menu.Single();
                appearances.FillDropDownItems();
                GeneralMenuItem item = appearances.DropDownItems.OfType<GeneralMenuItem>().Single(i => i.OriginalText == "Part025Warnings");
                // The item's name is the preset name with a "ds" prefix. It is checked because the
                // current-preset getter returns this preset's name.
                Assert.Equal("dsPart025Warnings", item.Name);
                Assert.True(item.CheckedFunctor());
                // With no target the item is disabled. `Enabled` is evaluated on each read, so
                // setting the target enables it.
                Assert.False(item.Enabled);

                target = "Block1";
                Assert.True(item.Enabled);
                item.PerformClick();
                // A click first calls the apply functor with "target/name", then the after-apply
                // callback, in that order.
                Assert.Equal(new[] { "Block1/Part025Warnings", "applied Part025Warnings" }, applied);
            }
            finally
            {
                AppearanceConfigurator.ApplyAdjusterFunctor = null;
            }
        }

        [Fact]
        public void AppearanceMenuIsLeftOutWithoutAnApplyFunctor()
        {
            AppearanceConfigurator.SetAdjuster("Part025Warnings", "Color", "Red");
            List<object> menu = new List<object>();
            AppearanceConfigurator.AddSetAppearanceSubMenu(menu, "test", () => "Block1");
            AppearanceConfigurator.AddSetAppearanceMenuItems(menu, "test", () => "Block1", null, null);
            // Without an apply functor neither method adds anything, even though a preset exists.
            Assert.Empty(menu);
        }

        [Fact]
        public void WorkingViewPinsReadSetHoldsThePortsOfItsWorkingViews()
        {
            Configuration c = new Configuration();
            IArrangement other = c.Sc.CreateArrangement("View_2");
            other.Add(c.Model);
            WorkingViewPinsReadSet<object> pins = new WorkingViewPinsReadSet<object>();
            int finderRuns = 0;
            // The finder adds `View_1` to the view list when the set needs it. `finderRuns` counts
            // how often that happens.
            pins.AddWorkingViewFinder(views => { finderRuns++; views.Add(c.Sc.GetArrangementByName("View_1")); });

            Assert.True(pins.IsIn(c.Function.Inner[0]));
            Assert.True(pins.IsIn(c.Function.Outer[0]));
            // The model's port is on a block outside `View_1`. The block itself is never a member,
            // only its ports.
            Assert.False(pins.IsIn(c.Model.Outer[0]));
            Assert.False(pins.IsIn(c.Function));
            // The two-argument form with false is expected to answer true for the model's port,
            // which the one-argument form denies.
            Assert.True(pins.IsIn(c.Model.Outer[0], false).IsTrue);
            // Enumerating gives the function's two ports. Reading the `Count` property instead is
            // expected to throw `Exception`.
            Assert.Equal(2, pins.Count());
            Assert.Throws<Exception>(() => pins.Count);

            pins.AddWorkingView(other);
            Assert.True(pins.IsIn(c.Model.Outer[0]));
            // The finder ran only once across all the queries above and after the extra view was
            // added.
            Assert.Equal(1, finderRuns);
        }

        [Fact]
        public void WorkingViewPinsReadSetReportsArrangementChangesOnlyWhileListenedTo()
        {
            Configuration c = new Configuration();
            Initializer.Init();
            // Registering the configuration's components with static `DataModel` is what lets
            // arrangement changes reach the set. The `finally` block removes them again.
            DataModel.AddSystemConfigurationComponents(c.Sc);
            try
            {
                WorkingViewPinsReadSet<object> pins = new WorkingViewPinsReadSet<object>();
                int changes = 0;
                VoidFunctor<IReadSet<object>, ReadSetChangedEventArgs<object>> counter = (s, e) => changes++;
                pins.Changed += counter;
                c.View.Add(c.Device);
                // Adding a block to `View_1` while someone listens gives one `Changed`.
                Assert.Equal(1, changes);

                pins.Changed -= counter;
                c.View.Add(c.Model);
                // With no listener, the change to `View_1` is not reported later either.
                Assert.Equal(1, changes);

                // listened to again, a change of the configurations is reported once
                pins.Changed += counter;
                DataModel.RemoveSystemConfigurationComponents(c.Sc);
                pins.Changed -= counter;
                // Removing the configuration's components while listening raises exactly one more
                // `Changed`.
                Assert.Equal(2, changes);
            }
            finally
            {
                DataModel.RemoveSystemConfigurationComponents(c.Sc);
            }
        }

        [Fact]
        public void MovedBlocksRefillOnlyTheirColumnsWithoutWorkingViews()
        {
            Configuration c = new Configuration();
            ISignalChain<object> chain = SignalChainForWorkingViews(c.Sc, null);

            // as the block collection's BlocksMoved event calls it
            chain.GetType().GetMethod("BlocksMoved").Invoke(chain, new object[] { null, new BlocksMovedEventArgs(new List<IBlock> { c.Function }) });

            Assert.Equal(new object[] { c.Device }, Column(chain, 0));
            Assert.Equal(new object[] { c.Function }, Column(chain, 1));
            // Without working views the move leaves every block in its original column.
            Assert.Equal(new object[] { c.Model }, Column(chain, 2));
        }
    }
}
