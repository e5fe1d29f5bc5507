/*
 * Builds a set of tree context-menu items and a four-way device filter, then routes their clicks
 * to a tree list that is supplied at run time. The constructor runs the designer setup, copies the
 * strip's items into the array that ContextMenus hands out, and creates one filter dialog that
 * every Filter click reuses. RefreshTree stores the tree reference. Every click handler checks
 * that reference for null and casts it to PlatformNavigatorTreeList before it expands, collapses,
 * shows the column form or updates the tree. After the filter dialog closes with OK,
 * UpdateTreeView brings the bit array, the active count and the name list into line with the
 * dialog's checkboxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Context Menu for the Tree
    /// </summary>
#pragma warning disable 618

    public class DeviceContextMenu : Form
    {
        #region Creation, Initialization, Destruction
        public DeviceContextMenu ()
        {
            InitializeComponent ();
            // The array is sized after InitializeComponent has filled the strip, so it holds all
            // five items.
            m_ContextMenu = new ToolStripItem[contextMenuStrip1.Items.Count];
            // Only references are copied, so the array holds the same item instances as
            // contextMenuStrip1, in strip order: separator, Filter, expand, collapse, columns.
            contextMenuStrip1.Items.CopyTo (m_ContextMenu, 0);
            // Four bits, all off at start. Index i pairs with m_AvailableNames[i] and with the
            // order of the UpdateTreeView calls in Filter_Click: 0 in-experiment, 1 connected, 2
            // online, 3 measurement.
            m_Filter = new System.Collections.BitArray (4, false);
            // One label per filter bit. These are the strings FilterNames reports for active
            // filters, and they come from the same resources as the TreeFilter checkbox texts.
            m_AvailableNames = new string[] { Properties.Resources.LB_INEXPERIMENT, 
                                              Properties.Resources.LB_CONNECTED, 
                                              Properties.Resources.LB_Online, 
                                              Properties.Resources.LB_MEASUREMENT};
            m_FilterNames = new System.Collections.ObjectModel.Collection<string>();
            // Created once and kept, so the dialog's checkboxes keep the last choices between
            // Filter clicks.
            m_TreeFilter = new TreeFilter ();
            m_TreeFilter.Name = "dsTreeFilter";
            m_TreeFilter.AccessibleName = m_TreeFilter.Name;
        }

        #endregion
        /// <summary>The filters, by their bit in Filter.</summary>
        public enum Filters { experiment, error, readonlyState, noResponse }

        /// <summary>The experiment membership a device reports as "IsDeviceInExperiment" (the experiment image index).</summary>
        public enum Experiment { none, notInExperiment, inExperiment }

        #region Public Methods
        /// <summary>
        /// Returns the Context Menu
        /// </summary>
        public ToolStripItem[] ContextMenus ()
        {
            // Returns the stored array itself, so every call gives the same items and callers
            // share them.
            return m_ContextMenu;
        }

        /// <summary> Caller should dispose of this form when it is not needed. </summary>
        protected override void Dispose (bool disposing)
        {
            // components owns contextMenuStrip1, because the strip was created with this
            // container, so disposing it also disposes the strip. The click handlers are detached
            // before that.
            if (disposing && components != null)
            {
                this.contextMenuFilter.Click -= this.Filter_Click;
                this.expandAllToolStripMenuItem.Click -= this.ExpandAll;
                // The item named addDeviceToolStripMenuItem carries the collapse-all label and the
                // CollapseAll handler, so that is the handler detached from it.
                this.addDeviceToolStripMenuItem.Click -= this.CollapseAll;
                this.customizeColumnsToolStripMenuItem.Click -= this.CustomizeColumns;

                components.Dispose ();
            }
            base.Dispose (disposing);
        }
        #endregion
        #region Private Members
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addDeviceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem contextMenuFilter;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripItem[] m_ContextMenu = null;
        /// <summary>
        /// Read from outside through Filter. It is changed only inside UpdateTreeView.
        /// </summary>
        private System.Collections.BitArray m_Filter = null;
        /// <summary>
        /// Names of the active filters, in the order they were switched on, not in bit order.
        /// </summary>
        Collection<String> m_FilterNames = null;
        String [] m_AvailableNames = null;
        /// <summary>
        /// Held as object and cast to PlatformNavigatorTreeList at each use.
        /// </summary>
        object m_treeConnection = null;
        /// <summary>
        /// Kept equal to the number of set bits in m_Filter, because it moves only when a bit
        /// actually flips.
        /// </summary>
        int m_iFilterActive = 0;

        TreeFilter m_TreeFilter = null;
        private TreeView treeView1;
        private ToolStripMenuItem customizeColumnsToolStripMenuItem;
        #endregion

        #region private utility functions

        /// <summary>
        /// Sets one filter bit and keeps the count and the name list consistent with it. It acts
        /// only when the bit changes, so passing the same state again neither double-counts nor
        /// adds a name twice. Example: with all bits off, an OK with the experiment and online
        /// boxes checked sets bits 0 and 2, giving count 2 and names [LB_INEXPERIMENT, LB_Online].
        /// A later OK with only online checked clears bit 0, giving count 1 and names [LB_Online].
        /// </summary>
        private void UpdateTreeView (bool checkedState, int iFilterIndex)
        {
            if (m_Filter[iFilterIndex] != checkedState)
            {
                m_Filter[iFilterIndex] = checkedState;
                if (checkedState)
                {
                    m_iFilterActive++;
                    // Appended at the end, so if online is switched on before experiment, the
                    // names read [LB_Online, LB_INEXPERIMENT].
                    m_FilterNames.Add (m_AvailableNames[iFilterIndex]);
                }
                else
                {
                    m_iFilterActive--;
                    m_FilterNames.Remove (m_AvailableNames[iFilterIndex]);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the filter array
        /// </summary>
        public System.Collections.BitArray Filter { get { return m_Filter; } }

        /// <summary>
        /// Returns the number of filters active
        /// </summary>
        public int FilterActive { get { return m_iFilterActive; } }

        /// <summary>
        /// Refresh the treeview.
        /// </summary>
        /// <param name="treeConnection"></param>
        public void RefreshTree (object treeConnection)
        {
            // Only stores the reference and redraws nothing. Until a non-null value is stored,
            // every menu handler does nothing. A value that is not a PlatformNavigatorTreeList
            // makes the handlers throw InvalidCastException when an item is clicked.
            m_treeConnection = treeConnection;
        }

        /// <summary>
        /// Gets the filter names.
        /// </summary>
        /// <returns>Filter Names as Collection of string.</returns>
        public Collection<string> FilterNames ()
        {
            // Returns the live collection, which later filter changes keep modifying.
            return m_FilterNames;
        }

        /// <summary>
        /// Context menu handlers.
        /// </summary>
        /// <param name="sender"> object.</param>
        /// <param name="e"> event arguments.</param>
        private void ExpandAll (object sender, EventArgs e)
        {
            if (m_treeConnection != null)
            {
                ((PlatformNavigatorTreeList) m_treeConnection).ExpandAll (true);
            }
        }

        /// <summary>
        /// Collapsing reuses the tree's ExpandAll with false.
        /// </summary>
        private void CollapseAll (object sender, EventArgs e)
        {
            if (m_treeConnection != null)
            {
                ((PlatformNavigatorTreeList) m_treeConnection).ExpandAll (false);
            }
        }

        private void Filter_Click (object sender, EventArgs e)
        {
            // Shown modally. Any result other than OK leaves the filter bits, the count, the names
            // and the tree unchanged.
            DialogResult rc = m_TreeFilter.ShowDialog ();
            if (rc == DialogResult.OK)
            {
                // All four bits are updated before the single UpdateTree call below, so the tree
                // is refreshed once, against the final filter state.
                UpdateTreeView (m_TreeFilter.DevicesInExperiment, 0);
                UpdateTreeView (m_TreeFilter.ConnectedDevices, 1);
                UpdateTreeView (m_TreeFilter.OnlineDevices, 2);
                UpdateTreeView (m_TreeFilter.MeasuringDevices, 3);

                if (m_treeConnection != null)
                {
                    ((PlatformNavigatorTreeList) m_treeConnection).UpdateTree ();
                }
            }
        }

        private void CustomizeColumns (object sender, EventArgs e)
        {
            if (m_treeConnection != null)
            {
                ((PlatformNavigatorTreeList) m_treeConnection).ShowColumnForm ();
            }
        }

        /// <summary>
        /// Designer-style setup. The strip is created inside components and its items are added in
        /// display order. Each menu item takes both its Name and its Text from the same resource
        /// string.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.contextMenuStrip1 = new ContextMenuStrip (this.components);
            this.toolStripSeparator1 = new ToolStripSeparator ();
            this.contextMenuFilter = new ToolStripMenuItem ();
            this.expandAllToolStripMenuItem = new ToolStripMenuItem ();
            this.addDeviceToolStripMenuItem = new ToolStripMenuItem ();
            this.customizeColumnsToolStripMenuItem = new ToolStripMenuItem ();
            this.treeView1 = new TreeView ();
            this.contextMenuStrip1.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange (new ToolStripItem[] {
            this.toolStripSeparator1,
            this.contextMenuFilter,
            this.expandAllToolStripMenuItem,
            this.addDeviceToolStripMenuItem,
            this.customizeColumnsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // A check margin is reserved, while the image margin is hidden.
            this.contextMenuStrip1.ShowCheckMargin = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size (178, 142);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size (174, 6);
            // 
            // contextMenuFilter
            // 
            this.contextMenuFilter.Name = Properties.Resources.LB_Filter;
            this.contextMenuFilter.Size = new System.Drawing.Size (177, 22);
            this.contextMenuFilter.Text = Properties.Resources.LB_Filter;
            this.contextMenuFilter.Click += this.Filter_Click;
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = Properties.Resources.LB_EXPANDALL;
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size (177, 22);
            this.expandAllToolStripMenuItem.Text = Properties.Resources.LB_EXPANDALL;
            this.expandAllToolStripMenuItem.Click += this.ExpandAll;
            // 
            // addDeviceToolStripMenuItem
            // 
            this.addDeviceToolStripMenuItem.Name = Properties.Resources.LB_COLLAPSEALL;
            this.addDeviceToolStripMenuItem.Size = new System.Drawing.Size (177, 22);
            this.addDeviceToolStripMenuItem.Text = Properties.Resources.LB_COLLAPSEALL;
            this.addDeviceToolStripMenuItem.Click += this.CollapseAll;
            // 
            // customizeColumnsToolStripMenuItem
            // 
            this.customizeColumnsToolStripMenuItem.Name = Properties.Resources.LB_CUSTOMIZECOLUMNS;
            this.customizeColumnsToolStripMenuItem.Size = new System.Drawing.Size (177, 22);
            this.customizeColumnsToolStripMenuItem.Text = Properties.Resources.LB_CUSTOMIZECOLUMNS;
            this.customizeColumnsToolStripMenuItem.Click += this.CustomizeColumns;
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point (13, 13);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size (121, 97);
            this.treeView1.TabIndex = 1;
            // 
            // DeviceContextMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size (292, 273);
            // treeView1 stays a child of this form. Only the menu items are handed out through
            // ContextMenus.
            this.Controls.Add (this.treeView1);
            this.Name = "DeviceContextMenu";
            this.ShowIcon = false;
            this.Text = "ContextMenu";
            this.contextMenuStrip1.ResumeLayout (false);
            this.ResumeLayout (false);
        }
    }
#pragma warning restore 618
}
