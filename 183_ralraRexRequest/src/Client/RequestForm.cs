/*
 * Edits a request document made of goods lines in a two-grid form. The upper grid shows the
 * request's items, and the lower grid shows stock rests for whichever item is current. Items are
 * added from a goods search, a calculation, a calculation XML file or a network rests picker, and
 * every route ends in AddItems. Lines can be tied to a rest lot by hand or automatically; a tied
 * line is coloured and toggles the Link and Unlink buttons. Object2Control must run before the
 * rest handlers work, because it binds the items grid and subscribes the current-row events that
 * keep the lower grid in step.
 */
namespace ralraRex.Request.Client
{
    using ralraRex.Client.Core.Controls;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Controls;
    using ralraRex.Dictionary.Client;
    using ralraRex.Dictionary.Client.Goods;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Controls;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.Request.BusinessObjects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using System.Windows.Forms;

    /// <summary>
    /// The form implements the base form contract. It loads the REQUEST in Object2Control, writes
    /// the header back in Control2Object, and sends validation to the RequestObjectController held
    /// in _controller.
    /// </summary>
    public class RequestForm : BaseForm, IBaseFormMethods
    {
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ralraRexSearchPanel searchPanel;
        private DateControl dtpDate;
        private global::ralraRex.CommonEx.Controls.StoreContractor beContractor;
        private Label label2;
        private TableEditorControl tecItems;
        private TextBox tbComment;
        private Label label3;
        private Label label4;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbLoadFromGoods;
        private ToolStripButton tsbLoadFromRequestCalcluation;
        private TableEditorControl tecRestItem;
        private Splitter splitter1;
        private Panel panel2;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButtonLink;
        private ToolStripButton toolStripButtonUnlink;
        private ToolStripButton toolStripButtonAutoLink;
        private Panel panel3;
        private ToolStripButton toolStripButtonLoadFromRests;
        private ToolStripButton tsbLoadFromRequestCalcluationFile;
        private TextBox beNumber;
        private CheckBox chbGroup;
        /// <summary>
        /// The three context-menu items are created here but only attached to the items grid, and
        /// given their handlers, in RequestForm_Load.
        /// </summary>
        private ToolStripMenuItem tsmiAdd = new ToolStripMenuItem("Подобрать товар(ы)");
        private ToolStripMenuItem tsmiAddFromCalculation = new ToolStripMenuItem("Загрузить из потребности");
        private ToolStripMenuItem tsmiDel = new ToolStripMenuItem("Удалить строку");

