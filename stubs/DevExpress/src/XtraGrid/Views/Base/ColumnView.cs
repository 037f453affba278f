// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnView: a view with columns over the rows of its grid's
// DataSource. It filters and sorts the rows (data row handle = position after sorting), keeps the
// focused row and the selection, reads and writes cell values and raises the events its callers handle;
// a GridControl shows it in a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnView : BaseView
    {
        private readonly List<GridColumn> visibleColumns = new List<GridColumn>();
        private readonly HashSet<int> selectedRows = new HashSet<int>();
        private IList list;
        private PropertyDescriptorCollection props = PropertyDescriptorCollection.Empty;
        private List<int> rows = new List<int>();
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn focusedColumn;
        private string activeFilterString = "", findText = "";
        private bool activeFilterEnabled = true;
        private bool dirty;

        public ColumnView()
        {
            Columns = CreateColumnCollection();
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; private set; }

        /// <summary>The visible columns in their order on screen.</summary>
        internal IList<GridColumn> VisibleColumns { get { return visibleColumns.AsReadOnly(); } }

        internal GridPresenter Presenter { get { return GridControl != null && GridControl.MainView == this ? GridControl.Presenter : null; } }

        #region columns

        internal virtual void OnColumnAdded(GridColumn column)
        {
            int index = column.VisibleIndex;
            if (index >= 0) InsertVisible(column, index, false);
            Changed();
        }

        internal virtual void OnColumnRemoved(GridColumn column)
        {
            visibleColumns.Remove(column);
            column.View = null;
            Renumber();
            if (focusedColumn == column) focusedColumn = null;
            Changed();
        }

        internal void OnColumnChanged(GridColumn column) { Changed(); }

        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            visibleColumns.Remove(column);
            if (index >= 0) InsertVisible(column, index, true);
            else column.SetVisibleIndexField(-1);
            if (!IsLocked) Renumber();
            Changed();
        }

        /// <summary>Places the column before the first visible column with a higher position (or an
        /// equal one when it takes that place).</summary>
        private void InsertVisible(GridColumn column, int index, bool takePlace)
        {
            visibleColumns.Remove(column);
            int at = visibleColumns.FindIndex(c => takePlace ? c.VisibleIndex >= index : c.VisibleIndex > index);
            if (at < 0) at = visibleColumns.Count;
            visibleColumns.Insert(at, column);
            column.SetVisibleIndexField(index);
            if (!IsLocked) Renumber();
        }

        private void Renumber()
        {
            for (int i = 0; i < visibleColumns.Count; i++) visibleColumns[i].SetVisibleIndexField(i);
        }

        /// <summary>The columns as the grid shows them (a banded view orders them by band).</summary>
        internal virtual List<GridColumn> GetDisplayColumns() { return new List<GridColumn>(visibleColumns); }

        internal int NextSortIndex(GridColumn except)
        {
            int n = 0;
            foreach (GridColumn c in Columns) if (c != except && c.SortOrder != ColumnSortOrder.None) n++;
            return n;
        }

        internal Type GetFieldType(string fieldName)
        {
            PropertyDescriptor pd = props.Find(fieldName, true);
            return pd == null ? typeof(object) : pd.PropertyType;
        }

        /// <summary>Makes a visible column for each field of the data source.</summary>
        internal void PopulateColumns()
        {
            BeginUpdate();
            try
            {
                Columns.Clear();
                EnsureList();
                foreach (PropertyDescriptor pd in props)
                {
                    if (IsDetailProperty(pd)) continue;
                    var c = new GridColumn { FieldName = pd.Name, Caption = pd.DisplayName, Name = "col" + pd.Name };
                    Columns.Add(c);
                    c.Visible = pd.IsBrowsable;
                }
            }
            finally { EndUpdate(); }
        }

        /// <summary>Whether the field holds a list of detail rows rather than a value.</summary>
        private static bool IsDetailProperty(PropertyDescriptor pd) { return typeof(IList).IsAssignableFrom(pd.PropertyType) && pd.PropertyType != typeof(byte[]); }

        /// <summary>The fields of the rows that hold lists of detail rows, in their order.</summary>
        internal List<PropertyDescriptor> GetDetailProperties()
        {
            var result = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in props) if (IsDetailProperty(pd)) result.Add(pd);
            return result;
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn ?? (Presenter != null ? Presenter.CurrentGridColumn : null); }
            set
            {
                focusedColumn = value;
                if (Presenter != null) Presenter.FocusCell(FocusedRowHandle, value);
            }
        }

        internal void SetFocusedColumnFromPresenter(GridColumn column) { focusedColumn = column; }

        #endregion

        #region data

        /// <summary>The data source the view shows (its grid's).</summary>
        public object DataSource { get { return GridControl == null ? null : GridControl.DataSource; } }

        protected override void OnGridControlChanged() { RefreshData(); }

        private void EnsureList()
        {
            IList l = GridControl == null ? null : GridControl.GetDataList();
            if (l != list) AttachList(l);
        }

        private void AttachList(IList l)
        {
            var oldBindingList = list as IBindingList;
            if (oldBindingList != null) oldBindingList.ListChanged -= List_ListChanged;
            list = l;
            var bindingList = list as IBindingList;
            if (bindingList != null) bindingList.ListChanged += List_ListChanged;
            props = list == null ? PropertyDescriptorCollection.Empty : ListAccess.GetProperties(list, DataSource, GridControl == null ? "" : GridControl.DataMember);
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (Presenter != null) Presenter.Invalidate();
                return;
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged || e.ListChangedType == ListChangedType.Reset)
                props = ListAccess.GetProperties(list, DataSource, GridControl == null ? "" : GridControl.DataMember);
            RefreshData();
        }

        /// <summary>Called by the grid control when its data source changes.</summary>
        internal void OnDataSourceChanged()
        {
            AttachList(null);
            EnsureList();
            if (Columns.Count == 0 && AutoPopulateColumns && list != null) PopulateColumns();
            focusedRowHandle = GridControl.InvalidRowHandle;
            RefreshData();
        }

        protected virtual bool AutoPopulateColumns { get { return true; } }

        private void Changed()
        {
            if (IsLocked) { dirty = true; return; }
            if (Presenter != null) Presenter.RebuildColumns();
        }

        internal void OnSortChanged()
        {
            if (IsLocked) { dirty = true; return; }
            RefreshData();
            if (Presenter != null) Presenter.RebuildColumns();
        }

        protected override void OnUnlocked()
        {
            Renumber();
            if (!dirty && Presenter == null) return;
            dirty = false;
            RefreshData();
            if (Presenter != null) Presenter.RebuildColumns();
        }

        /// <summary>Reads the rows again from the data source, filters and sorts them.</summary>
        public override void RefreshData()
        {
            if (IsLocked) { dirty = true; return; }
            EnsureList();
            object focusedRow = GetRow(focusedRowHandle);
            int prevHandle = focusedRowHandle;
            var order = new List<int>();
            if (list != null) for (int i = 0; i < list.Count; i++) order.Add(i);
            if (list != null && activeFilterEnabled && !string.IsNullOrWhiteSpace(activeFilterString))
            {
                try { order = RowFilter.Apply(list, order, props, activeFilterString); }
                catch (Exception) { /* a filter the stand-in cannot evaluate shows every row */ }
            }
            if (list != null && findText.Length > 0) order = order.FindAll(MatchesFindText);
            SortRows(order);
            rows = order;
            OnRowsRefreshed();
            selectedRows.RemoveWhere(h => h >= rows.Count);
            int handle = focusedRow == null ? -1 : IndexOfRow(focusedRow);
            if (focusedRow == null && IsGroupRowHandle(prevHandle)) handle = prevHandle;
            else if (handle < 0) handle = prevHandle >= 0 && prevHandle < rows.Count ? prevHandle : rows.Count > 0 ? (prevHandle >= rows.Count ? rows.Count - 1 : 0) : GridControl.InvalidRowHandle;
            focusedRowHandle = handle;
            if (Presenter != null) Presenter.RefreshRows();
            if (handle != prevHandle || (handle >= 0 && GetRow(handle) != focusedRow)) RaiseFocusedRowChanged(prevHandle, handle);
        }

        /// <summary>Called when the rows were read, filtered and sorted again.</summary>
        protected virtual void OnRowsRefreshed() { }

        internal int IndexOfRow(object row)
        {
            for (int h = 0; h < rows.Count; h++) if (list[rows[h]] == row) return h;
            return -1;
        }

        private bool MatchesFindText(int sourceIndex)
        {
            foreach (GridColumn c in visibleColumns)
            {
                object v = GetListValue(sourceIndex, c);
                if (v != null && v.ToString().IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
            }
            return false;
        }

        private void SortRows(List<int> order)
        {
            var keys = new List<GridColumn>();
            var grouped = new List<GridColumn>();
            foreach (GridColumn c in Columns) if (c.GroupIndex >= 0) grouped.Add(c);
            grouped.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            keys.AddRange(grouped);
            foreach (GridColumnSortInfo s in SortInfo) if (!keys.Contains(s.Column)) keys.Add(s.Column);
            if (keys.Count == 0 || list == null) return;
            var comparer = Comparer.Default;
            var indexed = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < order.Count; i++) indexed.Add(new KeyValuePair<int, int>(i, order[i]));
            indexed.Sort((x, y) =>
            {
                foreach (GridColumn c in keys)
                {
                    object a = GetListValue(x.Value, c), b = GetListValue(y.Value, c);
                    if (c.SortMode == ColumnSortMode.DisplayText) { a = GetDisplayText(c, a, x.Value); b = GetDisplayText(c, b, y.Value); }
                    int r = CompareValues(comparer, a, b);
                    if (c.SortMode == ColumnSortMode.Custom) r = OnCustomColumnSort(c, x.Value, y.Value, a, b, r);
                    if (c.SortOrder == ColumnSortOrder.Descending) r = -r;
                    if (r != 0) return r;
                }
                return x.Key.CompareTo(y.Key);
            });
            order.Clear();
            foreach (var p in indexed) order.Add(p.Value);
        }

        private static int CompareValues(IComparer comparer, object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an == bn ? 0 : an ? -1 : 1;
            try { return comparer.Compare(a, b); } catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        /// <summary>Lets a grid view compare two values of a column with custom sorting.</summary>
        protected virtual int OnCustomColumnSort(GridColumn column, int listIndex1, int listIndex2, object value1, object value2, int result) { return result; }

        public string ActiveFilterString
        {
            get { return activeFilterString; }
            set { activeFilterString = value ?? ""; RefreshData(); OnColumnFilterChanged(); }
        }

        public bool ActiveFilterEnabled
        {
            get { return activeFilterEnabled; }
            set { activeFilterEnabled = value; RefreshData(); OnColumnFilterChanged(); }
        }

        /// <summary>The text of the find panel: rows that contain it in a visible column stay.</summary>
        internal string FindText
        {
            get { return findText; }
            set { findText = value ?? ""; RefreshData(); }
        }

        public event EventHandler ColumnFilterChanged;

        protected virtual void OnColumnFilterChanged() { ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }

        #endregion

        #region rows and cells

        /// <summary>The number of data rows (a grouped view's group rows are not counted).</summary>
        public int RowCount { get { return rows.Count; } }

        /// <summary>Whether the handle is a data row's or a group row's.</summary>
        public bool IsValidRowHandle(int rowHandle) { return IsDataRow(rowHandle) || IsGroupRowHandle(rowHandle); }

        internal bool IsDataRow(int rowHandle) { return rowHandle >= 0 && rowHandle < rows.Count; }

        /// <summary>Whether the handle is a group row's (a grid view groups its rows).</summary>
        internal virtual bool IsGroupRowHandle(int rowHandle) { return false; }

        /// <summary>The number of rows the grid shows, group rows included.</summary>
        internal virtual int VisibleRowCount { get { return rows.Count; } }

        /// <summary>The handle of the row the grid shows at the index.</summary>
        internal virtual int GetVisibleRowHandle(int index) { return index; }

        /// <summary>The index at which the grid shows the row, or -1 when it is hidden.</summary>
        internal virtual int GetVisibleIndex(int rowHandle) { return IsDataRow(rowHandle) ? rowHandle : -1; }

        /// <summary>Shows the data row (a grid view expands the groups that hold it).</summary>
        internal virtual void MakeRowVisible(int rowHandle) { }

        /// <summary>The index in the data source of the row with the handle, or -1.</summary>
        public int GetDataSourceRowIndex(int rowHandle) { return IsDataRow(rowHandle) ? rows[rowHandle] : -1; }

        /// <summary>The handle of the row at the index in the data source.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            int h = rows.IndexOf(dataSourceIndex);
            return h < 0 ? GridControl.InvalidRowHandle : h;
        }

        /// <summary>The row object (a DataRowView for a table).</summary>
        public object GetRow(int rowHandle) { return IsDataRow(rowHandle) && list != null && rows[rowHandle] < list.Count ? list[rows[rowHandle]] : null; }

        public DataRow GetDataRow(int rowHandle) { return ListAccess.AsDataRow(GetRow(rowHandle)); }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        private object GetListValue(int sourceIndex, GridColumn column)
        {
            if (list == null || sourceIndex < 0 || sourceIndex >= list.Count) return null;
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var e = new CustomColumnDataEventArgs(column, sourceIndex, list[sourceIndex], null, true);
                OnCustomUnboundColumnData(e);
                return e.Value;
            }
            return ListAccess.GetValue(list[sourceIndex], column.FieldName);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null || !IsDataRow(rowHandle) ? null : GetListValue(rows[rowHandle], column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn c = Columns[fieldName];
            if (c != null) return GetRowCellValue(rowHandle, c);
            return ListAccess.GetValue(GetRow(rowHandle), fieldName);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null || !IsDataRow(rowHandle)) return;
            int source = rows[rowHandle];
            if (column.UnboundType != UnboundColumnType.Bound)
                OnCustomUnboundColumnData(new CustomColumnDataEventArgs(column, source, list[source], value, false));
            else
                ListAccess.SetValue(list[source], column.FieldName, value);
            if (Presenter != null) Presenter.RefreshRow(rowHandle);
        }

        /// <summary>The text the cell shows.</summary>
        internal string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null || !IsDataRow(rowHandle)) return "";
            return GetDisplayText(column, GetRowCellValue(rowHandle, column), rows[rowHandle]);
        }

        internal string GetDisplayText(GridColumn column, object value, int sourceIndex)
        {
            string text;
            if (column.ColumnEdit != null) text = column.ColumnEdit.GetDisplayText(value);
            else if (value == null || value is DBNull) text = "";
            else if (value is bool) text = (bool)value ? "true" : "false";
            else text = column.DisplayFormat.GetDisplayText(value);
            var e = new CustomColumnDisplayTextEventArgs(column, value, text, sourceIndex);
            OnCustomColumnDisplayText(e);
            return e.DisplayText;
        }

        /// <summary>The handle of the first row whose field has the value, or InvalidRowHandle.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            for (int h = 0; h < rows.Count; h++)
                if (ListAccess.ValuesEqual(GetRowCellValue(h, fieldName), value)) return h;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>Removes the row from the data source.</summary>
        public void DeleteRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle)) return;
            object row = GetRow(rowHandle);
            var drv = row as DataRowView;
            if (drv != null) drv.Delete();
            else if (list != null && !list.IsReadOnly && !list.IsFixedSize) list.RemoveAt(rows[rowHandle]);
            if (!(list is IBindingList)) RefreshData();
        }

        #endregion

        #region focus and selection

        /// <summary>The handle of the focused row; InvalidRowHandle when there is none.</summary>
        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value)) value = rows.Count == 0 ? GridControl.InvalidRowHandle : Math.Max(0, Math.Min(value, rows.Count - 1));
                if (value == focusedRowHandle) return;
                int prev = focusedRowHandle;
                focusedRowHandle = value;
                MakeRowVisible(value);
                if (Presenter != null) Presenter.FocusCell(value, FocusedColumn);
                RaiseFocusedRowChanged(prev, value);
            }
        }

        /// <summary>Called by the grid when the user moves to another row.</summary>
        internal bool SetFocusedRowFromPresenter(int handle)
        {
            if (handle == focusedRowHandle) return true;
            if (focusedRowHandle >= 0)
            {
                var allow = new RowAllowEventArgs(focusedRowHandle, true);
                OnBeforeLeaveRow(allow);
                if (!allow.Allow) return false;
            }
            int prev = focusedRowHandle;
            focusedRowHandle = handle;
            RaiseFocusedRowChanged(prev, handle);
            return true;
        }

        private void RaiseFocusedRowChanged(int prev, int focused)
        {
            OnFocusedRowChanged(new FocusedRowChangedEventArgs(prev, focused));
            OnFocusedRowObjectChanged(new FocusedRowObjectChangedEventArgs(focused));
            var cm = GridControl == null ? null : GridControl.GetCurrencyManager();
            if (cm != null && IsDataRow(focused) && cm.Position != rows[focused] && rows[focused] < cm.Count) cm.Position = rows[focused];
        }

        /// <summary>Focuses the row that the data source's currency position points at.</summary>
        internal void OnPositionChanged(int position)
        {
            int h = GetRowHandle(position);
            if (h >= 0) FocusedRowHandle = h;
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event RowAllowEventHandler BeforeLeaveRow;

        protected virtual void OnFocusedRowChanged(FocusedRowChangedEventArgs e) { FocusedRowChanged?.Invoke(this, e); }
        protected virtual void OnFocusedRowObjectChanged(FocusedRowObjectChangedEventArgs e) { FocusedRowObjectChanged?.Invoke(this, e); }
        protected virtual void OnBeforeLeaveRow(RowAllowEventArgs e) { BeforeLeaveRow?.Invoke(this, e); }

        public void MoveLast() { FocusedRowHandle = rows.Count - 1; }
        public void MoveNext() { if (focusedRowHandle < rows.Count - 1) FocusedRowHandle = focusedRowHandle + 1; }
        public void MovePrev() { if (focusedRowHandle > 0) FocusedRowHandle = focusedRowHandle - 1; }

        internal virtual bool MultiSelect { get { return false; } }

        /// <summary>Called before the user sorts by a column.</summary>
        internal virtual void OnUserSorting() { }

        /// <summary>Shows the focused cell's value again in the open editor (or discards its input).</summary>
        public void RefreshEditor(bool updateEditorValue)
        {
            BaseEdit editor = ActiveEditor;
            if (editor != null && updateEditorValue) editor.EditValue = GetRowCellValue(FocusedRowHandle, FocusedColumn);
        }

        /// <summary>Whether a click on a column header sorts by it.</summary>
        internal virtual bool AllowSortByUser { get { return true; } }

        /// <summary>The handles of the selected rows (the focused row when one row at a time is selected).</summary>
        public int[] GetSelectedRows()
        {
            if (Presenter != null) return Presenter.GetSelectedHandles();
            if (!MultiSelect || selectedRows.Count == 0) return IsDataRow(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
            var a = new List<int>(selectedRows);
            a.Sort();
            return a.ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle)) return;
            selectedRows.Add(rowHandle);
            if (Presenter != null) Presenter.SelectRow(rowHandle, true);
        }

        public void ClearSelection()
        {
            selectedRows.Clear();
            if (Presenter != null) Presenter.ClearSelection();
        }

        #endregion

        #region editing

        public virtual bool Editable { get { return true; } }

        /// <summary>The in-place editor while a cell is edited, else null.</summary>
        internal BaseEdit ActiveEditor { get { return Presenter == null ? null : Presenter.ActiveEditor; } }

        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        internal void RaiseShowingEditor(CancelEventArgs e) { ShowingEditor?.Invoke(this, e); }
        internal void RaiseShownEditor() { ShownEditor?.Invoke(this, EventArgs.Empty); }
        internal void RaiseHiddenEditor() { HiddenEditor?.Invoke(this, EventArgs.Empty); }
        internal void RaiseCellValueChanging(CellValueChangedEventArgs e) { CellValueChanging?.Invoke(this, e); }

        protected virtual void OnCustomUnboundColumnData(CustomColumnDataEventArgs e) { CustomUnboundColumnData?.Invoke(this, e); }
        protected virtual void OnCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e) { CustomColumnDisplayText?.Invoke(this, e); }

        #endregion

        #region what the grid asks of the view

        /// <summary>Whether the grid may open an editor in the column's cells.</summary>
        internal virtual bool CanEditColumn(GridColumn column) { return Editable && column.OptionsColumn.AllowEdit; }

        /// <summary>Whether an editor in the column shows its value read-only.</summary>
        internal virtual bool IsColumnReadOnly(GridColumn column) { return column.OptionsColumn.ReadOnly; }

        /// <summary>Applies the view's options to the grid that shows it.</summary>
        internal virtual void ApplyOptions(GridPresenter presenter) { }

        /// <summary>Sets the colours and font of a cell (row styles, column appearance).</summary>
        internal virtual void GetCellStyle(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
            column.AppearanceCell.ApplyTo(style);
        }

        /// <summary>Lets handlers paint a cell or header; true when they painted it.</summary>
        internal virtual bool PaintCell(DataGridViewCellPaintingEventArgs e, int rowHandle, GridColumn column) { return false; }

        internal virtual void OnRowMouseClick(MouseEventArgs e, int rowHandle, GridColumn column) { }

        /// <summary>Shows the view's context menu at the point of the grid.</summary>
        internal virtual void ShowContextMenu(System.Drawing.Point point) { }

        #endregion

        public void BestFitColumns() { if (Presenter != null) foreach (GridColumn c in visibleColumns) Presenter.BestFit(c); }
    }
}
