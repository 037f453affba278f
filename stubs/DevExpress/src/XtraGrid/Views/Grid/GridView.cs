// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: the table view of a grid: rows and columns with
// their options and appearances, row and cell styles, custom drawing, row clicks and the popup menu.
// Grouping sorts by the grouped columns; no group rows or detail views are shown.
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    public class GridView : ColumnView
    {
        private ScrollVisibility vertScrollVisibility, horzScrollVisibility;
        private int rowHeight = -1;

        public GridView()
        {
            OptionsView = CreateOptionsView();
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
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int BestFitMaxRowCount { get; set; } = -1;
        public int HorzScrollStep { get; set; }
        public string GroupFormat { get; set; } = "";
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
            if (rowHandle < 0)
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
            if (type == GridMenuType.Column && OptionsMenu.EnableColumnMenu) FillColumnMenu(menu, hit.Column);
            var e = new PopupMenuShowingEventArgs(type, menu, hit, p);
            PopupMenuShowing?.Invoke(this, e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0) e.Menu.Show(GridControl, p);
        }

        private void FillColumnMenu(GridViewMenu menu, GridColumn column)
        {
            if (column == null || column.OptionsColumn.AllowSort == DefaultBoolean.False || !OptionsCustomization.AllowSort) return;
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
                case DataGridViewHitTestType.Cell: info.HitTest = GridHitTest.RowCell; info.RowHandle = hit.RowIndex; break;
                case DataGridViewHitTestType.RowHeader: info.HitTest = GridHitTest.RowIndicator; info.RowHandle = hit.RowIndex; break;
                case DataGridViewHitTestType.TopLeftHeader: info.HitTest = GridHitTest.ColumnPanel; break;
                default: info.HitTest = GridHitTest.EmptyRow; break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        public object GetViewInfo() { return new GridViewInfo(this, Presenter); }

        #endregion

        #region groups, details and find panel (the stand-in shows flat rows)

        /// <summary>The number of grouped columns; setting it groups by the first sorted columns.</summary>
        public int GroupCount
        {
            get { int n = 0; foreach (GridColumn c in Columns) if (c.GroupIndex >= 0) n++; return n; }
            set
            {
                BeginUpdate();
                try
                {
                    foreach (GridColumn c in Columns) c.GroupIndex = -1;
                    for (int i = 0; i < value && i < SortInfo.Count; i++) SortInfo[i].Column.GroupIndex = i;
                }
                finally { EndUpdate(); }
            }
        }

        public bool IsGroupRow(int rowHandle) { return false; }
        public bool GetRowExpanded(int rowHandle) { return false; }
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        public object GetGroupRowValue(int rowHandle) { return null; }
        public bool GetMasterRowExpanded(int rowHandle) { return false; }
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public BaseView GetDetailView(int rowHandle, int relationIndex) { return null; }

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
