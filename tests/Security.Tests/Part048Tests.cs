/*
 * Builds a system configuration holding a board and a connector with a port-to-pin link, and
 * registers it with the data model. It then interprets the view layout file and checks the
 * hardware tree view's columns, rows and context menu. Create must run before any DataModel
 * lookup, because it removes the system configurations already registered and adds only this one.
 * Rows walks the view's forest depth-first and indents each child two spaces per level.
 */
using Block = Security.Tests.ConfigurationBlock;
using Port = Security.Tests.ConfigurationPort;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.LevelledForest;
using torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter;
using torneTec.Common.Foundation.GUIDataStructures.Column;
using torneTec.Common.Foundation.GUIInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Tests in this collection share the static data model state, so they do not run in parallel.
    /// </summary>
    [Collection("CfgDeskSolution")]
    public class Part048Tests : IClassFixture<X11Display>
    {
        // As 024's ApplicationType setter creates it (053), with a topology of two modules (Part054Tests.Hardware);
        // the hardware component holds a board with an inner port linked to a connector's pin, all in the configuration.
        internal static ISystemConfiguration Create()
        {
            ISystemConfiguration sc = Part054Tests.Hardware(2);
            // The topology component is cast to its concrete type so blocks can be added straight
            // to its list.
            HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
            Block board = new Block("Board1");
            Block connector = new Block("Connector1");
            hardware.Blocks.Add(board);
            hardware.Blocks.Add(connector);
            // A new configuration is started before the blocks are added to it and linked.
            sc.NewConfiguration();
            sc.AddToConfiguration(board);
            sc.AddToConfiguration(connector);
            // This link appears under In1 in the tree, with Pin1 below it, as the layout test
            // expects.
            sc.CreateLink(new Port(connector, "Pin1", false), new Port(board, "In1", true));
            // What the desk's host does (Init.Apply, 015's Initializer, the application's view controller).
            torneTec.ApplicationManagement.CfgDeskSolutionDefault.Initializer.Init();
            // Registers an initializer that adds the simple command set to an interpreter, which
            // the interpreter reading the layout file below relies on.
            Interpreter.AddInterpreterInitializer(delegate(SimpleInterpreter sI) { new SimpleInterpreterCommands<object>(sI).AddCommands(); });
            // ToList copies the configurations first, because removing their components changes
            // the collection being enumerated.
            foreach (ISystemConfiguration closed in DataModel.RelevantSystemConfigurations.ToList())
                DataModel.RemoveSystemConfigurationComponents(closed);
            DataModel.AddSystemConfigurationComponents(sc);
            // Reading the layout file defines the HardwareView tree view and the HardwareBlocks
            // hierarchy that the tests look up.
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
            return sc;
        }

        // The rows a tree view shows: one per forest node, indented by depth, with the name column.
        private static List<string> Rows(ITreeViewData view)
        {
            List<string> rows = new List<string>();
            // The forest is unwrapped from its levelled wrapper, and the view's first column
            // serves as the name column.
            IForest<object> forest = ((ForestLevelledForest<object>)view.Forest).Forest;
            IColumn<object> name = view.Columns.First();
            Add(rows, forest, forest.TopNodes, name, "");
            return rows;
        }

        private static void Add(List<string> rows, IForest<object> forest, IEnumerable<object> nodes, IColumn<object> name, string indent)
        {
            foreach (object node in nodes)
            {
                // Each node's row is its name column value after the current indent. Children
                // follow right after their parent with two more spaces, so the list reads like the
                // expanded tree.
                rows.Add(indent + ((PropertyColumn<object>)name).GetValue(node));
                Add(rows, forest, forest.Children(node), name, indent + "  ");
            }
        }

        [Fact]
        public void LayoutFileGivesViewWithColumnsAndRowsOfBlocksPortsAndLinks()
        {
            Create();

            ITreeViewData view = DataModel.TreeViewData("HardwareView");
            Assert.Equal(new[] { "Name", "Type", "Direction" }, view.Columns.Cast<PropertyColumn<object>>().Select(c => c.Caption));
            Assert.NotNull(DataModel.GetHierarchyForest("HardwareBlocks"));
            // Board1 shows In1, which shows the link and the connector pin at its other end;
            // Connector1 lists its own Pin1.
            Assert.Equal(new[] { "Board1", "  In1", "    Link", "      Pin1", "Connector1", "  Pin1" }, Rows(view));
        }
        // A "PSSC" application is no HIL application (054's default hook): its view menu offers no topology editing.
        [Fact]
        public void APsscApplicationsViewMenuOffersNoTopologyEditing()
        {
            ITopologyBuilder builder = Create().GetTopologyBuilder(ComponentType.HardwareTopology);
            // Selects a newly built element of the first creatable class, so the context menu has
            // something to act on.
            DataModel.StandardChangeSet("HardwareSelection").Add(builder.CreateElement(builder.GetCreatableElementClasses(null, null).First(), null, null));
            try
            {
                // The menu has no items at all.
                Assert.Empty(DataModel.TreeViewData("HardwareView").ContextMenu(null, null).Items);
            }
            finally
            {
                // Clears the shared selection so this element does not carry over into other
                // tests.
                DataModel.StandardChangeSet("HardwareSelection").Clear();
            }
        }
    }
}
