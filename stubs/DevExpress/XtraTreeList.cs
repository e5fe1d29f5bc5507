// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms tree list, not served here): the members
// 071 calls. A tree list holds unbound nodes, each with one value per column (columns are found by
// FieldName, or by Caption where no FieldName is set), and shows them as a plain tree: a TreeView
// docked in the control, one line per node with the value of the first column. Mouse and key
// events of that view are raised as the tree list's own; hit tests find the row under a point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Keeps the unbound node tree in TreeListNode objects, each holding its cell values in a
    /// dictionary keyed by column, and mirrors it in a TreeView. Changed rebuilds every line from
    /// the nodes and records each node-to-line pair in shown; it skips the work while BeginUpdate
    /// calls outnumber EndUpdate calls. The syncing flag marks changes the code makes to the view
    /// itself, so the view's select and expand events do not feed back into FocusedNode or
    /// Expanded. Hit tests and row bounds come from the TreeView line under a point, or the line
    /// mapped to a node.
    /// </summary>
    public enum HitInfoType { None, Empty, Row, RowIndicator, Cell, Button, Column }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
        public GraphicsCache Cache { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    /// <summary>
    /// Stored only: nothing in this stub reads these settings, or those of the behaviour, selection
    /// and menu option classes below, whereas DevExpress applies them to how the list is drawn and
    /// edited.
    /// </summary>
    public class TreeListOptionsView
    {
        public bool AutoWidth { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
    }

    public class TreeListOptionsBehavior
    {
        public bool AutoFocusNewNode { get; set; }
        public bool AutoMoveRowFocus { get; set; }
        public bool Editable { get; set; } = true;
        public bool AutoNodeHeight { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool AutoChangeParent { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool ResizeNodes { get; set; } = true;
        public bool SmartMouseHover { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.None };
        private readonly Dictionary<TreeListNode, TreeNode> shown = new Dictionary<TreeListNode, TreeNode>();
        private TreeListNode focusedNode;
        private int nextId;
        private int updates;
        private bool syncing;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Controls.Add(view);
            view.AfterSelect += (sender, e) =>
            {
                if (!syncing)
                {
                    FocusedNode = e.Node.Tag as TreeListNode;
                }
            };
            view.AfterExpand += (sender, e) => ViewExpanded(e.Node, true);
            view.AfterCollapse += (sender, e) => ViewExpanded(e.Node, false);
            view.MouseDown += (sender, e) => OnMouseDown(e);
            view.MouseMove += (sender, e) => OnMouseMove(e);
            view.MouseDoubleClick += (sender, e) => OnDoubleClick(e);
            view.KeyDown += (sender, e) => OnKeyDown(e);
            view.GotFocus += (sender, e) => OnGotFocus(e);
        }

        public TreeListColumnCollection Columns { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool BestFitVisibleOnly { get; set; }
        /// <summary>
        /// Stored only here; in DevExpress it sets the height of the rows.
        /// </summary>
        public int RowHeight { get; set; }
        public TreeListColumn FocusedColumn { get; set; }
        /// <summary>
        /// Always null in this stub, which opens no in-place editor, unlike DevExpress, where it
        /// returns the editor open in the focused cell.
        /// </summary>
        public BaseEdit ActiveEditor { get; private set; }
        public Form CustomizationForm { get; private set; }
        public TreeListViewInfo ViewInfo { get { return new TreeListViewInfo(this); } }
        public bool HasFocus { get { return Focused || view.Focused; } }

        public object SelectImageList
        {
            get { return view.ImageList; }
            set { view.ImageList = value as ImageList; }
        }

        /// <summary>
        /// Stored only, and the nodes' StateImageIndex is never read; DevExpress draws a state
        /// image beside each node from this list.
        /// </summary>
        public object StateImageList { get; set; }

        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        /// <summary>
        /// Never raised in this stub, which paints no cells itself; DevExpress raises it for each
        /// cell it draws.
        /// </summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        /// <summary>
        /// Never raised, as no editor is ever opened here; DevExpress raises it before showing an
        /// in-place editor so a handler can cancel it.
        /// </summary>
        public event CancelEventHandler ShowingEditor;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>The selected nodes: the focused node, if any.</summary>
        public IList<TreeListNode> Selection
        {
            // DevExpress can hold several selected nodes where multiple selection is enabled; here
            // there is never more than one.
            get { return focusedNode != null ? new[] { focusedNode } : new TreeListNode[0]; }
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value == focusedNode)
                {
                    return;
                }
                TreeListNode old = focusedNode;
                focusedNode = value;
                TreeNode line;
                if (value != null && shown.TryGetValue(value, out line) && view.SelectedNode != line)
                {
                    syncing = true;
                    view.SelectedNode = line;
                    syncing = false;
                }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginUpdate()
        {
            updates++;
        }

        public void EndUpdate()
        {
            if (updates > 0)
            {
                updates--;
            }
            Changed();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        /// <summary>Adds a node with the values in column order under the node with the parent id (-1: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId == -1 ? null : FindNodeByID(parentNodeId));
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, nextId++, parentNode);
            var values = nodeData as object[];
            for (int i = 0; values != null && i < values.Length && i < Columns.Count; i++)
            {
                node.SetValue(Columns[i], values[i]);
            }
            (parentNode != null ? parentNode.Nodes : Nodes).Add(node);
            Changed();
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            nextId = 0;
            FocusedNode = null;
            Changed();
        }

        public TreeListNode FindNodeByID(int nodeID)
        {
            return AllNodes().FirstOrDefault(n => n.Id == nodeID);
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            TreeListColumn column = Columns[fieldName];
            return column == null ? null : AllNodes().FirstOrDefault(n => Equals(n[column], cellValue));
        }

        /// <summary>
        /// Gives only None, Empty or Cell, and a row always counts as a cell of the first column in
        /// collection order; DevExpress tells the indicator, expand buttons, column headers and the
        /// actual column under the point apart.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            TreeNode line = view.GetNodeAt(pt);
            var info = new TreeListHitInfo { HitInfoType = HitInfoType.None };
            if (line != null)
            {
                info.Node = line.Tag as TreeListNode;
                info.HitInfoType = HitInfoType.Cell;
                info.Column = Columns.Count > 0 ? Columns[0] : null;
            }
            else if (view.ClientRectangle.Contains(pt))
            {
                info.HitInfoType = HitInfoType.Empty;
            }
            return info;
        }

        internal Rectangle RowBounds(TreeListNode node)
        {
            TreeNode line;
            return shown.TryGetValue(node, out line) ? line.Bounds : Rectangle.Empty;
        }

        /// <summary>
        /// Does nothing here; DevExpress resizes the columns to fit their contents.
        /// </summary>
        public void BestFitColumns()
        {
        }

        public void CloseEditor()
        {
            ActiveEditor = null;
        }

        public void EndCurrentEdit()
        {
        }

        public void CancelCurrentEdit()
        {
        }

        /// <summary>Shows a form listing the columns; a check shows or hides a column that may be customised.</summary>
        public void ColumnsCustomization()
        {
            // Unlike DevExpress, whose customization form lists the hidden columns to be dragged
            // back onto the header, this lists every column allowed in the form, checked where
            // shown; checking one gives it VisibleIndex equal to the column count, after every
            // other column.
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (TreeListColumn column in Columns.Where(c => c.OptionsColumn.ShowInCustomizationForm))
            {
                list.Items.Add(column, column.VisibleIndex >= 0);
            }
            list.ItemCheck += (sender, e) => ((TreeListColumn)list.Items[e.Index]).VisibleIndex = e.NewValue == CheckState.Checked ? Columns.Count : -1;
            CustomizationForm = new Form { Text = "Customization", Size = new Size(200, 220), FormBorderStyle = FormBorderStyle.SizableToolWindow };
            CustomizationForm.Controls.Add(list);
            CustomizationForm.Show(this);
        }

        /// <summary>Writes the nodes with their values (of the simple types) as XML.</summary>
        public void ExportToXml(Stream stream)
        {
            new XDocument(new XElement("TreeList", Nodes.Select(ToXml))).Save(stream);
        }

        /// <summary>Replaces the nodes with those of an XML file written by ExportToXml.</summary>
        public void ImportFromXml(Stream stream)
        {
            BeginUnboundLoad();
            ClearNodes();
            foreach (XElement element in XDocument.Load(stream).Root.Elements("Node"))
            {
                FromXml(element, null);
            }
            EndUnboundLoad();
        }

        private XElement ToXml(TreeListNode node)
        {
            var element = new XElement("Node", new XAttribute("Expanded", node.Expanded));
            foreach (TreeListColumn column in Columns)
            {
                object value = node[column];
                if (value != null && Type.GetTypeCode(value.GetType()) != TypeCode.Object)
                {
                    element.Add(new XElement("Value", new XAttribute("Column", Columns.IndexOf(column)), new XAttribute("Type", value.GetType().FullName), value));
                }
            }
            element.Add(node.Nodes.Select(ToXml));
            return element;
        }

        private void FromXml(XElement element, TreeListNode parent)
        {
            TreeListNode node = AppendNode(null, parent);
            foreach (XElement value in element.Elements("Value"))
            {
                int index = (int)value.Attribute("Column");
                if (index < Columns.Count)
                {
                    node.SetValue(Columns[index], Convert.ChangeType(value.Value, Type.GetType((string)value.Attribute("Type")), System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            node.Expanded = (bool)element.Attribute("Expanded");
            foreach (XElement child in element.Elements("Node"))
            {
                FromXml(child, node);
            }
        }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            var stack = new Stack<TreeListNode>(Nodes.Reverse());
            while (stack.Count > 0)
            {
                TreeListNode node = stack.Pop();
                yield return node;
                foreach (TreeListNode child in node.Nodes.Reverse())
                {
                    stack.Push(child);
                }
            }
        }

        internal void RaiseExpanded(TreeListNode node)
        {
            TreeNode line;
            if (updates == 0 && shown.TryGetValue(node, out line) && line.IsExpanded != node.Expanded)
            {
                syncing = true;
                if (node.Expanded)
                {
                    line.Expand();
                }
                else
                {
                    line.Collapse();
                }
                syncing = false;
            }
            (node.Expanded ? AfterExpand : AfterCollapse)?.Invoke(this, new NodeEventArgs(node));
        }

        private void ViewExpanded(TreeNode line, bool expanded)
        {
            var node = line.Tag as TreeListNode;
            if (!syncing && node != null)
            {
                node.Expanded = expanded;
            }
        }

        /// <summary>Shows the nodes again in the view, unless an update is running.</summary>
        internal void Changed()
        {
            if (updates > 0 || IsDisposed)
            {
                return;
            }
            syncing = true;
            view.BeginUpdate();
            view.Nodes.Clear();
            shown.Clear();
            Show(Nodes, view.Nodes);
            TreeNode focused;
            if (focusedNode != null && shown.TryGetValue(focusedNode, out focused))
            {
                view.SelectedNode = focused;
            }
            view.EndUpdate();
            syncing = false;
        }

        private void Show(TreeListNodes nodes, TreeNodeCollection lines)
        {
            // Only the value of the first visible column becomes the line's text; DevExpress shows
            // a cell for each visible column.
            TreeListColumn first = Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).FirstOrDefault();
            foreach (TreeListNode node in nodes.Where(n => n.Visible))
            {
                var line = new TreeNode(first != null ? Convert.ToString(node[first]) : "") { Tag = node, ImageIndex = node.ImageIndex, SelectedImageIndex = node.SelectImageIndex };
                // NodeCellStyle is raised once per node, for that column only, and only the font
                // and fore colour it sets are used; DevExpress raises it for each cell and paints
                // the back colour too.
                var style = new GetCustomNodeCellStyleEventArgs { Node = node, Column = first, Appearance = new AppearanceObject { Font = Font, ForeColor = ForeColor } };
                NodeCellStyle?.Invoke(this, style);
                line.NodeFont = style.Appearance.Font;
                line.ForeColor = style.Appearance.ForeColor;
                lines.Add(line);
                shown.Add(node, line);
                Show(node.Nodes, line.Nodes);
                if (node.Expanded)
                {
                    line.Expand();
                }
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();
        private bool expanded;
        private bool visible = true;

        internal TreeListNode(TreeList treeList, int id, TreeListNode parent)
        {
            TreeList = treeList;
            Id = id;
            ParentNode = parent;
            Nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; private set; }
        public int Id { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public bool Focused { get { return TreeList.FocusedNode == this; } }
        public int ImageIndex { get; set; }
        public int SelectImageIndex { get; set; }
        public int StateImageIndex { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded != value)
                {
                    expanded = value;
                    TreeList.RaiseExpanded(this);
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                TreeList.Changed();
            }
        }

        /// <summary>The value in the column given as a TreeListColumn, its FieldName or Caption; null for no such column.</summary>
        public object this[object columnID]
        {
            get
            {
                TreeListColumn column = Column(columnID);
                object value;
                return column != null && values.TryGetValue(column, out value) ? value : null;
            }
            set
            {
                TreeListColumn column = Column(columnID);
                if (column != null)
                {
                    SetValue(column, value);
                    TreeList.Changed();
                }
            }
        }

        internal void SetValue(TreeListColumn column, object value)
        {
            values[column] = value;
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode child in Nodes)
            {
                child.ExpandAll();
            }
        }

        private TreeListColumn Column(object columnID)
        {
            return columnID as TreeListColumn ?? (columnID is int ? TreeList.Columns[(int)columnID] : TreeList.Columns[columnID as string]);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return nodes.Count; } }
        public TreeListNode this[int index] { get { return nodes[index]; } }
        public TreeListNode FirstNode { get { return nodes.FirstOrDefault(); } }

        internal void Add(TreeListNode node)
        {
            nodes.Add(node);
        }

        internal void Clear()
        {
            nodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
    }

    public class TreeListColumn : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public TreeList TreeList { get; internal set; }

        /// <summary>The index of the column in its tree list's columns.</summary>
        public int AbsoluteIndex { get { return TreeList != null ? TreeList.Columns.IndexOf(this) : -1; } }

        public override string ToString()
        {
            return Caption ?? Name;
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public int Count { get { return columns.Count; } }
        public TreeListColumn this[int index] { get { return index >= 0 && index < columns.Count ? columns[index] : null; } }

        /// <summary>The column with this FieldName, or with this Caption where it has no FieldName.</summary>
        public TreeListColumn this[string fieldName]
        {
            get { return columns.FirstOrDefault(c => (string.IsNullOrEmpty(c.FieldName) ? c.Caption : c.FieldName) == fieldName); }
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                this.columns.Add(column);
                column.TreeList = column.TreeList ?? treeList;
            }
        }

        public int IndexOf(TreeListColumn column)
        {
            return columns.IndexOf(column);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class RowInfo
    {
        public Rectangle Bounds { get; internal set; }
    }

    public class TreeListViewInfo
    {
        private readonly TreeList treeList;

        internal TreeListViewInfo(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public RowsInfoCollection RowsInfo { get { return new RowsInfoCollection(treeList); } }
    }

    public class RowsInfoCollection
    {
        private readonly TreeList treeList;

        internal RowsInfoCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        /// <summary>The row of the node as shown, or null while it is not shown.</summary>
        public RowInfo this[TreeListNode node]
        {
            get
            {
                Rectangle bounds = node != null ? treeList.RowBounds(node) : Rectangle.Empty;
                return bounds.IsEmpty ? null : new RowInfo { Bounds = bounds };
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Handler
{
    /// <summary>Handles the input of a tree list (071 only imports the namespace).</summary>
    public class TreeListHandler
    {
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>The menus of a tree list (071 only imports the namespace).</summary>
    public class TreeListMenu
    {
    }
}
