using System;
using System.Collections.ObjectModel;
using System.Drawing;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using torneTec.Common.MessageHandler;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Holds the navigator's device tree under a host node and a separate menu tree, and builds
    /// both from INavigatorNodes enumerations. Font colours are stored as one int packed R*65536 +
    /// G*256 + B. For example, R=10, G=20, B=30 gives 655360 + 5120 + 30 = 660510.
    /// </summary>
    public class PlatformNavigatorModule
    {
        /// <summary>
        /// The root of the device tree. Every public method except DestroyModule expects it to be
        /// non-null, and it is rebuilt as a "DefaultNode" placeholder whenever the tree is emptied.
        /// </summary>
        private PlatformNavigatorModuleNode m_HostNode = null;
        /// <summary>
        /// The root of the popup-menu tree. It stays null until AddParent runs.
        /// </summary>
        private PlatformNavigatorModuleNode m_MenuNode = null;

        private IMessageHandler myMsgHandler = null;

        /// <summary>
        /// default overlay if non is given for a device. 
        /// It's the overlay which is used by the ViewMode when no device is connected.
        /// </summary>
        private int myDefaultOverlay = -1;

        /// <summary>
        /// counter for the number of devices to provide numbering for the devices without user-given name
        /// </summary>
        private int iCountDevices = 0;

        /// <summary>
        /// Constructor of class PlatformNavigatorModuleNode.
        /// Creates a new PlatformNavigatorModuleNode which is default root node.
        /// </summary>
        public PlatformNavigatorModule()
        {
            // -1 is the overlay value meaning that no overlay has been set. Placeholder host nodes
            // copy it.
            myDefaultOverlay = -1;    // by default, nothing had been set   

            m_HostNode = new PlatformNavigatorModuleNode();

            m_HostNode.NodeType = "DefaultNode";
            m_HostNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
            m_HostNode.Tooltip = PlatformNavigator.Properties.Resources.IDS_TOOLTIPEMPTY;
            m_HostNode.Overlay = myDefaultOverlay;
            m_HostNode.ExperimentState = 0;
            m_HostNode.Parent = null;

            // Packs the system window-text colour as R*65536 + G*256 + B, the same layout that
            // device-supplied font colours use.
            int k = SystemColors.WindowText.R * 65536;
            int j = SystemColors.WindowText.G * 256;
            int i = SystemColors.WindowText.B;
            m_HostNode.FontColor = k + j + i;
            m_MenuNode = null;
            // Counts the placeholder as the first node. AddDevice resets this counter to 1 when a
            // real device takes over the host node.
            iCountDevices++;
        }

        /// <summary>
        /// When ControlDesk is closed all data allocated by plug-ins but not yet freed have to be freed.
        /// </summary>
        public void DestroyModule()
        {
            // RemoveAll needs a non-null host node, because it reads ConnectedDevices and rebuilds
            // the placeholder.
            if (m_HostNode != null)
            {
                this.RemoveAll();
                m_HostNode = null;
            }

            if (m_MenuNode != null)
            {
                m_MenuNode = null;
            }

            if (myMsgHandler != null)
            {
                myMsgHandler = null;
            }
        }

        /// <summary>
        /// Notification of ControlDesk which character set is used.
        /// PlatformNavigator runs in ControlDesk and ConfigurationDesk.
        /// If ConfigurationDesk is used, then overlay images are not visible.
        /// </summary>
        /// <param name="useConfigurationDesk">if true → ConfigurationDesk</param>
        public void UsedInConfigurationDesk(bool useConfigurationDesk)
        {
            // Rebuilds the host node as a fresh placeholder, which drops any tree built before
            // this call. The argument is not read here.
            this.myDefaultOverlay = -1;    // by default, nothing had been set   

            this.m_HostNode = new PlatformNavigatorModuleNode();

            this.m_HostNode.NodeType = "DefaultNode";
            this.m_HostNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
            this.m_HostNode.Tooltip = PlatformNavigator.Properties.Resources.IDS_TOOLTIPEMPTY;
            this.m_HostNode.Overlay = myDefaultOverlay;
            this.m_HostNode.ExperimentState = 0;
            this.m_HostNode.Parent = null;

            int k = SystemColors.WindowText.R * 65536;
            int j = SystemColors.WindowText.G * 256;
            int i = SystemColors.WindowText.B;
            this.m_HostNode.FontColor = k + j + i;
        }

        /// <summary>
        /// Notification of ControlDesk what MessageHandler all plug-ins shall use.
        /// </summary>
        /// <param name="msgWrapper">the current/active MessageHandler</param>
        public void SetMessageHandler(object msgWrapper)
        {
            // If the object does not implement IMessageHandler, the handler becomes null and
            // invalid-parent messages are no longer submitted.
            myMsgHandler = msgWrapper as IMessageHandler;
        }

        /// <summary>
        /// Inserts new node (dependent on its parent) into the tree.
        /// Properties of the device are stored in a PlatformNavigatorModuleNode object.
        /// The device handle is also stored in this PlatformNavigatorModuleNode object.
        /// </summary>
        /// <param name="strNodeName">node name of the node/device to be inserted</param>
        /// <param name="strNodeText">node text of the node/device to be inserted</param>
        /// <param name="iImage">image index of the node to be inserted</param>
        /// <param name="deviceParent">handle to the device, which controls the inserted node</param>
        /// <param name="iIndex">index of the node being inserted to the specified position</param>
        /// <param name="deviceObject">handle to the parent device whose parent node the current device</param>
        /// <param name="pdevModuleNode">handle to the root node of the tree to which to add the new node</param>
        private void AddDevice(string strNodeName, string strNodeText, int iImage,
                        string strParent, string strParentName,
                        object deviceObject, Collection<string> searchList,
                        PlatformNavigatorModuleNode rootNode, long iIndex)
        {
            // Adds one node. The search key of a node is its display text + "_" + its node name,
            // for example "Board_Device1". searchList holds the keys of the node's ancestors,
            // ordered from the top down, and its last entry is the key of the intended parent.
            INavigatorNodes iDeviceNodes;
            PlatformNavigatorModuleNode pdevModuleNodeMyself;

            try
            {
                if (rootNode == null)
                {
                    return;
                }

                object oObject = null;

                int iColorB;
                int iColorG;
                int iColorR;
                int iColor;

                // handle to the deviceobject
                iDeviceNodes = deviceObject as INavigatorNodes;

                // First check if the new device is already inserted into the tree

                pdevModuleNodeMyself =
                    FindNodeTopology(rootNode, strNodeText + "_" + strNodeName, searchList);

                // inserting Device not already in the tree
                if (pdevModuleNodeMyself == null)
                {
                    // If parent handle is null insert Device as a root node
                    if ((strParent.Length == 0) && (strParentName.Length == 0))
                    {
                        // The first root takes over the placeholder host node; a later root (of
                        // this or another device) is added below it without a parent, as the
                        // root search and RemoveNode expect.
                        if (rootNode.NodeType != "DefaultNode")
                        {
                            PlatformNavigatorModuleNode hostNode = rootNode;
                            rootNode = new PlatformNavigatorModuleNode();
                            hostNode.Add(rootNode);
                        }
                        rootNode.NodeType = strNodeName;
                        rootNode.NodeDisplayName = strNodeText;
                        // A non-null handle is used only when it is a _Device. Any other non-null
                        // value leaves DeviceNode unchanged.
                        iDeviceNodes.GetNodeAttribute(
                            strNodeName,               // Name of the node
                            (int)NodeAttributes.eDeviceHandle, // Id. of attribute
                            ref oObject);              // Value of the attribute
                        if (oObject != null)
                        {

                            if (oObject is _Device)
                            {
                                rootNode.DeviceNode = oObject;
                            }
                        }
                        else
						{
                            rootNode.DeviceNode = deviceObject;
                        }

                        rootNode.NodeImage = iImage;
                        int iImgInndex;
                        iDeviceNodes.GetNodeStateOverlay(strNodeName, out iImgInndex);
                        rootNode.Overlay = iImgInndex;

                        // Only nodes whose type starts with "Device" have an experiment state. The
                        // length test must come before Substring, which throws on names shorter
                        // than six characters. GetProperty has to return a boxed int, or the cast
                        // throws an exception that the COMException handler does not catch.
                        IDeviceProperties2 iDeviceNodes2 = iDeviceNodes as IDeviceProperties2;
                        if (iDeviceNodes2 != null
                            && "Device".Length <= rootNode.NodeType.Length
                            && "Device" == rootNode.NodeType.Substring(0, "Device".Length))
                        {
                            object oProperty;
                            iDeviceNodes2.GetProperty("IsDeviceInExperiment", out oProperty);
                            rootNode.ExperimentState = (int)oProperty;
                        }
                        else
						{
                            rootNode.ExperimentState = 0;
                        }
                        iDeviceNodes2 = null;

                        if (iDeviceNodes != null)
                        {
                            // fonts
                            object oFontStyle = null;
                            iDeviceNodes.GetNodeAttribute(
                                    strNodeName,                          // Name of the node
                                    (int)NodeAttributes.eFontStyle, // Id. of attribute
                                    ref oFontStyle);                      // Value of the attribute
                            if (oFontStyle != null)
                            {
                                rootNode.FontStyle = (int)oFontStyle;
                            }
                            else
							{
                                rootNode.FontStyle = 0;
                            }

                            // colors
                            object oFontColor = null;
                            iDeviceNodes.GetNodeAttribute(
                                    strNodeName,                         // Name of the node
                                    (int)NodeAttributes.eFontColor, // Id. of attribute
                                    ref oFontColor);                     // Value of the attribute
                            if (oFontColor != null)
                            {
                                // -1 as a font colour means the system window-text colour.
                                if ((int)oFontColor == -1)
                                {
                                    iColorR = SystemColors.WindowText.R * 65536;
                                    iColorG = SystemColors.WindowText.G * 256;
                                    iColorB = SystemColors.WindowText.B;
                                    iColor = iColorR + iColorG + iColorB;

                                    rootNode.FontColor = iColor;
                                }
                                else
								{
                                    rootNode.FontColor = (int)oFontColor;
                                }
                            }
                            else
							{
                                iColorR = SystemColors.WindowText.R * 65536;
                                iColorG = SystemColors.WindowText.G * 256;
                                iColorB = SystemColors.WindowText.B;
                                iColor = iColorR + iColorG + iColorB;

                                rootNode.FontColor = iColor;
                            }

                            // Tooltip
                            object oTooltip = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eNodeToolTip,    // Id. of attribute
                                ref oTooltip);                       // Value of the attribute
                            if (oTooltip != null)
                            {
                                rootNode.Tooltip = oTooltip as string;
                            }
                            else
							{
                                rootNode.Tooltip = "";
                            }
						}

                        rootNode.Parent = null;
                        rootNode.HasDevices = 0;
                        // When the host node now stands for the first root device, the device
                        // count starts again at 1; a later root adds one.
                        iCountDevices = rootNode == m_HostNode ? 1 : iCountDevices + 1;
                    }

                    // Otherwise insert it as a child node of its parent
                    else
                    {
                        // The child node is filled in completely before its parent is looked up.
                        // If no parent is found, the node is dropped.
                        PlatformNavigatorModuleNode newDevice = new PlatformNavigatorModuleNode();

                        newDevice.NodeType = strNodeName;
                        newDevice.NodeDisplayName = strNodeText;

                        iDeviceNodes.GetNodeAttribute(
                            strNodeName,                // Name of the node
                            (int)NodeAttributes.eDeviceHandle, // Id. of attribute
                            ref oObject);              // Value of the attribute

                        // A non-null handle that is not a _Device leaves DeviceNode null. The node
                        // then takes the parent's DeviceNode further down.
                        if (oObject != null)
                        {
                            if (oObject is _Device)
                            {
                                newDevice.DeviceNode = oObject;
                            }
                        }
                        else
						{
                            newDevice.DeviceNode = deviceObject;
                        }

                        newDevice.NodeImage = iImage;
                        int iImageIndex;
                        iDeviceNodes.GetNodeStateOverlay(strNodeName, out iImageIndex);
                        newDevice.Overlay = iImageIndex;
                        newDevice.ExperimentState = 0;

                        IDeviceProperties2 iDeviceNodes2 = iDeviceNodes as IDeviceProperties2;
                        if ("Device".Length <= newDevice.NodeType.Length
                            && iDeviceNodes2 != null
                            && "Device" == newDevice.NodeType.Substring(0, "Device".Length))
                        {
                            object oDeviceInExperiment;
                            iDeviceNodes2.GetProperty("IsDeviceInExperiment", out oDeviceInExperiment);
                            newDevice.ExperimentState = (int)oDeviceInExperiment;
                        }
                        iDeviceNodes2 = null;

                        if (iDeviceNodes != null)
                        {
                            // fonts
                            object oFontStyle = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eFontStyle, // Id. of attribute
                                ref oFontStyle);                     // Value of the attribute
                            if (oFontStyle != null)
                            {
                                newDevice.FontStyle = (int)oFontStyle;
                            }
                            else
							{
                                newDevice.FontStyle = 0;
                            }

                            // colors
                            object oFontColor = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eFontColor, // Id. of attribute
                                ref oFontColor);                     // Value of the attribute
                            if (oFontColor != null)
                            {
                                if ((int)oFontColor == -1)
                                {
                                    iColorR = SystemColors.WindowText.R * 65536;
                                    iColorG = SystemColors.WindowText.G * 256;
                                    iColorB = SystemColors.WindowText.B;
                                    iColor = iColorR + iColorG + iColorB;

                                    newDevice.FontColor = iColor;
                                }
                                else
								{
                                    newDevice.FontColor = (int)oFontColor;
                                }
                            }
                            else
							{
                                iColorR = SystemColors.WindowText.R * 65536;
                                iColorG = SystemColors.WindowText.G * 256;
                                iColorB = SystemColors.WindowText.B;
                                iColor = iColorR + iColorG + iColorB;

                                newDevice.FontColor = iColor;
                            }

                            // Tooltip
                            object oTooltip = null;
                            iDeviceNodes.GetNodeAttribute(
                                    strNodeName,                         // Name of the node
                                    (int)NodeAttributes.eNodeToolTip,    // Id. of attribute
                                    ref oTooltip);                       // Value of the attribute
                            if (oTooltip != null)
                            {
                                string tl = oTooltip as string;
                                newDevice.Tooltip = tl;
                            }
                            else
							{
                                newDevice.Tooltip = "";
                            }
						}

                        newDevice.HasDevices = 0;
                        // The last searchList entry is the parent's own key. It is popped while
                        // searching for the parent, because a node's ancestor path does not
                        // include the node itself, and pushed back afterwards so the caller's list
                        // is unchanged.
                        string parentKey = searchList[searchList.Count - 1];
                        searchList.RemoveAt(searchList.Count - 1);

                        pdevModuleNodeMyself =
                            FindNodeTopology(
                                rootNode,
                                strParent + "_" + strParentName,
                                searchList);

                        searchList.Add(parentKey);

                        if (null != pdevModuleNodeMyself)
                        {
                            // get some control over user given Navigator.Node.DeviceNode
                            if (newDevice.DeviceNode == null)
                            {
                                newDevice.DeviceNode = pdevModuleNodeMyself.DeviceNode;
                            }

                            newDevice.Parent = pdevModuleNodeMyself;

                            // -1 appends the node at the end. Any other value inserts it at that
                            // position and must lie within 0..Count of the parent's list.
                            if (-1 != iIndex)
                                pdevModuleNodeMyself.ConnectedDevices.Insert((int)iIndex, newDevice);
                            else
                                pdevModuleNodeMyself.Add(newDevice);

                            // number of devices
                            iCountDevices++;

                            // increment HasDevices in all the childs parents if child type is a device
                            if (newDevice.NodeType.Length >= "Device".Length)
                            {
                                if ("Device" == newDevice.NodeType.Substring(0, "Device".Length))
                                {
                                    newDevice.HasDevices = 1;

                                    for (PlatformNavigatorModuleNode ancestor = newDevice.Parent; ancestor != null;
                                        ancestor = ancestor.Parent)
                                    {
                                        ancestor.HasDevices++;
                                    }
                                }
                            }
                        }
                        else if (null != this.myMsgHandler)
                        {
                        	// The parent named by the device is not in the tree, so the node is
                        	// reported and not inserted.
                        	Messages.IDS_INVALID_PARENT invMsg =
                                new Messages.IDS_INVALID_PARENT(strNodeText, strParent);
                            myMsgHandler.SubmitMessage(
                                invMsg, null, null);
                        }
                    }
                }
                else if (null == pdevModuleNodeMyself.Parent)
                {
                    // probably a device node already exists with the same topological information
                    if ((0 != strParent.Length) && (null != myMsgHandler))
                    {
                    	Messages.IDS_INVALID_PARENT invMsg =
                            new Messages.IDS_INVALID_PARENT(strNodeText, strParent);
                        myMsgHandler.SubmitMessage(
                            invMsg, null, null);
                    }
                }
                else if (pdevModuleNodeMyself.Parent.SearchNodeName
                    != (strParent + "_" + strParentName))
                {
                    // The parent's key is popped for the lookup and restored afterwards, as in the
                    // branch above.
                    string parentKey = searchList[searchList.Count - 1];

                    searchList.RemoveAt(searchList.Count - 1);

                    PlatformNavigatorModuleNode parentNode =
                        FindNodeTopology(
                            rootNode,
                            strParent + "_" + strParentName,
                            searchList);

                    searchList.Add(parentKey);

                    if (null != parentNode)
                    {
                        PlatformNavigatorModuleNode newDevice =
                            new PlatformNavigatorModuleNode();

                        newDevice.NodeType = strNodeName;
                        newDevice.NodeDisplayName = strNodeText;

                        iDeviceNodes.GetNodeAttribute(
                            strNodeName,                // Name of the node
                            (int)NodeAttributes.eDeviceHandle, // Id. of attribute
                            ref oObject);              // Value of the attribute
                        if (oObject != null)
                        {
                            if (oObject is _Device)
                            {
                                newDevice.DeviceNode = oObject;
                            }
                        }
                        else
						{
                            newDevice.DeviceNode = deviceObject;
                        }

                        newDevice.NodeImage = iImage;
                        int iImageIndex;
                        iDeviceNodes.GetNodeStateOverlay(strNodeName, out iImageIndex);
                        newDevice.Overlay = iImageIndex;

                        IDeviceProperties2 iDeviceNodes2 = iDeviceNodes as IDeviceProperties2;
                        if ((iDeviceNodes2 != null) &&
                            ("Device".Length <= newDevice.NodeType.Length) &&
                            (("Device" == newDevice.NodeType.Substring(0, "Device".Length))))
                        {
                            object oDeviceInExperiment;
                            iDeviceNodes2.GetProperty("IsDeviceInExperiment", out oDeviceInExperiment);
                            newDevice.ExperimentState = (int)oDeviceInExperiment;
                        }
                        else
						{
                            newDevice.ExperimentState = 0;
                        }
                        iDeviceNodes2 = null;

                        if (iDeviceNodes != null)
                        {
                            // fonts
                            object oFontStyle = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eFontStyle, // Id. of attribute
                                ref oFontStyle);                     // Value of the attribute
                            if (oFontStyle != null)
                            {
                                newDevice.FontStyle = (int)oFontStyle;
                            }
                            else
							{
                                newDevice.FontStyle = 0;
                            }

                            // colors
                            object oFontColor = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eFontColor, // Id. of attribute
                                ref oFontColor);                     // Value of the attribute
                            if (oFontColor != null)
                            {
                                if ((int)oFontColor == -1)
                                {
                                    iColorR = SystemColors.WindowText.R * 65536;
                                    iColorG = SystemColors.WindowText.G * 256;
                                    iColorB = SystemColors.WindowText.B;
                                    iColor = iColorR + iColorG + iColorB;

                                    newDevice.FontColor = iColor;
                                }
                                else
								{
                                    newDevice.FontColor = (int)oFontColor;
                                }
                            }
                            else
							{
                                iColorR = SystemColors.WindowText.R * 65536;
                                iColorG = SystemColors.WindowText.G * 256;
                                iColorB = SystemColors.WindowText.B;
                                iColor = iColorR + iColorG + iColorB;

                                newDevice.FontColor = iColor;
                            }

                            // Tooltip
                            object oTooltip = null;
                            iDeviceNodes.GetNodeAttribute(
                                strNodeName,                         // Name of the node
                                (int)NodeAttributes.eNodeToolTip,    // Id. of attribute
                                ref oTooltip);                       // Value of the attribute
                            if (oTooltip != null)
                            {
                                newDevice.Tooltip = oTooltip as string;
                            }
                            else
							{
                                newDevice.Tooltip = "";
                            }
						}

                        // get some control over user given Navigator.Node.DeviceNode
                        if (newDevice.DeviceNode == null)
                        {
                            newDevice.DeviceNode = parentNode.DeviceNode;
                        }

                        newDevice.HasDevices = 0;
                        newDevice.Parent = parentNode;

                        if (-1 != iIndex)
                            parentNode.ConnectedDevices.Insert((int)iIndex, newDevice);
                        else
                            parentNode.Add(newDevice);

                        // number of devices
                        iCountDevices++;

                        // increment HasDevices in all the childs parents if child type is a device
                        if (newDevice.NodeType.Length >= "Device".Length)
                        {
                            if (("Device" == newDevice.NodeType.Substring(0, "Device".Length)))
                            {
                                newDevice.HasDevices = 1;

                                for (PlatformNavigatorModuleNode ancestor = newDevice.Parent; ancestor != null;
                                    ancestor = ancestor.Parent)
                                {
                                    ancestor.HasDevices++;
                                }
                            }
                        }
                        iDeviceNodes2 = null;
                    }
                    else if (null != myMsgHandler)
                    {
                        Messages.IDS_INVALID_PARENT invalidParentMsg =
                            new Messages.IDS_INVALID_PARENT(strNodeText, strParent);
                        myMsgHandler.SubmitMessage(invalidParentMsg, null, null);
                    }
                }

                deviceObject = null;
                iDeviceNodes = null;
            }
            catch (COMException comEx)
            {
                // Only COM failures are shown to the user. Any other exception passes on to the
                // caller.
                MessageBox.Show("Exception in function PlatformNavigatorModul::AddDevice" + comEx.Message);
            }
        }

        /// <summary>
        /// Adds a device or class of devices to the tree.
        /// </summary>
        /// <param name="deviceParent">handle to the device to be added</param>
        public void AddDevice(object deviceParent)
        {
            // Adds every root node reported by the device, together with its whole subtree: the
            // tree's first root takes over the host node, later ones go below it.
            long iIndex;
            string strValue = null;

            try
            {
                iIndex = 0;
                INavigatorNodes iDeviceNodes = deviceParent as INavigatorNodes;

                if (iDeviceNodes != null)
                {
                    iDeviceNodes.GetFirstRootNode(ref iIndex, ref strValue);
                    // An index of -1 or an empty name means that there are no more root nodes.
                    if ((iIndex != -1) && (strValue.Length != 0))
                    {
                        Collection<string> searchList = new Collection<string>();

                        //insert first node manually
                        InsertNode(strValue, "", "", deviceParent,
                            searchList, iIndex, m_HostNode, false);

                        while (-1 != iIndex)
                        {
                            iDeviceNodes.GetNextRootNode(ref iIndex, ref strValue);
                            if ((iIndex != -1) && (strValue.Length != 0))
                            {
                                // Each root starts with an empty ancestor path.
                                searchList.Clear();
                                InsertNode(strValue, "", "", iDeviceNodes,
                                    searchList, iIndex, m_HostNode, false);
                            }
                        }
                    }
                    iDeviceNodes = null;
                    deviceParent = null;
                }
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::AddDevice(Object)" + comEx.Message);
            }
        }

        /// <summary>
        /// Inserts new nodes/devices(a complete topology) into the tree.
        /// </summary>
        /// <param name="strNodeName">node name of the first node/device to be inserted</param>
        /// <param name="deviceParent">handle to the class of devices as starting point of the inserting procedure</param>
        /// <param name="iIndex">index of the node being inserted to the specified position</param>
        private void InsertNode(string strNodeName, string strParentNodeName,
                                    string strParentNodeText, object deviceObject,
                                    Collection<string> searchList, long iNodeIndex,
                                    PlatformNavigatorModuleNode rootNode, bool useIndex)
        {
            string strText;
            int iImage;

            try
            {
                // handle to the deviceobject
                INavigatorNodes iDeviceNodes = deviceObject as INavigatorNodes;

                iDeviceNodes.GetNodeText(strNodeName, out strText);
                iDeviceNodes.GetNodeTreeIcon(strNodeName, out iImage);

                // insert node, bestowal of parent b/c of first run of algorithmus
                if (false == useIndex)
                {
                    AddDevice(strNodeName, strText, iImage, strParentNodeText,
                        strParentNodeName, deviceObject, searchList,
                        rootNode, -1);
                }
                else
				{
                    AddDevice(strNodeName, strText, iImage, strParentNodeText,
                        strParentNodeName, deviceObject, searchList,
                        rootNode, iNodeIndex);
                }

                long iSubNodeIndex = 0;
                string strSubNodeName = null;
                // look for first node connected to searched node
                //set the new node as new parent node
                // and look for first node connected to new parent node
                iDeviceNodes.GetFirstSubNode(strNodeName, ref iSubNodeIndex, ref strSubNodeName);

                if ((iSubNodeIndex != -1) && (strSubNodeName.Length != 0))
                {
                    // While the children are inserted, this node's key is the last searchList
                    // entry, which AddDevice takes to be the parent.
                    searchList.Add(strText + "_" + strNodeName);
                    InsertNode(strSubNodeName, strNodeName, strText, iDeviceNodes,
                        searchList, iSubNodeIndex, rootNode, false);
                    // Removes the key again so that siblings see the same ancestor path as this
                    // node.
                    searchList.Remove(strText + "_" + strNodeName);
                }

                // if there is no more subnode of a parent node
                // take care of the next subnode of the parent of the parent node
                // of the current node
                iDeviceNodes.GetNextSubNode(strParentNodeName, ref iNodeIndex, ref strSubNodeName);

                if ((iNodeIndex != -1) && (strSubNodeName.Length != 0))
                {
                    InsertNode(strSubNodeName, strParentNodeName, strParentNodeText, iDeviceNodes,
                        searchList, iNodeIndex, rootNode, false);
                }
                iDeviceNodes = null;
                deviceObject = null;
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::InsertNode" + comEx.Message);
            }
        }

        /// <summary>
        /// Searches for a device node.
        /// </summary>
        /// <param name="searchNode">The name of the searched node (search node name).
        /// If a node name starts with "type" it will search for a siutable device type node in the tree.
        /// If searchNode is "type" it returns the first device type node
        /// </param>
        /// <param name="parent">pointer to the root node of the device tree</param>
        /// <returns>the searched node</returns>
        public PlatformNavigatorModuleNode FindNode(PlatformNavigatorModuleNode parent, string searchNode)
        {
            if (parent != null)
            {
                // if node is the searched node
                if (parent.SearchNodeName == searchNode)
                {
                    return parent;
                }
                // the search has not been successful -> find node in all subnodes
                else
                {
                    if (parent.ConnectedDevices != null)
                    {
                        int iChildCount = parent.ConnectedDevices.Count;

                        for (int i = 0; i < iChildCount; ++i)
                        {
                            PlatformNavigatorModuleNode foundNode = FindNode(parent.ConnectedDevices[i], searchNode);

                            if (foundNode != null)
                            {
                                return foundNode;
                            }
                        }
                    }
                }
                parent = null;
            }
            return null;
        }


        /// <summary>
        /// Searches for a device node.
        /// </summary>
        /// <param name="searchID">The NodeID of the searched node.
        /// </param>
        /// <param name="parent">pointer to the root node of the device tree</param>
        /// <returns>the searched node</returns>
        public PlatformNavigatorModuleNode FindNodeById(PlatformNavigatorModuleNode parent, int searchId)
        {
            if (parent != null)
            {
                // if node is the searched node
                if (parent.NodeId == searchId)
                {
                    return parent;
                }
                // the search has not been successful -> find node in all subnodes
                else
                {
                    if (parent.ConnectedDevices != null)
                    {
                        int iChildCount = parent.ConnectedDevices.Count;
                        for (int i = 0; i < iChildCount; ++i)
                        {
                            PlatformNavigatorModuleNode foundNode = FindNodeById(parent.ConnectedDevices[i], searchId);

                            if (foundNode != null)
                            {
                                return foundNode;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches for a specified node by using the node type.
        /// </summary>
        /// <param name="searchType">the node type to search for, only complete node name, no exceptions</param>
        /// <param name="parent">pointer to the root node of the device tree</param>
        /// <returns>the searched node</returns>
        public PlatformNavigatorModuleNode FindType(PlatformNavigatorModuleNode parent, string searchType)
        {
            // if node is the searched node
            if (parent.NodeType == searchType)
            {
                return parent;
            }

            // the search has not been successful -> find node in all subnodes
            if (parent.ConnectedDevices != null)
            {
                int iChildCount = parent.ConnectedDevices.Count;
                for (int i = 0; i < iChildCount; ++i)
                {
                    PlatformNavigatorModuleNode foundNode =
                        FindType(parent.ConnectedDevices[i], searchType);

                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            // Falls back only once. A search for "DefaultNode" itself never recurses into this
            // branch again.
            if (searchType != "DefaultNode")
            {
                return FindType(parent, "DefaultNode");
            }

            return null;
        }

        /// <summary>
        /// Searches for a specified node by using the node type and the topology information.
        /// </summary>
        /// <param name="searchNode">search name, consists of device name + "_" + device type (e.g. Device_MicroAutoBox)</param>
        /// <param name="parent">root node of the tree</param>
        /// <returns>the searched node</returns>
        public PlatformNavigatorModuleNode FindNodeTopology(PlatformNavigatorModuleNode parent, string searchNode,
            Collection<string> searchList)
        {
            if (parent != null)
            {
                // if node is the searched node
                if (parent.SearchNodeName == searchNode)
                {
                    // Topology
                    PlatformNavigatorModuleNode ancestor = parent.Parent;
                    bool allOK = true;
                    int i = searchList.Count - 1;
                    while (ancestor != null)
                    {
                        // A node has more ancestors than the list holds, so the path does not
                        // match.
                        if (0 <= i)
                        {
                            if (searchList[i] == ancestor.SearchNodeName)
                            {
                                ancestor = ancestor.Parent;
                                --i;
                            }
                            else
                            {
                                ancestor = null;
                                allOK = false;
                            }
                        }
                        else
                        {
                            ancestor = null;
                            allOK = false;
                        }
                    }
                    // When the path does not match, the search still continues below this node.
                    if (allOK)
                    {
                        return parent;
                    }
                }

                // the search has not been successful -> find node in all subnodes
                if (parent.ConnectedDevices != null)
                {
                    int iChildCount = parent.ConnectedDevices.Count;
                    for (int i = 0; i < iChildCount; ++i)
                    {
                        PlatformNavigatorModuleNode foundNode =
                            FindNodeTopology(parent.ConnectedDevices[i], searchNode, searchList);

                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
                }
            }
            return null;
        }

        public PlatformNavigatorModuleNode HostNode => m_HostNode;

        /// <summary>
        /// Logically deletes a device or class of devices from the tree.
        /// </summary>
        /// <param name="deviceParent">handle to the device to be removed</param>
        public void RemoveDevice([MarshalAs(UnmanagedType.IUnknown)] object deviceParent)
        {
            INavigatorNodes iDeviceNodes;
            long iIndex;
            string strValue = null;

            try
            {
                iDeviceNodes = deviceParent as INavigatorNodes;
                if (iDeviceNodes != null)
                {
                    iIndex = 0;
                    iDeviceNodes.GetFirstRootNode(ref iIndex, ref strValue);
                    if ((iIndex != -1) && (strValue.Length != 0))
                    {
                        string strText;
                        iDeviceNodes.GetNodeText(strValue, out strText);

                        bool bRemove =
                            RemoveNode(strValue, strText, "", "", iDeviceNodes, iIndex);
                        // RemoveNode returns false once it has removed a device subtree. The
                        // remaining roots are then skipped.
                        if (bRemove)
                        {
                            while (-1 != iIndex)
                            {
                                iDeviceNodes.GetNextRootNode(ref iIndex, ref strValue);
                                if ((iIndex != -1) && (strValue.Length != 0))
                                {
                                    iDeviceNodes.GetNodeText(strValue, out strText);
                                    RemoveNode(strValue, strText, "", "",
                                        iDeviceNodes, iIndex);
                                }
                            }
                        }
                    }
                }
                // An emptied host node without a display name is turned back into the placeholder
                // entry.
                if (string.IsNullOrEmpty(m_HostNode.NodeDisplayName) &&
                    m_HostNode.ConnectedDevices != null &&
                    m_HostNode.ConnectedDevices.Count == 0)
                {
                    {
                        m_HostNode = new PlatformNavigatorModuleNode();

                        m_HostNode.NodeType = "DefaultNode";
                        m_HostNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
                        m_HostNode.Overlay = myDefaultOverlay;
                        m_HostNode.ExperimentState = 0;
                        m_HostNode.Tooltip = PlatformNavigator.Properties.Resources.IDS_TOOLTIPEMPTY;
                        m_HostNode.Parent = null;

                        int iColorR = SystemColors.WindowText.R * 65536;
                        int iColorG = SystemColors.WindowText.G * 256;
                        int iColorB = SystemColors.WindowText.B;
                        int iColor = iColorR + iColorG + iColorB;

                        m_HostNode.FontColor = iColor;
                    }
                }

                iDeviceNodes = null;
                deviceParent = null;
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::RemoveDevice" + comEx.Message);
            }
        }

        /// <summary>
        /// Removes the information about a device from the tree.
        /// </summary>
        /// <param name="strNodeName">device to be removed, with topology information</param>
        /// <param name="deviceNodes">interface of the properties of the device to be removed</param>
        /// <param name="iNodeIndex">the index of the device to be removed</param>
        /// <returns>true if no subnode has been found, false otherwise</returns>
        private bool RemoveNode(string strNodeName, string strNodeText,
                                string strParentNodeName, string strParentNodeText,
                                INavigatorNodes deviceNodes, long iNodeIndex)
        {
            bool bRemove = true;

            try
            {
                string searchNode = strNodeText + "_" + strNodeName;
                PlatformNavigatorModuleNode pdevModuleNodeMyself =
                    FindNode(m_HostNode, searchNode);

                if (pdevModuleNodeMyself != null)
                {
                    // Only device-type nodes are removed. Other nodes are left alone and only
                    // serve as a path to their children.
                    if (pdevModuleNodeMyself.NodeType.Length >= "Device".Length)
                    {
                        if ("Device" == pdevModuleNodeMyself.NodeType.Substring(0, "Device".Length))
                        {
                            // this will delete the iDevice and all subnodes of iDevice
                            // recursive call
                            pdevModuleNodeMyself.RemoveAll(pdevModuleNodeMyself);
                            // no subnode to remove??
                            bRemove = false;

                            if (null != pdevModuleNodeMyself.Parent)
                            {
                                PlatformNavigatorModuleNode parentNode = pdevModuleNodeMyself.Parent;
                                // remove the resting node
                                parentNode.Remove(pdevModuleNodeMyself);

                                // Walks upwards, decrementing HasDevices. A parent that drops to
                                // zero no longer holds a device, so it is removed from its own
                                // parent, and the loop continues as long as that parent empties as
                                // well.
                                while (null != parentNode)
                                {
                                    // Decrease member HasDevices
                                    parentNode.HasDevices--;
                                    // and check if the member variable is == 0
                                    // node with no device connected
                                    if (0 >= parentNode.HasDevices)
                                    {
                                        PlatformNavigatorModuleNode grandParent =
                                            parentNode.Parent;

                                        if (null != grandParent)
                                        {
                                            grandParent.HasDevices--;

                                            if (grandParent.HasDevices == 0)
                                            {
                                                grandParent.RemoveAll(parentNode);
                                                parentNode = parentNode.Parent;
                                            }
                                            else
                                            {
                                                grandParent.Remove(parentNode);
                                                if (grandParent.ConnectedDevices.Count != 0)
                                                {
                                                    // Points the host's device handle at a remaining
                                                    // sibling so that the tree keeps a device to work
                                                    // with.
                                                    m_HostNode.DeviceNode = grandParent.ConnectedDevices[0].DeviceNode;
                                                }
                                                parentNode = null;
                                            }
                                            grandParent = null;
                                        }
                                        else
                                        {
                                            // Every ancestor has emptied up to the top, so the
                                            // tree goes back to the single placeholder entry.
                                            m_HostNode.RemoveAll(m_HostNode);

                                            m_HostNode.DeviceNode = null;
                                            // let the ViewMode be as in the beginning
                                            // i.e. only the default entry

                                            m_HostNode = new PlatformNavigatorModuleNode();
                                            m_HostNode.NodeType = "DefaultNode";
                                            m_HostNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
                                            m_HostNode.Overlay = myDefaultOverlay;
                                            m_HostNode.ExperimentState = 0;
                                            m_HostNode.Tooltip = PlatformNavigator.Properties.Resources.IDS_TOOLTIPEMPTY;
                                            m_HostNode.Parent = null;

                                            int iColorR = SystemColors.WindowText.R *
                                                       65536;
                                            int iColorG = SystemColors.WindowText.G *
                                                       256;
                                            int iColorB = SystemColors.WindowText.B;
                                            int iColor = iColorR + iColorG + iColorB;

                                            m_HostNode.FontColor = iColor;

                                            parentNode = null;
                                        }
                                    }
                                    else
                                    {
                                        if ((parentNode.ConnectedDevices != null) &&
                                            (parentNode.ConnectedDevices.Count != 0))
                                        {
                                            pdevModuleNodeMyself.DeviceNode = null;
                                            m_HostNode.DeviceNode = parentNode.ConnectedDevices[0].DeviceNode;
                                        }
                                        parentNode = null;
                                    }
                                }
                            }
                            else
                            {
                                // remove the resting node
                                if (pdevModuleNodeMyself == m_HostNode)
                                {
                                    // The device stood in the host node itself, so the tree goes
                                    // back to the placeholder entry.
                                    this.RemoveAll();
                                }
                                else
                                {
                                    m_HostNode.Remove(pdevModuleNodeMyself);
                                }
                            }
                        }
                    }

                    // An empty host means the tree has already been reset, so there is nothing
                    // left to search below it.
                    if (bRemove && 0 < HostNode.ConnectedDevices.Count)
                    {
                        long iSubNodeIndex = 0;
                        string strSubNodeName = null;

                        // look for first node connected to searched node
                        deviceNodes.GetFirstSubNode(strNodeName, ref iSubNodeIndex,
                            ref strSubNodeName);

                        if ((iSubNodeIndex != -1) && (strSubNodeName.Length != 0))
                        {
                            string strText;
                            deviceNodes.GetNodeText(strSubNodeName, out strText);
                            bRemove = RemoveNode(strSubNodeName, strText, strNodeName, strNodeText,
                                deviceNodes, iSubNodeIndex);
                        }

                        // if there is no more subnode of a parent node
                        // take care of the next subnode of the parent of the parent node
                        // of the current node
                        if (bRemove && 0 < HostNode.ConnectedDevices.Count)
                        {
                            deviceNodes.GetNextSubNode(strParentNodeName, ref iNodeIndex,
                                ref strSubNodeName);

                            if ((iNodeIndex != -1) && (strSubNodeName.Length != 0))
                            {
                                string strText;
                                deviceNodes.GetNodeText(strSubNodeName, out strText);
                                RemoveNode(strSubNodeName, strText, strParentNodeName, strParentNodeText,
                                    deviceNodes, iNodeIndex);
                            }
                        }
                    }
                    pdevModuleNodeMyself = null;
                }
                deviceNodes = null;
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::RemoveNode" + comEx.Message);
            }

            return bRemove;
        }

        /// <summary>
        /// Recursively clears DeviceNode in the subtree. Branches whose DeviceNode is already null
        /// are not descended into.
        /// </summary>
        private void ReleaseDeviceNode(PlatformNavigatorModuleNode node)
        {
            if (node != null)
            {
                foreach (PlatformNavigatorModuleNode sub in node.ConnectedDevices)
                {
                    if (sub.DeviceNode != null)
                    {
                        // recursive call
                        this.ReleaseDeviceNode(sub);
                        sub.DeviceNode = null;
                    }
                }
                node = null;
            }
        }

        /// <summary>
        /// Deletes the tree.
        /// </summary>
        public void RemoveAll()
        {
            int iColorR;
            int iColorG;
            int iColorB;
            int iColor;

            foreach (PlatformNavigatorModuleNode pMyConnTree in m_HostNode.ConnectedDevices)
            {
                if (pMyConnTree.DeviceNode != null)
                {
                    this.ReleaseDeviceNode(pMyConnTree);
                    pMyConnTree.DeviceNode = null;
                }
            }
            m_HostNode.RemoveAll(m_HostNode);

            m_HostNode = new PlatformNavigatorModuleNode();
            m_HostNode.NodeType = "DefaultNode";
            m_HostNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
            m_HostNode.Overlay = myDefaultOverlay;
            m_HostNode.ExperimentState = 0;
            m_HostNode.Tooltip = PlatformNavigator.Properties.Resources.IDS_TOOLTIPEMPTY;
            m_HostNode.Parent = null;

            iColorR = SystemColors.WindowText.R * 65536;
            iColorG = SystemColors.WindowText.G * 256;
            iColorB = SystemColors.WindowText.B;
            iColor = iColorR + iColorG + iColorB;

            m_HostNode.FontColor = iColor;
        }

        public PlatformNavigatorModuleNode GlobalMenuNode => m_MenuNode;

        /// <summary>
        /// Adds  a parent device as root node of a tree which holds the popup menu.
        /// The parent device is not necessarily used for the device tree.
        /// </summary>
        /// <param name="deviceParent">handle to the device class</param>
        public void AddParent([MarshalAs(UnmanagedType.IUnknown)] object deviceParent)
        {
            long iIndex = 0;

            m_MenuNode = new PlatformNavigatorModuleNode();
            m_MenuNode.NodeType = "MenuNode";
            m_MenuNode.NodeDisplayName = PlatformNavigator.Properties.Resources.IDS_DEFAULT_TREE_ENTRY;
            m_MenuNode.Parent = null;
            string strValue = null;

            try
            {
                INavigatorNodes iDeviceNodes = deviceParent as INavigatorNodes;
                if (iDeviceNodes != null)
                {
                    iDeviceNodes.GetFirstRootNode(ref iIndex, ref strValue);
                    if ((iIndex != -1) && (strValue.Length != 0))
                    {
                        Collection<string> searchList = new Collection<string>();

                        //insert first node manually
                        InsertNode(strValue, "", "", deviceParent,
                            searchList, iIndex, m_MenuNode, false);

                        while (-1 != iIndex)
                        {
                            iDeviceNodes.GetNextRootNode(ref iIndex, ref strValue);
                            if ((iIndex != -1) && (strValue.Length != 0))
                            {
                                searchList.Clear();
                                InsertNode(strValue, "", "", iDeviceNodes,
                                    searchList, iIndex, m_MenuNode, false);
                            }
                        }
                    }

                    iDeviceNodes = null;
                    deviceParent = null;
                }
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::AddParent(Object)" + comEx.Message);
            }
        }

        /// <summary>
        /// Updates the tree content according to the given names of the Device Node types
        /// by adding or removing device nodes accordingly.
        /// </summary>
        /// <param name="toHandle">The root node to update.</param>
        /// <param name="controlChilds">Flag, whether to update the whole sub tree or just the root node.</param>
        public void Update(PlatformNavigatorModuleNode toHandle, bool controlChilds)
        {
            string strValue;
            int iImageIndex;

            try
            {
                if (toHandle != null && toHandle.DeviceNode != null)
                {
                    INavigatorNodes iDeviceNodes = toHandle.DeviceNode as INavigatorNodes;

                    if (iDeviceNodes != null)
                    {
                        iDeviceNodes.GetNodeText(toHandle.NodeType, out strValue);
                        toHandle.NodeDisplayName = strValue;

                        iDeviceNodes.GetNodeTreeIcon(toHandle.NodeType, out iImageIndex);
                        toHandle.NodeImage = iImageIndex;

                        iDeviceNodes.GetNodeStateOverlay(toHandle.NodeType, out iImageIndex);
                        toHandle.Overlay = iImageIndex;

                        toHandle.ExperimentState = 0;
                        IDeviceProperties2 iDeviceNodes2 = iDeviceNodes as IDeviceProperties2;
                        // Experiment state is read only for "Device…" types. All other nodes keep
                        // 0.
                        if ("Device".Length <= toHandle.NodeType.Length &&
                            iDeviceNodes2 != null &&
                            "Device" == toHandle.NodeType.Substring(0, "Device".Length))
                        {
                            object oDeviceInExperiment;
                            iDeviceNodes2.GetProperty("IsDeviceInExperiment", out oDeviceInExperiment);
                            toHandle.ExperimentState = (int)oDeviceInExperiment;
                        }
                        iDeviceNodes2 = null;

                        object oFontStyle = null;
                        iDeviceNodes.GetNodeAttribute(
                                toHandle.NodeType,              // Name of the node
                                (int)NodeAttributes.eFontStyle, // Id. of attribute
                                ref oFontStyle);                // Value of the attribute
                        if (oFontStyle != null)
                        {
                            toHandle.FontStyle = (int)oFontStyle;
                        }
                        else
						{
                            toHandle.FontStyle = 0;
                        }

                        object oFontColor = null;
                        iDeviceNodes.GetNodeAttribute(
                                toHandle.NodeType,               // Name of the node
                                (int)NodeAttributes.eFontColor,  // Id. of attribute
                                ref oFontColor);                 // Value of the attribute
                        if (oFontColor != null)
                        {
                            if ((int)oFontColor == -1)
                            {
                                int iColorR = SystemColors.WindowText.R * 65536;
                                int iColorG = SystemColors.WindowText.G * 256;
                                int iColorB = SystemColors.WindowText.B;
                                int iColor = iColorR + iColorG + iColorB;
                                toHandle.FontColor = iColor;
                            }
                            else
							{
                                toHandle.FontColor = (int)oFontColor;
                            }
                        }
                        else
						{
                            int iColorR = SystemColors.WindowText.R * 65536;
                            int iColorG = SystemColors.WindowText.G * 256;
                            int iColorB = SystemColors.WindowText.B;
                            int iColor = iColorR + iColorG + iColorB;
                            toHandle.FontColor = iColor;
                        }

                        object oTooltip = null;
                        iDeviceNodes.GetNodeAttribute(
                            toHandle.NodeType,                // Name of the node
                            (int)NodeAttributes.eNodeToolTip, // Id. of attribute
                            ref oTooltip);                    // Value of the attribute
                        if (oTooltip != null)
                        {
                            toHandle.Tooltip = oTooltip as string;
                        }
                        else
						{
                            toHandle.Tooltip = "";
                        }
                    }

                    if (toHandle != null)
                    {
                        if (controlChilds && toHandle.ConnectedDevices != null)
                        {
                            if (toHandle.ConnectedDevices.Count != 0)
                            {
                                // search backwards because of removing
                                for (int i = toHandle.ConnectedDevices.Count - 1; 0 <= i; --i)
                                {
                                    INavigatorNodes child =
                                        toHandle.ConnectedDevices[i].DeviceNode as INavigatorNodes;

                                    if (null != child)
                                    {
                                        string nodeText = "";
                                        child.GetNodeText(
                                            toHandle.ConnectedDevices[i].NodeType,
                                            out nodeText);

                                        // An empty text from the device means the node no longer
                                        // exists there.
                                        if (string.IsNullOrEmpty(nodeText))
                                        {
                                            string nodeType =
                                                toHandle.ConnectedDevices[i].NodeType;
                                            string nodeName =
                                                toHandle.ConnectedDevices[i].NodeDisplayName;

                                            string parentNodeType =
                                                toHandle.ConnectedDevices[i].Parent.NodeType;
                                            string parentNodeName =
                                                toHandle.ConnectedDevices[i].Parent.NodeDisplayName;
                                            PlatformNavigatorModuleNode removedNode =
                                                toHandle.ConnectedDevices[i];

                                            RemoveNode(nodeType, nodeName,
                                                parentNodeType, parentNodeName,
                                                child, i);

                                            // RemoveNode may already have taken the child out of
                                            // this list, so RemoveAt runs only while the child is
                                            // still at that index.
                                            if (i < toHandle.ConnectedDevices.Count &&
                                                toHandle.ConnectedDevices[i] == removedNode)
                                            {
                                                toHandle.ConnectedDevices.RemoveAt(i);
                                            }
                                        }
                                        else
										{
                                            Update(toHandle.ConnectedDevices[i],
                                                controlChilds);
                                        }
                                        child = null;
                                    }
                                }
                            }

                            if (iDeviceNodes != null)
                            {
                                long iIndex = 0;
                                string nNodeName = "";
                                Collection<string> searchList = new Collection<string>();

                                // add new nodes

                                // fill parameters
                                PlatformNavigatorModuleNode parent = toHandle;

                                // insert first node manually
                                iDeviceNodes.GetFirstSubNode(parent.NodeType, ref iIndex, ref nNodeName);
                                if ((-1 != iIndex) && (!string.IsNullOrEmpty(nNodeName)))
                                {
                                    do
                                    {
                                        string nNodeText;
                                        iDeviceNodes.GetNodeText(nNodeName, out nNodeText);

                                        // Looks for the child only below toHandle. A node with the
                                        // same key elsewhere in the tree does not stop the
                                        // insertion.
                                        PlatformNavigatorModuleNode child = FindNode(parent,
                                                nNodeText + "_" + nNodeName);
                                        if (child == null)
                                        {
                                            // Supplies the ancestor path ending in parent's key,
                                            // which AddDevice pops to find the parent.
                                            GenerateSearchList(ref searchList, parent);

                                            // Inserts relative to the host node so that the
                                            // topology lookup can match the full path from the
                                            // root.
                                            InsertNode(nNodeName,
                                                parent.NodeType,
                                                parent.NodeDisplayName,
                                                iDeviceNodes,
                                                searchList,
                                                iIndex, m_HostNode, true);
                                        }

                                        iDeviceNodes.GetNextSubNode(parent.NodeType, ref iIndex, ref nNodeName);
                                    } while (-1 != iIndex && !string.IsNullOrEmpty(nNodeName));
                                }
                            }
                        }
                    }

                    iDeviceNodes = null;
                }
            }
            catch (COMException comEx)
            {
                MessageBox.Show("Exception in function PlatformNavigatorModul::Update" + comEx.Message);
            }
        }

        /// <summary>
        /// Appends the keys from the top ancestor down to searchNode, in the display name + "_" +
        /// type form that FindNodeTopology compares. Entries already in the list are kept.
        /// </summary>
        private void GenerateSearchList(ref Collection<string> searchList,
            PlatformNavigatorModuleNode searchNode)
        {
            if (searchNode != null)
            {
                if (searchNode.Parent != null)
                {
                    GenerateSearchList(ref searchList, searchNode.Parent);
                }
                searchList.Add(searchNode.NodeDisplayName + "_" + searchNode.NodeType);
            }
        }
    }
}
