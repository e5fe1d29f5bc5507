using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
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
    public class Part048Tests
    {
        private class Block : IBlock
        {
            public readonly ArrayList Inner = new ArrayList();
            public Block(string id) { Id = id; Name = id; }
            public string Id { get; }
            public BlockType BlockType { get { return BlockType.SubBlock; } }
            public BlockState BlockState { get { return BlockState.Ok; } }
            public string Name { get; }
            public ComponentType Component { get { return ComponentType.HardwareTopology; } }
            public ITreeItem TreeItem { get { return null; } }
            public ICollection SubBlocks { get { return null; } }
            public ICollection InnerPorts { get { return Inner; } }
            public ICollection OuterPorts { get { return new ArrayList(); } }
            public IConsistentNode ConfigData { get { return null; } }
            public bool Visible { get { return true; } }
            public ISubBlock ParentBlock { get { return null; } }
            public bool IsDeletable { get { return true; } }
        }

        // As 024's ApplicationType setter creates it (053), with one board in its hardware topology.
        private static ISystemConfiguration Create(out Block board)
        {
            object[] args = new object[2] { CfgDeskApplicationId.GetId(new object()), "PSSC" };
            ISystemConfiguration sc = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
            board = new Block("Board1");
            ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks.Add(board);
            return sc;
        }

        [Fact]
        public void LayoutFileGivesViewWithColumnsOverTheConfiguration()
        {
            Block board;
            ISystemConfiguration sc = Create(out board);
            new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");

            ITreeViewData view = DataModel.TreeViewData("HardwareView");
            Assert.NotNull(view);
            PropData columns = DataModel.GetDataModel("HardwareBlocks").GetPropData("Default");
            IEnumerable<IColumn<object>> list = columns.Columnlist;
            Assert.Equal(new[] { "Name", "Type", "Direction" }, list.Cast<PropertyColumn<object>>().Select(c => c.Caption));
            Assert.NotNull(DataModel.GetHierarchyForest("HardwareBlocks"));
        }
    }
}
