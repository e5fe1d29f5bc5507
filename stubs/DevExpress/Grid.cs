// Stand-in for DevExpress.Xpf.Grid (DevExpress WPF data grid and tree list, not served here): the
// members 055 calls. A grid lists the items of its ItemsSource in order, one row handle per item
// (handles are the item indexes; grouping is kept as column state only, so no handle is a group row).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Core;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.TreeList")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]

namespace DevExpress.Xpf.Grid
{
    public enum FixedStyle { None, Left, Right }

    public abstract class ColumnBase : DependencyObject
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public bool ReadOnly { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public double Width { get; set; }
        public int SortIndex { get; set; } = -1;
        public ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowBestFit { get; set; }
        public BestFitArea BestFitArea { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public FixedStyle Fixed { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public int GroupIndex { get; set; } = -1;
        public bool IsGrouped { get { return GroupIndex >= 0; } }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class TreeListColumn : ColumnBase
    {
    }

    public class RowData
    {
        public RowData(object row)
        {
            Row = row;
        }

        public object Row { get; private set; }
    }

    public abstract class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataControlBase));

        private DataViewBase view;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataViewBase View
        {
            get { return view; }
            set { view = value; if (value != null) value.DataControl = this; }
        }

        public object CurrentItem { get; set; }

        public ColumnBase CurrentColumn { get; set; }

        public int VisibleRowCount { get { return Rows.Count; } }

        internal List<object> Rows
        {
            get { return ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList(); }
        }

        protected abstract IEnumerable<ColumnBase> AllColumns { get; }

        public object GetRow(int rowHandle)
        {
            var rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        /// <summary>
        /// The visible index is returned unchanged, whereas DevExpress maps it through the current
        /// sort and group order.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex;
        }

        public bool IsGroupRowHandle(int rowHandle)
        {
            return rowHandle < 0;
        }

        public int GetRowLevelByRowHandle(int rowHandle)
        {
            return AllColumns.Count(c => c.IsGrouped);
        }

        public void RefreshData()
        {
            var source = ItemsSource;
            ItemsSource = null;
            ItemsSource = source;
        }

        /// <summary>
        /// This does nothing, and no filter exists here at all, whereas DevExpress removes the
        /// column's filter.
        /// </summary>
        public void ClearColumnFilter(ColumnBase column)
        {
        }

        public void ClearGrouping()
        {
            foreach (var column in AllColumns)
            {
                column.GroupIndex = -1;
            }
        }

        public void ClearSorting()
        {
            foreach (var column in AllColumns)
            {
                column.SortIndex = -1;
                column.SortOrder = ColumnSortOrder.None;
            }
        }

        /// <summary>
        /// Only SortOrder is set, so SortIndex stays -1 and Rows keep the ItemsSource order;
        /// DevExpress reorders the rows.
        /// </summary>
        public void SortBy(string fieldName)
        {
            var column = AllColumns.FirstOrDefault(c => c.FieldName == fieldName);
            if (column != null)
            {
                column.SortOrder = ColumnSortOrder.Ascending;
            }
        }
    }

    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        protected override IEnumerable<ColumnBase> AllColumns { get { return Columns; } }

        public void GroupBy(GridColumn column, ColumnSortOrder sortOrder, bool ignored)
        {
            column.GroupIndex = Columns.Count(c => c.IsGrouped);
            column.SortOrder = sortOrder;
        }

        /// <summary>
        /// This is empty here, whereas DevExpress expands all group rows; CollapseAllGroups below
        /// is likewise empty.
        /// </summary>
        public void ExpandAllGroups()
        {
        }

        public void CollapseAllGroups()
        {
        }
    }

    [ContentProperty("Columns")]
    public class TreeListControl : DataControlBase
    {
        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();

        protected override IEnumerable<ColumnBase> AllColumns { get { return Columns; } }
    }

    public abstract class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }

        public int FocusedRowHandle { get; set; }

        public RowData FocusedRowData
        {
            get { return new RowData(DataControl == null ? null : DataControl.GetRow(FocusedRowHandle)); }
        }

        /// <summary>
        /// This is empty, whereas DevExpress closes the active cell editor.
        /// </summary>
        public void HideEditor()
        {
        }
    }

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public CellValueChangedEventArgs(ColumnBase column, object value, object oldValue)
        {
            Column = column;
            Value = value;
            OldValue = oldValue;
        }

        public ColumnBase Column { get; private set; }
        public object Value { get; private set; }
        public object OldValue { get; private set; }
    }

    public class ShowingEditorEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public object NewRow { get; set; }
        public object OldRow { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class TableView : DataViewBase
    {
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(TableView));
        public static readonly DependencyProperty ShowAutoFilterRowProperty = DependencyProperty.Register("ShowAutoFilterRow", typeof(bool), typeof(TableView));
        public static readonly DependencyProperty IsColumnChooserVisibleProperty = DependencyProperty.Register("IsColumnChooserVisible", typeof(bool), typeof(TableView));

        public bool ShowGroupPanel { get { return (bool)GetValue(ShowGroupPanelProperty); } set { SetValue(ShowGroupPanelProperty, value); } }
        public bool ShowAutoFilterRow { get { return (bool)GetValue(ShowAutoFilterRowProperty); } set { SetValue(ShowAutoFilterRowProperty, value); } }
        public bool IsColumnChooserVisible { get { return (bool)GetValue(IsColumnChooserVisibleProperty); } set { SetValue(IsColumnChooserVisibleProperty, value); } }
        public bool AllowEditing { get; set; } = true;
        public bool AutoWidth { get; set; }

        /// <summary>
        /// These three events are never raised in this stub, whereas DevExpress raises them while a
        /// cell is edited.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event ShowingEditorEventHandler ShowingEditor;
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListNode
    {
        public TreeListNode(object content)
        {
            Content = content;
        }

        public object Content { get; private set; }
    }

    public class TreeListCellValueChangedEventArgs : CellValueChangedEventArgs
    {
        public TreeListCellValueChangedEventArgs(ColumnBase column, object value, object oldValue)
            : base(column, value, oldValue)
        {
        }
    }

    public class TreeListShowingEditorEventArgs : ShowingEditorEventArgs
    {
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);

    public delegate void TreeListShowingEditorEventHandler(object sender, TreeListShowingEditorEventArgs e);

    public class TreeListView : DataViewBase
    {
        /// <summary>
        /// These two names are stored but no hierarchy is built, so the rows stay a flat list,
        /// whereas DevExpress builds the tree from the key and parent fields.
        /// </summary>
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }

        public TreeListNode FocusedNode
        {
            get { var row = FocusedRowData.Row; return row == null ? null : new TreeListNode(row); }
        }

        /// <summary>
        /// This is empty here, whereas DevExpress expands every node; CollapseAllNodes below is
        /// likewise empty.
        /// </summary>
        public void ExpandAllNodes()
        {
        }

        public void CollapseAllNodes()
        {
        }

        /// <summary>
        /// None of these four events is ever raised in this stub, unlike DevExpress.
        /// </summary>
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event TreeListCellValueChangedEventHandler CellValueChanging;
        public event TreeListCellValueChangedEventHandler CellValueChanged;
        public event TreeListShowingEditorEventHandler ShowingEditor;
    }
}
