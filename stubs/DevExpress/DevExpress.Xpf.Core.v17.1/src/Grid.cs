// Stand-in for DevExpress.Xpf.Grid: grid and tree list controls, views, columns and nodes, with the members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Data.TreeList
{
    public abstract class TreeListNodeBase
    {
        public object Content { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(DataControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty CurrentCellValueProperty = DependencyProperty.Register(
            "CurrentCellValue", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object CurrentCellValue
        {
            get { return GetValue(CurrentCellValueProperty); }
            set { SetValue(CurrentCellValueProperty, value); }
        }

        public IList SelectedItems { get; } = new ObservableCollection<object>();

        /// <summary>The row object at a row handle: the item of the source list, or a node's content.</summary>
        public virtual object GetRow(int rowHandle)
        {
            var list = ItemsSource as IList;
            return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        }

        public void UnselectAll()
        {
            SelectedItems.Clear();
            SelectedItem = null;
        }
    }

    public class GridDataControlBase : DataControlBase { }

    /// <summary>A shown row and the object it shows.</summary>
    public class RowData
    {
        public RowData(object row) { Row = row; }
        public object Row { get; }
    }

    public class GridControl : GridDataControlBase
    {
        private DataViewBase _view;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public DataViewBase View
        {
            get { return _view; }
            set { _view = value; if (value != null) value.DataControl = this; }
        }
        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(
            "CurrentColumn", typeof(GridColumn), typeof(GridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public GridColumn CurrentColumn
        {
            get { return (GridColumn)GetValue(CurrentColumnProperty); }
            set { SetValue(CurrentColumnProperty, value); }
        }

        /// <summary>Rows are not sorted, grouped or filtered here, so a row handle is the index in the source list.</summary>
        public int GetRowHandleByListIndex(int listIndex) { return listIndex; }
        public int GetRowHandleByVisibleIndex(int visibleIndex) { return visibleIndex; }
        public int VisibleRowCount { get { return (ItemsSource as ICollection)?.Count ?? 0; } }

        /// <summary>Sets the property named fieldName of the row object.</summary>
        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            var row = GetRow(rowHandle);
            row?.GetType().GetProperty(fieldName)?.SetValue(row, value);
        }
        public bool AutoGenerateColumns { get; set; }
        public event GridColumnDataEventHandler CustomUnboundColumnData;
    }

    /// <summary>Columns of a grid, found by index or by field name.</summary>
    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    public class TreeListControl : DataControlBase
    {
        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();

        private TreeListView _view;

        public TreeListView View
        {
            get { return _view; }
            set { _view = value; if (value != null) value.DataControl = this; }
        }

        public void SelectItem(TreeListNode node)
        {
            if (node != null && !SelectedItems.Contains(node.Content)) SelectedItems.Add(node.Content);
        }

        public override object GetRow(int rowHandle)
        {
            return View?.GetNodeByRowHandle(rowHandle)?.Content;
        }

        public TreeListNodeCollection Nodes { get { return View.Nodes; } }

        public int FocusedRowHandle
        {
            get { return View.FocusedRowHandle; }
            set { View.FocusedRowHandle = value; }
        }

        public void ExpandAllNodes() { View.ExpandAllNodes(); }
        public void CollapseAllNodes() { View.CollapseAllNodes(); }

        /// <summary>Nothing is drawn here, so there is no redraw to hold back or redo.</summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void RefreshData() { }
    }

    public class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }
        public bool AllowEditing { get; set; } = true;
        public virtual int FocusedRowHandle { get; set; }

        public RowData FocusedRowData
        {
            get { return DataControl == null || FocusedRowHandle == DataControlBase.InvalidRowHandle ? null : new RowData(DataControl.GetRow(FocusedRowHandle)); }
        }

        /// <summary>The view itself: there are no detail views here.</summary>
        public DataViewBase FocusedView { get { return this; } }

        /// <summary>Nothing is drawn here, so there is nothing to scroll.</summary>
        public void ScrollIntoView(int rowHandle) { }
        public void ScrollIntoView(object row) { }
    }

    public class GridViewBase : DataViewBase { }

    public class TableView : GridViewBase
    {
        private int _focusedRowHandle = DataControlBase.InvalidRowHandle;

        public bool AutoWidth { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public GridViewNavigationStyle NavigationStyle { get; set; }
        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

        public override int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                if (_focusedRowHandle == value) return;
                _focusedRowHandle = value;
                FocusedRowHandleChanged?.Invoke(this, new FocusedRowHandleChangedEventArgs(FocusedRowData));
            }
        }

        /// <summary>Nothing is drawn here, so there is no in-place editor to open.</summary>
        public void ShowEditor() { }
    }

    public enum GridViewNavigationStyle { Row, Cell }

    /// <summary>
    /// Holds the nodes of a tree list (added by code) and the focused node; rows are the nodes
    /// in display order, which is root to leaf through expanded nodes.
    /// </summary>
    public class TreeListView : DataViewBase
    {
        private TreeListNode _focusedNode;

        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection(null);
        public bool AutoExpandAllNodes { get; set; }
        public bool ShowTotalSummary { get; set; }
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;
        public event TreeListNodeEventHandler NodeExpanded;
        public event TreeListNodeEventHandler NodeCollapsed;
        public event TreeListSelectionChangedEventHandler SelectionChanged;

        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set
            {
                if (_focusedNode == value) return;
                _focusedNode = value;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            }
        }

        public override int FocusedRowHandle
        {
            get { return FocusedNode?.RowHandle ?? DataControlBase.InvalidRowHandle; }
            set { FocusedNode = GetNodeByRowHandle(value); }
        }

        private IEnumerable<TreeListNode> AllNodes()
        {
            return Nodes.SelectMany(n => n.Descendants());
        }

        private IEnumerable<TreeListNode> VisibleNodes(IEnumerable<TreeListNode> nodes)
        {
            foreach (var n in nodes)
            {
                yield return n;
                if (n.IsExpanded)
                    foreach (var c in VisibleNodes(n.Nodes)) yield return c;
            }
        }

        public TreeListNode GetNodeByContent(object content)
        {
            return AllNodes().FirstOrDefault(n => Equals(n.Content, content));
        }

        public TreeListNode GetNodeByRowHandle(int rowHandle)
        {
            return AllNodes().FirstOrDefault(n => n.RowHandle == rowHandle);
        }

        /// <summary>The first node whose content has a property named fieldName equal to value.</summary>
        public TreeListNode GetNodeByCellValue(string fieldName, object value)
        {
            return AllNodes().FirstOrDefault(n => n.Content != null && Equals(n.Content.GetType().GetProperty(fieldName)?.GetValue(n.Content), value));
        }

        public int GetNodeVisibleIndex(TreeListNode node)
        {
            int i = 0;
            foreach (var n in VisibleNodes(Nodes))
            {
                if (n == node) return i;
                i++;
            }
            return -1;
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node.ParentNode != null) node.ParentNode.Nodes.Remove(node); else Nodes.Remove(node);
            if (FocusedNode != null && (FocusedNode == node || FocusedNode.Ancestors().Contains(node))) FocusedNode = null;
        }

        /// <summary>Nothing is drawn here, so columns have no content width to fit.</summary>
        public void BestFitColumns() { }

        public void ExpandAllNodes()
        {
            foreach (var n in Nodes) n.ExpandAll();
        }

        public void CollapseAllNodes()
        {
            foreach (var n in Nodes) n.CollapseAll();
        }

        public void CheckAllNodes()
        {
            foreach (var n in AllNodes()) n.IsChecked = true;
        }

        public void UncheckAllNodes()
        {
            foreach (var n in AllNodes()) n.IsChecked = false;
        }

        /// <summary>Rows are not drawn here, so no point lies on a row.</summary>
        public TreeListViewHitInfo CalcHitInfo(Point point)
        {
            return new TreeListViewHitInfo(DataControlBase.InvalidRowHandle, false);
        }
    }

    /// <summary>What a cell template is chosen for: the cell's view, column and row.</summary>
    public class EditGridCellData
    {
        public EditGridCellData(DataViewBase view, ColumnBase column, RowData rowData)
        {
            View = view;
            Column = column;
            RowData = rowData;
        }

        public DataViewBase View { get; }
        public ColumnBase Column { get; }
        public RowData RowData { get; }
    }

    public static class ListExtensions
    {
        /// <summary>The index of the first item that matches, or -1.</summary>
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int i = 0;
            foreach (var item in source)
            {
                if (predicate(item)) return i;
                i++;
            }
            return -1;
        }
    }

    public class TreeListRowCellHitInfo
    {
        public TreeListRowCellHitInfo(int rowHandle, bool inRowCell)
        {
            RowHandle = rowHandle;
            InRowCell = inRowCell;
        }

        public int RowHandle { get; }
        public bool InRowCell { get; }
    }

    public class TreeListViewHitInfo : TreeListRowCellHitInfo
    {
        public TreeListViewHitInfo(int rowHandle, bool inRowCell) : base(rowHandle, inRowCell) { }
    }

    public class ColumnBase : DependencyObject
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public bool ReadOnly { get; set; }
        public bool Visible { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowEditing { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public GridLength Width { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public object Tag { get; set; }
    }

    public enum UnboundColumnType { Bound, String }

    public class GridColumn : ColumnBase { }

    public class TreeListColumn : ColumnBase { }

    /// <summary>A node of a tree list; each node gets its own Id, which is also its row handle.</summary>
    public class TreeListNode : DevExpress.Data.TreeList.TreeListNodeBase
    {
        private static int _lastId = -1;

        public TreeListNode() : this(null) { }

        public TreeListNode(object content)
        {
            Content = content;
            Id = System.Threading.Interlocked.Increment(ref _lastId);
            Nodes = new TreeListNodeCollection(this);
        }

        public int Id { get; }
        public int RowHandle { get { return Id; } }
        public TreeListNodeCollection Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public bool IsExpanded { get; set; }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public object Tag { get; set; }
        public ImageSource Image { get; set; }
        public bool? IsChecked { get; set; }
        public DevExpress.Utils.DefaultBoolean IsExpandButtonVisible { get; set; }

        internal IEnumerable<TreeListNode> Descendants()
        {
            yield return this;
            foreach (var n in Nodes)
                foreach (var d in n.Descendants()) yield return d;
        }

        internal IEnumerable<TreeListNode> Ancestors()
        {
            for (var p = ParentNode; p != null; p = p.ParentNode) yield return p;
        }

        public void ExpandAll()
        {
            IsExpanded = true;
            foreach (var n in Nodes) n.ExpandAll();
        }

        public void CollapseAll()
        {
            IsExpanded = false;
            foreach (var n in Nodes) n.CollapseAll();
        }
    }

    /// <summary>Child nodes of a node (or the root nodes of a view); adding a node makes the owner its parent.</summary>
    public class TreeListNodeCollection : Collection<TreeListNode>
    {
        private readonly TreeListNode _owner;

        public TreeListNodeCollection(TreeListNode owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TreeListNode item)
        {
            item.ParentNode = _owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TreeListNode item)
        {
            this[index].ParentNode = null;
            item.ParentNode = _owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].ParentNode = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var n in this) n.ParentNode = null;
            base.ClearItems();
        }
    }

    public abstract class TreeListNodeImageSelector
    {
        public abstract ImageSource Select(TreeListRowData rowData);
    }

    public class LookUpEdit : ComboBox { }

    public class FocusedRowHandleChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowHandleChangedEventArgs(RowData rowData) { RowData = rowData; }
        public RowData RowData { get; }
    }

    public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

    public class FocusedRowChangedEventArgs : RoutedEventArgs { }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class GridColumnDataEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public int ListSourceRowIndex { get; set; }
        public object Value { get; set; }
    }

    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public CellValueChangedEventArgs(object row, GridColumn column, object oldValue, object value)
        {
            Row = row;
            Column = column;
            OldValue = oldValue;
            Value = value;
        }

        public object Row { get; }
        public GridColumn Column { get; }
        public object OldValue { get; }
        public object Value { get; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs { }

    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public SelectedItemChangedEventArgs(object newItem) { NewItem = newItem; }
        public object NewItem { get; }
    }

    public class TreeListSelectionChangedEventArgs : RoutedEventArgs { }

    public delegate void TreeListSelectionChangedEventHandler(object sender, TreeListSelectionChangedEventArgs e);

    public class TreeListNodeEventArgs : RoutedEventArgs
    {
        public TreeListNodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);

    /// <summary>The arguments of the grid's cell merge event (two rows of one column; the handler sets Merge).</summary>
    public class CellMergeEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public int RowHandle1 { get; set; }
        public int RowHandle2 { get; set; }
        public object CellValue1 { get; set; }
        public object CellValue2 { get; set; }
        public bool Merge { get; set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListRowData : RowData
    {
        public TreeListRowData(TreeListNode node) : base(node?.Content) { Node = node; }
        public TreeListNode Node { get; }
    }
}
