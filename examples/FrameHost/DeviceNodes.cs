/*
 * Presents one device handle to the platform navigator as a node tree and answers the navigator's
 * state and property queries. The constructor builds the whole tree once: a map from node name to
 * text, and a map from parent name to its ordered children. Every hardware element is keyed by its
 * module position id, and elements without another hardware element as parent hang below the
 * single root. The navigator walks the tree through a ref index: each First method sets it to -1
 * and steps once, each Next method advances it, and after the last entry the index returns to -1
 * with an empty name. Menus, icons and attributes answer with fixed values and no items.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.PlatformNavigator;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;

namespace FrameHost
{
    /// <summary>
    /// The host's device nodes of one device of the platform manager, as the platform navigator (071)
    /// reads them: a root node of the navigator's node type "Device", below it the device's topology
    /// (racks, boards, modules, connectors) as the device type plugin built it, named by position.
    /// The device's state for the navigator's filter is read from the device handle: a device that
    /// does not answer has no response and is at error level; no device is in an experiment here.
    /// </summary>
    public class DeviceNodes : INavigatorNodes, IDeviceState2, IDeviceProperties2
    {
        private const string Root = "Device";
        private readonly IDeviceHandle device;
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly Dictionary<string, List<string>> children = new Dictionary<string, List<string>>();

        public DeviceNodes(IDeviceHandle device)
        {
            this.device = device;
            // The root is registered before any element, so it always has a text and a child list,
            // even when the device has no topology.
            texts[Root] = "Device " + device.SerialNumber + " (type " + device.DeviceType + ")";
            children[Root] = new List<string>();
            ITopology topology = device.Device as ITopology;
            // If the device object is not an ITopology, the loop gets an empty array and the root
            // keeps no children.
            foreach (IHardwareObject element in topology == null ? new IHardwareObject[0] : topology.GetElements(null).Cast<IHardwareObject>())
            {
                // A second element with the same position id overwrites the first one's text and
                // is listed again under its parent.
                string name = element.ModulePosition.GetId();
                texts[name] = element.Name + " DS" + element.DSNumber;
                // An element goes under its parent's position id only when that parent is a
                // hardware object other than the topology itself; every other element goes under
                // the root.
                string parent = element.Parent is IHardwareObject && element.Parent != topology ? ((IHardwareObject)element.Parent).ModulePosition.GetId() : Root;
                // Child lists are created on first use, so only nodes that have children get an
                // entry.
                if (!children.ContainsKey(parent)) children[parent] = new List<string>();
                children[parent].Add(name);
            }
        }

        public void GetFirstRootNode(ref long index, ref string nodeName) { index = -1; GetNextRootNode(ref index, ref nodeName); }
        public void GetNextRootNode(ref long index, ref string nodeName) { Next(new List<string> { Root }, ref index, ref nodeName); }
        public void GetFirstSubNode(string nodeName, ref long index, ref string subNodeName) { index = -1; GetNextSubNode(nodeName, ref index, ref subNodeName); }

        public void GetNextSubNode(string parentNodeName, ref long index, ref string subNodeName)
        {
            List<string> list;
            // An unknown parent name is walked as an empty list, so it returns index -1 and an
            // empty name right away.
            Next(children.TryGetValue(parentNodeName, out list) ? list : new List<string>(), ref index, ref subNodeName);
        }

        /// <summary>
        /// With two children, successive calls move the index from -1 to 0 and then 1, returning
        /// both names; the third call resets the index to -1 and returns "".
        /// </summary>
        private static void Next(List<string> list, ref long index, ref string name)
        {
            index++;
            if (index < list.Count) { name = list[(int)index]; }
            else { index = -1; name = ""; }
        }

        public void GetState(int stateId, out object value)
        {
            // The status is 0 for an available device and ADS_NO_RESPONSE otherwise, the error
            // level is ADLE_NONE or ADLE_ERROR on the same test, and any other state id yields 0.
            value = stateId == (int)Axd2GetState.ADST_STATUS ? (device.Available ? 0 : (int)Axd2State.ADS_NO_RESPONSE)
                : stateId == (int)Axd2GetState.ADST_ERROR_LEVEL ? (int)(device.Available ? Axd2ErrorLevel.ADLE_NONE : Axd2ErrorLevel.ADLE_ERROR)
                : 0;
        }

        public void GetProperty(string name, out object value)
        {
            // Only "IsDeviceInExperiment" has a value, always notInExperiment; every other
            // property name gives null.
            value = name == "IsDeviceInExperiment" ? (object)(int)DeviceContextMenu.Experiment.notInExperiment : null;
        }

        /// <summary>
        /// For an unknown node name, TryGetValue leaves the text null.
        /// </summary>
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
