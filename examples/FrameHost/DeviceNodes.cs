using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;

namespace FrameHost
{
    /// <summary>
    /// The host's device nodes that the platform navigator (071) shows: one root node per device of
    /// the platform manager, below it the device's topology (racks, boards, modules, connectors) as
    /// the device type plugin built it. Node names are the device's serial and the objects' positions.
    /// </summary>
    public class DeviceNodes : INavigatorNodes
    {
        private readonly List<string> roots = new List<string>();
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly Dictionary<string, List<string>> children = new Dictionary<string, List<string>>();

        public DeviceNodes(IPlatformManager platformManager)
        {
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                string root = "Device" + device.SerialNumber;
                roots.Add(root);
                texts[root] = "Device " + device.SerialNumber + " (type " + device.DeviceType + ")";
                children[root] = new List<string>();
                ITopology topology = device.Device as ITopology;
                foreach (IHardwareObject element in topology == null ? new IHardwareObject[0] : topology.GetElements(null).Cast<IHardwareObject>())
                {
                    string name = element.ModulePosition.GetId();
                    texts[name] = element.Name + " DS" + element.DSNumber;
                    string parent = element.Parent is IHardwareObject && element.Parent != topology ? ((IHardwareObject)element.Parent).ModulePosition.GetId() : root;
                    if (!children.ContainsKey(parent)) children[parent] = new List<string>();
                    children[parent].Add(name);
                }
            }
        }

        public void GetFirstRootNode(ref long index, ref string nodeName) { index = -1; Next(roots, ref index, ref nodeName); }
        public void GetNextRootNode(ref long index, ref string nodeName) { Next(roots, ref index, ref nodeName); }
        public void GetFirstSubNode(string nodeName, ref long index, ref string subNodeName) { index = -1; GetNextSubNode(nodeName, ref index, ref subNodeName); }

        public void GetNextSubNode(string parentNodeName, ref long index, ref string subNodeName)
        {
            List<string> list;
            Next(children.TryGetValue(parentNodeName, out list) ? list : new List<string>(), ref index, ref subNodeName);
        }

        private static void Next(List<string> list, ref long index, ref string name)
        {
            index++;
            if (index < list.Count) { name = list[(int)index]; }
            else { index = -1; name = ""; }
        }

        public void GetNodeText(string nodeName, out string text) { texts.TryGetValue(nodeName, out text); }
        public void GetNodeTreeIcon(string nodeName, out int imageIndex) { imageIndex = 0; }
        public void GetNodeStateOverlay(string nodeName, out int imageIndex) { imageIndex = -1; }
        public void GetNodeAttribute(string nodeName, int attributeId, ref object value) { }
        public void GetFirstMenuItem(string nodeName, ref int menuId) { menuId = -1; }
        public void GetNextMenuItem(string nodeName, ref int menuId) { menuId = -1; }
        public void GetFirstSubMenuItem(string nodeName, int menuId, ref int subMenuId) { subMenuId = -1; }
        public void GetMenuItemAttribute(string nodeName, int menuId, int attributeId, ref object value) { }
        public void CallMenuItemHandler(string nodeName, int menuId, ref object deviceName, ref object view, ref object oldValue, ref object icon) { }
    }
}
