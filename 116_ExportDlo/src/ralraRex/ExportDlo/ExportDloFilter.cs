/*
 * Builds the filter panel of the invoice export grid: status, period, recipient, contract, funding
 * source and store. It also makes the grid's NEED_EXPORT column the only editable one, shown as
 * check boxes with a header check box that toggles every row. The fields view, column and edit are
 * set in addCheckAllButton during Load. The click and header-draw handlers read them afterwards.
 * The grid is found through the parent PluginFormView's first grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using ralraRex.CommonEx.ComboFilter;
using ralraRex.CommonEx;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Drawing;


namespace ralraRex.ExportDlo
{
    public class ExportDloFilter : CommonEx.ComboFilter.ComboFilter
    {
        /// <summary>
        /// The status filter, the editing setup and the header check box all work on this column
        /// name.
        /// </summary>
        private const string needExportColumnName = "NEED_EXPORT";

        private RepositoryItemCheckEdit edit;
        private GridColumn column;
        protected GridView view;

        public ExportDloFilter()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.ExportDloFilter_Load);
        }

        /// <summary>
        /// In the designer there is no parent form grid or data service to use, so setup is
        /// skipped.
        /// </summary>
        private void ExportDloFilter_Load(object sender, EventArgs e)
        {
            if (MetaData.Core.Utils.IsDesignMode(this))
                return;

            // The keys "0" and "1" filter on NEED_EXPORT; the null key applies no condition.
            EnumSingleComboBoxFilter en = new EnumSingleComboBoxFilter();
            en.FieldName = needExportColumnName;
            en.AddItem("0", "Не отправленные");
            en.AddItem("1", "Отправленные");
            en.AddItem(null, "Все");

            EnumSingleComboBoxFilter src = new EnumSingleComboBoxFilter();
            src.FieldName = "CONTRACTS_FUNDING_SOURCE";
            src.AddItem(null, "");

            Dictionary<string, string> sources = new ExportDlo_BL().GetFundingSources();
            // Each code is wrapped in single quotes as the filter value, e.g. key ABC gives 'ABC',
            // while its description is the shown text.
            foreach (string key in sources.Keys)
                src.AddItem("'" + key + "'", sources[key]);

            DateFilter date = new DateFilter("Период", "DOC_DATE");
            date.Reset();

            AddFilter(ChildFilterLocation.EndSubfilters, "Статус", en);
            AddFilter(ChildFilterLocation.EndSubfilters, "Период", date);
            AddMultiSelectFilter(ChildFilterLocation.EndSubfilters, "Получатель", "CONTRACTOR", "ID_CONTRACTOR");
            AddSingleSelectFilter(ChildFilterLocation.EndSubfilters, "Договор", "CONTRACTS", "ID_CONTRACTS_GLOBAL", true);
            AddFilter(ChildFilterLocation.EndSubfilters, "Источник финансирования", src);
            AddMultiSelectFilter(ChildFilterLocation.EndSubfilters, "Склад", "STORE", "ID_STORE");

            // Both calls look up the grid through getGridView, so this only works when the filter
            // sits on a PluginFormView whose first grid is a GridController.
            allowNeedColumnEditing();
            addCheckAllButton();
        }

        private void addCheckAllButton()
        {
            view = getGridView();
            view.OptionsCustomization.AllowColumnMoving = false;
            view.BeginUpdate();
            // A shared check-edit item is added to the grid; it serves as the cell editor and also
            // draws the header check box.
            edit = view.GridControl.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;
            column = view.Columns[needExportColumnName];
            // Sorting and the caption are turned off, so a header click toggles the rows instead
            // of sorting them, and the header space holds the drawn check box.
            column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            column.OptionsColumn.ShowCaption = false;
            column.UnboundType = UnboundColumnType.Boolean;
            column.ColumnEdit = edit;
            view.EndUpdate();
            // The handlers are attached on each Load, after view and column are set, because both
            // handlers read those fields.
            view.Click += View_Click;
            view.CustomDrawColumnHeader += View_CustomDrawColumnHeader;
        }

        /// <summary>
        /// The mouse position is turned from screen into grid coordinates and hit-tested. Only a
        /// click on the NEED_EXPORT header acts: it clears all rows when every row is ticked, and
        /// ticks all rows otherwise.
        /// </summary>
        void View_Click(object sender, EventArgs e)
        {
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridViewInfo vi = view.GetViewInfo() as GridViewInfo;
            int indicatorWidth = vi.ViewRects.IndicatorWidth;
            GridHitInfo hi = view.CalcHitInfo(pt);
            if (hi.InColumn && hi.Column == column)
            {
                checkAll(!isAllSelected());
            }
        }

        /// <summary>
        /// Returns true only when there is no unticked row and at least one ticked row. An empty
        /// view gives false, so a header click on an empty grid calls checkAll(true) and changes
        /// nothing.
        /// </summary>
        private bool isAllSelected()
        {
            short ch = 0, unch = 0;

            foreach (DataRowView dr in view.DataSource as DataView)
            {
                if (Convert.ToBoolean(dr[needExportColumnName]))
                    ch++;
                else
                    unch++;
            }

            return unch == 0 && ch > 0;
        }

        /// <summary>
        /// The header's inner elements, such as the caption and the sort glyph, are cleared and the
        /// plain background is painted. A check box showing isAllSelected is drawn on top, and
        /// Handled stops the default header drawing.
        /// </summary>
        private void View_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == column)
            {
                e.Info.InnerElements.Clear();
                e.Painter.DrawObject(e.Info);
                // The caption is set on the shared item only while the box is drawn and cleared
                // right after, so the grid cells show no text.
                edit.Caption = e.Column.Caption;
                DrawCheckBox(e.Graphics, e.Bounds, isAllSelected());
                edit.Caption = string.Empty;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds fresh view info and a painter from the shared item, lays them out inside r for
        /// the given state and draws them. The GraphicsCache made for this call is disposed
        /// afterwards.
        /// </summary>
        protected void DrawCheckBox(Graphics g, Rectangle r, bool Checked)
        {
            CheckEditViewInfo viewInfo = this.edit.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = this.edit.CreatePainter() as CheckEditPainter;

            viewInfo.EditValue = Checked;
            viewInfo.Bounds = r;
            viewInfo.CalcViewInfo(g);

            ControlGraphicsInfoArgs info = new ControlGraphicsInfoArgs(viewInfo, new GraphicsCache(g), r);

            painter.Draw(info);
            info.Cache.Dispose();
        }

        /// <summary>
        /// Writes the value into every row of the DataView bound to the view. BeginUpdate and
        /// EndUpdate batch the repaint, and RefreshData makes the grid reread the changed values.
        /// </summary>
        private void checkAll(bool check)
        {
            view.BeginUpdate();

            foreach (DataRowView dr in view.DataSource as DataView)
                dr[needExportColumnName] = check;

            view.EndUpdate();
            view.RefreshData();
        }

        /// <summary>
        /// Casts the parent form and its first grid without null checks, so any other host fails
        /// here.
        /// </summary>
        private GridView getGridView()
        {
            MetaData.Client.PluginFormView pff = ParentForm as MetaData.Client.PluginFormView;
            MetaData.Client.GridController gc = pff.Grid(0) as MetaData.Client.GridController;
            return gc.GridView;
        }

        /// <summary>
        /// The view as a whole is made editable, but every column is locked except NEED_EXPORT.
        /// That column gets a fixed width of 25, cannot be resized and is hidden from the
        /// customization form.
        /// </summary>
        private void allowNeedColumnEditing()
        {
            GridView gv = getGridView();
            gv.OptionsBehavior.Editable = true;
            foreach (GridColumn column in gv.Columns)
            {
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.ReadOnly = true;
            }
            GridColumn col = gv.Columns[needExportColumnName];
            col.Width = 25;
            col.OptionsColumn.AllowEdit = true;
            col.OptionsColumn.ReadOnly = false;
            col.OptionsColumn.AllowSize = false;
            col.OptionsColumn.ShowInCustomizationForm = false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.GridFilterHostVisible = true;

            this.Name = "ExportDloFilter";
            this.SwitchFilterHostVisible = false;
            this.ResumeLayout(false);
        }
    }
}
