// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: the table view of a grid: rows and columns with
// their options and appearances, row and cell styles, custom drawing, row clicks and the popup menu.
// Grouped columns make group rows (handles -1, -2, ... in the order shown) that expand and collapse;
// a master row expands to show its first detail list (a table's first child relation, or the row's
// first list field) in a grid of its own under the row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Hands its settings to the Presenter, a WinForms grid with DataGridView settings, rather than
    /// drawing rows itself. ApplyOptions copies the option objects and appearances onto the
    /// Presenter again whenever a watched option changes. Grouping works by building a list of
    /// shown row handles over the sorted data rows. Master-detail works by keeping a hidden
    /// GridControl for each expanded master row. Unlike DevExpress, many options are only stored,
    /// menus and hit tests know few areas, and layouts use their own XML.
    /// </summary>
    public class GridView : ColumnView
    {
        private ScrollVisibility vertScrollVisibility, horzScrollVisibility;
        private int rowHeight = -1;

        public GridView()
        {
            OptionsView = CreateOptionsView();
            // Only these five option groups re-run ApplyOptions. Changes to OptionsMenu,
            // OptionsFilter, OptionsDetail and the others take effect only where they are read
            // later, while DevExpress updates the view on any option change.
            EventHandler apply = (s, e) => { if (Presenter != null) ApplyOptions(Presenter); };
            OptionsView.Changed += apply;
            OptionsBehavior.Changed += apply;
            OptionsSelection.Changed += apply;
            OptionsCustomization.Changed += apply;
            OptionsFind.Changed += apply;
        }

        public GridView(GridControl grid) : this() { GridControl = grid; }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; private set; }

        protected virtual GridOptionsView CreateOptionsView() { return new GridOptionsView(); }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();

        public ScrollVisibility VertScrollVisibility { get { return vertScrollVisibility; } set { vertScrollVisibility = value; if (Presenter != null) ApplyOptions(Presenter); } }
        public ScrollVisibility HorzScrollVisibility { get { return horzScrollVisibility; } set { horzScrollVisibility = value; if (Presenter != null) ApplyOptions(Presenter); } }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; if (Presenter != null) ApplyOptions(Presenter); } }
        /// <summary>
        /// FocusRectStyle through BorderStyle are only stored; ApplyOptions reads none of them,
        /// while DevExpress uses them to lay out and draw the view.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int BestFitMaxRowCount { get; set; } = -1;
        public int HorzScrollStep { get; set; }
        public string PaintStyleName { get; set; } = "";
        public int DetailHeight { get; set; } = 350;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        /// <summary>Raised when the user sorts by a column.</summary>
        public event EventHandler StartSorting;

        /// <summary>The filter panel is not shown by the stand-in, so it is never drawn.</summary>
        public event CustomDrawObjectEventHandler CustomDrawFilterPanel;

        internal override void OnUserSorting() { StartSorting?.Invoke(this, EventArgs.Empty); }

        protected override bool AutoPopulateColumns { get { return OptionsBehavior.AutoPopulateColumns; } }
        public override bool Editable { get { return OptionsBehavior.Editable; } }
        internal override bool MultiSelect { get { return OptionsSelection.MultiSelect; } }
        internal override bool AllowSortByUser { get { return OptionsCustomization.AllowSort; } }
        internal override bool CanEditColumn(GridColumn column) { return Editable && column.OptionsColumn.AllowEdit; }
        internal override bool IsColumnReadOnly(GridColumn column) { return OptionsBehavior.ReadOnly || column.OptionsColumn.ReadOnly; }

        internal override void ApplyOptions(GridPresenter p)
        {
            p.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            p.RowHeadersVisible = OptionsView.ShowIndicator;
            p.MultiSelect = OptionsSelection.MultiSelect;
            bool h = OptionsView.ShowHorizontalLines != DefaultBoolean.False, v = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            p.CellBorderStyle = h && v ? DataGridViewCellBorderStyle.Single : h ? DataGridViewCellBorderStyle.SingleHorizontal
                : v ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            p.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            p.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            p.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            // Only Never hides a bar; Always and Auto both give a bar that the DataGridView shows
            // only when the content overflows, unlike DevExpress, where Always keeps it visible.
            p.ScrollBars = vertScrollVisibility == ScrollVisibility.Never
                ? (horzScrollVisibility == ScrollVisibility.Never ? ScrollBars.None : ScrollBars.Horizontal)
                : (horzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both);
            if (rowHeight > 0) p.RowTemplate.Height = rowHeight;
            Appearance.Row.ApplyTo(p.DefaultCellStyle);
            if (!Appearance.FocusedRow.BackColor.IsEmpty) p.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (!Appearance.FocusedRow.ForeColor.IsEmpty) p.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor;
            if (OptionsView.EnableAppearanceEvenRow) Appearance.EvenRow.ApplyTo(p.AlternatingRowsDefaultCellStyle);
            if (Appearance.HeaderPanel.Options.UseBackColor || Appearance.HeaderPanel.Options.UseFont)
            {
                p.EnableHeadersVisualStyles = false;
                Appearance.HeaderPanel.ApplyTo(p.ColumnHeadersDefaultCellStyle);
            }
            if (!Appearance.Empty.BackColor.IsEmpty) p.BackgroundColor = Appearance.Empty.BackColor;
            if (GridControl != null)
            {
                GridControl.ShowCaption(ViewCaption, OptionsView.ShowViewCaption);
                if (OptionsFind.AlwaysVisible) GridControl.ShowFindPanel(true);
            }
        }

        #region row and cell styles, custom drawing

        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;

        internal override void GetCellStyle(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
            base.GetCellStyle(rowHandle, column, style);
            if (RowStyle != null)
            {
                var e = new RowStyleEventArgs(rowHandle, new AppearanceObject());
                RowStyle(this, e);
                e.Appearance.ApplyTo(style);
                if (!e.Appearance.BackColor.IsEmpty) style.SelectionBackColor = ControlPaint.Dark(e.Appearance.BackColor, 0.1f);
            }
        }

        internal override bool PaintCell(DataGridViewCellPaintingEventArgs e, int rowHandle, GridColumn column)
        {
            if (column == null) return false;
            var appearance = new AppearanceObject();
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            appearance.BackColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            appearance.ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            appearance.Font = e.CellStyle.Font;
            var cache = new GraphicsCache(e.Graphics);
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                if (CustomDrawColumnHeader == null) return false;
                var h = new ColumnHeaderCustomDrawEventArgs(cache, e.CellBounds, column, appearance);
                CustomDrawColumnHeader(this, h);
                return h.Handled;
            }
            if (CustomDrawCell == null) return false;
            string text = e.FormattedValue as string ?? "";
            var a = new RowCellCustomDrawEventArgs(cache, e.CellBounds, appearance, rowHandle, column, text);
            CustomDrawCell(this, a);
            if (a.Handled) return true;
            if (a.DisplayText == text && !a.AppearanceChanged) return false;
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            using (var back = new SolidBrush(a.Appearance.BackColor.IsEmpty ? e.CellStyle.BackColor : a.Appearance.BackColor))
                e.Graphics.FillRectangle(back, Rectangle.Inflate(e.CellBounds, -1, -1));
            a.Appearance.DrawString(cache, a.DisplayText, Rectangle.Inflate(e.CellBounds, -2, -1));
            return true;
        }

        #endregion

        #region clicks and menus

        public event RowClickEventHandler RowClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        internal override void OnRowMouseClick(MouseEventArgs e, int rowHandle, GridColumn column)
        {
            RowClick?.Invoke(this, new RowClickEventArgs(e, rowHandle));
        }

        internal override void ShowContextMenu(Point point)
        {
            if (GridControl == null) return;
            Point p = GridControl.PointToClient(Presenter.PointToScreen(point));
            GridHitInfo hit = CalcHitInfo(p);
            GridMenuType type = hit.InColumn ? GridMenuType.Column : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            var menu = type == GridMenuType.Column ? new GridViewColumnMenu(this, hit.Column) : new GridViewMenu(this);
            // The column menu gets only the three sort items, while the DevExpress column menu
            // also offers grouping, best fit and the column chooser.
            if (type == GridMenuType.Column && OptionsMenu.EnableColumnMenu) FillColumnMenu(menu, hit.Column);
            var e = new PopupMenuShowingEventArgs(type, menu, hit);
            PopupMenuShowing?.Invoke(this, e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0) e.Menu.Show(GridControl, p);
        }

        private void FillColumnMenu(GridViewMenu menu, GridColumn column)
        {
            if (column == null || column.OptionsColumn.AllowSort == DefaultBoolean.False || !OptionsCustomization.AllowSort) return;
            // The captions are fixed Russian text rather than strings from GridLocalizer, as
            // DevExpress uses; the Tag keeps the GridStringId so handlers can still find each
            // item.
            menu.Items.Add(new DXMenuItem("Сортировать по возрастанию", (s, e) => SortBy(column, ColumnSortOrder.Ascending)) { Tag = GridStringId.MenuColumnSortAscending });
            menu.Items.Add(new DXMenuItem("Сортировать по убыванию", (s, e) => SortBy(column, ColumnSortOrder.Descending)) { Tag = GridStringId.MenuColumnSortDescending });
            menu.Items.Add(new DXMenuItem("Убрать сортировку", (s, e) => SortBy(column, ColumnSortOrder.None)) { Tag = GridStringId.MenuColumnClearSorting });
        }

        private void SortBy(GridColumn column, ColumnSortOrder order)
        {
            OnUserSorting();
            BeginUpdate();
            try { SortInfo.Clear(); column.SortOrder = order; } finally { EndUpdate(); }
        }

        /// <summary>What is under the point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            if (Presenter == null) return info;
            Point p = Presenter.PointToClient(GridControl.PointToScreen(point));
            DataGridView.HitTestInfo hit = Presenter.HitTest(p.X, p.Y);
            info.Column = Presenter.GetGridColumn(hit.ColumnIndex);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.ColumnHeader: info.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.Cell: info.HitTest = GridHitTest.RowCell; info.RowHandle = GetVisibleRowHandle(hit.RowIndex); break;
                case DataGridViewHitTestType.RowHeader: info.HitTest = GridHitTest.RowIndicator; info.RowHandle = GetVisibleRowHandle(hit.RowIndex); break;
                case DataGridViewHitTestType.TopLeftHeader: info.HitTest = GridHitTest.ColumnPanel; break;
                // Every other area, including points outside the rows, reads as EmptyRow, while
                // DevExpress reports None and more specific areas.
                default: info.HitTest = GridHitTest.EmptyRow; break;
            }
            return info;
        }

        public object GetViewInfo() { return new GridViewInfo(this, Presenter); }

        #endregion

        #region groups

        /// <summary>A group row: the rows (First.. of Count, data row handles) whose grouped column has
        /// one value under its parent group.</summary>
        private class GroupRow
        {
            public int Level, Parent, First, Count;
            public GridColumn Column;
            public object Value;
            public string Key;
            public bool Expanded;
        }

        private readonly List<GroupRow> groups = new List<GroupRow>();
        private readonly Dictionary<string, bool> groupExpanded = new Dictionary<string, bool>();
        private List<int> visibleRows;
        private Dictionary<int, int> visibleIndex;
        private int groupLevels;
        private int pendingGroupCount = -1;

        /// <summary>The number of grouped columns; setting it groups by the first sorted columns.</summary>
        public int GroupCount
        {
            get { int n = 0; foreach (GridColumn c in Columns) if (c.GroupIndex >= 0) n++; return n; }
            set
            {
                // While the designer initializes the view, the sorted columns come after GroupCount.
                if (IsLocked) { pendingGroupCount = value; return; }
                BeginUpdate();
                try
                {
                    foreach (GridColumn c in Columns) c.GroupIndex = -1;
                    for (int i = 0; i < value && i < SortInfo.Count; i++) SortInfo[i].Column.GroupIndex = i;
                }
                finally { EndUpdate(); }
            }
        }

        protected override void OnUnlocked()
        {
            if (pendingGroupCount >= 0)
            {
                int n = pendingGroupCount;
                pendingGroupCount = -1;
                GroupCount = n;
            }
            base.OnUnlocked();
        }

        protected override void OnRowsRefreshed()
        {
            BuildGroups();
            RefreshDetails();
        }

        private void BuildGroups()
        {
            groups.Clear();
            var grouped = new List<GridColumn>();
            foreach (GridColumn c in Columns) if (c.GroupIndex >= 0) grouped.Add(c);
            grouped.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            groupLevels = grouped.Count;
            if (grouped.Count == 0) { visibleRows = null; visibleIndex = null; return; }
            AddGroups(grouped, 0, 0, RowCount, -1, "");
            BuildVisibleRows();
        }

        /// <summary>Makes the group rows of a level over the (sorted) data rows first..end, each followed
        /// by its groups of the next level, so that handles go -1, -2, ... in the order shown.</summary>
        private void AddGroups(List<GridColumn> grouped, int level, int first, int end, int parent, string parentKey)
        {
            GridColumn column = grouped[level];
            int h = first;
            while (h < end)
            {
                object value = GetRowCellValue(h, column);
                int next = h + 1;
                while (next < end && ListAccess.ValuesEqual(GetRowCellValue(next, column), value)) next++;
                var g = new GroupRow { Level = level, Parent = parent, First = h, Count = next - h, Column = column, Value = value };
                g.Key = parentKey + "\u0001" + Convert.ToString(value);
                bool expanded;
                g.Expanded = groupExpanded.TryGetValue(g.Key, out expanded) ? expanded : OptionsBehavior.AutoExpandAllGroups;
                groups.Add(g);
                if (level + 1 < grouped.Count) AddGroups(grouped, level + 1, h, next, groups.Count - 1, g.Key);
                h = next;
            }
        }

        /// <summary>The rows shown: each group row whose parents are expanded, and the data rows of each
        /// expanded group of the last level.</summary>
        private void BuildVisibleRows()
        {
            visibleRows = new List<int>();
            var shown = new bool[groups.Count];
            for (int i = 0; i < groups.Count; i++)
            {
                GroupRow g = groups[i];
                shown[i] = g.Parent < 0 || (shown[g.Parent] && groups[g.Parent].Expanded);
                if (!shown[i]) continue;
                visibleRows.Add(-i - 1);
                if (g.Expanded && g.Level == groupLevels - 1)
                    for (int h = g.First; h < g.First + g.Count; h++) visibleRows.Add(h);
            }
            visibleIndex = new Dictionary<int, int>();
            for (int i = 0; i < visibleRows.Count; i++) visibleIndex[visibleRows[i]] = i;
        }

        internal override bool IsGroupRowHandle(int rowHandle) { return rowHandle < 0 && rowHandle != GridControl.InvalidRowHandle && -rowHandle - 1 < groups.Count; }
        internal override int VisibleRowCount { get { return visibleRows == null ? base.VisibleRowCount : visibleRows.Count; } }
        internal override int GetVisibleRowHandle(int index) { return visibleRows == null ? base.GetVisibleRowHandle(index) : visibleRows[index]; }

        internal override int GetVisibleIndex(int rowHandle)
        {
            int index;
            if (visibleIndex == null) return base.GetVisibleIndex(rowHandle);
            return visibleIndex.TryGetValue(rowHandle, out index) ? index : -1;
        }

        internal override void MakeRowVisible(int rowHandle)
        {
            if (!IsDataRow(rowHandle) || visibleIndex == null || visibleIndex.ContainsKey(rowHandle)) return;
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                GroupRow g = groups[i];
                if (rowHandle < g.First || rowHandle >= g.First + g.Count) continue;
                for (int p = i; p >= 0; p = groups[p].Parent) SetExpanded(groups[p], true);
                break;
            }
            RefreshGroups();
        }

        public bool IsGroupRow(int rowHandle) { return IsGroupRowHandle(rowHandle); }

        /// <summary>Whether the group row is expanded.</summary>
        public bool GetRowExpanded(int rowHandle) { return IsGroupRowHandle(rowHandle) && groups[-rowHandle - 1].Expanded; }

        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            if (!IsGroupRowHandle(rowHandle)) return;
            SetExpanded(groups[-rowHandle - 1], expanded);
            RefreshGroups();
        }

        public void ExpandGroupRow(int rowHandle) { SetRowExpanded(rowHandle, true); }
        public void CollapseGroupRow(int rowHandle) { SetRowExpanded(rowHandle, false); }
        public void ExpandAllGroups() { foreach (GroupRow g in groups) SetExpanded(g, true); RefreshGroups(); }
        public void CollapseAllGroups() { foreach (GroupRow g in groups) SetExpanded(g, false); RefreshGroups(); }

        /// <summary>The value of the grouped column that the group row stands for.</summary>
        public object GetGroupRowValue(int rowHandle) { return IsGroupRowHandle(rowHandle) ? groups[-rowHandle - 1].Value : null; }

        private void SetExpanded(GroupRow g, bool expanded)
        {
            g.Expanded = expanded;
            groupExpanded[g.Key] = expanded;
        }

        private void RefreshGroups()
        {
            if (visibleRows == null) return;
            BuildVisibleRows();
            if (Presenter != null) Presenter.RefreshRows();
        }

        /// <summary>The box with + or - that a click expands or collapses a group row with.</summary>
        internal Rectangle GetGroupButtonBounds(Rectangle rowBounds, int rowHandle)
        {
            return new Rectangle(rowBounds.X + 4 + groups[-rowHandle - 1].Level * 16, rowBounds.Y + (rowBounds.Height - 9) / 2, 9, 9);
        }

        /// <summary>Paints a group row: its button and "caption: value" (CustomDrawGroupRow may change the text).</summary>
        internal void PaintGroupRow(Graphics g, Rectangle bounds, int rowHandle, bool selected, Font font)
        {
            GroupRow group = groups[-rowHandle - 1];
            var info = new GridGroupRowInfo { RowHandle = rowHandle, Bounds = bounds, EditValue = group.Value };
            info.GroupText = group.Column.GetCaption() + ": " + GetDisplayText(group.Column, group.Value, GetDataSourceRowIndex(group.First));
            CustomDrawGroupRow?.Invoke(this, new RowObjectCustomDrawEventArgs(rowHandle, info));
            AppearanceObject a = Appearance.GroupRow;
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : a.BackColor.IsEmpty ? SystemColors.Control : a.BackColor))
                g.FillRectangle(back, bounds);
            Rectangle button = GetGroupButtonBounds(bounds, rowHandle);
            g.FillRectangle(SystemBrushes.Window, button);
            g.DrawRectangle(SystemPens.ControlDark, button);
            g.DrawLine(SystemPens.ControlText, button.X + 2, button.Y + 4, button.Right - 2, button.Y + 4);
            if (!group.Expanded) g.DrawLine(SystemPens.ControlText, button.X + 4, button.Y + 2, button.X + 4, button.Bottom - 2);
            Color fore = selected ? SystemColors.HighlightText : a.ForeColor.IsEmpty ? SystemColors.ControlText : a.ForeColor;
            TextRenderer.DrawText(g, info.GroupText, a.Options.UseFont ? a.Font : font, new Rectangle(button.Right + 6, bounds.Y, Math.Max(0, bounds.Right - button.Right - 6), bounds.Height),
                fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        #endregion

        #region master-detail

        private readonly Dictionary<object, GridControl> details = new Dictionary<object, GridControl>();

        /// <summary>The rows of the row's first detail list (its table's first child relation, or its first
        /// list field), or null when it has none.</summary>
        private IList GetDetailList(object row, out string relation)
        {
            relation = null;
            if (row == null || !OptionsDetail.EnableMasterViewMode) return null;
            var drv = row as DataRowView;
            if (drv != null)
            {
                if (drv.Row.Table.ChildRelations.Count == 0) return null;
                relation = drv.Row.Table.ChildRelations[0].RelationName;
                return drv.CreateChildView(drv.Row.Table.ChildRelations[0]);
            }
            List<PropertyDescriptor> fields = GetDetailProperties();
            if (fields.Count == 0) return null;
            relation = fields[0].Name;
            return ListAccess.GetList(fields[0].GetValue(row), "");
        }

        /// <summary>Whether the row has detail rows to expand.</summary>
        internal bool HasDetails(int rowHandle)
        {
            string relation;
            IList rows = GetDetailList(GetRow(rowHandle), out relation);
            return rows != null && rows.Count > 0;
        }

        public bool GetMasterRowExpanded(int rowHandle)
        {
            object row = GetRow(rowHandle);
            return row != null && details.ContainsKey(row);
        }

        /// <summary>Shows (or hides) the row's detail rows under it; a row without detail rows stays as it is.</summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded)
        {
            object row = GetRow(rowHandle);
            if (row == null || expanded == details.ContainsKey(row)) return;
            if (expanded)
            {
                string relation;
                IList rows = GetDetailList(row, out relation);
                if (rows == null || rows.Count == 0) return;
                var detail = new GridControl { Visible = false };
                detail.MainView = CreateDetailView(relation);
                detail.DataSource = rows;
                details.Add(row, detail);
            }
            else
            {
                details[row].Dispose();
                details.Remove(row);
            }
            if (Presenter != null) Presenter.RefreshRows();
        }

        /// <summary>The view that shows the expanded row's detail rows, or null.</summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            object row = GetRow(rowHandle);
            GridControl detail;
            // Only the first relation is ever expanded, so any relationIndex other than 0 gives
            // null, while DevExpress can show several relations of one master row.
            return row != null && relationIndex == 0 && details.TryGetValue(row, out detail) ? detail.MainView : null;
        }

        /// <summary>A view for the detail rows: the columns of the grid's level template for the relation,
        /// else a column for each field.</summary>
        private GridView CreateDetailView(string relation)
        {
            var view = new GridView();
            GridView template = null;
            if (GridControl != null)
                foreach (GridLevelNode level in GridControl.LevelTree.Nodes)
                    if (level.RelationName == relation) template = level.LevelTemplate as GridView;
            if (template == null) return view;
            view.OptionsBehavior.Editable = template.OptionsBehavior.Editable;
            // Only these column settings and Editable are copied from the level template; its
            // other options, appearances and events are not carried over, unlike DevExpress, which
            // takes the whole template for the detail view.
            foreach (GridColumn c in template.Columns)
                view.Columns.Add(new GridColumn { Name = c.Name, FieldName = c.FieldName, Caption = c.Caption, Width = c.Width, ColumnEdit = c.ColumnEdit, VisibleIndex = c.VisibleIndex });
            return view;
        }

        /// <summary>Drops the details of rows that are gone and reads the others' rows again.</summary>
        private void RefreshDetails()
        {
            foreach (object row in new List<object>(details.Keys))
            {
                GridControl detail = details[row];
                if (IndexOfRow(row) < 0) { detail.Dispose(); details.Remove(row); continue; }
                string relation;
                IList rows = row is DataRowView ? null : GetDetailList(row, out relation);
                if (rows != null && rows != detail.DataSource) detail.DataSource = rows;
                else detail.MainView.RefreshData();
            }
        }

        /// <summary>The expanded master rows' handles and the grids that show their detail rows.</summary>
        internal List<KeyValuePair<int, GridControl>> GetDetailGrids()
        {
            var result = new List<KeyValuePair<int, GridControl>>();
            foreach (var d in details) result.Add(new KeyValuePair<int, GridControl>(IndexOfRow(d.Key), d.Value));
            return result;
        }

        /// <summary>The height of a detail grid under its row: its rows', up to DetailHeight.</summary>
        internal int GetDetailHeight(GridControl detail) { return Math.Min(DetailHeight, detail.Presenter.GetPreferredHeight()); }

        #endregion

        #region find panel

        public void ShowFindPanel() { if (GridControl != null) GridControl.ShowFindPanel(true); }

        public void RefreshRow(int rowHandle) { if (Presenter != null) Presenter.RefreshRow(rowHandle); }

        #endregion

        #region layout

        /// <summary>Saves the columns' order, visibility, width and sorting.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("GridLayout");
            doc.AppendChild(root);
            // Only these column settings are written; grouping, filters, OptionsLayout and view
            // options are not saved. The XML is its own format rather than the DevExpress layout
            // format, while DevExpress saves far more.
            foreach (GridColumn c in Columns)
            {
                XmlElement e = doc.CreateElement("Column");
                e.SetAttribute("Name", c.Name);
                e.SetAttribute("FieldName", c.FieldName);
                e.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                e.SetAttribute("Width", c.Width.ToString());
                e.SetAttribute("SortOrder", c.SortOrder.ToString());
                e.SetAttribute("SortIndex", c.SortIndex.ToString());
                root.AppendChild(e);
            }
            doc.Save(stream);
        }

        public void SaveLayoutToXml(string xmlFile)
        {
            using (var fs = File.Create(xmlFile)) SaveLayoutToStream(fs);
        }

        /// <summary>Restores what SaveLayoutToStream saved, for the columns that exist.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            BeginUpdate();
            try
            {
                var entries = new List<XmlElement>();
                // Only direct Column children of the root are read, so a layout saved by
                // DevExpress yields no entries and changes nothing here.
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("Column")) entries.Add(e);
                entries.Sort((a, b) => int.Parse(a.GetAttribute("VisibleIndex")).CompareTo(int.Parse(b.GetAttribute("VisibleIndex"))));
                foreach (XmlElement e in entries)
                {
                    GridColumn c = Columns.ColumnByName(e.GetAttribute("Name")) ?? Columns[e.GetAttribute("FieldName")];
                    if (c == null) continue;
                    c.VisibleIndex = int.Parse(e.GetAttribute("VisibleIndex"));
                    c.Width = int.Parse(e.GetAttribute("Width"));
                    c.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), e.GetAttribute("SortOrder"));
                    c.SortIndex = int.Parse(e.GetAttribute("SortIndex"));
                }
            }
            finally { EndUpdate(); }
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            using (var fs = File.OpenRead(xmlFile)) RestoreLayoutFromStream(fs);
        }

        #endregion
    }
}
