using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.PlatformNavigator.Properties;
using torneTec.Common.PlatformNavigator.Messages;
using torneTec.Common.MessageHandler;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Controls the behavior of a TreeList which shows all AXL access nodes of a platform.
    /// </summary>
    public class PlatformNavigatorTreeList : IDisposable
    {
		#region internal helper structures
        private const string DS_SubDevice = "SubDevice";
        #endregion

        #region Class-wide constants
		/// string constants for the TreeListNodeView columns
		const string s_Column_UniqueName = "UniqueName";
		private DevExpress.XtraTreeList.TreeList myTreeControl = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColDeviceName = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColDeviceType = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColActivate = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColOverlay = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColFontStyle = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColFontColor = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColExperiment = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColUniqueName = null;
		private DevExpress.XtraTreeList.TreeList myCompareTree = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn myColExpandState = null;
		private bool myUseStoredExpansion = false;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit myItemCheckEdit = null;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit myItemPictureEdit = null;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit myItemPictureExperiment = null;
		private System.Windows.Forms.ImageList myImagelistTree = null;
		private System.Windows.Forms.ImageList myImagelistStates = null;
		private System.Windows.Forms.ImageList myImagelistExperiment = null;
		private PlatformNavigatorController myPNController = null;
		private PlatformNavigatorModule myPNModule = null;
		private System.Windows.Forms.ToolTip myShownToolTip = null;
		private DeviceContextMenu myContextMenu = null;
		private System.Windows.Forms.Label myFilterLable = null;
		private IntPtr myParentHandle;
		private int myLableSize = 16;
		private DevExpress.XtraTreeList.Nodes.TreeListNode myLastHitNode = null;
		private bool myCallListener = true;
		private bool myUseConfigurationDesk = true;
		private bool myShowPropertyPages = true;
		private delegate void PlNavExpand(bool state);
		private delegate void PlNavSelectNode(string nodeName, string nodeText);
		private delegate string[] PlNavSelectedNode();
		private IMessageHandler myMsgHandler = null;
		private string myDefaultEntry = "";
		#endregion

		private bool myIgnoreExpansion = false;
        #region Class main functions construction, initialisation and handling

        /// <summary>
        /// Creates the PlatformNavigatorTreeList instance, initializes all needed properties and their links via the tree facility.
        /// </summary>
        public PlatformNavigatorTreeList()
        {
            myTreeControl = new DevExpress.XtraTreeList.TreeList();
            myTreeControl.CreateControl();
            myCompareTree = new DevExpress.XtraTreeList.TreeList();

            #region Instancing of all needed assemblies
            myColDeviceName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColDeviceType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColActivate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColOverlay = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColExperiment = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColFontStyle = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColFontColor = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColExpandState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myColUniqueName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            myItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            myItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            myItemPictureExperiment = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            myShownToolTip = new System.Windows.Forms.ToolTip();
			myShownToolTip.Active = true;
			myShownToolTip.ShowAlways = true;
			myShownToolTip.InitialDelay = 0;
			myContextMenu = new DeviceContextMenu();
            #endregion Instancing of all needed assemblies

            #region Begin Initialisation
            myTreeControl.BeginInit();
            #endregion Begin Initialisation

            #region Setting Defaults
            myTreeControl.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name,
                System.Drawing.SystemFonts.DefaultFont.Size, System.Drawing.FontStyle.Bold);
            myTreeControl.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.myColDeviceName,
            this.myColDeviceType, 
            this.myColUniqueName,
            this.myColActivate,
            this.myColOverlay,
            this.myColExperiment,
            this.myColFontStyle,
            this.myColFontColor});
			myCompareTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.myColDeviceName,
			this.myColDeviceType,
			this.myColUniqueName,
			this.myColExpandState});
			myTreeControl.Location = new System.Drawing.Point(0, 0);
            myTreeControl.TabIndex = 0;
            myTreeControl.OptionsView.AutoWidth = false;
            myTreeControl.BestFitVisibleOnly = true;
            myTreeControl.Dock = DockStyle.Fill;
            myTreeControl.RowHeight = 20;
            myTreeControl.OptionsBehavior.AutoFocusNewNode = true;
            myTreeControl.OptionsBehavior.AutoMoveRowFocus = true;
            myTreeControl.OptionsSelection.EnableAppearanceFocusedCell = false;
            myTreeControl.OptionsView.ShowIndicator = false;
            myTreeControl.OptionsBehavior.Editable = true;
            myTreeControl.LookAndFeel.UseDefaultLookAndFeel = false;
            myTreeControl.LookAndFeel.UseWindowsXPTheme = true;
            myTreeControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            myTreeControl.AllowDrop = false;
            this.myTreeControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.myItemCheckEdit,
            this.myItemPictureEdit,
            this.myItemPictureExperiment});
            myTreeControl.OptionsView.ShowVertLines = false;
            myTreeControl.OptionsView.ShowHorzLines = false;
            myTreeControl.OptionsSelection.EnableAppearanceFocusedRow = true;
            myTreeControl.OptionsBehavior.AutoNodeHeight = false;
            myTreeControl.OptionsBehavior.AutoSelectAllInEditor = false;
            myTreeControl.OptionsBehavior.ShowToolTips = false; // since we use our own tooltip
            myTreeControl.OptionsBehavior.AutoChangeParent = false; // we do not want to allow automated drag
            myTreeControl.OptionsBehavior.CloseEditorOnLostFocus = false;
            myTreeControl.OptionsBehavior.KeepSelectedOnClick = false;
            myTreeControl.OptionsBehavior.ResizeNodes = false;
            myTreeControl.OptionsBehavior.SmartMouseHover = false;
            myTreeControl.OptionsMenu.EnableColumnMenu = true; // user can specify the visible columns in context menu
            //
            // myColDeviceName
            //
        
            this.myColDeviceName.Caption = Resources.IDS_COLNAME;
            this.myColDeviceName.Name = "Name";
            this.myColDeviceName.VisibleIndex = 0;
            this.myColDeviceName.FieldName = Resources.IDS_COLNAME;
            this.myColDeviceName.MinWidth = 27;
            this.myColDeviceName.Width = 82;
            this.myColDeviceName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.myColDeviceName.OptionsColumn.ShowInCustomizationForm = false;
            this.myColDeviceName.OptionsColumn.AllowSort = false;
            //
            // myColActivate
            //
            this.myColActivate.Caption = Resources.IDS_COLACTIVATE;
            this.myColActivate.FieldName = Resources.IDS_COLACTIVATE;
            this.myColActivate.Name = "Activate";
            this.myColActivate.VisibleIndex = 2;
            this.myColActivate.ColumnEdit = this.myItemCheckEdit;
            this.myColActivate.Width = 82;
            this.myColActivate.OptionsColumn.AllowMoveToCustomizationForm = true;
            this.myColActivate.OptionsColumn.ShowInCustomizationForm = true;
            this.myColActivate.OptionsColumn.AllowSort = false;
            //
            // myItemCheckEdit
            //
            this.myItemCheckEdit.AutoHeight = false;
            this.myItemCheckEdit.AllowGrayed = true;
            this.myItemCheckEdit.Name = Resources.IDS_COLACTIVATE;
            this.myItemCheckEdit.Caption = "";
            myItemCheckEdit.ValueChecked = CheckState.Checked;
            myItemCheckEdit.ValueGrayed = CheckState.Indeterminate;
            myItemCheckEdit.ValueUnchecked = CheckState.Unchecked;
            //
            // myColOverlay
            //         
            this.myColOverlay.Caption = Resources.IDS_COLOVERLAY;
            this.myColOverlay.Name = "State";
            this.myColOverlay.ColumnEdit = this.myItemPictureEdit;
            this.myColOverlay.VisibleIndex = 1;
            this.myColOverlay.OptionsColumn.AllowMoveToCustomizationForm = true;
            this.myColOverlay.OptionsColumn.ShowInCustomizationForm = true;
            this.myColOverlay.OptionsColumn.AllowSort = false;
            //
            // myItemPictureEdit
            //      
            this.myItemPictureEdit.Name = Resources.IDS_COLOVERLAY;
            this.myItemPictureEdit.PictureAlignment = ContentAlignment.MiddleLeft;
            //
            // myColExperiment
            //            
            myColExperiment.Caption = Resources.IDS_COLEXPERIMENT;
            this.myColExperiment.ColumnEdit = this.myItemPictureExperiment;
            this.myColExperiment.Name = "Membership";
            this.myColExperiment.VisibleIndex = 3;
            this.myColExperiment.OptionsColumn.AllowMoveToCustomizationForm = true;
            this.myColExperiment.OptionsColumn.ShowInCustomizationForm = true;
            this.myColExperiment.OptionsColumn.AllowSort = false;
            //
            // myItemPictureExperiment
            //
            myItemPictureExperiment.Name = Resources.IDS_COLEXPERIMENT;
            myItemPictureExperiment.PictureAlignment = ContentAlignment.MiddleCenter;
            //
            // myColDeviceType
            //
            this.myColDeviceType.Caption = Resources.IDS_COLTYPE;
            this.myColDeviceType.Name = "Node Type";
            this.myColDeviceType.VisibleIndex = -1;
            this.myColDeviceType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.myColDeviceType.OptionsColumn.ShowInCustomizationForm = false;
            this.myColDeviceType.OptionsColumn.AllowSort = false;
            //
            // myColFontStyle
            //
            this.myColFontStyle.Caption = Resources.IDS_COLSTYLE;
            this.myColFontStyle.Name = "Font Style";
            this.myColFontStyle.VisibleIndex = -1;
            this.myColFontStyle.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.myColFontStyle.OptionsColumn.ShowInCustomizationForm = false;
            this.myColFontStyle.OptionsColumn.AllowSort = false;
            //
            // myColFontColor
            //
            this.myColFontColor.Caption = Resources.IDS_COLCOLOR;
            this.myColFontColor.Name = "Font Color";
            this.myColFontColor.VisibleIndex = -1;
            this.myColFontColor.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.myColFontColor.OptionsColumn.ShowInCustomizationForm = false;
            this.myColFontColor.OptionsColumn.AllowSort = false;
            //
            // myColExpandState
            //
            this.myColExpandState.Caption = Resources.IDS_COLEXPAND;
            this.myColExpandState.Name = "Expanded";
            this.myColExpandState.VisibleIndex = -1;
            this.myColExpandState.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.myColExpandState.OptionsColumn.ShowInCustomizationForm = false;
            this.myColExpandState.OptionsColumn.AllowSort = false;

			// 
			// myColUniqueName
			// 
			this.myColUniqueName.Caption = s_Column_UniqueName;
			this.myColUniqueName.Name = "Unique Name";
			this.myColUniqueName.VisibleIndex = -1;
			this.myColUniqueName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.myColUniqueName.OptionsColumn.ShowInCustomizationForm = false;
			this.myColUniqueName.OptionsColumn.AllowSort = false;

			myCompareTree.Visible = false;
			myTreeControl.Visible = true;
			#endregion Setting defaults

			#region End Initialisation
			myTreeControl.EndInit();
            #endregion End Initialisation
        }

        /// <summary>
        /// Creates the PlatformNavigatorTreeList instance, initializes all needed properties and
        /// their links via the tree facility.
        /// </summary>
        /// <param name="ctrlParent">
        /// The native handle of the parent window.
        /// </param>
        /// <param name="pnModule">
        /// The calling module, which has to store the handshake.
        /// </param>
        /// <param name="pnControl">
        /// The user control used to handle the PlatformNavigator.
        /// </param>
        /// <param name="pnController">
        /// The controller of the PlatformNavigator.
        /// </param>
        /// <returns>
        /// A boolean value indicating if all initialization steps works like desired (TRUE)
        /// or at least one failed (FALSE).
        /// </returns>
        public bool Create(object ctrlParent, PlatformNavigatorModule pnModule, Control pnControl, PlatformNavigatorController pnController)
        {
            myTreeControl.BeginInit();
            // The handle arrives boxed as an int, so this cast works only for 32-bit handle
            // values.
            myParentHandle = (IntPtr)(int)ctrlParent;

            myTreeControl.Parent = pnControl;
            myPNController = pnController;
			myLastHitNode = null;
			myShownToolTip.AutoPopDelay = 5000;
			myShownToolTip.InitialDelay = 1000;
			myShownToolTip.ReshowDelay = 500;
			myTreeControl.Visible = true;

			myPNModule = pnModule;

            InitImageList();
            myTreeControl.SelectImageList = myImagelistTree;
            myTreeControl.StateImageList = myImagelistStates;
            // The column keys are resource strings, so Resources.IDS_* must equal the FieldName or
            // Caption values set in the constructor.
            myTreeControl.Columns[Resources.IDS_COLOVERLAY].ImageAlignment = StringAlignment.Near;

            LoadTree();

            // now the tree is filled an we can remove editability in the main tree
            myTreeControl.Columns[Resources.IDS_COLNAME].OptionsColumn.AllowEdit = false;
            myTreeControl.Columns[Resources.IDS_COLACTIVATE].OptionsColumn.AllowEdit = false;
            myTreeControl.Columns[Resources.IDS_COLOVERLAY].OptionsColumn.AllowEdit = false;
            myTreeControl.Columns[Resources.IDS_COLEXPERIMENT].OptionsColumn.AllowEdit = false;

            // set special position for the columns

			myTreeControl.Columns[Resources.IDS_COLTYPE].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
			myTreeControl.Columns[Resources.IDS_COLNAME].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;

            // set the events 
            myTreeControl.MouseMove += new MouseEventHandler(TreeControlMouseMove);

			// TreeCells styling
			myTreeControl.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(NodeCellStyle);

            // CheckBox styling -> disable on parent nodes
            myTreeControl.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(CustomDrawNodeCell);
            myTreeControl.ShowingEditor += new System.ComponentModel.CancelEventHandler(ShowingEditor);

			// Key events
			myTreeControl.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDown);

			// double click event
			myTreeControl.DoubleClick += new System.EventHandler(DoubleClick);

			// all mouse events should be handled inside MouseDownEvent
			myTreeControl.MouseDown += new System.Windows.Forms.MouseEventHandler(MouseDown);

			// expansion events
			myTreeControl.AfterExpand += new NodeEventHandler(AfterExpand);
			myTreeControl.AfterCollapse += new NodeEventHandler(AfterCollapse);
			myTreeControl.FocusedNodeChanged += new FocusedNodeChangedEventHandler(FocusedNodeChanged);

			// Gotfocus Event
			myTreeControl.GotFocus += new EventHandler(GotFocus);

            // Get Event if Color is changed to update TreeContent with new defaults
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);

            // Special Columns for ConfigurationDesk are hide
            if (myUseConfigurationDesk)
            {
                if (myPNController != null)
                {
                    // The 4 is a column-visibility bit mask passed to the controller.
                    myPNController.RemoveVisibleColumns(4);
                }
            }
            else
            {
                if (myTreeControl != null)
                {
                    myTreeControl.StateImageList = null;
                }
            }

            SetAccessibleNames();

            myTreeControl.EndInit();

            return true;
        }


        #endregion Class main functions

        #region Class tool and helper functions
        private void SetAccessibleNames()
        {
            myCompareTree.Name = "dsCompareTree";   // not visible
            myCompareTree.AccessibleName = myCompareTree.Name;
            myContextMenu.Name = "dsContextMenu";
            myContextMenu.AccessibleName = myContextMenu.Name;
            myItemCheckEdit.Name = "dsCheckBox";
            myItemCheckEdit.AccessibleName = myItemCheckEdit.Name;
            myItemPictureEdit.Name = "dsPictureEdit";
            myItemPictureEdit.AccessibleName = myItemPictureEdit.Name;
            myItemPictureExperiment.Name = "dsPictureExperiment";
            myItemPictureExperiment.AccessibleName = myItemPictureExperiment.Name;
			myTreeControl.Name = "dsTreeListView";
            myTreeControl.AccessibleName = myTreeControl.Name;
        }

		private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Only color changes rebuild the tooltip and redraw the tree, so the node colors pick
            // up the new system defaults.
            if (e.Category == UserPreferenceCategory.Color)
            {
                myShownToolTip.Dispose();
                myShownToolTip = new System.Windows.Forms.ToolTip();
                myShownToolTip.Active = true;
                myShownToolTip.ShowAlways = true;
                myShownToolTip.InitialDelay = 0;
                myShownToolTip.AutoPopDelay = 5000;
                myShownToolTip.InitialDelay = 1000;
                myShownToolTip.ReshowDelay = 500;
                myPNController.UpdateTree();
            }
        }


        private void GotFocus(object sender, EventArgs e)
		{
			if (myCallListener)
			{
				if (myPNModule == null || myTreeControl == null || myTreeControl.FocusedNode == null)
					return;

				// why another getnode? The focused node will not store the platform navigator node
				PlatformNavigatorModuleNode pnNode = myPNModule.FindNodeById(myPNModule.HostNode, myTreeControl.FocusedNode.Id);

				if (myPNController != null)
				{
					myPNController.RefreshProperties(pnNode);
				}
			}
		}

        /// <summary>
        /// sets the initialization data of the message handler (under VIBM it can not be done with the constructor)
        /// </summary>
        /// <param name="msgWrapper">native imessagehandler data</param>
        public void SetMessageHandler(object msgWrapper)
        {
            myMsgHandler = msgWrapper as IMessageHandler;
        }

        // "overrides" of the TreeList control, to ensure SelectionChanged
        private void FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (myCallListener)
            {
                if (myPNModule == null || myTreeControl == null || myTreeControl.FocusedNode == null)
                    return;
				// why another getnode? The focused node will not store the platform navigator node
				PlatformNavigatorModuleNode pnNode = myPNModule.FindNodeById(myPNModule.HostNode, myTreeControl.FocusedNode.Id);

                if (myPNController != null)
                {
                    myPNController.RefreshProperties(pnNode);
                }
            }
        }

        /// <summary>
        ///  indicates if the platformnavigator instance is used in configurationdesk or standalone (it has some consequences in treatment of ini-file)
        /// </summary>
        /// <param name="useConfigurationDesk">boolean</param>
        public void UsedInConfigurationDesk(bool useConfigurationDesk, bool showPropertyPages)
        {
            myUseConfigurationDesk = useConfigurationDesk;
            myShowPropertyPages = showPropertyPages;

            if (myUseConfigurationDesk)
            {
                myColDeviceName.OptionsColumn.AllowMove = false;
                myColActivate.OptionsColumn.AllowMove = false;
                myColDeviceType.OptionsColumn.AllowMove = false;
                myColExpandState.OptionsColumn.AllowMove = false;
                myColExperiment.OptionsColumn.AllowMove = false;
                myColFontColor.OptionsColumn.AllowMove = false;
                myColFontStyle.OptionsColumn.AllowMove = false;
                myColOverlay.OptionsColumn.AllowMove = false;
                myColUniqueName.OptionsColumn.AllowMove = false;
            }
            else
            {
				myColDeviceName.OptionsColumn.AllowMove = false; // need to ensure 1st column
                myColActivate.OptionsColumn.AllowMove = true;
                myColDeviceType.OptionsColumn.AllowMove = true;
                myColExpandState.OptionsColumn.AllowMove = true;
                myColExperiment.OptionsColumn.AllowMove = true;
                myColFontColor.OptionsColumn.AllowMove = true;
                myColFontStyle.OptionsColumn.AllowMove = true;
                myColOverlay.OptionsColumn.AllowMove = true;
                myColUniqueName.OptionsColumn.AllowMove = true;
            }
        }

        /// <summary>
        /// Sets the windows style of the TreeListView.
        /// </summary>
        /// <param name="newStyle">
        /// The new style of the TreeListView:
        /// Default, XP, Flat, UltraFlat, Style3D or Office2003.
        /// </param>
        public void SetTreeListStyle(string newStyle)
        {
            bool bWindowsXPTheme = false;
            LookAndFeelStyle axStyle = LookAndFeelStyle.Style3D;

            switch (newStyle)
            {
                case "Default":
                    bWindowsXPTheme = true;
                    break;
                case "XP":
                    bWindowsXPTheme = true;
                    break;
                case "Flat":
                    axStyle = LookAndFeelStyle.Flat;
                    break;
                case "UltraFlat":
                    axStyle = LookAndFeelStyle.UltraFlat;
                    break;
                case "Style3D":
                    axStyle = LookAndFeelStyle.Style3D;
                    break;
                case "Office2003":
                    axStyle = LookAndFeelStyle.Office2003;
                    break;
                default:
                    bWindowsXPTheme = true;
                    break;
            }

            myTreeControl.LookAndFeel.Style = axStyle;
            myTreeControl.LookAndFeel.UseWindowsXPTheme = bWindowsXPTheme;
        }
        #endregion Class tool and helper functions

        #region IDisposable Members

        /// <summary>
        /// Function to dispose all native used objects.
        /// </summary>
		public void Dispose()
		{
			// Unsubscribing from SystemEvents is needed because that static event would otherwise
			// keep this instance alive.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if(disposing)
			{
                // Unsubscribe Event Handlers
                myTreeControl.MouseMove -= new MouseEventHandler(TreeControlMouseMove);
                myTreeControl.NodeCellStyle -= new GetCustomNodeCellStyleEventHandler(NodeCellStyle);
                myTreeControl.CustomDrawNodeCell -= new CustomDrawNodeCellEventHandler(CustomDrawNodeCell);
                myTreeControl.ShowingEditor -= new System.ComponentModel.CancelEventHandler(ShowingEditor);
                myTreeControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(KeyDown);
                myTreeControl.DoubleClick -= new System.EventHandler(DoubleClick);
                myTreeControl.MouseDown -= new System.Windows.Forms.MouseEventHandler(MouseDown);
                myTreeControl.AfterExpand -= new NodeEventHandler(AfterExpand);
                myTreeControl.AfterCollapse -= new NodeEventHandler(AfterCollapse);
                myTreeControl.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(FocusedNodeChanged);
                myTreeControl.GotFocus -= new EventHandler(GotFocus);
                SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);

                // dispose objects, which should not live after this class instance dies
                if (myImagelistStates != null)
                {
                    myImagelistStates.Dispose();
                }
                if (myImagelistExperiment != null)
                {
                    myImagelistExperiment.Dispose();
                }
                if (myContextMenu != null)
                {
                    myContextMenu.Dispose();
                }
                if (myFilterLable != null)
                {
                    myFilterLable.Dispose();
                }
                if (myImagelistTree != null)
                {
                    myImagelistTree.Dispose();
                }
                if (myTreeControl != null)
                {
                    myTreeControl.Dispose();
                }
                if (myCompareTree != null)
                {
                    myCompareTree.Dispose();
                }
                if (myShownToolTip != null)
                {
                    myShownToolTip.Dispose();
                }
                if (myColDeviceName != null)
                {
                    myColDeviceName.Dispose();
                }
                if (myColUniqueName != null)
                {
                    myColUniqueName.Dispose();
                }
                if (myColDeviceType != null)
                {
                    myColDeviceType.Dispose();
                }
                if (myColActivate != null)
                {
                    myColActivate.Dispose();
                }
                if (myColOverlay != null)
                {
                    myColOverlay.Dispose();
                }
                if (myColExperiment != null)
                {
                    myColExperiment.Dispose();
                }
                if (myColFontStyle != null)
                {
                    myColFontStyle.Dispose();
                }
                if (myColFontColor != null)
                {
                    myColFontColor.Dispose();
                }
                if (myColExpandState != null)
                {
                    myColExpandState.Dispose();
                }
                if (myItemCheckEdit != null)
                {
                    myItemCheckEdit.Dispose();
                }
                if (myItemPictureEdit != null)
                {
                    myItemPictureEdit.Dispose();
                }
                if (myItemPictureExperiment != null)
                {
                    myItemPictureExperiment.Dispose();
                }
                if (myMsgHandler != null)
                {
                    myMsgHandler = null;
                }
            }
        }
		#endregion

		#region Event handling
		private void MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				TreeListHitInfo info = myTreeControl.CalcHitInfo(new Point(e.X, e.Y));

				if (info.HitInfoType == HitInfoType.Cell
					&& info.Column.AbsoluteIndex == myColActivate.AbsoluteIndex)
				{
					SetCheckedNode(info.Node);
				}
			}
		}

		private void DoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MouseEventArgs mPoint = e as System.Windows.Forms.MouseEventArgs;
			if (!String.IsNullOrEmpty(myDefaultEntry))
			{
				if (mPoint != null)
				{
					DevExpress.XtraTreeList.TreeListHitInfo info;
					System.Drawing.Point hitpoint = new Point(mPoint.X, mPoint.Y);
					if (myContextMenu.FilterActive != 0)
					{
						// While the filter label is shown, hit testing is shifted up by the label
						// height to line up with the tree rows.
						hitpoint.Y = hitpoint.Y - myLableSize;
						info = myTreeControl.CalcHitInfo(hitpoint);
					}
					else
					{
						info = myTreeControl.CalcHitInfo(hitpoint);
					}

					if (info.Node != null && myTreeControl.HasFocus)
					{
						if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Row ||
							info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.RowIndicator ||
							info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
						{
							String deviceType = "";
							System.Windows.Forms.ToolStripItem toolStripParent = new System.Windows.Forms.ToolStripMenuItem();
							toolStripParent.Text = myDefaultEntry;
							System.Windows.Forms.ToolStripItemClickedEventArgs prmE =
								new System.Windows.Forms.ToolStripItemClickedEventArgs(toolStripParent);

							if (myPNModule.HostNode.HasDevices != 0)
							{
								string NodeName = info.Node[Resources.IDS_COLNAME] as string;
								string NodeType = info.Node[Resources.IDS_COLTYPE] as string;
								PlatformNavigatorModuleNode PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName + "_" + NodeType);
								if (PNModuleNode != null)
								{
									deviceType = PNModuleNode.NodeType;
									// Node types that begin with the 9 characters of DS_SubDevice
									// collapse to that one type, so all such subdevices share one
									// global menu entry set.
									if (deviceType.Length >= 9 && deviceType.Substring(0, 9) == PlatformNavigatorTreeList.DS_SubDevice)
										deviceType = PlatformNavigatorTreeList.DS_SubDevice;
								}
							}

							myPNController.CallOnEvent(PNEvents.PN_SELECTED_ITEM, deviceType, null, null);
							Show_ItemClicked(null, prmE);
						}
					}
				}
			}
		}

		private void KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Return toggles expansion only when no default action is set; otherwise HandleKey
				// runs the default entry.
				if ((String.IsNullOrEmpty(myDefaultEntry) && myTreeControl.FocusedNode.HasChildren))
				{
					myTreeControl.FocusedNode.Expanded = !myTreeControl.FocusedNode.Expanded;
				}
			}
			else if ((e.KeyData == Keys.Multiply) && (myTreeControl != null))
			{
				ExpandAll(true);
			}
		}
		#endregion Event handling

		#region Class main functions for 3rd party tasks only
		/// <summary>
		/// Method that enables performing the standard actions for the PlatformNavigator
		/// control elements edit node and activate node (set checkbox) without the ocurance
		/// of the actual keyevent.
		/// </summary>
		/// <param name="key">The key which sould be performed.</param>
		/// <returns>True, if the event is handled. otherwise false.</returns>
		public bool HandleKey(int key)
        {
            bool bRetVal = false;

			if (myTreeControl.FocusedColumn == myTreeControl.Columns[Resources.IDS_COLACTIVATE])
			{
				if (key == (int)System.Windows.Forms.Keys.Space)
				{
					SetCheckedNode(myTreeControl.FocusedNode);

					bRetVal = true;
				}
			}
			else if (myTreeControl.OptionsBehavior.Editable && myTreeControl.ActiveEditor != null)
			{
				switch (key)
				{
					case (int)System.Windows.Forms.Keys.Space:
						bRetVal = true;

						KeyEventArgs key2 = new KeyEventArgs(Keys.Space);
						myTreeControl.ActiveEditor.SendKey(key2);
						break;

					case (int)System.Windows.Forms.Keys.Return:
						bRetVal = true;

						myTreeControl.CloseEditor();
						myTreeControl.EndCurrentEdit();
						myTreeControl.BestFitColumns();
						break;

					case (int)System.Windows.Forms.Keys.Escape:
						bRetVal = true;

						myTreeControl.CloseEditor();
						myTreeControl.CancelCurrentEdit();
						myTreeControl.BestFitColumns();
						break;

					case (int)System.Windows.Forms.Keys.Tab:
						bRetVal = true;

						myTreeControl.CloseEditor();
						myTreeControl.EndCurrentEdit();
						myTreeControl.BestFitColumns();
						break;
				}
			}

			// When the key was not used for checkbox or editor handling, Return runs the default
			// context menu entry on the first selected node, the same as a double-click.
			if (!String.IsNullOrEmpty(myDefaultEntry) && !bRetVal)
			{
				if (key == (int)System.Windows.Forms.Keys.Return)
				{
					bRetVal = true;

					String deviceType = "";
					System.Windows.Forms.ToolStripItem toolStripParent = new System.Windows.Forms.ToolStripMenuItem();
					toolStripParent.Text = myDefaultEntry;
					System.Windows.Forms.ToolStripItemClickedEventArgs prmE =
						new System.Windows.Forms.ToolStripItemClickedEventArgs(toolStripParent);

					if (myPNModule.HostNode.HasDevices != 0)
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode adtNode = myTreeControl.Selection[0];
						string NodeName = adtNode[Resources.IDS_COLNAME] as string;
						string NodeType = adtNode[Resources.IDS_COLTYPE] as string;
						PlatformNavigatorModuleNode PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName + "_" + NodeType);
						if (PNModuleNode != null)
						{
							deviceType = PNModuleNode.NodeType;
							if (deviceType.Length >= 9 && deviceType.Substring(0, 9) == PlatformNavigatorTreeList.DS_SubDevice)
								deviceType = PlatformNavigatorTreeList.DS_SubDevice;
						}
					}

					myPNController.CallOnEvent(PNEvents.PN_SELECTED_ITEM, deviceType, null, null);
					Show_ItemClicked(null, prmE);
				}
			}

			return bRetVal;
        }

		/// <summary>
		/// Method to that checks if the control is in EditMode
		/// </summary>
		/// <returns>true if control is in EditMode, otherwise false</returns>
		public bool IsInEditMode()
        {
			if (myTreeControl.ActiveEditor == null)
			{
				return false;
			}

			return true;
        }

        /// <summary>
        /// sets the correct state of checkbox 
        /// </summary>
        /// <param name="node"></param>
        private void SetCheckedNode(TreeListNode node)
        {
            // Only "Device" rows can be toggled; an indeterminate or unchecked row becomes
            // checked, and a checked row becomes unchecked.
            if (node[Resources.IDS_COLTYPE] as string == "Device")
            {
                CheckState check = (CheckState)node[Resources.IDS_COLACTIVATE];

                if (check == CheckState.Indeterminate || check == CheckState.Unchecked)
                {
                    check = CheckState.Checked;
                }
                else
                {
                    check = CheckState.Unchecked;
                }
                myTreeControl.BeginUpdate();
                // The Activate column is addressed here by the literal "Activate Device", not by
                // Resources.IDS_COLACTIVATE, so both must name the same field.
                node["Activate Device"] = check;
                SetCheckedChildNodes(node, check);
                SetCheckedParentNodes(node, check);
                myTreeControl.EndUpdate();
            }
        }

        /// <summary>
        /// sets the state of all children nodes for the given node by recursion
        /// </summary>
        /// <param name="node"></param>
        /// <param name="check"></param>
        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // change node check state
                node.Nodes[i]["Activate Device"] = check;
                
                // traverse child node
                SetCheckedChildNodes(node.Nodes[i], check);
            }
        }

        /// <summary>
        /// sets the state of the parent nodes for the given node by recursion
        /// </summary>
        /// <param name="node"></param>
        /// <param name="check"></param>
        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            // exists parent node
            if (node.ParentNode != null)
            {
                bool b = false;

                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    // The parent is indeterminate if any sibling differs from the new state;
                    // otherwise it takes that state. The check runs upward to the root.
                    if (!check.Equals(node.ParentNode.Nodes[i]["Activate Device"]))
                    {
                        b = !b;
                        break;
                    }
                }

                // change parent check state
                node.ParentNode["Activate Device"] = b ? CheckState.Indeterminate : check;
                    
                // traverse parent node
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }
		#endregion Class main functions for 3rd party tasks only

		#region User control interface handling
		/// <summary>
		/// Resizes the hosted TreeListView control to the new values given by the calling user control.
		/// </summary>
		/// <param name="cx">The new width of the user control to be resized.</param>
		/// <param name="cy">The new height of the user control to be resized.</param>
		public void SetContentSize(int cx, int cy)
        {
			if (myFilterLable == null)
			{
				myPNController.ResizeUserControl(cx, cy, 0);
			}
			else
			{
				int newWindowSize = myPNController.ResizeUserControl(cx, cy - myLableSize, myLableSize);
				myFilterLable.Size = new System.Drawing.Size(newWindowSize, myLableSize);
			}

			myTreeControl.BestFitColumns();
        }
		#endregion User control interface handling

		#region Class main tree view related functions
		/// <summary>
		/// Initializes the ImageList instances with the native stored icons.
		/// </summary>
		private void InitImageList()
        {
            myImagelistTree = new System.Windows.Forms.ImageList();
            myImagelistTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            myImagelistTree.ImageSize = new System.Drawing.Size(16, 16);
            myImagelistTree.TransparentColor = System.Drawing.Color.Transparent;

            myImagelistStates = new System.Windows.Forms.ImageList();
            myImagelistStates.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            myImagelistStates.ImageSize = new System.Drawing.Size(16, 16);
            myImagelistStates.TransparentColor = System.Drawing.Color.Transparent;

            myImagelistExperiment = new System.Windows.Forms.ImageList();
            myImagelistExperiment.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            myImagelistExperiment.ImageSize = new System.Drawing.Size(16, 16);
            myImagelistExperiment.TransparentColor = System.Drawing.Color.Transparent;

            try
            {
                System.Drawing.Bitmap image;
                
                image = new System.Drawing.Bitmap((System.Drawing.Image)Properties.Resources.PNNodes);
                myImagelistTree.Images.AddStrip(image);
            }
            catch (System.SystemException) { } // Do nothing, use default

            try
            {
                System.Drawing.Bitmap image;

                image = new System.Drawing.Bitmap((System.Drawing.Image)Properties.Resources.PNState);
                myImagelistStates.Images.AddStrip(image);
            }
            catch (System.SystemException) { } // Do nothing, use default

            try
            {
                System.Drawing.Bitmap image;

                image = new System.Drawing.Bitmap((System.Drawing.Image)Properties.Resources.PNExperiment);
                myImagelistExperiment.Images.AddStrip(image);
            }
            catch (System.SystemException) { } // Do nothing, use default
        }

        /// <summary>
        /// Sets the new icon picture strip for one of the ImageList instances.
        /// </summary>
        /// <param name="bitmap">The Handle to the new image. The handle is created native.</param>
        /// <param name="isStateList">
        /// Determines which ImageList instance has to be updated with the new image strip.
        /// If true, the state image list will be updated, if false, the icon strip will be updated.
        /// </param>
        public void SetImageList(object bitmap, bool isStateList)
        {
            // Workaround: DevExpress TreeList transparency is lost if using 32-bit colour depth
            System.Drawing.Color transparentColor = myUseConfigurationDesk ? Color.Magenta : Color.White;
            
            // The boxed handle is treated as a 32-bit int, the same as the parent handle in
            // Create.
            System.Drawing.Bitmap image =
                System.Drawing.Image.FromHbitmap(new System.IntPtr((int)bitmap));

			if (isStateList)
            {
                if (myImagelistStates != null)
                {
                    myImagelistStates.TransparentColor = Color.Magenta;
                    if (myImagelistStates.Images != null)
                    {
                        myImagelistStates.Images.Clear();
                        myImagelistStates.Images.AddStrip(image);
                        if (myTreeControl != null && myUseConfigurationDesk)
                        {
                            myTreeControl.StateImageList = myImagelistStates;
                        }
                    }
                }
            }
            else
            {
                if (myImagelistTree != null)
                {
                    myImagelistTree.TransparentColor = transparentColor;
                    if (myImagelistTree.Images != null)
                    {
                        myImagelistTree.Images.Clear();
                        myImagelistTree.Images.AddStrip(image);
                        if (myTreeControl != null)
                        {
                            myTreeControl.SelectImageList = myImagelistTree;
                        }
                    }
                }
            }

            UpdateTree();
        }

        public void SetImageListByObject(object imageList, string columnName)
        {
            switch(columnName)
            {
                case "Name":
                    myImagelistTree = imageList as ImageList;
                    if (myTreeControl != null)
                    {
                        myTreeControl.SelectImageList = myImagelistTree;
                    }
                    break;
                case "State":
                    myImagelistStates = imageList as ImageList;
                    if (myTreeControl != null && myUseConfigurationDesk)
                    {
                        myTreeControl.StateImageList = myImagelistStates;
                    }
                    break;
                case "Membership":
                    myImagelistExperiment = imageList as ImageList;
                    if (myTreeControl != null)
                    {
                        myTreeControl.SelectImageList = myImagelistTree;
                    }
                    break;
                default:
                    break;
            }

            UpdateTree();
        }

        /// <summary>
        /// Method to set the focus to the tree control window
        /// </summary>
        /// <returns>true</returns>
        public bool SetFocus()
        {
            NativeMethods.SetFocus(myTreeControl.Handle);

            return true;
        }
		#endregion Class main tree view related functions

		#region Class main tree handling functions
		private void TreeControlMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                bool bInside = false;
                if (myTreeControl != null)
                {
                    TreeListHitInfo info;
					// Applies the same label-height offset as DoubleClick and HandleContext.
					if (myContextMenu.FilterActive != 0)
					{
						System.Drawing.Point hitpoint = new Point(e.X, e.Y - myLableSize);
						info = myTreeControl.CalcHitInfo(hitpoint);
                    }
					else
					{
						info = myTreeControl.CalcHitInfo(new Point(e.X, e.Y));
					}

					if (info.Node != null)
                    {
                        // on the row indicator the tooltip shouldn't disappear
                        if (info.HitInfoType == HitInfoType.Row ||
                            info.HitInfoType == HitInfoType.RowIndicator ||
                            info.HitInfoType == HitInfoType.Cell)
                        {
                            bInside = true;

                            if (myLastHitNode != null)
                            {
                                // A tooltip is shown only when the hovered node changes (by name
                                // or type), so moving within one row does not show it again.
                                if ((myLastHitNode[Resources.IDS_COLNAME] as string != 
                                    info.Node[Resources.IDS_COLNAME] as string)
                                    || (myLastHitNode[Resources.IDS_COLTYPE] as string != 
                                    info.Node[Resources.IDS_COLTYPE] as string)
                                    )
                                {
                                    myLastHitNode = info.Node;

                                    PlatformNavigatorModuleNode node = myPNModule.FindNode(myPNModule.HostNode,
                                    (info.Node[Resources.IDS_COLNAME] as string) + "_"
                                        + info.Node[Resources.IDS_COLTYPE] as string);
                                    // Starten des Tooltips bei geaendertem Knoten
                                    if (node != null && 0 < node.Tooltip.Length)
                                    {
										if (myTreeControl.HasFocus)
										{
											myShownToolTip.Show(node.Tooltip, myTreeControl);
										}
									}
                                }
                            }
                            else
                            {
                                // Initialisieren wenn kein Node uebernommen wurde
                                myLastHitNode = info.Node;

                                PlatformNavigatorModuleNode node = myPNModule.FindNode(myPNModule.HostNode,
                                     (info.Node[Resources.IDS_COLNAME] as string) + "_"
                                     + info.Node[Resources.IDS_COLTYPE] as string);
                                // Starten des Tooltips bei geaendertem Knoten
                                if (node != null && "" != node.Tooltip)
                                {
									if (myTreeControl.HasFocus)
									{
										myShownToolTip.Show(node.Tooltip, myTreeControl);
                                    }
                                }
                            }
                        }
                    }
                }

                // Stoppen des Tooltips bei Mausbewegung ausserhalb der Tree-Zeilen
                if(!bInside && myShownToolTip.Active)
                {
                    myShownToolTip.Hide(myTreeControl);
                    myShownToolTip.RemoveAll();
                    myLastHitNode = null;
                }
            }
            catch (System.Runtime.InteropServices.COMException COMException)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Exception in function PlatformNavigatorTreeList::TreeControlMouseMove" 
                    + COMException.Message);
            }
        }        

        /// <summary>
        /// Fills the tree.
        /// </summary>
        public void LoadTree()
        {
            // Expansion events raised while the tree is rebuilt must not overwrite the stored
            // states in the compare tree.
            myIgnoreExpansion = true;
            myTreeControl.BeginUnboundLoad();
            if (myTreeControl == null || myPNModule == null) return;

            // Suppresses the focus and selection listeners so clearing and refilling the tree does
            // not refresh properties for each node.
            myCallListener = false;

            myTreeControl.ClearNodes();
            InsertNode(myPNModule.HostNode, -1);

            myTreeControl.EndUnboundLoad();
			myIgnoreExpansion = false;
			// After the load, expands the first three layers unless a stored state exists.
			ExpandByLayer(3, 0, myTreeControl.Nodes.FirstNode);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

            myTreeControl.BestFitColumns();

            myCallListener = true;
			PlatformNavigatorModuleNode pnNode = myPNModule.FindNodeById(myPNModule.HostNode, myTreeControl.Nodes.FirstNode.Id);
			if (myPNController != null)
			{
				myTreeControl.FocusedNode = myTreeControl.Nodes.FirstNode;
			}
        }

        /// <summary>
        /// helper function to insert a device node or an access node
        /// </summary>
        /// <param name="node">
        /// the current node to be inserted in the tree control
        /// </param>
        /// <param name="iParentId">
        /// the platform node id (transformed by PN to DevExpress-TreeList id) of the parent node for the current node
        /// </param>
        private void InsertNode(PlatformNavigatorModuleNode node, int iParentId)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode pNode = null;
            FontStyle fnt;
            if (1 == (long)node.FontStyle)
                fnt = FontStyle.Bold;
            else
                fnt = FontStyle.Regular;

            int r = 0, g = 0, b = 0;
            GetColorValues(node.FontColor, out r, out g, out b);
            Color fntc = Color.FromArgb(r, g, b);

            int i = 0;
            // An overlay of -1 means none, so the overlay image falls back to index 0, while
            // StateImageIndex still gets -1.
            if (-1 != node.Overlay)
                i = node.Overlay;

            if (-1 == iParentId)
            {
                // The value order must match the main tree's column order: name, type, unique
                // name, activate, overlay, experiment, style, color.
                pNode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType, 
                    node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(i)],
                    myImagelistExperiment.Images[node.ExperimentState],fnt,fntc }, -1);
            }
            else
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode parent = myTreeControl.FindNodeByID(iParentId);
                if (parent != null)
                {
                    pNode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType, 
                        node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(i)],
                        myImagelistExperiment.Images[node.ExperimentState], fnt, fntc }, iParentId);
                }
                else
                {
                    if (myMsgHandler != null)
                    {
                        IDS_INVALID_PARENT nodeParentMessage = new IDS_INVALID_PARENT(node.NodeDisplayName, "");
                        myMsgHandler.SubmitChildMessage(nodeParentMessage.MessageCode, nodeParentMessage.Severity,
                            nodeParentMessage.DialogFormat, nodeParentMessage.Parameters, null, null);                        
                    }
                }
            }

            if (pNode != null)
                {
				pNode.ImageIndex = node.NodeImage;
				pNode.SelectImageIndex = node.NodeImage;
				pNode.StateImageIndex = node.Overlay;
				// Records the tree list id so RefreshNode and FindNodeById can map module nodes to
				// tree nodes.
				node.NodeId = pNode.Id;

	                if (node.ConnectedDevices != null)
	                {
	                    int nCount = node.ConnectedDevices.Count;

	                    for (int j = 0; j < nCount; j++)
	                    {
	                        InsertNode(node.ConnectedDevices[j], pNode.Id);
	                    }
	                }
            	}
        }

        /// <summary>
        /// Update the tree with new builded nodelist
        /// </summary>
        public void UpdateTree()
        {
            myCallListener = false;

            myIgnoreExpansion = true;
            myTreeControl.BeginUnboundLoad();
            if (myTreeControl == null || myPNModule == null) return;

			if (myContextMenu.FilterActive != 0)
			{
				if (myFilterLable == null)
				{
					int newWindowSize = myPNController.ResizeUserControl(-1, ((Control)myTreeControl).Height - myLableSize, myLableSize);
					myFilterLable = new System.Windows.Forms.Label();
					myFilterLable.Size = new System.Drawing.Size(newWindowSize, myLableSize);
					myFilterLable.Location = new System.Drawing.Point(0, 0);
					myFilterLable.BackColor = System.Drawing.SystemColors.Control;
					myFilterLable.TabIndex = 1;
					myFilterLable.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// The label is reparented natively into the host window, above the shrunk tree
					// area.
					NativeMethods.SetParent(myFilterLable.Handle, myParentHandle);
					myFilterLable.Visible = true;
					myFilterLable.Name = "dsFilterLable";
					myFilterLable.AccessibleName = myFilterLable.Name;
					myFilterLable.AutoEllipsis = true;
					myFilterLable.AutoSize = false;
					myFilterLable.Font = new Font(myTreeControl.Font, FontStyle.Bold);
				}
				Collection<string> filter = myContextMenu.FilterNames();
				// The entries are joined with ", " and no separator follows the last one. Example:
				// {"error","noResponse"} gives "Filter: error, noResponse". An empty filter list
				// would index -1.
				int FilterCount = (filter.Count - 1);
				int i = 0;
				String FilterString = "Filter: ";
                for (; i < FilterCount; i++)
                {
                    FilterString = FilterString + filter[i] + ", ";
				}
				FilterString = FilterString + filter[FilterCount];
				myFilterLable.Text = FilterString;
			}
			else if (myFilterLable != null)
			{
				int newWindowSize = myPNController.ResizeUserControl(-1, ((Control)myTreeControl).Height + myLableSize, 0);
				myFilterLable.Dispose();
				myFilterLable = null;
			}

			RefreshNode(myPNModule.HostNode, true);

			myTreeControl.EndUnboundLoad();
			myIgnoreExpansion = false;
			bool bFirstNodeSelected = ExpandByLayer(3, 0, myTreeControl.Nodes.FirstNode);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

            myCallListener = true;
            if (bFirstNodeSelected)
			{
				PlatformNavigatorModuleNode pnNode = myPNModule.FindNodeById(myPNModule.HostNode, myTreeControl.Nodes.FirstNode.Id);
				if (myPNController != null)
				{
					myTreeControl.FocusedNode = myTreeControl.Nodes.FirstNode;
				}
			}
    	}

        /// <summary>
        /// Update the affected node by (re)entering permissions.
        /// </summary>
        /// <param name="node">The PN node to process.</param>
        /// <param name="controlChilds">If true also childs will be checked for entering.</param>
        public void UpdateNode(PlatformNavigatorModuleNode node, bool controlChilds)
        {
            myTreeControl.BeginUpdate();

            RefreshNode(node, controlChilds);

            myTreeControl.EndUpdate();
        }

		/// <summary>
        /// Refresh one node in the tree, given with params, by overwriting the current node entries with the new ones.
        /// </summary>
        /// <param name="node">The node, which has to be processed.</param>
        /// <param name="controlChilds">
        /// Determines if the node has to be refreshed only or if the children have to been refreshed, too.
        /// </param>
        private void RefreshNode(PlatformNavigatorModuleNode node, bool controlChilds)
        {
			if (node != null)
			{
				IDeviceState2 deviceState = node.DeviceNode as IDeviceState2;
				DevExpress.XtraTreeList.Nodes.TreeListNode treeNode = myTreeControl.FindNodeByID(node.NodeId);

				if (treeNode != null)
				{
					UpdateTreeNode(node, ref treeNode);

					// only device type really have to be checked against filter selection
					if (treeNode[Resources.IDS_COLTYPE] as string == "Device")
					{
						if ((myContextMenu.FilterActive != 0))
						{
							if (deviceState != null)
							{
								if (RemoveHiddenNodes(deviceState))
								{
									treeNode.Visible = false;
								}
								else
								{
									treeNode.Visible = true;
								}
							}
						}
						else
						{
							treeNode.Visible = true;
						}
					}

					// Find entry in CompareTree. Expansion state should be only stored, if MMF is set.
					if (myCompareTree != null)
					{
						// Reapplies the stored expansion state by matching the unique name key,
						// because tree ids change between loads.
						DevExpress.XtraTreeList.Nodes.TreeListNode compareNode = myCompareTree.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, treeNode[PlatformNavigatorTreeList.s_Column_UniqueName] as string);
						if (compareNode != null)
						{
							treeNode.Expanded = (bool)compareNode[Resources.IDS_COLEXPAND];
						}
					}
				}
				else
				{
					FontStyle fnt;
					if (1 == (long)node.FontStyle)
						fnt = FontStyle.Bold;
					else
						fnt = FontStyle.Regular;

					int r = 0, g = 0, b = 0;
					GetColorValues(node.FontColor, out r, out g, out b);
					Color fntc = Color.FromArgb(r, g, b);
					if (node.Parent != null)
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode parent = myTreeControl.FindNodeByID(node.Parent.NodeId);
						if (parent != null)
						{
							DevExpress.XtraTreeList.Nodes.TreeListNode Newnode;
							if (-1 == node.Overlay)
							{
								Newnode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType,
										node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(0)],
										myImagelistExperiment.Images[node.ExperimentState], fnt, fntc }, node.Parent.NodeId);
							}
							else
							{
								Newnode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType,
										node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(node.Overlay)],
										myImagelistExperiment.Images[node.ExperimentState], fnt, fntc }, node.Parent.NodeId);
							}
							Newnode.ImageIndex = node.NodeImage;
							Newnode.SelectImageIndex = node.NodeImage;
							Newnode.StateImageIndex = node.Overlay;
							node.NodeId = Newnode.Id;

							if (Newnode[Resources.IDS_COLTYPE] as string == "Device")
							{
								if ((myContextMenu.FilterActive != 0))
								{
									if (deviceState != null)
									{
										if (RemoveHiddenNodes(deviceState))
										{
											Newnode.Visible = false;
										}
										else
										{
											Newnode.Visible = true;
										}
									}
								}
								else
								{
									Newnode.Visible = true;
								}
							}
						}
					}
					else
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode Newnode;
						if (-1 == node.Overlay)
						{
							Newnode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType,
									node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(0)],
									myImagelistExperiment.Images[node.ExperimentState], fnt, fntc }, -1);
						}
						else
						{
							Newnode = myTreeControl.AppendNode(new object[] { node.NodeDisplayName, node.NodeType,
								node.NodeDisplayName+"_"+node.NodeType, CheckState.Checked, myImagelistStates.Images[(node.Overlay)],
								myImagelistExperiment.Images[node.ExperimentState], fnt, fntc }, -1);
						}
						Newnode.ImageIndex = node.NodeImage;
						Newnode.SelectImageIndex = node.NodeImage;
						Newnode.StateImageIndex = node.Overlay;
						node.NodeId = Newnode.Id;
						if ((myContextMenu.FilterActive != 0))
						{
							if (deviceState != null)
							{
								if (RemoveHiddenNodes(deviceState))
								{
									Newnode.Visible = false;
								}
								else
								{
									Newnode.Visible = true;
								}
							}
						}
						else
						{
							Newnode.Visible = true;
						}
					}
				}

				// check node type
				if (node.ConnectedDevices != null)
				{
					if (controlChilds)
					{
						// if count of connected nodes and count of rendered nodes are different
						int nCount = node.ConnectedDevices.Count;

						// A child count that differs from the count shown means nodes were added
						// or removed; a full reload rebuilds the tree.
						if ((treeNode != null) && (nCount != treeNode.Nodes.Count) && (0 != treeNode.Nodes.Count))
						{
							myTreeControl.ClearNodes();
							LoadTree();
							myIgnoreExpansion = true;
						}

						for (int i = 0; i < nCount; i++)
						{
							RefreshNode(node.ConnectedDevices[i], controlChilds);
						}
					}
				}
			}
		}

		/// <summary>
        /// Updates one tree node in the TreeView.
        /// </summary>
        /// <param name="nodeData">The new data from native used node.</param>
        /// <param name="node">The node which has to be updated.</param>
        private void UpdateTreeNode(PlatformNavigatorModuleNode nodeData, ref DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
            FontStyle fnt;
            if (1 == (long)nodeData.FontStyle)
                fnt = FontStyle.Bold;
            else
                fnt = FontStyle.Regular;

            int r = 0, g = 0, b = 0;
            GetColorValues(nodeData.FontColor, out r, out g, out b);
            Color fntc = Color.FromArgb(r, g, b);

            node[Resources.IDS_COLNAME] = nodeData.NodeDisplayName;
            node[Resources.IDS_COLTYPE] = nodeData.NodeType;
            node[s_Column_UniqueName] = nodeData.NodeDisplayName + "_" + nodeData.NodeType;
            node.ImageIndex = nodeData.NodeImage;
			node.SelectImageIndex = nodeData.NodeImage;
            if (-1 == nodeData.Overlay)
            {
                node[Resources.IDS_COLOVERLAY] = myImagelistStates.Images[(0)];
            }
            else
            {
                node[Resources.IDS_COLOVERLAY] = myImagelistStates.Images[(nodeData.Overlay)];
            }
            node.StateImageIndex = nodeData.Overlay;
            node[Resources.IDS_COLEXPERIMENT] = myImagelistExperiment.Images[nodeData.ExperimentState];
            node[Resources.IDS_COLSTYLE] = fnt;
            node[Resources.IDS_COLCOLOR] = fntc;

            node[Resources.IDS_COLACTIVATE] = CheckState.Checked;
        }

		/// <summary>
		/// Determines if the choosen node type has to be removed from view or not.
		/// </summary>
		/// <param name="deviceState">The native used interface through which the node is treated.</param>
		/// <returns>True, if the node has to be removed from the tree view, otherwise false.</returns>
		private bool RemoveHiddenNodes(IDeviceState2 deviceState)
        {
            if (deviceState != null)
            {
                BitArray bits = myContextMenu.Filter;
                bool bShow = true;


                // searching for set bits in filter settings
                int i = (bits.Count - 1);
                List<Int32> FilterList = new List<Int32>();
                for (; 0 <= i; --i)
                {
					if (bits[i])
					{
						FilterList.Add(i);
                    }
                }

                // if at least one bit is set, the internal device settings have to be checked
                if (FilterList.Count != 0)
                {
                    bShow = false;

                    object oVal;

                    i = (FilterList.Count - 1);
                    for (; 0 <= i; --i)
					{
						switch (FilterList[i])
						{
							case (int)DeviceContextMenu.Filters.experiment:
                                IDeviceProperties2 deviceProperties = deviceState as IDeviceProperties2;
                                if (deviceProperties != null)
                                {
                                    object oExpState;
                                    deviceProperties.GetProperty("IsDeviceInExperiment", out oExpState);
                                    // The experiment filter shows a device both in and out of an
                                    // experiment; only other membership values hide it.
                                    if (((int)DeviceContextMenu.Experiment.inExperiment == (int)oExpState) ||
                                        ((int)DeviceContextMenu.Experiment.notInExperiment == (int)oExpState))
                                    {
                                        bShow = true;
                                    }
                                }
								break;

							case (int)DeviceContextMenu.Filters.error:
								deviceState.GetState((int)Axd2GetState.ADST_ERROR_LEVEL, out oVal);
								// Shows devices whose error level is at or above the error level.
								if (oVal != null && (int)Axd2ErrorLevel.ADLE_ERROR <= (int)oVal)
								{
									bShow = true;
								}
								break;

							case (int)DeviceContextMenu.Filters.readonlyState:
								deviceState.GetState((int)Axd2GetState.ADST_STATE, out oVal);
								if (oVal != null && (int)Axd2State.ADS_READ_ONLY == (int)oVal)
								{
									bShow = true;
								}
								break;

							case (int)DeviceContextMenu.Filters.noResponse:
								deviceState.GetState((int)Axd2GetState.ADST_STATUS, out oVal);
								if (oVal != null && (int)Axd2State.ADS_NO_RESPONSE == (int)oVal)
								{
									bShow = true;
								}
								break;
						}
					}
                }

                if (!bShow)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Expand or collapse all nodes from the selected position on.
        /// </summary>
        /// <param name="state">
        /// Determines if the expanding should be done, or if the nodes should be collapsed.
        /// </param>
        public void ExpandAll(bool state)
        {
            // Check for invoke to work outside UI thread
            if (this.myTreeControl.InvokeRequired)
            {
                // Marshals the call to the UI thread and returns; the delegate calls this method
                // again there.
                myTreeControl.Invoke(new PlNavExpand(ExpandAll), state);
                return;
            }

            myTreeControl.BeginUpdate();
            if (state)
            {
                myTreeControl.FocusedNode.ExpandAll();
            }
            else
            {
                CollapseChilds(myTreeControl.FocusedNode);
            }
            myTreeControl.EndUpdate();
        }

        /// <summary>
        /// Collapsees all childs recursive downwards from the specified node.
        /// </summary>
        /// <param name="node">The node from which the recursive collapsing should be started.</param>
        private void CollapseChilds(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                CollapseChilds(node.Nodes[i]);
            }

            node.Expanded = false;
        }

		/// <summary>
		/// Enables to expand nodes by their layer in the tree.
		/// </summary>
		/// <param name="targetLayer">The layer which has to been expanded.</param>
		/// <param name="actualLayer">The layer where the recursive procedure is atm.</param>
		/// <param name="node">The node which has to be checked, if it has to been expanded.</param>
		private bool ExpandByLayer(int targetLayer, int actualLayer, DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			bool bRetVal = false;

			myTreeControl.BeginUpdate();
			if ((null == node) || (null == myCompareTree))
				return false;

			DevExpress.XtraTreeList.Nodes.TreeListNode compNode = null;
			compNode = myCompareTree.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, node[PlatformNavigatorTreeList.s_Column_UniqueName] as string);

			// if node found in compare tree -> set store state
			if (compNode != null)
			{
				if (compNode[Resources.IDS_COLEXPAND] != null)
				{
					node.Expanded = (bool)compNode[Resources.IDS_COLEXPAND];
				}
				// if target layer is higher than current layer, expand node
				else if (targetLayer > actualLayer)
				{
					node.Expanded = true;
				}
				// if current layer is expanded, hide layer
				else
				{
					node.Expanded = false;
				}
			}
			// else add node to compare tree
			else
			{
				// Returns true when at least one node was not yet known to the compare tree;
				// callers use this to decide whether to focus the first node.
				bRetVal = true;
				DevExpress.XtraTreeList.Nodes.TreeListNode parent = null;

				int parentId = -1;
				// search for parent node in compare tree
				if (node.ParentNode != null)
				{
					parent = myCompareTree.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, node.ParentNode[PlatformNavigatorTreeList.s_Column_UniqueName] as string);

					if (parent != null)
					{
						parentId = parent.Id;
					}
				}

				// The compare tree's columns are name, type, unique name and expanded flag, so the
				// value order here must match the AddRange order in the constructor.
				myCompareTree.AppendNode(new object[] { node[Resources.IDS_COLNAME], node[Resources.IDS_COLTYPE],
                                                                node[Resources.IDS_COLNAME] + "_" + node[Resources.IDS_COLTYPE],
                                                                node.Expanded }, parentId);

				// check for initial view entry in .mmf file
				bool bExpanded = targetLayer > actualLayer;
				bool bNodeWasExpandedByLayer = true;

				string NodeName = node[Resources.IDS_COLNAME] as string;
				string NodeType = node[Resources.IDS_COLTYPE] as string;
				PlatformNavigatorModuleNode PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName + "_" + NodeType);
				if (PNModuleNode != null)
				{
					INavigatorNodes pNavigatorNodes1 = PNModuleNode.DeviceNode as INavigatorNodes;
					if (pNavigatorNodes1 != null)
					{
						object expanded = null;
						pNavigatorNodes1.GetNodeAttribute(NodeType, (int)Axd2_TreeStyle.ADA_TS_EXPANDED, ref expanded);
						GetExpansionFromObject(ref bExpanded, ref bNodeWasExpandedByLayer, expanded);
                    }
				}

				node.Expanded = bExpanded;
				// store normal parent node affected to expand state
				if ((parent != null) && (parent.Nodes != null) && (1 <= parent.Nodes.Count))
				{
					if (bNodeWasExpandedByLayer)
					{
						// Compares against actualLayer - 1 because this sets the parent, which
						// sits one layer above the current node.
						if (targetLayer > actualLayer - 1)
						{
							parent.Expanded = true;
							node.ParentNode.Expanded = true;
						}
						else
						{
							parent.Expanded = false;
							node.ParentNode.Expanded = false;
						}
					}
					else
					{
						INavigatorNodes parentNavigatorNodes = PNModuleNode.Parent.DeviceNode as INavigatorNodes;
						int nCount = PNModuleNode.ConnectedDevices.Count;
						if (parentNavigatorNodes != null)
						{
							object expanded = null;
							parentNavigatorNodes.GetNodeAttribute(PNModuleNode.Parent.NodeType, (int)Axd2_TreeStyle.ADA_TS_EXPANDED, ref expanded);
							GetExpansionFromObject(ref bExpanded, ref bNodeWasExpandedByLayer, expanded);

							parent.Expanded = bExpanded;
							node.ParentNode.Expanded = bExpanded;
						}
					}
				}
			}

			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in node.Nodes)
			{
				bool bChildExpandReturn = ExpandByLayer(targetLayer, actualLayer + 1, item);
				if (bChildExpandReturn)
				{
					bRetVal = bChildExpandReturn;
				}
			}

			myTreeControl.EndUpdate();

			return bRetVal;
		}

		/// <summary>
		/// Helper function for ExpandByLayer() to determine the correct expand state.
		/// Checks and parsed native object.
		/// </summary>
		/// <param name="bExpanded">The value to be set, depending on object give as input value.</param>
		/// <param name="bNodeWasExpandedByLayer">
		/// Determines if node state was expanded by layer or not. Will be set depending on object give as input value.
		/// </param>
		/// <param name="expanded">The value which gives the information of expand state as native object.</param>
		private static void GetExpansionFromObject(ref bool bExpanded, ref bool bNodeWasExpandedByLayer, object expanded)
		{
			// Accepts bool, int or a numeric string; only the value 1 means expanded. Any other
			// type leaves both ref values unchanged, so the layer default stays in effect.
			if (expanded != null)
			{
				if (typeof(bool) == expanded.GetType())
				{
					bExpanded = (bool)expanded;
					bNodeWasExpandedByLayer = false;
				}
				else if (typeof(int) == expanded.GetType())
				{
					if ((int)expanded == 1)
					{
						bExpanded = true;
					}
					else
					{
						bExpanded = false;
					}

					bNodeWasExpandedByLayer = false;
				}
				else
				{
					int num;
					if (typeof(string) == expanded.GetType() && Int32.TryParse(expanded as string, out num))
					{
						if (num == 1)
						{
							bExpanded = true;
						}
						else
						{
							bExpanded = false;
						}

						bNodeWasExpandedByLayer = false;
					}
				}
			}
		}

		/// <summary>
        /// Tool function to convert given color code into rgb values.
        /// </summary>
        /// <param name="fontColor">The input RGB value, combined in one Long value.</param>
        /// <param name="r">The function output for the red value of the parameter color.</param>
        /// <param name="g">The function output for the green value of the parameter color.</param>
        /// <param name="b">The function output for the blue value of the parameter color.</param>
        private static void GetColorValues(int fontColor, out int r, out int g, out int b)
        {
			// Splits a packed 0xRRGGBB integer by plain division, so red sits in the high byte.
			// Example: 0x123456 (1193046) gives r = 18, g = 52, b = 86. Negative or
			// larger-than-24-bit input yields out-of-range components and Color.FromArgb then
			// throws.
			r = fontColor / 65536;
			g = (fontColor - r * 65536) / 256;
			b = fontColor - r * 65536 - g * 256;
        }

		/// <summary>
		/// Called to open the ContextMenu for this control. It will be filled with all entries, requestet
		/// from native devices.
		/// </summary>
		/// <param name="pointClicked">The point for which the context menu has to be opened.</param>
		/// <param name="useMouseCoordinates">Determines if the point given with pointClicked
		/// parameter has to be used, or if the current selection should been used.</param>
		/// <returns>True, if the Context Menu could been built correctly, otherwise false.</returns>
		public bool HandleContext(System.Drawing.Point pointClicked, bool useMouseCoordinates)
        {
			int ovMenuID = 0; // MenuID for querying the native menu entries
			try
			{
				// set focus manualy to ensure the frontend sets the focus 
				// (mouseclick is not handled in context menu-> suppression of frontend focus set)
				myTreeControl.Select();

				// Calls the focus handler directly so properties refresh before the menu opens.
				FocusedNodeChanged(null, null);

                if (myShownToolTip.Active)
                {
                    myShownToolTip.Hide(myTreeControl);
                    myShownToolTip.RemoveAll();
                    myLastHitNode = null;
                }
				
				// Uses the current selection when no mouse point is given; the menu then opens at
				// the center of the selected row.
				DevExpress.XtraTreeList.Nodes.TreeListNode node = myTreeControl.Selection[0];

				// determine point where context menu will be appear
				if (!useMouseCoordinates)
				{
					DevExpress.XtraTreeList.ViewInfo.RowInfo re = myTreeControl.ViewInfo.RowsInfo[node];
					if (re != null)
					{
						System.Drawing.Rectangle rect = re.Bounds;
						pointClicked.X = rect.X + (rect.Width / 2);
						pointClicked.Y = rect.Y + (rect.Height / 2);
					}
				}

				DevExpress.XtraTreeList.TreeListHitInfo info;
				// Only mouse coordinates need the label offset; row bounds from ViewInfo already
				// match the tree.
				if ((myContextMenu.FilterActive != 0) && (useMouseCoordinates != false))
				{
					pointClicked.Y = pointClicked.Y - myLableSize;
					info = myTreeControl.CalcHitInfo(new System.Drawing.Point(pointClicked.X, pointClicked.Y));

				}
				else
				{
					info = myTreeControl.CalcHitInfo(new System.Drawing.Point(pointClicked.X, pointClicked.Y));
				}

				if (info.HitInfoType != DevExpress.XtraTreeList.HitInfoType.None)
				{
					String DeviceNodeName = "";
					System.Windows.Forms.ContextMenuStrip MyPopUp;
					PlatformNavigatorModuleNode DeviceNode = null;
					MyPopUp = new System.Windows.Forms.ContextMenuStrip();
					MyPopUp.ShowImageMargin = true;
					MyPopUp.ShowCheckMargin = false;
					MyPopUp.ImageList = new System.Windows.Forms.ImageList();
					MyPopUp.ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
					MyPopUp.ImageList.ImageSize = new System.Drawing.Size(16, 16);
					MyPopUp.ImageList.TransparentColor = System.Drawing.Color.Magenta;
					try
					{
						MyPopUp.ImageList.Images.AddStrip((System.Drawing.Image)Resources.MenuIcons);
					}
					catch (System.SystemException) { } // Do nothing, use default                    

					if (info.Node != null)
					{
						if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Row ||
							info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.RowIndicator ||
							info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
						{
							myTreeControl.FocusedNode = info.Node;

							node = info.Node;

							if (myPNModule.HostNode.HasDevices != 0)
							{
								string NodeName = node[Resources.IDS_COLNAME] as string;
								string NodeType = node[Resources.IDS_COLTYPE] as string;
								DeviceNode = myPNModule.FindNode(myPNModule.HostNode, NodeName + "_" + NodeType);
								if (DeviceNode != null)
								{
									DeviceNodeName = DeviceNode.NodeType;
									// Uses the constant's length instead of a literal 9, but
									// applies the same prefix rule as the double-click and Return
									// key paths.
									if (DeviceNodeName.Length >= PlatformNavigatorTreeList.DS_SubDevice.Length
										&& DeviceNodeName.Substring(0, PlatformNavigatorTreeList.DS_SubDevice.Length) == PlatformNavigatorTreeList.DS_SubDevice)
										DeviceNodeName = PlatformNavigatorTreeList.DS_SubDevice; // since only TTR Lib supports this type of subdevices
								}
							}
						}
					}
					// determine parent node by overall unique name-type-strings
					if (myPNModule.GlobalMenuNode != null)
					{
						// The "DefaultNode" global entries go in first, then the type-specific
						// global entries, then the device's own entries; default entries are still
						// moved to the top by AppendDeviceContextMenu.
						PlatformNavigatorModuleNode global = myPNModule.FindType(myPNModule.GlobalMenuNode, "DefaultNode");
						if (global != null)
						{
							INavigatorNodes GlobalNode = global.DeviceNode as INavigatorNodes;
							if (GlobalNode != null)
							{
								myPNController.CallOnEvent(PNEvents.PN_SELECTED_ITEM, DeviceNodeName, null, null);
								GlobalNode.GetFirstMenuItem(global.NodeType, ref ovMenuID);
								AppendDeviceContextMenu(global, MyPopUp, ovMenuID, null);
							}
						}
					}

					if (myPNModule.GlobalMenuNode != null)
					{
						string nodeType = DeviceNodeName;
						// Every type beginning with "Device" maps to the single global "Device"
						// menu node.
						if (nodeType.Length >= "Device".Length && "Device" == nodeType.Substring(0, "Device".Length))
							nodeType = "Device";
						PlatformNavigatorModuleNode global = myPNModule.FindType(myPNModule.GlobalMenuNode, nodeType);
						// if parent node is a DEVICENODE, a common entry for all existing devices can been created 
						if (global != null)
						{
							// Skips the second pass when the type lookup returned the DefaultNode
							// itself, so its entries are not added twice.
							if (String.Compare("DefaultNode", global.NodeType) != 0)
							{
								INavigatorNodes GlobalNode = global.DeviceNode as INavigatorNodes;
								if (GlobalNode != null)
								{
									myPNController.CallOnEvent(PNEvents.PN_SELECTED_ITEM, DeviceNodeName, null, null);
									GlobalNode.GetFirstMenuItem(global.NodeType, ref ovMenuID);
									AppendDeviceContextMenu(global, MyPopUp, ovMenuID, null);
								}
							}
						}
					}

					// insert all common entries for all devices given the parent-node call also for each entry
					if (DeviceNode != null && MyPopUp != null)
					{
						INavigatorNodes SelectedNode = DeviceNode.DeviceNode as INavigatorNodes;
						if (SelectedNode != null)
						{
							// determine the id of the first menu item entry from the device interface
							SelectedNode.GetFirstMenuItem(DeviceNode.NodeType, ref ovMenuID);

							// fill the context menu by calling back the function with each menu id and device interface NodeType
							AppendDeviceContextMenu(DeviceNode, MyPopUp, ovMenuID, null);
						}
					}

					// append the general filter menu entries given by the platformnavigator
					MyPopUp.Items.AddRange(myContextMenu.ContextMenus());
					// a leading separator is removed
					if ((MyPopUp.Items[0].GetType().Name == "ToolStripSeparator"))
					{
						try
						{
							MyPopUp.Items.RemoveAt(0);
						}
						catch (NotSupportedException) { } // Do nothing
					}

					// Expand and collapse entries only make sense on a node with children, so they
					// are removed for empty space and for leaves.
					if (info.Node == null)
					{
						try
						{
							MyPopUp.Items.RemoveByKey(Resources.LB_COLLAPSEALL);
							MyPopUp.Items.RemoveByKey(Resources.LB_EXPANDALL);
						}
						catch (NotSupportedException) { } // Do nothing
					}
					else if (info.Node.FirstNode == null)
					{
						try
						{
							MyPopUp.Items.RemoveByKey(Resources.LB_COLLAPSEALL);
							MyPopUp.Items.RemoveByKey(Resources.LB_EXPANDALL);
						}
						catch (NotSupportedException) { } // Do nothing
					}
					if (myUseConfigurationDesk)
					{
						// konflikt with IDeskEvent -> use [Thru desk a proeprty attribute is used]
						MyPopUp.Items.RemoveByKey(Resources.LB_Filter);
						MyPopUp.Items.RemoveByKey(Resources.LB_CUSTOMIZECOLUMNS);
					}
					// remove last separator
					if (0 < MyPopUp.Items.Count && MyPopUp.Items[MyPopUp.Items.Count - 1] != null
						&& (MyPopUp.Items[MyPopUp.Items.Count - 1].GetType().Name == "ToolStripSeparator"))
					{
						try
						{
							MyPopUp.Items.RemoveAt(MyPopUp.Items.Count - 1);
						}
						catch (NotSupportedException) { } // Do nothing
					}

					MyPopUp.ItemClicked += new ToolStripItemClickedEventHandler(this.Show_ItemClicked);
					myContextMenu.RefreshTree(this);
					MyPopUp.Show(myTreeControl, new System.Drawing.Point(pointClicked.X, pointClicked.Y));
				}
				else
				{
					return false;
				}
			}
			catch(System.Runtime.InteropServices.COMException COMException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Exception in function PlatformNavigatorTreeList::HandleContext" + COMException.Message);
			}

			return true;
        }

		/// <summary>
		/// Appends items to the device specific context menu, which has been opened
		/// and open nested submenues, too.
		/// </summary>
		/// <param name="selectedNode">The node for which the context menu should been
		/// opened.</param>
		/// <param name="pcmenPopup">The Tooltrip, in which the child nodes can be appended</param>
		/// <param name="iMenuID">The next MenuID, which has to be checked</param>
		/// <param name="toolStripParent">The parent ts, to which the entry has to been appended.</param>
		private void AppendDeviceContextMenu(PlatformNavigatorModuleNode selectedNode, System.Windows.Forms.ContextMenuStrip pcmenPopup, int iMenuID, System.Windows.Forms.ToolStripItem toolStripParent)
        {
			try
			{
				// determine node type name
				String NodeTypeName;

				NodeTypeName = selectedNode.NodeType;

				// menu can only exists if device exists
				if (selectedNode.DeviceNode != null && iMenuID != -1)
				{
					System.Windows.Forms.ToolStripItem toolStripItem;

					// create new menu item
					INavigatorNodes SelectedNode =
						selectedNode.DeviceNode as INavigatorNodes;

					bool bIsDefaultEntry;
					toolStripItem = CreateMenuItem(iMenuID, SelectedNode, NodeTypeName, myDefaultEntry, out bIsDefaultEntry);

					if (toolStripItem != null)
					{
						// append new entry to MenuStrip and set its position
						if (toolStripParent == null)
						{
							if (bIsDefaultEntry)
							{
								// The entry matching myDefaultEntry goes first in the popup so it
								// lines up with the double-click and Return default action.
								pcmenPopup.Items.Insert(0, toolStripItem);
							}
							else
							{
								pcmenPopup.Items.Add(toolStripItem);
							}
						}
						// append new entry to toolstrip and set its position
						else
						{
							System.Windows.Forms.ToolStripMenuItem tempToolStripParent =
								toolStripParent as System.Windows.Forms.ToolStripMenuItem;

							if (tempToolStripParent != null)
							{
								if (bIsDefaultEntry)
								{
									pcmenPopup.Items.Insert(0, toolStripItem);
									tempToolStripParent.DropDownItems.Insert(0, toolStripItem);
								}
								else
								{
									tempToolStripParent.DropDownItems.Add(toolStripItem);
								}

								// From here on toolStripItem refers to the parent, so the
								// recursion below appends sub-items under the parent's last child.
								toolStripItem = tempToolStripParent;

								// if it is the first item, add a clickeventhandler to parent ts
								if (1 == tempToolStripParent.DropDownItems.Count)
									tempToolStripParent.DropDownItemClicked +=
										new System.Windows.Forms.ToolStripItemClickedEventHandler(this.Show_ItemClicked);
							}
						}
					}


					// call it self recursive
					int childID = -1;
					SelectedNode.GetFirstSubMenuItem(NodeTypeName, iMenuID, ref childID);
					if (childID != -1)
					{
						System.Windows.Forms.ToolStripMenuItem
							tempToolStripParent = toolStripItem as System.Windows.Forms.ToolStripMenuItem;

						if (toolStripParent == null)
							AppendDeviceContextMenu(selectedNode, pcmenPopup, childID, toolStripItem);
						else if (tempToolStripParent != null)
							AppendDeviceContextMenu(selectedNode, pcmenPopup, childID,
								tempToolStripParent.DropDownItems[tempToolStripParent.DropDownItems.Count - 1]);
					}

					// Siblings are handled by recursion, so recursion depth grows with the number
					// of entries at one menu level.
					SelectedNode.GetNextMenuItem(NodeTypeName, ref iMenuID);
					if (-1 != iMenuID)
						AppendDeviceContextMenu(selectedNode, pcmenPopup, iMenuID, toolStripParent);
				}
			}
			catch(System.Runtime.InteropServices.COMException COMException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Exception in function PlatformNavigatorTreeList::AppendDeviceContextMenu" + COMException.Message);
			}
        }

		/// <summary>
		/// Creates ONE entry in ContextMenu repecting the actual native object.
		/// </summary>
		/// <param name="iMenuID">The Menu ID for the entry to be appended.</param>
		/// <param name="deviceNode">The device node for which the entry has to been
		/// created.</param>
		/// <param name="nodeName">The name of the node.</param>
		/// <param name="defaultEntry">The name of the default entry.</param>
		/// <param name="bIsDefaultEntry">Returns "true" if this entry is the default entry.</param>
		/// <returns>On success, an instance of ToolStripMenuItem
		/// otherwise "null".</returns>
		static private System.Windows.Forms.ToolStripItem CreateMenuItem(int iMenuID, INavigatorNodes deviceNode, string nodeName, string defaultEntry, out bool bIsDefaultEntry)
		{
			bIsDefaultEntry = false;
			System.Windows.Forms.ToolStripItem toolStripItem = new System.Windows.Forms.ToolStripMenuItem();
			object ovText = null, ovEnabled = null, ovSeperator = null, ovBold = null, ovIcon = null;

			try
			{
				if (deviceNode != null)
				{
					deviceNode.GetMenuItemAttribute(nodeName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_TEXT, ref ovText);
					deviceNode.GetMenuItemAttribute(nodeName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_ENABLE, ref ovEnabled);
					deviceNode.GetMenuItemAttribute(nodeName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_TYPE, ref ovSeperator);
					deviceNode.GetMenuItemAttribute(nodeName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_STYLE, ref ovBold);
					deviceNode.GetMenuItemAttribute(nodeName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_ICON, ref ovIcon);

					// If any required attribute is missing, no item is created and the caller
					// skips the entry.
					if (ovText == null || ovEnabled == null || ovSeperator == null || ovBold == null)
						return null;

					System.Windows.Forms.ToolStripItem tempToolStripItem = new System.Windows.Forms.ToolStripSeparator();

					// Sets the separator and the value to true, if the current entry
					// is one or not.
					if ((int)Axd2_MenuType.ADA_MENU_SEPARATOR == (int)ovSeperator)
					{
						toolStripItem = tempToolStripItem;
					}
					else
					{
						toolStripItem.Text = ovText as string;
						tempToolStripItem = toolStripItem;

						// The match ignores case. The default entry is always drawn bold, whatever
						// style the device reports.
						if (String.Compare(defaultEntry, toolStripItem.Text, true) == 0)
						{
							bIsDefaultEntry = true;
							ovBold = 1;
						}

						// Sets the current entry to bold, if
						// the type is correct.
						if ((int)Axd2_MenuStyle.ADA_MENU_BOLD == (int)ovBold)
							toolStripItem.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MenuFont, System.Drawing.FontStyle.Bold);

						// Sets the icons of the menu item if needed
						if (ovIcon != null && typeof(int) == ovIcon.GetType())
							toolStripItem.ImageIndex = (int)ovIcon;
					}

					if (0 == (int)ovEnabled)
						tempToolStripItem.Enabled = false;
					else
						tempToolStripItem.Enabled = true;
				}
			}
			catch(System.Runtime.InteropServices.COMException COMException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Exception in function PlatformNavigatorTreeList::CreateMenuItem" + COMException.Message);
			}

			return toolStripItem;
		}

		/// <summary>
		/// Function to search a menu entry, given by a text and the name of the device node.
		/// Searches recursive through the menu entries.
		/// </summary>
		/// <param name="findText">The text, to be searched through the activated devices menu.</param>
		/// <param name="findName">The name of the menu, represent by the MenuID.</param>
		/// <param name="selectedNode">The selected device node, for which the menu has to be searched.</param>
		/// <param name="iMenuID">The current menu id, to be checked, if it is matching to the request.</param>
		/// <returns>The MenuID if entry could been found, -1 otherwise.</returns>
		private int FindContextMenuEntry(String findText, String findName,
				 INavigatorNodes selectedNode, int iMenuID)
		{
			object ovResult = null;

			try
			{
				if (selectedNode != null && iMenuID != -1)
				{
					// A menu entry is matched by its exact display text; the first match in
					// depth-first order wins.
					selectedNode.GetMenuItemAttribute(findName, iMenuID, (int)Axd2_MenuAttr.ADA_ITEM_TEXT, ref ovResult);

					// Compare passed text to the menu-entry text
					if (findText == ovResult as string)
						return iMenuID;

					int childID = -1;
					selectedNode.GetFirstSubMenuItem(findName, iMenuID, ref childID);
					if (childID != -1)
					{
						int iRetVal = FindContextMenuEntry(findText, findName, selectedNode, childID);
						if (-1 != iRetVal)
							return iRetVal;
					}

					selectedNode.GetNextMenuItem(findName, ref iMenuID);
					if (-1 != iMenuID)
					{
						int iRetVal = FindContextMenuEntry(findText, findName, selectedNode, iMenuID);
						if (-1 != iRetVal)
							return iRetVal;
					}
				}
			}
			catch(System.Runtime.InteropServices.COMException COMException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Exception in function PlatformNavigatorTreeList::FindContextMenuEntry" + COMException.Message);
			}
			
			return -1;
		}

		/// <summary>
		/// function called by Show_ItemClicked, which interprets all clicks on menu entries of HandleContext
		/// </summary>
		/// <param name="sender">necessary eventhandler parameter</param>
		/// <param name="e">necessary eventhandler parameter</param>
		private void Show_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
			int ovMenuID = 0;
			object ovClearingType = null;
			try
			{
				myTreeControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// if empty ToolStripMenuItem ist clicked (neither a leaf nor a sub menu title)
				// close menus manually -> to force closing
				if (e.ClickedItem != null)
				{
					System.Windows.Forms.ToolStripDropDownItem ClickedSubItem = e.ClickedItem as System.Windows.Forms.ToolStripDropDownItem;
					if (ClickedSubItem != null)
					{
						// ignore sub menu button clicks (menu title = sub dropdown item)
						if (ClickedSubItem.HasDropDownItems)
							return;

						System.Windows.Forms.ToolStripDropDown ParentDropDown =
							ClickedSubItem.Owner as System.Windows.Forms.ToolStripDropDown;
						if (ParentDropDown != null)
						{
							// close all dropdowns up to top level items
							ParentDropDown.Close();

							if (ParentDropDown.OwnerItem != null)
							{
								System.Windows.Forms.ToolStripDropDown NextParentDropDown =
									ParentDropDown.OwnerItem.Owner as System.Windows.Forms.ToolStripDropDown;
								while (NextParentDropDown != null)
								{
									NextParentDropDown.Close();

									if (NextParentDropDown.OwnerItem != null)
										NextParentDropDown = NextParentDropDown.OwnerItem.Owner as System.Windows.Forms.ToolStripDropDown;
									else
										NextParentDropDown = null;
								}
							}
						}
					}
				}

				// find device node which was clicked
				String NodeName;

				if (myPNModule.HostNode == null || myTreeControl.Selection[0] == null)
					return;

				NodeName = ""
					+ myTreeControl.Selection[0][Resources.IDS_COLNAME]
					+ "_" + myTreeControl.Selection[0][Resources.IDS_COLTYPE];

				PlatformNavigatorModuleNode PNModuleNode;
				PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);
				if (PNModuleNode != null)
				{
					int iMenuID = -1;

					if (PNModuleNode.DeviceNode != null)
					{
						INavigatorNodes SelectedNode =
							PNModuleNode.DeviceNode as INavigatorNodes;

						// during the first call, we should determine the id of
						// the first menu item entry
						SelectedNode.GetFirstMenuItem(PNModuleNode.NodeType, ref ovMenuID);

						// search for id first which is required for calling a function
						// over the menuitem id earlier received
						iMenuID = FindContextMenuEntry(e.ClickedItem.Text, PNModuleNode.NodeType, SelectedNode, ovMenuID);
						if (-1 != iMenuID)
						{
							object DevName = PNModuleNode.NodeType;
							object View = new object();
							object gvOldVal = new object();
							object ovIcon = new object();

							// determine type how handshake with device has to raise afterwards
							ovMenuID = iMenuID;
							SelectedNode.GetMenuItemAttribute(PNModuleNode.NodeType, ovMenuID,
								(int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_MenuAttr.ADA_ITEM_CLEARING, ref ovClearingType);

							// set Device as current
							// then call the function given by the menuitem
							if ((int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_MenuClearing.ADA_CLEARING_CURRENT == (int)ovClearingType)
							{
								myTreeControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;

								try
								{
									myPNController.UpdateProperties(PNModuleNode, PNEvents.PN_RELEASE_RESOURCES);

									SelectedNode.CallMenuItemHandler(PNModuleNode.NodeType, iMenuID, 
										ref DevName, ref View, ref gvOldVal, ref ovIcon);

									// Device must be resetted
									PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);

									// reffresh panels (properties)
									myPNController.RefreshProperties(PNModuleNode);
								}
								catch (System.Runtime.InteropServices.COMException COMException)
								{
									System.Windows.Forms.MessageBox.Show("Exception occured in function PlatformNavigatorTreeList::Show_ItemClicked\n"
										 + COMException.Message, "DeviceManagement");
								}
								finally
								{
									myTreeControl.Cursor = System.Windows.Forms.Cursors.Default;
								}
							}
							else if ((int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_MenuClearing.ADA_CLEARING_ALL == (int)ovClearingType)
							{
								myTreeControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;

								try
								{
									if (myPNModule.GlobalMenuNode != null)
									{
										INavigatorNodes GlobalNode =
											myPNModule.GlobalMenuNode.DeviceNode as INavigatorNodes;

										// Globals don't have TreeListView.
										// set the device as actual, i.e. the device which requested this menu
										// by setting the global as current, the device added to the chain, so that
										// an event for the device raise up, too
										DevName = myTreeControl.Selection[0][Resources.IDS_COLNAME];
										View = true;

										myPNController.UpdateProperties(PNModuleNode, PNEvents.PN_RELEASE_RESOURCES);

										// fire
										GlobalNode.CallMenuItemHandler(PNModuleNode.NodeType, iMenuID, 
											ref DevName, ref View, ref gvOldVal, ref ovIcon);

										// Device must be resetted
										PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);

										// reffresh panels (properties)
										myPNController.RefreshProperties(PNModuleNode);
									}
								}
								catch (System.Runtime.InteropServices.COMException COMException)
								{
									System.Windows.Forms.MessageBox.Show("Exception occured in function PlatformNavigatorTreeList::Show_ItemClicked\n"
										 + COMException.Message, "DeviceManagement");
								}
								finally
								{
									myTreeControl.Cursor = System.Windows.Forms.Cursors.Default;
								}
							}
							else if ((int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_MenuClearing.ADA_CLEARING_BOTH == (int)ovClearingType)
							{
								myTreeControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;

								try
								{
									if (myPNModule.GlobalMenuNode != null)
									{
										INavigatorNodes GlobalNode =
											myPNModule.GlobalMenuNode.DeviceNode as INavigatorNodes;

										myPNController.UpdateProperties(PNModuleNode, PNEvents.PN_RELEASE_RESOURCES);

										// set Device as current first
										// then call the function given by the menuitem
										SelectedNode.CallMenuItemHandler(PNModuleNode.NodeType, iMenuID, 
											ref DevName, ref View, ref gvOldVal, ref ovIcon);

										// Device must be resetted
										PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);

										// reffresh panels (properties)
										myPNController.RefreshProperties(PNModuleNode);

										// then set the device as actual, i.e. the device which requested this menu
										// by setting the global as current, the device added to the chain, so that
										// an event for the device raise up, too
										if ((bool)DevName)
										{
											DevName = myTreeControl.Selection[0][Resources.IDS_COLNAME];
											View = true;

											myPNController.UpdateProperties(PNModuleNode, PNEvents.PN_RELEASE_RESOURCES);

											// fire
											GlobalNode.CallMenuItemHandler(PNModuleNode.NodeType, iMenuID, 
												ref DevName, ref View, ref gvOldVal, ref ovIcon);

											// Device must be resetted
											PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);

											// reffresh panels (properties)
											myPNController.RefreshProperties(PNModuleNode);
										}
									}
								}
								catch (System.Runtime.InteropServices.COMException COMException)
								{
									System.Windows.Forms.MessageBox.Show("Exception occured in function PlatformNavigatorTreeList::Show_ItemClicked\n"
										 + COMException.Message, "DeviceManagement");
								}
								finally
								{
									myTreeControl.Cursor = System.Windows.Forms.Cursors.Default;
								}
							}
						}
					}

					// special treatment for GlobalNodes if no operation could been done for the selected device
					if (-1 == iMenuID)
					{
						if (myPNModule.GlobalMenuNode != null)
						{
							// determine type name by overall unique name-type-strings - StartForm
							string Type;

							Type = PNModuleNode.NodeType;
							if (Type.Length >= "Device".Length)
							// cut-off serial number extension
							{
								if (Type.Length >= 9 && Type.Substring(0, 9) == PlatformNavigatorTreeList.DS_SubDevice)
									Type = DS_SubDevice;

								if (String.Compare(Type.Substring(0, "Device".Length), "Device") == 0)
									Type = "Device";
							}

							PlatformNavigatorModuleNode Node = myPNModule.FindType(myPNModule.GlobalMenuNode, Type);
							INavigatorNodes SelectedNode =
								myPNModule.GlobalMenuNode.DeviceNode as INavigatorNodes;

							// later commands should be related to this node again
							if (Node != null && SelectedNode != null)
							{
								SelectedNode.GetFirstMenuItem(Node.NodeType, ref ovMenuID);
								iMenuID = FindContextMenuEntry(e.ClickedItem.Text, Node.NodeType, SelectedNode, ovMenuID);

								// if String could not been founded in global device node,
								// check in general GlobalNode (last created entry)
								if (-1 == iMenuID)
								{
									Node = myPNModule.FindType(myPNModule.GlobalMenuNode, "DefaultNode");
									if (Node != null)
									{
										SelectedNode.GetFirstMenuItem(Node.NodeType, ref ovMenuID);
										iMenuID = FindContextMenuEntry(e.ClickedItem.Text, Node.NodeType, SelectedNode, ovMenuID);
									}
								}
							}

							if (-1 != iMenuID)
							{
								object DevName = new object();
								object OldVal = new object();
								object View = new object();
								object DevType = new object();

								ovMenuID = iMenuID;

								// set node as current, i.e. node which requested this menu entry
								DevName = myTreeControl.Selection[0][Resources.IDS_COLNAME];

								// set Device as current
								// then call the function given by the menuitem
								try
								{
									myPNController.UpdateProperties(PNModuleNode, PNEvents.PN_RELEASE_RESOURCES);
									SelectedNode.CallMenuItemHandler(PNModuleNode.NodeType, iMenuID,
										ref DevName, ref OldVal, ref View, ref DevType);
									PNModuleNode = myPNModule.FindNode(myPNModule.HostNode, NodeName);

									// reffresh panels (properties)
									myPNController.RefreshProperties(PNModuleNode);
								}
								catch (System.Runtime.InteropServices.COMException COMException)
								{
									System.Windows.Forms.MessageBox.Show("Exception occured in function PlatformNavigatorTreeList::Show_ItemClicked\n"
										 + COMException.Message, "DeviceManagement");
								}
							}

							SelectedNode = null;
						}
						else if (myMsgHandler != null)
						{
							IDS_INVALID_ENTRY menuItemMessage = new IDS_INVALID_ENTRY(e.ClickedItem.Text);
							myMsgHandler.SubmitChildMessage(menuItemMessage.MessageCode, menuItemMessage.Severity,
								menuItemMessage.DialogFormat, menuItemMessage.Parameters, null, null);
						}
					}
				}
			}
			catch(System.Runtime.InteropServices.COMException COMException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Exception occured in function PlatformNavigatorTreeList::Show_ItemClicked\n" + COMException.Message,
					 "DeviceManagement");
			}
		finally
			{
				myTreeControl.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Sets the defaul entry for the context menues.
		/// </summary>
		/// <param name="defaultEntry">The default entry for the context menues</param>
		public void SetDefaultContextMenuEntry(String defaultEntry)
		{
			myDefaultEntry = defaultEntry;
		}

		/// <summary>
		/// Save the expansionstate of all nodes to user defined position.
		/// </summary>
		/// <param name="path">The pathname defines filename and position where the data should been stored</param>
		public void SaveExpansionState(string path)
		{
			try
			{
				// Writes the compare tree as XML; only an IOException is reported through the
				// message handler.
				System.IO.FileStream FS =
					new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);

				// Saves all device and their children of the compare tree as xml file into stream.
				myCompareTree.ExportToXml(FS);

				// Closes the stream
				FS.Close();
			}
			catch(System.IO.IOException IOException)
			{
				String message = IOException.Message;

                if (myMsgHandler != null)
                {
                    IDS_COULD_NOT_SAVE_MMF mmfMessage = new IDS_COULD_NOT_SAVE_MMF(path);
                    myMsgHandler.SubmitChildMessage(mmfMessage.MessageCode, mmfMessage.Severity, DialogFormat.Popup,
                        mmfMessage.Parameters, null, null);
                    IDS_MH_INTERNAL infoMessage = new IDS_MH_INTERNAL(IOException.Message);
                    myMsgHandler.SubmitChildMessage(infoMessage.MessageCode, infoMessage.Severity, DialogFormat.CollectionPane,
                        infoMessage.Parameters, null, null);
                }
            }
		}

		/// <summary>
		/// Restore the expansionstate of all nodes with data from given position.
		/// </summary>
		/// <param name="path">The pathname defines filename and position from where the data should been restored</param>
		public void RestoreExpansionState(string path)
		{
			try
			{
				System.IO.FileStream FS = new System.IO.FileStream(path, System.IO.FileMode.Open);

				// Loads tree from saved xml file into compare tree. All expandstates will automatically be restored into tree.
				myCompareTree.ImportFromXml(FS);

				// Closes the stream
				FS.Close();

				// After expand states are restored the tree will be updated.
				UpdateTree();
			}
			catch (System.IO.IOException IOException)
			{
				String message = IOException.Message;

				if (myMsgHandler != null)
				{
					IDS_FILE_OPEN_ERROR mmfMessage = new IDS_FILE_OPEN_ERROR(path);
					myMsgHandler.SubmitChildMessage(mmfMessage.MessageCode, mmfMessage.Severity, DialogFormat.CollectionPane,
						mmfMessage.Parameters, null, null);
					IDS_MH_INTERNAL infoMessage = new IDS_MH_INTERNAL(IOException.Message);
					myMsgHandler.SubmitChildMessage(infoMessage.MessageCode, infoMessage.Severity, DialogFormat.CollectionPane,
						infoMessage.Parameters, null, null);
				}
			}
		}

		/// <summary>
		/// Called if a node is collapsed.
		/// </summary>
		private void AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			if (myCompareTree != null)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode compareNode = myCompareTree.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, e.Node[PlatformNavigatorTreeList.s_Column_UniqueName] as string);
				// The compare tree is updated only for expansions by the user, never during a
				// reload.
				if ((compareNode != null) && (!myIgnoreExpansion))
				{
					compareNode[Resources.IDS_COLEXPAND] = false;
					compareNode.Expanded = false;
				}
			}
			myTreeControl.BestFitColumns();
		}

		/// <summary>
		/// Called if a node is expanded.
		/// </summary>
		private void AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			if (myCompareTree != null)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode compareNode = myCompareTree.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, e.Node[PlatformNavigatorTreeList.s_Column_UniqueName] as string);
				if ((compareNode != null) && (!myIgnoreExpansion))
				{
					compareNode[Resources.IDS_COLEXPAND] = true;
					compareNode.Expanded = true;
				}
			}
			myTreeControl.BestFitColumns();
		}

		/// <summary>
		/// Determines, if the expand state should be stored in compare tree.
		/// Should be set to false, if in MMF no entries should been stored.
		/// </summary>
		public void UseStoredExpandState(bool useStored)
		{
			myUseStoredExpansion = useStored;
		}

		/// <summary>
		/// Method to query the name of the device node which is actually selected.
		/// </summary>
		/// <returns>The node type of the selected node.</returns>
		public String SelectedDeviceName()
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode node = myTreeControl.Selection[0];
			string NodeType = node[Resources.IDS_COLTYPE] as string;

			return NodeType;
		}
		#endregion Class main tree handling functions

		#region TreeList event functions
		private void NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			// Applies the stored style and color per row; the focused row keeps the selection
			// color.
			if (e.Node[Resources.IDS_COLSTYLE] != null)
				e.Appearance.Font = new System.Drawing.Font(
					e.Appearance.Font.Name, e.Appearance.Font.Size,
					(System.Drawing.FontStyle)e.Node[Resources.IDS_COLSTYLE]);

			if (!e.Node.Focused)
			{
				if (e.Node[Resources.IDS_COLCOLOR] != null)
					e.Appearance.ForeColor = (System.Drawing.Color)e.Node[Resources.IDS_COLCOLOR];
			}
		}

		// CheckBox Styling -> all other than device not editable for activate device
		private void CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			if (e.Column.FieldName == Resources.IDS_COLACTIVATE)
			{
				if (e.Node[Resources.IDS_COLTYPE] as string != "Device")
				{
					// Cells in the Activate column for rows other than devices are drawn as plain
					// background, which hides the checkbox.
					e.Appearance.FillRectangle(e.Cache, e.Bounds);
					e.Handled = true;
				}
			}
		}

        // click on CheckBox -> check if edit is allowed
        private void ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeList tree = sender as TreeList;
            if (tree.FocusedColumn.Caption == Resources.IDS_COLACTIVATE)
            {
                if (tree.FocusedNode[Resources.IDS_COLTYPE] as string != "Device")
                {
                    // The same device-only rule applies to editing, so checkboxes on rows other
                    // than devices cannot be toggled.
                    e.Cancel = true;
                }
            }
        }
		#endregion TreeList event functions

		#region Class ColumnVisibility handling
		/// <summary>
		/// Adds new columns, given as new bit array to the visible column view.
		/// </summary>
		/// <param name="columns">The long value, which has to be combined with current
		/// visible column values.</param>
		public void AddVisibleColumns(Int64 columns)
		{
			int iVisColumn = 0;
			// Visible indexes are given in the fixed order name, activate, overlay, experiment,
			// counting only the columns requested.
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_NAME) != 0)
			{
				this.myColDeviceName.VisibleIndex = iVisColumn;
				iVisColumn++;
				this.myColDeviceName.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.myColDeviceName.OptionsColumn.ShowInCustomizationForm = false;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_ACTIVATE) != 0)
			{
				this.myColActivate.VisibleIndex = iVisColumn;
				iVisColumn++;
				this.myColActivate.OptionsColumn.AllowMoveToCustomizationForm = true;
				this.myColActivate.OptionsColumn.ShowInCustomizationForm = true;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_OVERLAY) != 0)
			{
				this.myColOverlay.VisibleIndex = iVisColumn;
				iVisColumn++;
				this.myColOverlay.OptionsColumn.AllowMoveToCustomizationForm = true;
				this.myColOverlay.OptionsColumn.ShowInCustomizationForm = true;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_EXPERIMENT) != 0)
			{
				this.myColExperiment.VisibleIndex = iVisColumn;
				iVisColumn++;
				this.myColExperiment.OptionsColumn.AllowMoveToCustomizationForm = true;
				this.myColExperiment.OptionsColumn.ShowInCustomizationForm = true;
			}
		}

		/// <summary>
		/// Removes columns, given as new bit array from the visible column view.
		/// </summary>
		/// <param name="columns">The long value, which has to be combined with current
		/// visible column values.</param>
		public void RemoveVisibleColumns(Int64 columns)
		{
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_NAME) != 0)
			{
				this.myColDeviceName.VisibleIndex = -1;
				this.myColDeviceName.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.myColDeviceName.OptionsColumn.ShowInCustomizationForm = false;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_ACTIVATE) != 0)
			{
				this.myColActivate.VisibleIndex = -1;
				this.myColActivate.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.myColActivate.OptionsColumn.ShowInCustomizationForm = false;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_OVERLAY) != 0)
			{
				this.myColOverlay.VisibleIndex = -1;
				this.myColOverlay.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.myColOverlay.OptionsColumn.ShowInCustomizationForm = false;
			}
			if ((columns & (int)torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.Axd2_ColumnVisibility.ADA_CV_EXPERIMENT) != 0)
			{
				this.myColExperiment.VisibleIndex = -1;
				this.myColExperiment.OptionsColumn.AllowMoveToCustomizationForm = false;
				this.myColExperiment.OptionsColumn.ShowInCustomizationForm = false;
			}
		}

		/// <summary>
		/// Opens the column customization form.
		/// </summary>
		public void ShowColumnForm()
		{
			myTreeControl.ColumnsCustomization();
			myTreeControl.CustomizationForm.TopMost = true;
		}
		#endregion Class ColumnVisibility handling

		#region Class SelectDevice handling
		/// <summary>
		/// Selects a device in the PlatformNavigatorTreeControl given with it´s NodeName and NodeText.
		/// </summary>
		/// <param name="nodeName">The name of the device node</param>
		/// <param name="nodeText">The id of the device node</param>
		private void SelectDevicePrivate(String nodeName, String nodeText)
		{
			// Save current NodeName
			string NodeNameNode = myTreeControl.FocusedNode[PlatformNavigatorTreeList.s_Column_UniqueName] as string;

			// If current NodeName is the same di not select node (prevent double event)
			if (String.Compare(NodeNameNode, nodeText + "_" + nodeName) != 0)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode treeNode = myTreeControl.FindNodeByFieldValue(PlatformNavigatorTreeList.s_Column_UniqueName, nodeText + "_" + nodeName);

				// Select node
				if (treeNode != null)
				{
					myTreeControl.FocusedNode = treeNode;
					// Called directly because myCallListener or an unchanged focus may not raise
					// the event.
					FocusedNodeChanged(myTreeControl, null);
				}
			}
		}

		/// <summary>
		/// Selects a device in the PlatformNavigatorTreeControl given with it´s NodeName and NodeText.
		/// </summary>
		/// <param name="nodeName">The name of the device node</param>
		/// <param name="nodeText">The id of the device node</param>
		public void SelectDevice(String nodeName, String nodeText)
		{
			// Check for invoke to work outside UI thread
			if (this.myTreeControl.InvokeRequired)
			{
				myTreeControl.Invoke(new PlNavSelectNode(this.SelectDevicePrivate), nodeName, nodeText);
				return;
			}

			SelectDevicePrivate(nodeName, nodeText);
		}

		/// <summary>
		/// Method to query the currently selected device in PlatformNavigator.
		/// </summary>
		/// <returns>the selected device</returns>
		public String[] SelectedDevice()
		{
			String[] deviceName = null;
			// Check for invoke to work outside UI thread
			if (!this.myTreeControl.InvokeRequired)
			{
				if (myTreeControl.FocusedNode != null)
				{
					deviceName = new String[2];
					deviceName[0] = myTreeControl.FocusedNode[Resources.IDS_COLNAME] as string;
					deviceName[1] = myTreeControl.FocusedNode[Resources.IDS_COLTYPE] as string;
				}
			}
			else
			{
				// Runs the same method on the UI thread and returns its result.
				return myTreeControl.Invoke(new PlNavSelectedNode(SelectedDevice)) as String[];
			}

			return deviceName;
		}
		#endregion Class SelectDevice handling

	}
}
