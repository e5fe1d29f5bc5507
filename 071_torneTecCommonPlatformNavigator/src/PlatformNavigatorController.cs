using System;
using System.Collections.Generic;
using System.Timers;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;

using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.MessageHandler;


namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// platform navigator controller object..
    /// </summary>
    [ComVisible(true)]
    [Guid("4799C0F3-BB72-419e-843C-EC91BCB976CF")]
    [ProgId("torneTec.Common.PlatformNavigator.PlatformNavigatorController.2")]
    public class PlatformNavigatorController : IDisposable, IPlatformNavigator4
    {
        #region members
        private bool myUseProperties = false;               //true, if tree and properties are combined.
        private UserControl m_UserControl;                  // parent control of our platform navigator
        private PlatformNavigatorModule m_PNModule;         // internal data representation
        private SplitContainer myPNSplitter;                // combine tree list and properties
        private Dictionary<int, object> myEventListener;    // container for all event clients..
        private int myListenerCount = 0;                    // event listener cookie
        private PlatformNavigatorTreeList m_PNTreeList;     // tree list..

        IMessageHandler myMsgHandler = null;        // New message handler used for tracing

        private bool isDisposed = false; // To detect redundant calls

        private delegate void NodeUpdater(string name, string text);

        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public PlatformNavigatorController()
        {
            m_PNTreeList = new PlatformNavigatorTreeList();
            m_UserControl = new UserControl();
            m_UserControl.CreateControl();
            m_PNModule = new PlatformNavigatorModule();
            myPNSplitter = new SplitContainer();
            myPNSplitter.Dock = DockStyle.Fill;
            myEventListener = new Dictionary<int, object>();
            // docking of our user control
            m_UserControl.Dock = DockStyle.None;
        }
        public void UseTreeListView(bool useTreeList, bool useProperties)
        {
            myUseProperties = useProperties;
            m_PNTreeList.UsedInConfigurationDesk(useTreeList, myUseProperties);
            m_PNModule.UsedInConfigurationDesk(useTreeList);
        }

        #endregion

        #region members of IPlatformNavigator2

        public void Dispose()
        {
            Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.isDisposed)
            {
                // The flag is set first so that re-entrant calls, and the isDisposed checks in the
                // marshalled update methods, stop at once.
                this.isDisposed = true;

                // If disposing is true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    if (m_PNModule != null)
                        m_PNModule.DestroyModule();
                    // The splitter is disposed here only in combined mode; otherwise it was
                    // detached in Create and is never given a parent.
                    if (myUseProperties && myPNSplitter != null)
                        myPNSplitter.Dispose();
                    if (m_UserControl != null)
                    {
                        m_UserControl.Dispose();
                        m_UserControl = null;
                    }
                    if (m_PNTreeList != null)
                    {
                        m_PNTreeList.Dispose();
                        m_PNTreeList = null;
                    }

                    if(null != myMsgHandler)
                        myMsgHandler = null;
                }
            }
        }

        /// <summary>
        /// creates the platform navigator user control and embbed it 
        /// as child control of the given control.
        /// </summary>
        /// <param name="ctrlParent">Current configuration desk</param>
        /// <param name="msgHandler"> MessageHandler of Configuration Desk</param>
        /// <returns> Control of the container page</returns>
        public object Create([MarshalAs(UnmanagedType.Struct)]object ctrlParent, [MarshalAs(UnmanagedType.IUnknown)]object msgHandler)
        {
            myMsgHandler = MessageHandlerFactory.CreateMessageHandler(6, 1303, "PlatformNavigator");
            m_PNModule.SetMessageHandler(myMsgHandler);

            // The host passes its window handle as an integer in a variant; the cast to int keeps
            // only 32 bits of the handle.
            NativeMethods.SetParent(m_UserControl.Handle, new IntPtr((int)ctrlParent));
            if (myUseProperties)
            {
                // tree list and properties combined..
                // dock the user control into the parent control..
                myPNSplitter.Parent = m_UserControl;
                myPNSplitter.Visible = true;
                // In combined mode the tree fills the left panel and the right panel goes back to
                // the host for its property or action content.
                m_PNTreeList.Create(ctrlParent, m_PNModule, myPNSplitter.Panel1, this);
                m_PNTreeList.SetMessageHandler(myMsgHandler);
                // return the container action pane so that the container actions can be added..
                return myPNSplitter.Panel2;
            }
            else
            {
                // Without properties the splitter is detached and hidden so the tree is hosted
                // straight in the user control.
                myPNSplitter.Parent = null;
                myPNSplitter.Visible = false;
                m_PNTreeList.Create(ctrlParent, m_PNModule, m_UserControl, this);
                m_PNTreeList.SetMessageHandler(myMsgHandler);
                // return the user control..
                return m_UserControl;
            }
        }
        /// <summary>
        /// this method is used to set the size of the user control and it's splitter..
        /// </summary>
        /// <param name="cx">size of the width</param>
        /// <param name="cy">size of the height</param>
        public void SetContentSize(int cx, int cy)
        {
            // The tree gets half the width but never less than the splitter's minimum for Panel1;
            // for example cx = 400 gives 200, while cx = 30 with a minimum of 25 gives 25, not 15.
            int dist = cx / 2;
            if (dist < myPNSplitter.Panel1MinSize)
            {
                dist = myPNSplitter.Panel1MinSize;
            }
            if (myUseProperties)
                m_PNTreeList.SetContentSize(dist, cy);
            else
                // positioning and size will done by the resize user control..
                m_PNTreeList.SetContentSize(cx, cy);
            // The splitter distance is set in both modes, even when the splitter is hidden.
            myPNSplitter.SplitterDistance = dist;
        }
        /// <summary>
        /// refreshes properties for the property client
        /// </summary>
        /// <param name="node">The (new) active node that shoul renew its properties</param>
        public void RefreshProperties(PlatformNavigatorModuleNode node)
        {
            try
            {
                if (null != node)
                    if (null != myEventListener)
                    {
                        PlatformNavigatorModuleNode realNode;
                        // The stored node is looked up by search name so that no refresh is sent
                        // for a node that is no longer in the tree; the refresh itself still uses
                        // the passed node's device.
                        realNode = m_PNModule.FindNode(m_PNModule.HostNode, node.SearchNodeName);
                        if (null != realNode)
                        {
                            // there may be several property pages..
                            foreach (int key in myEventListener.Keys)
                            {
                                IPNPropertyPages listener = myEventListener[key] as IPNPropertyPages;
                                if (null != listener)
                                {
                                    object dev;
                                    dev = node.DeviceNode;
                                    listener.RefreshProperties(dev, node.NodeType);
                                }
                            }
                        }
                    }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Informs all event sinks that the client has changed..
        /// The client should use then method PropertyObject to connect with the 
        /// property page..
        /// </summary>
        /// <param name="node">the current node</param>
        /// <param name="events">the events that should be send to the client..</param>
        public void UpdateProperties(PlatformNavigatorModuleNode node, PNEvents events)
        {
            object deviceNode = null;
            if (null != node)
                deviceNode = node.DeviceNode;
            // Selection changes only reach listeners when the tree is combined with properties;
            // CallOnEvent below sends in every mode.
            if (null != myEventListener && myUseProperties)
                // there may be several property pages..
                foreach (int key in myEventListener.Keys)
                {
                    IPNCallBack listener = myEventListener[key] as IPNCallBack;
                    if (null != listener)
                        listener.OnEvent((int)events, deviceNode, null, null);
                }
        }

        /// <summary>
        /// Informs all event sinks that the client has changed..
        /// The client should use then method PropertyObject to connect with the 
        /// property page..
        /// </summary>
        /// <param name="events">event that occurs, see enumeration PNEvents</param>
        /// <param name="arg1">more info parameter 1</param>
        /// <param name="arg2">more info parameter 2</param>
        /// <param name="arg3">more info parameter 3</param>
        public void CallOnEvent(PNEvents events, object arg1, object arg2, object arg3)
        {
            if (null != myEventListener)
                // there may be several property pages..
                foreach (int key in myEventListener.Keys)
                {
                    IPNCallBack listener = myEventListener[key] as IPNCallBack;
                    if (null != listener)
                        listener.OnEvent((int)events, arg1, arg2, arg3);
                }
        }
        /// <summary>
        /// Adds the given device to the current tree structure.
        /// </summary>
        /// <param name="deviceNodes">The device to add</param>
        public void AddDevice([MarshalAs(UnmanagedType.IUnknown)]object deviceNodes)
        {
            // COM callers may come from any thread; the tree is only changed on the thread that
            // owns the user control, and other threads block in Invoke until the call has run
            // there.
            if (isDisposed || !m_UserControl.InvokeRequired)
            {
                // prevent error if the control is in progress of destruction
                if (!isDisposed)
                {
                    // The module is updated before LoadTree so the tree is rebuilt from the new
                    // data.
                    m_PNModule.AddDevice(deviceNodes);
                    m_PNTreeList.LoadTree();
                    deviceNodes = null;
                }
            }
            else
            {
                m_UserControl.Invoke(
                    new Action<object>(AddDevice)
                    , new object[] { deviceNodes }
                    );

            }
        }
        /// <summary>
        /// removes the given device from the current tree structure
        /// </summary>
        /// <param name="deviceNodes">The device to remove</param>
        public void RemoveDevice([MarshalAs(UnmanagedType.IUnknown)]object deviceNodes)
        {
            if (isDisposed || !m_UserControl.InvokeRequired)
            {
                // prevent error if the control is in progress of destruction
                if (!isDisposed)
                {
                    // A null device means clear everything; listeners are then told with
                    // PN_RELEASE_RESOURCES to drop what they hold for removed devices.
                    if (null == deviceNodes)
                    {
                        m_PNModule.RemoveAll();
                        // UpdateProperties only notifies when properties are combined with the
                        // tree, so in tree-only mode this event is not sent.
                        UpdateProperties(null, PNEvents.PN_RELEASE_RESOURCES);
                    }
                    else
                    {
                        m_PNModule.RemoveDevice(deviceNodes);
                    }
                    m_PNTreeList.LoadTree();
                    deviceNodes = null;
                }
            }
            else
            {
                m_UserControl.Invoke(
                    new Action<object>(RemoveDevice)
                    , new object[] { deviceNodes }
                    );

            }
        }

        public void SetFocus()
        {
            if (isDisposed || !m_UserControl.InvokeRequired)
            {
                // prevent error if the control is in progress of destruction
                if (!isDisposed)
                {
                    m_PNTreeList.SetFocus();
                }
            }
            else
            {
                m_UserControl.Invoke(
                    (MethodInvoker)delegate { SetFocus(); }
                    );
            }
        }
        
        public void AddParent([MarshalAs(UnmanagedType.IUnknown)]object deviceParent)
        {
            // No thread marshalling here, unlike AddDevice, so this has to be called on the
            // control's thread.
            m_PNModule.AddParent(deviceParent);
            deviceParent = null;
        }

        /// <summary>
        /// handles context menu
        /// </summary>
        /// <param name="width">x-position of mouse</param>
        /// <param name="height">y-position of mouse</param>
        /// <param name="useMouseCoordinates">flag if the coordinates are mouse coordinates</param>
        /// <returns>true if the context actions were handled</returns>
        public bool ShowContext(int width, int height, bool useMouseCoordinates)
        {
            return m_PNTreeList.HandleContext(new Point(width, height), useMouseCoordinates);
        }
        /// <summary>
        /// updates the complete tree, the tree will be rebuild
        /// </summary>
        public void UpdateTree()
        {
            if (isDisposed || !m_UserControl.InvokeRequired)
            {
                // prevent error if the control is in progress of destruction
                if (!isDisposed)
                {
                    // The module data is refreshed from the host node down before the tree view is
                    // rebuilt, and the expand state is then taken from the live tree instead of
                    // the stored one.
                    m_PNModule.Update(m_PNModule.HostNode, true);
                    m_PNTreeList.UpdateTree();
                    UseStoredExpandState(false);
                }
            }
            else
            {
                m_UserControl.Invoke(
                    (MethodInvoker)delegate { UpdateTree(); }
                    );
            }

        }
        /// <summary>
        /// nachdem man zu einem bestimmten ZeitPunkt diese funktion 
        /// aufgerufen hat, braucht man die funktion update tree nicht 
        /// mehr aufzuruefen
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public void UpdateNode(string name, string text)
        {
            if (isDisposed || !m_UserControl.InvokeRequired)
            {
                // prevent error if the control is in progress of destruction
                if (!isDisposed)
                {
                    PlatformNavigatorModuleNode node;
                    // The search key here is built as text + "_" + name, so callers must pass the
                    // display name as text and the type as name to match SearchNodeName.
                    node = m_PNModule.FindNode(m_PNModule.HostNode, (text + "_" + name));
                    // FindNode may return null when no node matches; that null is passed on
                    // unchanged to Update and UpdateNode.
                    m_PNModule.Update(node, false);
                    m_PNTreeList.UpdateNode(node, false);
                }
            }
            else
            {
                // The delegate captures name and text itself; the argument array only has to match
                // the NodeUpdater signature.
                m_UserControl.Invoke(
                    (NodeUpdater)delegate { UpdateNode(name, text); }
                    , new object[] { name, text }
                    );
            }

        }

        public string SelectedDeviceName()
        {
            return m_PNTreeList.SelectedDeviceName();
        }

        /// <summary>
        /// Handles a key
        /// </summary>
        /// <param name="key">key to handle</param>
        /// <returns>true if key is handled</returns>
        public bool HandleKey(int key)
        {
            return m_PNTreeList.HandleKey(key);
        }

        public bool IsInEditMode()
        {
            return m_PNTreeList.IsInEditMode();
        }

        /// <summary>
        /// saves the exansion state of the tree list in the 
        /// given file path..
        /// </summary>
        /// <param name="path">file path</param>
        public void SaveExpansionState(string path)
        {
            m_PNTreeList.SaveExpansionState(path);
        }
        /// <summary>
        /// restores the exansion state of the tree list from the 
        /// given file path
        /// </summary>
        /// <param name="path">file path</param>
        public void RestoreExpansionState(string path)
        {
            m_PNTreeList.RestoreExpansionState(path);
        }

        public void UseStoredExpandState(bool useStored)
        {
            m_PNTreeList.UseStoredExpandState(useStored);
        }
        public int ResizeUserControl(int cx, int cy, int offset)
        {
            int width;
            // A width of -1 keeps the current width and changes only the height and vertical
            // offset.
            if (-1 == cx)
                cx = m_UserControl.Size.Width;
            m_UserControl.Size = new Size(cx, cy);
            // The control is always placed at the left edge, moved down by offset, and the width
            // used is returned.
            m_UserControl.Location = new Point(0, offset);

            // hier die neue Darsteillungsgroesse zurueck geben..
            width = cx;
            return width;
        }

        public void PropertyObject([MarshalAs(UnmanagedType.IUnknown)]object properties)
        {
            if (null != properties)
            {
                // find next key..
                do
                {
                    // Cookies only grow and skip any key still in use, so a cookie freed by
                    // RemoveEventListener is never handed out again while the counter is below
                    // overflow.
                    myListenerCount++;
                }
                while (myEventListener.ContainsKey(myListenerCount));
                myEventListener.Add(myListenerCount, properties);
                properties = null;
            }
        }
        /// <summary>
        /// sets the image list.
        /// </summary>
        /// <param name="bitmap">must be a PNImagalist object..</param>
        /// <param name="isStateList">flag if the given image list is an state image list..</param>
        public void SetImageList([MarshalAs(UnmanagedType.Struct)]object bitmap, bool isStateList)
        {
            if (null != bitmap)
                m_PNTreeList.SetImageList(bitmap, isStateList);
        }
        /// <summary>
        /// adds the given columns collection to the visible columns
        /// </summary>
        /// <param name="columns">column collection</param>
        public void AddVisibleColumns(long columns)
        {
            m_PNTreeList.AddVisibleColumns(columns);
        }
        /// <summary>
        /// removes the given columns collection from the visible columns
        /// </summary>
        /// <param name="columns"></param>
        public void RemoveVisibleColumns(long columns)
        {
            m_PNTreeList.RemoveVisibleColumns(columns);
        }
        /// <summary>
        /// register to receive client events, some events can be asked as 
        /// event, some are in use as function return types...
        /// add also link to IPNPropertyPage...
        /// </summary>
        /// <param name="listener">the event listener.. has to inherit from IPNCallback..</param>
        /// <returns>the client cookie, needed to unregister from event listening..</returns>
        public int AddEventListener([MarshalAs(UnmanagedType.IUnknown)]object listener)
        {
            if (null != listener)
            {
                // find next key..
                do
                {
                    // Shares the counter with PropertyObject, so property objects and callback
                    // listeners never get the same cookie.
                    myListenerCount++;
                }
                while (myEventListener.ContainsKey(myListenerCount));
                myEventListener.Add(myListenerCount, listener);
                listener = null;
                return myListenerCount;
            }
            // -1 marks a null listener; RemoveEventListener rejects negative cookies, so passing
            // it back is harmless.
            return -1;
        }
        /// <summary>
        /// remove event listener 
        /// </summary>
        /// <param name="cookie">The cookie from the add event listener</param>
        /// <returns></returns>
        public bool RemoveEventListener(int cookie)
        {
            // Negative or unknown cookies return false instead of touching the dictionary.
            if (0 > cookie || false == myEventListener.ContainsKey(cookie))
                return false;

            return myEventListener.Remove(cookie);
        }
        /// <summary>
        /// Cleans up platform navigator module
        /// </summary>
        /// <returns></returns>
        public bool DestroyPlatformNavigator()
        {
            this.Dispose();
            return true;
        }
        public void SelectDevice(string nodeName, string nodeText)
        {
            m_PNTreeList.SelectDevice(nodeName, nodeText);
        }
        public string SelectedDevice(out string nodeText)
        {
            string[] retVal = m_PNTreeList.SelectedDevice();
            // The tree list returns the text at index 0 and the name at index 1; the name is the
            // return value.
            nodeText = retVal[0];
            return retVal[1];
        }

        #endregion

        #region members of IPlatformNavigator3

        public void SetTreeListStyle(string style)
        {
            m_PNTreeList.SetTreeListStyle(style);
        }

        public void SetDefaultContextMenuEntry(string defaultEntry)
        {
            m_PNTreeList.SetDefaultContextMenuEntry(defaultEntry);
        }

        #endregion

        #region members of IPlatformNavigator4

        public void SetImageListByObject(object imageList, string columnName)
        {
            m_PNTreeList.SetImageListByObject(imageList, columnName);
        }

        #endregion
    }

    public class PlatformNavigatorModuleNode
    {
        #region constructor / destructor
        public PlatformNavigatorModuleNode()
        {
            m_strNodeType = "";
            m_strNodeSearchName = "";
            m_strNodeDisplayName = "";
            m_strNodeToolTip = "";
            // Default image index 32 applies until the node is given its own image; overlay and id
            // start at -1 to mean none set.
            m_iNodeImage = 32;
            m_iOverlay = -1;
            m_iNodeId = -1;
            m_ConnectedDevices = new Collection<PlatformNavigatorModuleNode>();
        }
        #endregion

        #region access operations
        /// <summary>
        /// add a new client as connected client..
        /// </summary>
        /// <param name="newNode"></param>
        public void Add(PlatformNavigatorModuleNode newNode)
        {
            m_ConnectedDevices.Add(newNode);
        }
        /// <summary>
        /// remove a client..
        /// </summary>
        /// <param name="newNode"></param>
        public void Remove(PlatformNavigatorModuleNode newNode)
        {
            m_ConnectedDevices.Remove(newNode);
        }
        /// <summary>
        /// removes all subnodes from the given node
        /// </summary>
        /// <param name="newNode"></param>
        public void RemoveAll(PlatformNavigatorModuleNode newNode)
        {
            if (null != newNode && null != newNode.ConnectedDevices)
            {
                int count = newNode.ConnectedDevices.Count;
                // Walks the children from the last index down because each pass removes the child
                // at i; counting up would skip the entry that shifts into the removed slot.
                for (int i = (count - 1); 0 <= i; i--)
                {
                    PlatformNavigatorModuleNode tmpNode;
                    tmpNode = newNode.m_ConnectedDevices[i];
                    // Recurses first so every grandchild is detached and counted off before its
                    // own parent is cleared and removed.
                    RemoveAll(tmpNode);
                    // DAS68KState count the Devices correctly...
                    if (tmpNode.NodeType.Length >= "Device".Length)
                        if (tmpNode.NodeType.Substring(0, "Device".Length) == "Device")
                        {
                            //node ist vom Typ Device
                            newNode.HasDevices--;
                            PlatformNavigatorModuleNode tmpParent;
                            tmpParent = newNode.Parent;

                            // Each removed device lowers the count on this node and on every
                            // ancestor up to the root, so every level's HasDevices stays equal to
                            // the devices below it.
                            while (null != tmpParent)
                            {
                                tmpParent.HasDevices--;
                                tmpParent = tmpParent.Parent;
                            }
                        }
                    if (null != tmpNode.DeviceNode)
                        tmpNode.DeviceNode = null;
                    // The detached node is reset to sentinel values (-1 counts and image, empty
                    // names) so any code still holding it does not see it as a live device.
                    tmpNode.HasDevices = -1;
                    tmpNode.NodeImage = -1;
                    tmpNode.Overlay = -1;
                    tmpNode.ExperimentState = 0;
                    tmpNode.Parent = null;
                    // Setting NodeDisplayName and NodeType to empty also reduces SearchNodeName to
                    // "_", so FindNode by a real search name can no longer match this node.
                    tmpNode.NodeDisplayName = "";
                    tmpNode.NodeType = "";
                    newNode.Remove(tmpNode);
                }
            }
        }
        #endregion
        #region access methods
        /// <summary>
        /// type of the node
        /// </summary>
        public string NodeType
        {
            get
            {
                return m_strNodeType;
            }
            set
            {
                m_strNodeType = value;
                // SearchNodeName is always rebuilt as display name, "_", type, so both setters
                // must refresh it; for example display "DS1006" with type "Device" gives
                // "DS1006_Device".
                m_strNodeSearchName = m_strNodeDisplayName + "_" + m_strNodeType;
            }
        }
        /// <summary>
        /// name of the node for searching..
        /// </summary>
        public string SearchNodeName
        {
            get
            {
                return m_strNodeSearchName;
            }
        }
        /// <summary>
        /// name the node will be displayed..
        /// </summary>
        public string NodeDisplayName
        {
            get
            {
                return m_strNodeDisplayName;
            }
            set
            {
                m_strNodeDisplayName = value;
                // Same rule as in the NodeType setter, because either part may be set first.
                m_strNodeSearchName = m_strNodeDisplayName + "_" + m_strNodeType;
            }
        }
        /// <summary>
        /// internal device node..
        /// </summary>
        public object DeviceNode
        {
            get
            {
                return m_DeviceNode;
            }
            set
            {
                m_DeviceNode = value;
            }
        }
        /// <summary>
        /// all connected devices of this node
        /// </summary>
        public Collection<PlatformNavigatorModuleNode> ConnectedDevices
        {
            get
            {
                return m_ConnectedDevices;
            }
        }
        /// <summary>
        /// the parent of this device
        /// </summary>
        public PlatformNavigatorModuleNode Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }
        /// <summary>
        /// indicator if the node has connected devices
        /// </summary>
        public int HasDevices
        {
            get
            {
                return m_HasDevices;
            }
            set
            {
                m_HasDevices = value;
            }
        }
        /// <summary>
        /// the image number of this node
        /// </summary>
        public int NodeImage
        {
            get
            {
                return m_iNodeImage;
            }
            set
            {
                m_iNodeImage = value;
            }
        }
        /// <summary>
        /// the overlay number of this node..
        /// </summary>
        public int Overlay
        {
            get
            {
                return m_iOverlay;
            }
            set
            {
                m_iOverlay = value;
            }
        }
        /// <summary>
        /// the experiment state of this node
        /// </summary>
        public int ExperimentState
        {
            get
            {
                return m_iExperiment;
            }
            set
            {
                m_iExperiment = value;
            }
        }
        /// <summary>
        /// the font style of this node
        /// </summary>
        public long FontStyle
        {
            get
            {
                return m_lFontStyle;
            }
            set
            {
                m_lFontStyle = value;
            }
        }
        /// <summary>
        /// the font color of this node..
        /// </summary>
        public int FontColor
        {
            get
            {
                return m_iFontColor;
            }
            set
            {
                m_iFontColor = value;
            }
        }
        /// <summary>
        /// the tooltip of this node
        /// </summary>
        public string Tooltip
        {
            get
            {
                return m_strNodeToolTip;
            }
            set
            {
                m_strNodeToolTip = value;
            }
        }

        public int NodeId
        {
            get
            {
                return m_iNodeId;
            }
            set
            {
                m_iNodeId = value;
            }
        }
        #endregion

        #region data members
        private string m_strNodeType;                                               // type of node..
        private string m_strNodeSearchName;                                         // search name of the node
        private string m_strNodeDisplayName;                                        // name the node will be displayed
        private string m_strNodeToolTip;                                            // tooltip used for the node
        private int m_iNodeImage;                                                   // image number
        private int m_iOverlay;                                                     // overlay number
        private int m_iExperiment;                                                  // experiment state
        private int m_iNodeId;                                                      // unique id of the node
        private int m_iFontColor;                                                   // node color..
        private int m_HasDevices;                                                   // indicator that this node has devices.
        private long m_lFontStyle;                                                  // node font style
        private object m_DeviceNode;                                                // real device node
        private Collection<PlatformNavigatorModuleNode> m_ConnectedDevices;         // connected devices..
        private PlatformNavigatorModuleNode m_Parent;                               // parent node
        #endregion
    }
};