        /// <summary>
        /// The designer controls must exist before the grid formatting handlers and search panel
        /// events can be attached. The table id given to the search panel is used as it stands.
        /// </summary>
        public RequestForm()
        {
            this.InitializeComponent();
            this.tecItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.OnCellFormatting);
            this.tecRestItem.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DataGridViewRest_CellFormatting);
            this.searchPanel.IdTable = new long?(0x19L);
            this.searchPanel.BeforePluginShow += new EventHandler<BeforePluginShowEventArgs>(this.searchPanel_BeforePluginShow);
            this.searchPanel.ValuesChanged += new EventHandler<ValuesChangedEventArgs>(this.searchPanel_ValuesChanged);
        }

        /// <summary>
        /// The guards skip formatting calls whose row or column index falls outside the bound items
        /// or the grid's columns, so the cast and the column lookup below cannot go out of range.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.tecItems.BindingSource.Count)
            {
                return;
            }
            if (e.ColumnIndex < 0 || e.ColumnIndex >= this.tecItems.DataGridView.ColumnCount)
            {
                return;
            }

            REQUEST_ITEM item = (REQUEST_ITEM) this.tecItems.BindingSource[e.RowIndex];
            DataGridViewColumn column = this.tecItems.DataGridView.Columns[e.ColumnIndex];
            // An item whose NEEDS is exactly zero gets a pink goods-name cell. Only when that rule
            // does not apply is an item with no classifier marked light green in its classifier
            // column. The selection colour depends on whether the document can be modified.
            if ((item.NEEDS == 0M) && (column.DataPropertyName == "GOODS_NAME"))
            {
                e.CellStyle.BackColor = Color.Pink;
                e.CellStyle.SelectionBackColor = this.CanModify ? Color.DarkGreen : Color.DarkGray;
            }
            else if ((column.DataPropertyName == "GOODS_CLASSIFIER_NAME") && (item.ID_GOODS_CLASSIFIER == Guid.Empty))
            {
                e.CellStyle.BackColor = Color.LightGreen;
                e.CellStyle.SelectionBackColor = this.CanModify ? Color.DarkGreen : Color.DarkGray;
            }

            // This runs after the two rules above, so any editable column overrides them. For
            // example, if the GOODS_NAME column were not read-only, a zero-NEEDS row would show
            // the fixed editable colour, not pink.
            if (!((DataGridView) sender).Columns[e.ColumnIndex].ReadOnly)
            {
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = Color.FromArgb(0xff, 0xff, 0xff, 0xe1);
                e.CellStyle.SelectionForeColor = Color.Black;
            }

            // The cell that holds the grid's current cell always ends with a yellow-green
            // selection and black text, whatever the rules above set.
            DataGridViewCell currentCell = this.tecItems.DataGridView.CurrentCell;
            DataGridViewCell cell = this.tecItems.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (currentCell == cell)
            {
                e.CellStyle.SelectionBackColor = Color.YellowGreen;
                e.CellStyle.SelectionForeColor = Color.Black;
            }
        }

        /// <summary>
        /// When the selected request line changes, the rests grid is rebuilt for it.
        /// </summary>
        private void BindingSourceRequest_CurrentChanged(object sender, EventArgs e)
        {
            this.refreshRests();
        }

        private void BindingSourceRest_CurrentChanged(object sender, EventArgs e)
        {
            this.refreshRestButtons();
        }

        /// <summary>
        /// Link and Unlink are mutually exclusive. Unlink is enabled only when the current rest row
        /// is the lot the current item is tied to, and Link is enabled otherwise. With no current
        /// rest row, both buttons are disabled.
        /// </summary>
        private void refreshRestButtons()
        {
            REQUEST_ITEM item = this.tecItems.BindingSource.Current as REQUEST_ITEM;
            if (this.tecRestItem.BindingSource.Current != null)
            {
                DataRow rowRest = (this.tecRestItem.BindingSource.Current as DataRowView).Row;
                bool linked = this.isLinked(item, rowRest);
                this.toolStripButtonLink.Enabled = !(this.toolStripButtonUnlink.Enabled = linked);
                return;
            }
            this.toolStripButtonLink.Enabled = this.toolStripButtonUnlink.Enabled = false;
        }

        /// <summary>
        /// A line counts as tied to a rest row only if its BY_REST flag is set and its
        /// ID_LOT_GLOBAL equals the row's lot id. A matching lot id alone is not enough.
        /// </summary>
        private bool isLinked(REQUEST_ITEM item, DataRow drowRest)
        {
            return item.BY_REST && (Utils.GetGuid(drowRest, "ID_LOT_GLOBAL") == item.ID_LOT_GLOBAL);
        }

        /// <summary>
        /// The rests grid is rebound with no extra filter. When nothing comes back, both link
        /// buttons are disabled at once, because no rest row can become current to refresh them.
        /// </summary>
        private void refreshRests()
        {
            REQUEST_ITEM item = this.tecItems.BindingSource.Current as REQUEST_ITEM;
            DataTable rests = this.getRestsForRequestItem(item, null);
            this.tecRestItem.DataSource = rests;
            if ((rests == null) || (rests.Rows.Count == 0))
            {
                this.toolStripButtonLink.Enabled = this.toolStripButtonUnlink.Enabled = false;
            }
        }

        /// <summary>
        /// This wraps the controller query. addFilter is an extra row-filter expression, or null
        /// for none.
        /// </summary>
        private DataTable getRestsForRequestItem(REQUEST_ITEM item, string addFilter)
        {
            return ((RequestObjectController) this._controller).getRestsForRequestItem(item, addFilter);
        }

        /// <summary>
        /// The current item takes the lot id of the current rest row. Refreshing the rests grid
        /// then repaints it, so DataGridViewRest_CellFormatting recolours the newly tied row.
        /// </summary>
        private void toolStripButtonLink_Click(object sender, EventArgs e)
        {
            REQUEST_ITEM item = this.tecItems.BindingSource.Current as REQUEST_ITEM;
            DataRow rowRest = (this.tecRestItem.BindingSource.Current as DataRowView).Row;
            item.ID_LOT_GLOBAL = Utils.GetGuid(rowRest, "ID_LOT_GLOBAL");
            this.refreshRestButtons();
            this.tecRestItem.Refresh();
        }

        /// <summary>
        /// Clearing the lot id to Guid.Empty unties the line. The button refresh and the repaint
        /// then show the change.
        /// </summary>
        private void toolStripButtonUnlink_Click(object sender, EventArgs e)
        {
            REQUEST_ITEM item = this.tecItems.BindingSource.Current as REQUEST_ITEM;
            item.ID_LOT_GLOBAL = Guid.Empty;
            this.refreshRestButtons();
            this.tecRestItem.Refresh();
        }

        /// <summary>
        /// Each rest row is compared with the current request item. The tied row is painted light
        /// blue with a blue selection. Every other row is reset to the system window colours,
        /// because formatting styles are not cleared between paints.
        /// </summary>
        private void DataGridViewRest_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.tecRestItem.BindingSource.Count)
            {
                return;
            }
            REQUEST_ITEM item = this.tecItems.BindingSource.Current as REQUEST_ITEM;
            DataRow rowRest = (this.tecRestItem.BindingSource[e.RowIndex] as DataRowView).Row;
            if (this.isLinked(item, rowRest))
            {
                e.CellStyle.BackColor = Color.LightBlue;
                e.CellStyle.SelectionBackColor = Color.Blue;
                return;
            }
            e.CellStyle.BackColor = SystemColors.Window;
            e.CellStyle.SelectionBackColor = SystemColors.Highlight;
        }

        /// <summary>
        /// Unlinked lines with a positive quantity are walked, and each is tied to the untaken lot
        /// with the largest remaining quantity for its goods. Lots already used by lines of the
        /// same goods are kept out through a NOT IN filter.
        /// </summary>
        private void toolStripButtonAutoLink_Click(object sender, EventArgs e)
        {
            REQUEST request = (REQUEST) base.EditObject;
            Dictionary<Guid, List<Guid>> lotIdsByGoods = this.getAllLotIdsInRequestGroupedByGoods();
            for (int index = 0; index < request.Items.Count; index++)
            {
                REQUEST_ITEM item = request.Items[index];
                if (!item.BY_REST && (item.QTY > 0M))
                {
                    if (!lotIdsByGoods.ContainsKey(item.ID_GOODS))
                    {
                        lotIdsByGoods.Add(item.ID_GOODS, new List<Guid>());
                    }
                    // A goods id seen for the first time gets an empty lot list.
                    // generateNotInFilter then returns null, and all rests for the item are
                    // queried.
                    string filter = this.generateNotInFilter("ID_LOT_GLOBAL", lotIdsByGoods[item.ID_GOODS]);
                    DataTable rests = this.getRestsForRequestItem(item, filter);
                    DataRow maxRow = this.getMaximumRestRow(rests);
                    decimal rest = Utils.GetDecimal(maxRow, "QUANTITY_REM");
                    if (rest > 0M)
                    {
                        item.ID_LOT_GLOBAL = Utils.GetGuid(maxRow, "ID_LOT_GLOBAL");
                        // When the best lot holds less than needed, the line is split. For
                        // example, QTY 10 against a rest of 6 leaves this line at 6, tied to the
                        // lot, and inserts an untied clone with QTY 4 right after it. Count is
                        // read again on every pass, so the clone is processed next.
                        if (item.QTY > rest)
                        {
                            decimal remainder = item.QTY - rest;
                            item.QTY = rest;
                            REQUEST_ITEM newItem = item.Clone(true) as REQUEST_ITEM;
                            newItem.QTY = remainder;
                            newItem.ID_LOT_GLOBAL = Guid.Empty;
                            request.Items.Insert(index + 1, newItem);
                        }
                    }
                }
                // This check runs after any linking above, so a line that now counts as BY_REST
                // adds its lot to the used list. The next line or clone for the same goods then
                // looks past that lot.
                if (item.BY_REST)
                {
                    if (!lotIdsByGoods.ContainsKey(item.ID_GOODS))
                    {
                        lotIdsByGoods.Add(item.ID_GOODS, new List<Guid>());
                    }
                    lotIdsByGoods[item.ID_GOODS].Add(item.ID_LOT_GLOBAL);
                }
            }
            // The items are rebound and the rests grid repainted, so the new quantities, the
            // inserted clones and the tie colouring all become visible.
            this.tecItems.RefreshData();
            this.refreshRestButtons();
            this.tecRestItem.Refresh();
        }

        /// <summary>
        /// An empty list gives null, meaning no filter. Otherwise each id is wrapped in the quote
        /// pairs written below, the ids are joined with ", ", and the result is put into a "(column
        /// NOT IN (...))" expression.
        /// </summary>
        private string generateNotInFilter(string column, List<Guid> list)
        {
            if (list.Count == 0)
            {
                return null;
            }
            string values = null;
            foreach (Guid id in list)
            {
                values = values + ((values == null) ? "" : ", ") + "''" + id.ToString() + "''";
            }
            return "(" + column + " NOT IN (" + values + "))";
        }

        /// <summary>
        /// The row with the largest QUANTITY_REM wins. The comparison is strict, so on a tie the
        /// first row stays: for 3, 7, 7 the first 7 row is returned. An empty table gives null.
        /// </summary>
        private DataRow getMaximumRestRow(DataTable restsTable)
        {
            DataRow maxRow = null;
            foreach (DataRow row in restsTable.Rows)
            {
                decimal quantity = Utils.GetDecimal(row, "QUANTITY_REM");
                decimal maxQuantity = Utils.GetDecimal(maxRow, "QUANTITY_REM");
                if ((maxRow == null) || (quantity > maxQuantity))
                {
                    maxRow = row;
                }
            }
            return maxRow;
        }

        /// <summary>
        /// The network rests picker opens in single-select mode. Lot ids are read from its selected
        /// rows, and nothing happens if the dialog is cancelled or no lot is selected.
        /// </summary>
        private void toolStripButtonLoadFromRests_Click(object sender, EventArgs e)
        {
            PluginFormView view = AppManager.GetPluginView("REST", this);
            view.Show(ESelectMode.SelectOne);
            if (!view.SelectResult)
            {
                return;
            }
            List<Guid> lotIds = new List<Guid>();
            foreach (DataRow row in view.Grid(0).SelectedRows())
            {
                lotIds.Add(Utils.GetGuid(row, "ID_LOT_GLOBAL"));
            }
            if (lotIds.Count == 0)
            {
                return;
            }
            // For each lot already on a BY_REST line, one matching entry is dropped from the
            // selection. If the request already holds lot A and A and B were picked, only B is
            // loaded.
            List<Guid> existingLotIds = this.getAllLotIdsInRequest();
            foreach (Guid existingLotId in existingLotIds)
            {
                Guid found = Guid.Empty;
                foreach (Guid lotId in lotIds)
                {
                    if (lotId == existingLotId)
                    {
                        found = lotId;
                        break;
                    }
                }
                lotIds.Remove(found);
            }
            RequestObjectController controller = (RequestObjectController) this._controller;
            List<REQUEST_ITEM> items = new List<REQUEST_ITEM>();
            foreach (Guid lotId in lotIds)
            {
                // The loaded items for each lot are stamped with that lot's id before they are
                // merged, so they come in already tied. The contractor and store come from the
                // picker control.
                foreach (REQUEST_ITEM item in controller.LoadItemsFromRest(lotId, view.Grid(0).SelectedRow(), this.beContractor.Contractor.Id, this.beContractor.Store.Id))
                {
                    item.ID_LOT_GLOBAL = lotId;
                    items.Add(item);
                }
            }
            this.AddItems(items, null);
        }

        /// <summary>
        /// This collects the lot ids of every BY_REST line in order, keeping any duplicates.
        /// </summary>
        private List<Guid> getAllLotIdsInRequest()
        {
            REQUEST request = (REQUEST) base.EditObject;
            List<Guid> lotIds = new List<Guid>();
            for (int index = 0; index < request.Items.Count; index++)
            {
                if (request.Items[index].BY_REST)
                {
                    lotIds.Add(request.Items[index].ID_LOT_GLOBAL);
                }
            }
            return lotIds;
        }

        /// <summary>
        /// Works like getAllLotIdsInRequest but groups the lots by goods id. Auto-linking uses this
        /// map to exclude, per goods, the lots already taken.
        /// </summary>
        private Dictionary<Guid, List<Guid>> getAllLotIdsInRequestGroupedByGoods()
        {
            REQUEST request = (REQUEST) base.EditObject;
            Dictionary<Guid, List<Guid>> lotIdsByGoods = new Dictionary<Guid, List<Guid>>();
            for (int index = 0; index < request.Items.Count; index++)
            {
                REQUEST_ITEM item = request.Items[index];
                if (item.BY_REST)
                {
                    if (!lotIdsByGoods.ContainsKey(item.ID_GOODS))
                    {
                        lotIdsByGoods.Add(item.ID_GOODS, new List<Guid>());
                    }
                    lotIdsByGoods[item.ID_GOODS].Add(item.ID_LOT_GLOBAL);
                }
            }
            return lotIdsByGoods;
        }

        /// <summary>
        /// The grid's default context menu is cleared and replaced with the three form actions.
        /// Delete is bound as a shortcut, and multi-select lets OnDeleteItem remove several rows at
        /// once. The base class then reapplies the control state.
        /// </summary>
        private void RequestForm_Load(object sender, EventArgs e)
        {
            this.tecItems.ContextMenuGrid.Items.Clear();
            this.tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            this.tsmiAddFromCalculation.Click += new EventHandler(this.OnAddItemFromCalculation);
            this.tecItems.ContextMenuGrid.Items.Add(this.tsmiAddFromCalculation);

            this.tsmiAdd.Click += new EventHandler(this.OnAddItem);
            this.tecItems.ContextMenuGrid.Items.Add(this.tsmiAdd);

            this.tsmiDel.ShortcutKeys = Keys.Delete;
            this.tsmiDel.Click += new EventHandler(this.OnDeleteItem);
            this.tecItems.ContextMenuGrid.Items.Add(this.tsmiDel);

            this.tecItems.DataGridView.MultiSelect = true;
            base.SetControlsState();
        }

        /// <summary>
        /// Only opens the goods plugin. The chosen goods come back through the search panel's
        /// ValuesChanged event and are handled in searchPanel_ValuesChanged.
        /// </summary>
        private void OnAddItem(object sender, EventArgs e)
        {
            this.searchPanel.ShowPlugin(SearchType.Goods, string.Empty);
        }

        /// <summary>
        /// The calculation picker is shown modally. Loading stops if the dialog is cancelled or the
        /// selected row yields an empty id.
        /// </summary>
        private void OnAddItemFromCalculation(object sender, EventArgs e)
        {
            REQUEST parentObject = (REQUEST) base.EditObject;
            PluginFormView view = AppManager.GetPluginView("REQUEST_CALCULATION");
            view.SelectMode = ESelectMode.SelectOne;
            view.ShowDialog(this);
            if (!view.SelectResult)
            {
                return;
            }
            Guid idCalculation = view.Grid(0).RowGuid(view.Grid(0).SelectedRow());
            if (idCalculation == Guid.Empty)
            {
                return;
            }
            // Items are built by the controller for the chosen calculation and the current
            // contractor and store, then merged like any other source.
            List<REQUEST_ITEM> source = ((RequestObjectController) this._controller).LoadItemsFromCalculation(idCalculation, this.beContractor.Contractor.Id, this.beContractor.Store.Id);
            this.AddItems(source, null);
        }

        /// <summary>
        /// The XML file chosen by the user is loaded into a document. Any open or parse error shows
        /// a message and adds nothing.
        /// </summary>
        private void OnAddItemFromCalculationFile(object sender, EventArgs e)
        {
            REQUEST parentObject = (REQUEST) base.EditObject;
            OpenFileDialog dialog = new OpenFileDialog
            {
                InitialDirectory = @"c:\",
                Filter = "xml files (*.xml)|*.xml",
                FilterIndex = 2,
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            XmlDocument document = new XmlDocument();
            try
            {
                using (Stream stream = dialog.OpenFile())
                {
                    document.Load(stream);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка открытия файла");
                return;
            }
            // The parsed document and the request id go to the controller, and the resulting items
            // are merged through AddItems.
            List<REQUEST_ITEM> source = ((RequestObjectController) this._controller).LoadItemsFromCalculationFile(parentObject.ID_REQUEST, document);
            this.AddItems(source, null);
        }

        /// <summary>
        /// When the document cannot be modified, opening the goods plugin is cancelled. Otherwise a
        /// goods wrapper, if present, is set up for request selection with the contractor id, or 0
        /// when no contractor is chosen.
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!this.CanModify)
            {
                e.Cancel = true;
            }
            else
            {
                GoodsSelectWrapper pluginWrapper = (GoodsSelectWrapper) e.PluginWrapper;
                if (pluginWrapper == null)
                {
                    return;
                }
                pluginWrapper.DocType = DocTypeSelectGoods.Request;
                pluginWrapper.IdContractorAp = (this.beContractor.Contractor == null) ? 0L : this.beContractor.Contractor.Id;
            }
        }

        /// <summary>
        /// Changes from the search panel are ignored on a read-only document. The selected goods
        /// ids are loaded as items, with 0 standing in for a missing contractor or store. The event
        /// args are passed on so the helper can read them.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!this.CanModify)
            {
                return;
            }
            List<Guid> goodsIds = new List<Guid>();
            foreach (DataRowItem item in e.Goods)
            {
                goodsIds.Add(item.Guid);
            }
            List<REQUEST_ITEM> source = ((RequestObjectController) this._controller).LoadItems(goodsIds, (this.beContractor.Contractor == null) ? 0 : this.beContractor.Contractor.Id, (this.beContractor.Store == null) ? 0 : this.beContractor.Store.Id);
            this.AddItems(source, e);
        }

        /// <summary>
        /// An empty list adds nothing. Otherwise AddItemsHelperRequest merges the new items into
        /// the request's Items, and the list it returns is handed to the search panel to refresh
        /// the items grid.
        /// </summary>
        private void AddItems(List<REQUEST_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
            {
                return;
            }
            REQUEST request = (REQUEST) base.EditObject;
            AddItemsHelperRequest request2 = new AddItemsHelperRequest(e);
            List<REQUEST_ITEM> list;
            request2.AddItems(request.Items, items, out list);
            ralraRexSearchPanel.RefreshGrid<REQUEST_ITEM>(this.tecItems, list);
            this.CalculateSummary();
        }

        /// <summary>
        /// ResetBindings(false) refreshes values without rebuilding the columns. This is the public
        /// way to repaint after the item list is changed outside the form.
        /// </summary>
        public void RefreshData()
        {
            this.tecItems.BindingSource.ResetBindings(false);
            this.CalculateSummary();
        }

        /// <summary>
        /// Removable rows are gathered first and removed afterwards, so the selection being walked
        /// does not change mid-loop. Rows that CanRemoveItem rejects are skipped without a message.
        /// </summary>
        private void OnDeleteItem(object sender, EventArgs e)
        {
            REQUEST request = (REQUEST) base.EditObject;
            List<REQUEST_ITEM> list = new List<REQUEST_ITEM>();
            foreach (DataGridViewRow row in this.tecItems.DataGridView.SelectedRows)
            {
                REQUEST_ITEM boundItem = (REQUEST_ITEM) row.DataBoundItem;
                if (this.CanRemoveItem(boundItem))
                {
                    list.Add(boundItem);
                }
            }
            foreach (REQUEST_ITEM item2 in list)
            {
                request.Items.Remove(item2);
            }
            this.tecItems.BindingSource.ResetBindings(false);
            this.CalculateSummary();
        }

        /// <summary>
        /// Removal is refused only for a market-contract goods line while the controller disallows
        /// removing such goods. Every other line can be removed.
        /// </summary>
        private bool CanRemoveItem(REQUEST_ITEM item)
        {
            RequestObjectController controller = (RequestObjectController) this._controller;
            if (!(controller.AllowRemoveMarketContractGoods || !item.IS_MARKET_CONTRACT_GOODS))
            {
                return false;
            }
            return true;
        }

        private void CalculateSummary()
        {
        }

        private void chkGroupWhenExport_CheckedChanged(object sender, EventArgs e)
        {
            this.tecItems.Refresh();
        }

        /// <summary>
        /// Any change of store or contractor in the picker reapplies them to the document and has
        /// the controller refresh its items.
        /// </summary>
        private void beContractor_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateStoreRemains();
        }

        /// <summary>
        /// Only the parts the picker currently holds are copied, so a null store or contractor
        /// leaves the document's old id in place. The controller then recalculates the items, and
        /// the grid is rebound.
        /// </summary>
        private void UpdateStoreRemains()
        {
            REQUEST editObject = (REQUEST) base.EditObject;
            if (this.beContractor.Store != null)
            {
                editObject.ID_STORE = this.beContractor.Store.Id;
            }
            if (this.beContractor.Contractor != null)
            {
                editObject.ID_CONTRACTOR = this.beContractor.Contractor.Id;
                editObject.ID_CONTRACTOR_GLOBAL = this.beContractor.Contractor.Guid;
            }
            ((RequestObjectController) this._controller).RefreshItems(editObject);
            this.tecItems.BindingSource.ResetBindings(false);
        }

        // =========================== ЗАГРУЗКА В ФОРМУ ===========================
        public void Object2Control(IBusinessObject editObject)
        {
            // The picker is loaded from the stored store id, and the ids it resolves are written
            // back into the request before any fields are shown.
            REQUEST request = (REQUEST) editObject;
            long idStore = request.ID_STORE;
            this.beContractor.LoadByStoreId(idStore);
            if (this.beContractor.Store != null)
            {
                request.ID_STORE = this.beContractor.Store.Id;
            }
            if (this.beContractor.Contractor != null)
            {
                request.ID_CONTRACTOR = this.beContractor.Contractor.Id;
            }
            this.beNumber.Text = request.DOC_NUM;
            this.dtpDate.Value = request.DOC_DATE;
            this.tbComment.Text = request.COMMENT;
            this.chbGroup.Checked = request.GROUP_WHEN_EXPORT;
            // The items grid is bound before the CurrentChanged handlers are attached. The
            // explicit refreshRests afterwards fills the rests grid for the first current line.
            this.tecItems.DataSource = request.Items;
            this.tecItems.BindingSource.CurrentChanged += new EventHandler(this.BindingSourceRequest_CurrentChanged);
            this.tecRestItem.BindingSource.CurrentChanged += new EventHandler(this.BindingSourceRest_CurrentChanged);
            this.refreshRests();
        }

        /// <summary>
        /// The number box stays read-only in every mode, and only its enabled state follows
        /// canModify. The grid refresh reapplies formatting, whose selection colours depend on
        /// CanModify.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            this.beContractor.Enabled = canModify;
            this.beNumber.ReadOnly = true;
            this.beNumber.Enabled = canModify;
            this.dtpDate.Enabled = canModify;
            this.tbComment.Enabled = canModify;
            this.searchPanel.Enabled = canModify;
            this.toolStrip1.Enabled = canModify;
            this.chbGroup.Enabled = canModify;
            this.tecItems.DataGridView.ReadOnly = !canModify;
            this.tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Only the contractor, store, date, comment and grouping flag are written back. The
        /// document number is display-only and is never copied.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            REQUEST request = (REQUEST) editObject;
            request.ID_CONTRACTOR = this.beContractor.Contractor.Id;
            request.ID_STORE = this.beContractor.Store.Id;
            request.DOC_DATE = this.dtpDate.Value;
            request.COMMENT = this.tbComment.Text;
            request.GROUP_WHEN_EXPORT = this.chbGroup.Checked;
        }

        /// <summary>
        /// Validation is done entirely by the controller for the REQUEST being edited.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((RequestObjectController) this._controller).ValidateObject((REQUEST) editObject);
        }

        public string DocumentType
        {
            get
            {
                return "Заявка";
            }
        }

        /// <summary>
        /// The designer's components container is disposed only on an explicit dispose, before the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ============================ ДИЗАЙНЕР ОКНА ============================
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RequestForm));
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.chbGroup = new CheckBox();
            this.beNumber = new TextBox();
            this.label4 = new Label();
            this.dtpDate = new DateControl();
            this.beContractor = new global::ralraRex.CommonEx.Controls.StoreContractor();
            this.label2 = new Label();
            this.tabPage2 = new TabPage();
            this.tbComment = new TextBox();
            this.label3 = new Label();
            this.searchPanel = new ralraRexSearchPanel();
            this.tecItems = new TableEditorControl();
            this.toolStrip1 = new ToolStrip();
            this.tsbLoadFromGoods = new ToolStripButton();
            this.tsbLoadFromRequestCalcluation = new ToolStripButton();
            this.toolStripButtonLoadFromRests = new ToolStripButton();
            this.tsbLoadFromRequestCalcluationFile = new ToolStripButton();
            this.tecRestItem = new TableEditorControl();
            this.splitter1 = new Splitter();
            this.panel2 = new Panel();
            this.toolStrip2 = new ToolStrip();
            this.toolStripButtonLink = new ToolStripButton();
            this.toolStripButtonUnlink = new ToolStripButton();
            this.toolStripButtonAutoLink = new ToolStripButton();
            this.panel3 = new Panel();
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new Point(608, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new Point(683, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new Point(533, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new Point(0, 436);
            this.pBottom.Size = new Size(761, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new Point(365, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new Point(449, 3);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(761, 0x61);
            this.tabControl1.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chbGroup);
            this.tabPage1.Controls.Add(this.beNumber);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.dtpDate);
            this.tabPage1.Controls.Add(this.beContractor);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new Point(4, 0x16);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(753, 0x47);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // chbGroup
            // 
            this.chbGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chbGroup.AutoSize = true;
            this.chbGroup.Location = new Point(0x1bb, 0x2a);
            this.chbGroup.Name = "chbGroup";
            this.chbGroup.Size = new Size(0x12b, 0x11);
            this.chbGroup.TabIndex = 14;
            this.chbGroup.Text = "Сворачивать по группам для экспорта и обеспечения";
            this.chbGroup.UseVisualStyleBackColor = true;
            // 
            // beNumber
            // 
            this.beNumber.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.beNumber.BackColor = SystemColors.Window;
            this.beNumber.Location = new Point(0x19b, 6);
            this.beNumber.Name = "beNumber";
            this.beNumber.ReadOnly = true;
            this.beNumber.Size = new Size(0xab, 20);
            this.beNumber.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x169, 9);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x2c, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Номер:";
            // 
            // dtpDate
            // 
            this.dtpDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dtpDate.BackColor = SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 0x7d8;
            this.dtpDate.ErrorColor = Color.Red;
            this.dtpDate.InsertKeyMode = InsertKeyMode.Overwrite;
            this.dtpDate.Location = new Point(0x276, 6);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new DateTime(0L);
            this.dtpDate.MinDate = new DateTime(0L);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = SystemColors.Window;
            this.dtpDate.Size = new Size(0x73, 20);
            this.dtpDate.TabIndex = 9;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // beContractor
            // 
            this.beContractor.BackColor = Color.Transparent;
            this.beContractor.ClosePlugin = false;
            this.beContractor.ContractorId = null;
            this.beContractor.DocumentTypeId = null;
            this.beContractor.Location = new Point(8, 6);
            this.beContractor.Name = "beContractor";
            this.beContractor.NotContractorId = null;
            this.beContractor.Size = new Size(0x15b, 0x3b);
            this.beContractor.StoreTypeCheckMode = 1;
            this.beContractor.TabIndex = 7;
            this.beContractor.ValueChanged += new EventHandler(this.beContractor_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(588, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x24, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Дата:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbComment);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new Point(4, 0x16);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(753, 0x47);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительно";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbComment
            // 
            this.tbComment.Dock = DockStyle.Fill;
            this.tbComment.Location = new Point(3, 0x10);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new Size(747, 0x34);
            this.tbComment.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Top;
            this.label3.Location = new Point(3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new Size(80, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Комментарий:";
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSize = true;
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.Location = new Point(0, 0x7a);
            this.searchPanel.MaximumSize = new Size(0, 0x1a);
            this.searchPanel.MinimumSize = new Size(0, 0x1a);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = SearchPlugin.GoodsShortView;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new Size(761, 0x1a);
            this.searchPanel.TabIndex = 6;
            // 
            // tecItems
            // 
            this.tecItems.DataSource = null;
            this.tecItems.Dock = DockStyle.Fill;
            this.tecItems.Location = new Point(0, 0);
            this.tecItems.Mnemocode = "REQUEST_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new Size(761, 149);
            this.tecItems.TabIndex = 7;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbLoadFromGoods,
            this.tsbLoadFromRequestCalcluation,
            this.toolStripButtonLoadFromRests,
            this.tsbLoadFromRequestCalcluationFile});
            this.toolStrip1.Location = new Point(0, 97);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(761, 0x19);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbLoadFromGoods
            // 
            this.tsbLoadFromGoods.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbLoadFromGoods.Image = ((Image)(resources.GetObject("tsbLoadFromGoods.Image")));
            this.tsbLoadFromGoods.ImageTransparentColor = Color.Magenta;
            this.tsbLoadFromGoods.Name = "tsbLoadFromGoods";
            this.tsbLoadFromGoods.Size = new Size(122, 22);
            this.tsbLoadFromGoods.Text = "Подобрать товар(ы)";
            this.tsbLoadFromGoods.Click += new EventHandler(this.OnAddItem);
            // 
            // tsbLoadFromRequestCalcluation
            // 
            this.tsbLoadFromRequestCalcluation.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbLoadFromRequestCalcluation.Image = ((Image)(resources.GetObject("tsbLoadFromRequestCalcluation.Image")));
            this.tsbLoadFromRequestCalcluation.ImageTransparentColor = Color.Magenta;
            this.tsbLoadFromRequestCalcluation.Name = "tsbLoadFromRequestCalcluation";
            this.tsbLoadFromRequestCalcluation.Size = new Size(197, 22);
            this.tsbLoadFromRequestCalcluation.Text = "Загрузить товары из потребности";
            this.tsbLoadFromRequestCalcluation.Click += new EventHandler(this.OnAddItemFromCalculation);
            // 
            // toolStripButtonLoadFromRests
            // 
            this.toolStripButtonLoadFromRests.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLoadFromRests.Image = ((Image)(resources.GetObject("toolStripButtonLoadFromRests.Image")));
            this.toolStripButtonLoadFromRests.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonLoadFromRests.Name = "toolStripButtonLoadFromRests";
            this.toolStripButtonLoadFromRests.Size = new Size(228, 22);
            this.toolStripButtonLoadFromRests.Text = "Подобрать товар(ы) по остаткам в сети";
            this.toolStripButtonLoadFromRests.Click += new EventHandler(this.toolStripButtonLoadFromRests_Click);
            // 
            // tsbLoadFromRequestCalcluationFile
            // 
            this.tsbLoadFromRequestCalcluationFile.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbLoadFromRequestCalcluationFile.Image = ((Image)(resources.GetObject("tsbLoadFromRequestCalcluationFile.Image")));
            this.tsbLoadFromRequestCalcluationFile.ImageTransparentColor = Color.Magenta;
            this.tsbLoadFromRequestCalcluationFile.Name = "tsbLoadFromRequestCalcluationFile";
            this.tsbLoadFromRequestCalcluationFile.Size = new Size(118, 22);
            this.tsbLoadFromRequestCalcluationFile.Text = "Загрузить из файла";
            this.tsbLoadFromRequestCalcluationFile.Click += new EventHandler(this.OnAddItemFromCalculationFile);
            // 
            // tecRestItem
            // 
            this.tecRestItem.DataSource = null;
            this.tecRestItem.Dock = DockStyle.Fill;
            this.tecRestItem.Location = new Point(0, 25);
            this.tecRestItem.Mnemocode = "REST_ITEM";
            this.tecRestItem.Name = "tecRestItem";
            this.tecRestItem.ObjectList = null;
            this.tecRestItem.SearchingEnabled = true;
            this.tecRestItem.Size = new Size(761, 106);
            this.tecRestItem.TabIndex = 10;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new Point(0, 297);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(761, 8);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tecItems);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 148);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(761, 149);
            this.panel2.TabIndex = 12;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonLink,
            this.toolStripButtonUnlink,
            this.toolStripButtonAutoLink});
            this.toolStrip2.Location = new Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(761, 25);
            this.toolStrip2.TabIndex = 13;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButtonLink
            // 
            this.toolStripButtonLink.Enabled = false;
            this.toolStripButtonLink.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonLink.Name = "toolStripButtonLink";
            this.toolStripButtonLink.Size = new Size(68, 22);
            this.toolStripButtonLink.Text = "Привязать";
            this.toolStripButtonLink.Click += new EventHandler(this.toolStripButtonLink_Click);
            // 
            // toolStripButtonUnlink
            // 
            this.toolStripButtonUnlink.Enabled = false;
            this.toolStripButtonUnlink.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUnlink.Name = "toolStripButtonUnlink";
            this.toolStripButtonUnlink.Size = new Size(59, 22);
            this.toolStripButtonUnlink.Text = "Отвязать";
            this.toolStripButtonUnlink.Click += new EventHandler(this.toolStripButtonUnlink_Click);
            // 
            // toolStripButtonAutoLink
            // 
            this.toolStripButtonAutoLink.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAutoLink.Name = "toolStripButtonAutoLink";
            this.toolStripButtonAutoLink.Size = new Size(157, 22);
            this.toolStripButtonAutoLink.Text = "Подобрать автоматически";
            this.toolStripButtonAutoLink.Click += new EventHandler(this.toolStripButtonAutoLink_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tecRestItem);
            this.panel3.Controls.Add(this.toolStrip2);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 305);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(761, 131);
            this.panel3.TabIndex = 14;
            // 
            // RequestForm
            // 
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(761, 465);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.splitter1);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.searchPanel);
            base.Controls.Add(this.toolStrip1);
            base.Controls.Add(this.tabControl1);
            base.KeyPreview = true;
            base.Name = "RequestForm";
            this.Text = "Заявка";
            base.Load += new EventHandler(this.RequestForm_Load);
            base.Controls.SetChildIndex(this.tabControl1, 0);
            base.Controls.SetChildIndex(this.toolStrip1, 0);
            base.Controls.SetChildIndex(this.searchPanel, 0);
            base.Controls.SetChildIndex(this.pBottom, 0);
            base.Controls.SetChildIndex(this.panel3, 0);
            base.Controls.SetChildIndex(this.splitter1, 0);
            base.Controls.SetChildIndex(this.panel2, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Adapts the generic add-items helper to request lines. Quantity is read from and written
        /// to QTY, a line is a duplicate when it has the same goods id, and the search panel's
        /// event args are kept for the helper to read.
        /// </summary>
        private class AddItemsHelperRequest : AddItemsHelper<REQUEST_ITEM>
        {
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperRequest(ValuesChangedEventArgs valuesChangedEventArgs)
            {
                this._valuesChangedEventArgs = valuesChangedEventArgs;
            }

            /// <summary>
            /// When a matching incoming item exists, only its NEEDS is copied onto the line being
            /// edited. A null newItem leaves the line unchanged.
            /// </summary>
            protected override void CalculateItem(REQUEST_ITEM editingItem, REQUEST_ITEM newItem, EEditMode itemEditMode)
            {
                if (newItem != null)
                {
                    editingItem.NEEDS = newItem.NEEDS;
                }
            }

            protected override decimal GetItemQuantity(REQUEST_ITEM item)
            {
                return item.QTY;
            }

            /// <summary>
            /// Lines are matched on goods id alone, so two lines with the same goods but different
            /// lots count as duplicates.
            /// </summary>
            protected override bool IsDuplicate(REQUEST_ITEM sourceItem, REQUEST_ITEM newItem)
            {
                return sourceItem.ID_GOODS == newItem.ID_GOODS;
            }

            protected override void SetItemQuantity(REQUEST_ITEM item, decimal quantity)
            {
                item.QTY = quantity;
            }

            /// <summary>
            /// This is null when items come from a calculation, a file or rests, because those
            /// paths call AddItems with no event args.
            /// </summary>
            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get
                {
                    return this._valuesChangedEventArgs;
                }
            }
        }
    }
}
