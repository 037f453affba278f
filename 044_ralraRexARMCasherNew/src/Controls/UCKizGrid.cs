/*
 * Shows the Kiz list of one cheque item in a read-only grid and, after each update, focuses a row
 * whose GTIN_SGTIN is new or whose QUANTITY changed since the previous call. SetChequeItem
 * reassigns the binding source only when it gets a different item, refreshes the grid, and
 * compares a (GTIN_SGTIN, QUANTITY) snapshot with the one kept in prev. On load the grid layout is
 * read from a per-user XML file, and it is written back when the parent form closes. Column
 * captions are recased once on load, and the column-header menu loses its grouping, sorting,
 * filter-row and summary items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Export;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.ARMCommon.Log;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Extensions;

namespace ralraRex.ARMCasherNew.Controls
{
    public class UCKizGrid : UserControl
    {
        /// <summary>
        /// Read only in UCKizGrid_Load, so it must be set before the control loads; later changes
        /// do not recase the headers.
        /// </summary>
        public CharacterCasing ColumnHeaderCharacterCasing { get; set; }

        public UCKizGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Compared with Equals in SetChequeItem, so passing the same item again does not reassign
        /// the data source.
        /// </summary>
        private CHEQUE_ITEM chequeItem;

        public void SetChequeItem(CHEQUE_ITEM chi)
        {
            // A null item clears the binding and the snapshot, so the next item is not compared
            // with stale pairs.
            if (chi == null)
            {
                chequeItem = null;
                bindingSourceKizItems.DataSource = null;
                prev = null;
                prevItemId = null;
            }
            else if (chequeItem != null)
            {
                // For an equal item the data source is kept, but the refresh and the snapshot
                // comparison below still run, so changes inside its Kiz list are picked up.
                if (!chequeItem.Equals(chi))
                {
                    if (chi.Kiz != null)
                        bindingSourceKizItems.DataSource = chi.Kiz;
                    else
                    {
                        // With no Kiz list the snapshot is reset, so the next list starts a new
                        // baseline instead of being compared.
                        bindingSourceKizItems.DataSource = null;
                        prev = null;
                        prevItemId = null;
                    }

                    chequeItem = chi;
                }
            }
            else
            {
                if (chi.Kiz != null)
                    bindingSourceKizItems.DataSource = chi.Kiz;
                else
                {
                    bindingSourceKizItems.DataSource = null;
                    prev = null;
                    prevItemId = null;
                }

                chequeItem = chi;
            }

            // Runs on every path so that edits to a list that is already bound still appear on
            // screen.
            gridView.RefreshData();

            if (chequeItem != null && chequeItem.Kiz != null)
            {
                // определяем сравниваемые поля
                var current = chequeItem.Kiz.Select(s => Tuple.Create(s.GTIN_SGTIN, s.QUANTITY)).ToList();
                // With no earlier snapshot (first call or after a reset), only the baseline is
                // stored and nothing is focused.
                if (prev != null)
                {
                    // Joins current with prev on GTIN_SGTIN; a missing match gives a null previous
                    // quantity. Rows with no match or with a different quantity are kept. Example:
                    // prev [(A,1),(B,2)] and current [(A,1),(B,3),(C,1)] give B and C, and the
                    // first one returned is focused.
                    var query = current.AsQueryable().LeftOuterJoin(
                            prev.AsQueryable(),
                            s => s.Item1, d => d.Item1,
                            (s, d) => new {GTIN_SGTIN = s.Item1, QUANTITY_CURR = s.Item2, QUANTITY_PREV = d == null ? (decimal?) null : d.Item2}).
                        Where(w => !w.QUANTITY_PREV.HasValue || (w.QUANTITY_PREV.HasValue && w.QUANTITY_CURR != w.QUANTITY_PREV)).Select(s => s.GTIN_SGTIN);

                    var gtin_sgtin_query = query.FirstOrDefault();
                    if (gtin_sgtin_query != null)
                    {
                        FocusRowByKeyAndValue("GTIN_SGTIN", gtin_sgtin_query, gridView);
                    }
                }

                // Stored after the comparison, so the next call compares against this state.
                prev = current;
                prevItemId = chequeItem.ID_CHEQUE_ITEM_GLOBAL;
            }
        }

        /// <summary>
        /// LocateByValue returns InvalidRowHandle when no row matches. Focus moves only when a
        /// matching row exists and is not already focused.
        /// </summary>
        public void FocusRowByKeyAndValue(string key, object value, GridView gridView)
        {
            var rowHandle = gridView.LocateByValue(key, value);
            if (rowHandle != GridControl.InvalidRowHandle && rowHandle != gridView.FocusedRowHandle)
            {
                gridView.FocusedRowHandle = rowHandle;
            }
        }

        /// <summary>
        /// UnitName is an unbound column whose text is built per row: NUMERATOR 1 and DENOMINATOR
        /// 10 show as "1/10". Rows that are not KizItem keep the default text.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gridColumnUnitName)
            {
                var view = (GridView) sender;
                var kizItem = view.GetRow(e.RowHandle) as KizItem;
                if (kizItem != null)                
                    e.DisplayText = string.Format("{0}/{1}", kizItem.NUMERATOR, kizItem.DENOMINATOR);
            }
        }

        /// <summary>
        /// (GTIN_SGTIN, QUANTITY) pairs from the last call that had a Kiz list; null means there is
        /// no baseline.
        /// </summary>
        private List<Tuple<string, decimal>> prev;
        private Guid? prevItemId;

        /// <summary>
        /// Builds settings root / current user's global id / "&lt;Name&gt;$&lt;top-level control
        /// name&gt;.xml". The same control on different forms or for different users therefore gets
        /// separate layouts. The form part is empty when there is no top-level control.
        /// </summary>
        private string SettingsFilePath()
        {
            string RootPath = Path.Combine(Global.GetSettingsFile(), SecurityContextEx.Context.User.Id_user_global.ToString());

            string file = Path.Combine(RootPath,
                string.Format("{0}${1}.xml", Name, TopLevelControl == null ? string.Empty : TopLevelControl.Name));

            return file;
        }

        private void UCKizGrid_Load(object sender, EventArgs e)
        {
            // In the designer, no layout file is read and no parent form is hooked.
            if (!DesignMode)
            {
                string file = SettingsFilePath();

                if (File.Exists(file))
                {
                    // A corrupt XML file is logged and the designed layout stays in place; other
                    // exceptions are not caught here.
                    try
                    {
                        gridView.RestoreLayoutFromXml(file);
                    }
                    catch (System.Xml.XmlException exl)
                    {
                        ARMLogger.Debug("Внимание! Обнаружен битый XML-файл: "+exl.SourceUri);
                    }
                }

                // Requires ParentForm to be non-null at load time outside the designer.
                ParentForm.FormClosed += ParentForm_FormClosed;
            }

            UpdateColumnHeaderCharacterCasing();
        }

        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unhooks first so the handler runs once per load before the layout is saved.
            ParentForm.FormClosed -= ParentForm_FormClosed;
            gridView.SaveLayoutToXml(SettingsFilePath());
        }

        /// <summary>
        ///  Преобразует текст по указанному регистру.
        /// </summary>
        private string ConvertText(string text, CharacterCasing characterCasing)
        {
            // Any other casing value, such as Normal, returns the text unchanged.
            switch (characterCasing)
            {
                case CharacterCasing.Upper:
                {
                    return text.ToUpper();
                }
                case CharacterCasing.Lower:
                {
                    return text.ToLower();
                }
                default:
                {
                    return text;
                }
            }
        }

        private void UpdateColumnHeaderCharacterCasing()
        {
            foreach (GridColumn gridColumn in gridView.Columns)
            {
                gridColumn.Caption = ConvertText(gridColumn.Caption, ColumnHeaderCharacterCasing);
            }
        }

        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Всплывающее меню и информация на экранной позиции курсора.
            GridViewMenu gridViewMenu = (GridViewMenu)e.Menu;
            GridHitInfo hitInfo = e.HitInfo;
        
            // Only menus opened on a column header are trimmed.
            if (hitInfo != null && hitInfo.InColumn && gridViewMenu != null)
            {
                // Items are gathered first and removed afterwards, because removing them during
                // the index loop would skip entries.
                List<DXMenuItem> removedMenuItems = new List<DXMenuItem>();
                for (int i = 0; i < gridViewMenu.Items.Count; i++)
                {
                    // Assumes every menu item's Tag holds a GridStringId.
                    GridStringId id = (GridStringId)gridViewMenu.Items[i].Tag;
                    if (id == GridStringId.MenuColumnGroupBox || id == GridStringId.MenuColumnAutoFilterRow || id == GridStringId.MenuColumnSortAscending
                        || id == GridStringId.MenuColumnSortDescending || id == GridStringId.MenuColumnClearSorting ||
                        id == GridStringId.MenuColumnSummaryCount ||
                        id == GridStringId.MenuColumnSummarySum || id == GridStringId.MenuColumnSummaryMin ||
                        id == GridStringId.MenuColumnSummaryMax ||
                        id == GridStringId.MenuColumnSummaryAverage)
                        removedMenuItems.Add(gridViewMenu.Items[i]);
                }
                foreach (var item in removedMenuItems)
                    gridViewMenu.Items.Remove(item);
            }
        }

        private IContainer components;
        private GridControl gridControl;
        private BindingSource bindingSourceKizItems;
        private GridColumn colGTIN;
        private GridColumn colSGTIN;
        private GridColumn colBEST_BEFORE;
        private GridColumn colSERIES_NUMBER;
        private GridColumn colQUANTITY;
        private GridColumn colREMAIN;
        private GridColumn gridColumnUnitName;
        private GridView gridView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.gridControl = new GridControl();
            this.bindingSourceKizItems = new BindingSource(this.components);
            this.gridView = new GridView();
            this.colGTIN = new GridColumn();
            this.colSGTIN = new GridColumn();
            this.colBEST_BEFORE = new GridColumn();
            this.colSERIES_NUMBER = new GridColumn();
            this.colQUANTITY = new GridColumn();
            this.colREMAIN = new GridColumn();
            this.gridColumnUnitName = new GridColumn();
            ((ISupportInitialize)(this.gridControl)).BeginInit();
            ((ISupportInitialize)(this.bindingSourceKizItems)).BeginInit();
            ((ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.bindingSourceKizItems;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.Margin = new Padding(4);
            this.gridControl.Location = new Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Margin = new Padding(4);
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new Size(1001, 181);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.ActiveFilterEnabled = false;
            this.gridView.Columns.AddRange(new GridColumn[] {
            this.colGTIN,
            this.colSGTIN,
            this.colBEST_BEFORE,
            this.colSERIES_NUMBER,
            this.colQUANTITY,
            this.colREMAIN,
            this.gridColumnUnitName});
            this.gridView.DetailHeight = 431;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AlignGroupSummaryInGroupRow = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowGroupExpandAnimation = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowPartialGroups = DefaultBoolean.False;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsClipboard.PasteMode = PasteMode.Update;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowMergedGrouping = DefaultBoolean.False;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.gridView.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView.OptionsFind.AllowFindPanel = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            this.gridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView.OptionsMenu.ShowSplitItem = false;
            this.gridView.OptionsView.AllowHtmlDrawGroups = false;
            this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.PopupMenuShowing += new PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            // 
            // colGTIN
            // 
            this.colGTIN.FieldName = "GTIN";
            this.colGTIN.MinWidth = 27;
            this.colGTIN.Name = "colGTIN";
            this.colGTIN.OptionsColumn.AllowEdit = false;
            this.colGTIN.OptionsColumn.ReadOnly = true;
            this.colGTIN.Visible = true;
            this.colGTIN.VisibleIndex = 0;
            this.colGTIN.Width = 308;
            // 
            // colSGTIN
            // 
            this.colSGTIN.FieldName = "SGTIN";
            this.colSGTIN.MinWidth = 27;
            this.colSGTIN.Name = "colSGTIN";
            this.colSGTIN.OptionsColumn.AllowEdit = false;
            this.colSGTIN.OptionsColumn.ReadOnly = true;
            this.colSGTIN.Visible = true;
            this.colSGTIN.VisibleIndex = 1;
            this.colSGTIN.Width = 308;
            // 
            // colBEST_BEFORE
            // 
            this.colBEST_BEFORE.Caption = "Срок годн.";
            this.colBEST_BEFORE.FieldName = "BEST_BEFORE";
            this.colBEST_BEFORE.MinWidth = 27;
            this.colBEST_BEFORE.Name = "colBEST_BEFORE";
            this.colBEST_BEFORE.OptionsColumn.AllowEdit = false;
            this.colBEST_BEFORE.OptionsColumn.ReadOnly = true;
            this.colBEST_BEFORE.Visible = true;
            this.colBEST_BEFORE.VisibleIndex = 5;
            this.colBEST_BEFORE.Width = 113;
            // 
            // colSERIES_NUMBER
            // 
            this.colSERIES_NUMBER.Caption = "Серия";
            this.colSERIES_NUMBER.FieldName = "SERIES_NUMBER";
            this.colSERIES_NUMBER.MinWidth = 27;
            this.colSERIES_NUMBER.Name = "colSERIES_NUMBER";
            this.colSERIES_NUMBER.OptionsColumn.AllowEdit = false;
            this.colSERIES_NUMBER.OptionsColumn.ReadOnly = true;
            this.colSERIES_NUMBER.Visible = true;
            this.colSERIES_NUMBER.VisibleIndex = 6;
            this.colSERIES_NUMBER.Width = 1108;
            // 
            // colQUANTITY
            // 
            this.colQUANTITY.Caption = "Кол-во";
            this.colQUANTITY.FieldName = "QUANTITY";
            this.colQUANTITY.MinWidth = 27;
            this.colQUANTITY.Name = "colQUANTITY";
            this.colQUANTITY.OptionsColumn.AllowEdit = false;
            this.colQUANTITY.OptionsColumn.ReadOnly = true;
            this.colQUANTITY.Visible = true;
            this.colQUANTITY.VisibleIndex = 2;
            this.colQUANTITY.Width = 91;
            // 
            // colREMAIN
            // 
            this.colREMAIN.Caption = "Доступно";
            this.colREMAIN.FieldName = "REMAIN";
            this.colREMAIN.MinWidth = 27;
            this.colREMAIN.Name = "colREMAIN";
            this.colREMAIN.Visible = true;
            this.colREMAIN.VisibleIndex = 3;
            this.colREMAIN.Width = 97;
            // 
            // gridColumnUnitName
            // 
            this.gridColumnUnitName.Caption = "Единица изм.";
            this.gridColumnUnitName.FieldName = "UnitName";
            this.gridColumnUnitName.MinWidth = 27;
            this.gridColumnUnitName.Name = "gridColumnUnitName";
            this.gridColumnUnitName.UnboundType = UnboundColumnType.String;
            this.gridColumnUnitName.Visible = true;
            this.gridColumnUnitName.VisibleIndex = 4;
            this.gridColumnUnitName.Width = 137;
            // 
            // UCKizGrid
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Margin = new Padding(4);
            this.Name = "UCKizGrid";
            this.Size = new Size(1001, 181);
            this.Load += new EventHandler(this.UCKizGrid_Load);
            ((ISupportInitialize)(this.gridControl)).EndInit();
            ((ISupportInitialize)(this.bindingSourceKizItems)).EndInit();
            ((ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
