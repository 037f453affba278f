// Stand-in for DevExpress.XtraGrid.Columns.GridColumn: a grid column: the field it shows, its caption,
// visibility and order, width, display format, sort order and in-place editor.
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string fieldName = "", caption = "", name = "";
        private int visibleIndex = -1, width = 75, sortIndex = -1, groupIndex = -1;
        private ColumnSortOrder sortOrder;
        private RepositoryItem columnEdit;

        public GridColumn()
        {
            OptionsColumn.Changed += (s, e) => OnChanged();
            AppearanceCell.Changed += (s, e) => OnChanged();
        }

        /// <summary>The view the column belongs to.</summary>
        public ColumnView View { get; internal set; }

        protected void OnChanged() { if (View != null) View.OnColumnChanged(this); }

        public string Name { get { return name; } set { name = value ?? ""; } }
        public object Tag { get; set; }

        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; OnChanged(); } }

        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }

        /// <summary>The header text: the caption, else the field name.</summary>
        public string GetCaption() { return caption.Length > 0 ? caption : fieldName; }

        public int Width { get { return width; } set { width = value; OnChanged(); } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public string FieldNameSortGroup { get; set; } = "";

        /// <summary>Keeps a width the user dragged, without rebuilding the grid.</summary>
        internal void SetWidthField(int value) { width = value; }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? (View == null ? 0 : View.VisibleColumns.Count) : -1;
            }
        }

        /// <summary>The position among the visible columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                if (View != null) View.SetColumnVisibleIndex(this, value);
                else visibleIndex = value < 0 ? -1 : value;
            }
        }

        internal void SetVisibleIndexField(int value) { visibleIndex = value; }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        /// <summary>Whether the column's values can't be edited (read-only or editing not allowed).</summary>
        public bool ReadOnly { get { return OptionsColumn.ReadOnly || !OptionsColumn.AllowEdit; } }

        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; OnChanged(); } }

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (value == ColumnSortOrder.None) sortIndex = -1;
                else if (sortIndex < 0) sortIndex = View == null ? 0 : View.NextSortIndex(this);
                if (View != null) View.OnSortChanged();
            }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set { sortIndex = value; if (value < 0) sortOrder = ColumnSortOrder.None; else if (sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending; if (View != null) View.OnSortChanged(); }
        }

        public ColumnSortMode SortMode { get; set; }

        /// <summary>The grouping level of the column (-1 when the rows are not grouped by it).</summary>
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; if (View != null) View.OnSortChanged(); } }

        public UnboundColumnType UnboundType { get; set; }

        /// <summary>The type of the column's values.</summary>
        public Type ColumnType
        {
            get
            {
                switch (UnboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.Object: return typeof(object);
                }
                return View == null ? typeof(object) : View.GetFieldType(fieldName);
            }
        }

        /// <summary>
        /// The editor the column edits with: ColumnEdit, else the default editor for the column's
        /// value type (check box for booleans, date edit for dates, text edit otherwise), made once.
        /// </summary>
        public RepositoryItem RealColumnEdit
        {
            get
            {
                if (columnEdit != null)
                    return columnEdit;
                if (defaultEdit == null)
                {
                    Type type = ColumnType;
                    if (type == typeof(bool))
                        defaultEdit = new RepositoryItemCheckEdit();
                    else if (type == typeof(DateTime))
                        defaultEdit = new RepositoryItemDateEdit();
                    else
                        defaultEdit = new RepositoryItemTextEdit();
                }
                return defaultEdit;
            }
        }

        private RepositoryItem defaultEdit;

        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();

        public override string ToString() { return GetCaption(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && View != null) View.Columns.Remove(this);
            base.Dispose(disposing);
        }
    }
}
