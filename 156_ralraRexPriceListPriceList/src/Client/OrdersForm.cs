/*
 * A WinForms editor for one order document: header fields, a grid of order items and, below it, a
 * grid of the lots bound to the current item. Lots are added through a stock picker, removed from
 * the lot grid, or loaded from OrdersController for one item or for every item. After each change,
 * the item's QUANTITY_BIND and RETAIL_SUM_PASS are zeroed and rebuilt by Calculate, and the add
 * controls are toggled by whether the item is fully bound. Object2Control fills the controls and
 * hooks ValidateItem into the order, and Control2Object writes back the contract, comment and
 * dates. Cell edits in both grids are cancelled, so lot changes come through these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Controls;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.Contract.Validation;
using ralraRex.Contracts.Client.ContractsGoods;
using ralraRex.Client.Core.Store;
using ralraRex.CommonEx.StockFilter.New;

namespace ralraRex.PriceList.PriceList.Client
{
    public class OrdersForm : BaseForm, IBaseFormMethods
    {
        #region Добавление/удаление записей партий в накладной

        /// <summary>
        /// Context-menu twins of tbAdd and tbDelete, built in the constructor with the same text,
        /// image and handlers plus the Insert and Delete shortcut keys; their Enabled flag is set
        /// together with the toolbar buttons.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiAdd;
        private readonly ToolStripMenuItem _tsmiDel;

        #endregion

        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private DateControl dtpDate;
        private TextBox tbDocNumber;
        private TextBox tbState;
        private StoreContractor scSender;
        private TextBox tbComment;
        /// <summary>
        /// Bound to the order's Items; its current row chooses which LOTS_LIST tecLots shows.
        /// </summary>
        private TableEditorControl tecItems;
        private TableEditorControl tecLots;
        private ucContract ucContracts;
        private MetaPluginDictionarySelectControl ucContractor;
        private Button btnSelectAll;
        private Button btnSelectCur;
        private SplitContainer splitContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton tbAdd;
        private ToolStripButton tbDelete;
        private Label label5;
        private MetaPluginDictionarySelectControl mpPriceListType;
        private Label label6;
        private Label label7;
        private DateControl dtShipping;
        private DateControl dtPayment;
        private Label label8;
        /// <summary>
        /// Shows TYPE_PRICE_SALE and is always disabled by SetControlsState.
        /// </summary>
        private TextBox tbTypePriceSale;

        /// <summary>
        /// Event hooks come after InitializeComponent because the grids and toolbar buttons are
        /// created there.
        /// </summary>
        public OrdersForm()
        {
            InitializeComponent();
            tecItems.BindingSource.CurrentChanged += OnItemChanged;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecLots.GridCellBeginEdit += OnGridCellBeginEdit;

            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecLots.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecLots.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            tecItems.DataGridView.SelectionChanged += OnGridSelectionChanged;

            // Reads tbAdd's and tbDelete's text and image, so it needs the buttons that
            // InitializeComponent has already set up.
            _tsmiAdd = new ToolStripMenuItem(tbAdd.Text, tbAdd.Image, OnAddItems, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem(tbDelete.Text, tbDelete.Image, OnDelItems, Keys.Delete);

        }

        /// <summary>
        /// Changing the row in the item grid re-evaluates whether more lots may be added to the
        /// newly current item.
        /// </summary>
        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            ORDER_ITEM orderitem = (ORDER_ITEM)tecItems.BindingSource.Current;
            SetAddEnabledValidateBindLot(orderitem);
        }

        #region Добавление/удаление записей партий 

        /// <summary>
        /// Opens the stock picker for the current item, turns each selected stock row into an
        /// ORDERS_ITEM_LOTS, then recomputes the item's bound quantity and sum and refreshes both
        /// grids.
        /// </summary>
        private void OnAddItems(object sender, EventArgs e)
        {
            using (StockSelectWrapper addLotWrapper = new StockSelectWrapper())
            {
                ORDERS orders = (ORDERS)EditObject;
                ORDER_ITEM orderItem = (ORDER_ITEM)tecItems.BindingSource.Current;

                // The filter takes the order's store and contract ids and the current item's goods
                // name as its text, so the picker is scoped to this order and item.
                addLotWrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.OrdersItemReservedLots;
                addLotWrapper.StockFilter.StoreId = orders.ID_STORE;
                addLotWrapper.StockFilter.Contract = orders.ID_CONTRACTS_GLOBAL;
                addLotWrapper.StockFilter.SetFilterText(QuickStockFilterType.GoodsName, orderItem.GOODS_NAME);
                addLotWrapper.StockFilter.IsSubstring = false;
                addLotWrapper.StockFilter.FilterTextEnabled = false;
                addLotWrapper.StockFilter.Remains = true;
                addLotWrapper.StockFilter.CheckTaskProgram = true;

                // Cancelling the picker leaves the item untouched.
                if (addLotWrapper.Show() != DialogResult.OK)
                {
                    return;
                }

                // Each selected row becomes its own lot.
                List<DataRow> invoiceLotCollection = addLotWrapper.GridController.SelectedRows();
                foreach (DataRow row in invoiceLotCollection)
                {
                    ORDERS_ITEM_LOTS lot = new ORDERS_ITEM_LOTS();
                    lot.LOT_NAME = Utils.GetString(row, "INVOICE_SOURCE");
                    lot.GOODS_NAME = Utils.GetString(row, "GOODS_NAME");
                    lot.COUNTRY_NAME = Utils.GetString(row, "COUNTRY_NAME");
                    lot.PRODUCER_NAME = Utils.GetString(row, "PRODUCER_NAME");
                    lot.QUANTITY = Utils.GetDecimal(row, "ACCESSIBLE");
                    lot.UNIT = Utils.GetString(row, "UNIT_NAME");
                    lot.BEST_BEFORE = Utils.GetDate(row, "BEST_SEFORE");
                    lot.ID_LOT_GLOBAL = Utils.GetGuid(row, "ID_LOT_GLOBAL");
                    lot.RETAIL_PRICE = Utils.GetDecimal(row, "LOT_PRICE_VAT");
                    lot.NUMERATOR = Utils.GetInt(row, "NUMERATOR");
                    lot.DENOMINATOR = Utils.GetInt(row, "DENOMINATOR");
                    lot.RETAIL_PRICE = Utils.GetDecimal(row, "LOT_PRICE_VAT");
                    lot.SUPPLIER_PRICE = Utils.GetDecimal(row, "LOT_PRICE_SUPPLIER_VAT");

                    // A lot whose ID_LOT_GLOBAL is already in the list is skipped, so picking the
                    // same stock row twice does not bind it twice.
                    if (orderItem.LOTS_LIST.Exists(_lot => _lot.ID_LOT_GLOBAL == lot.ID_LOT_GLOBAL))
                        continue;

                    lot.ID_ORDER_ITEM_GLOBAL = orderItem.ID_ORDER_ITEM_GLOBAL;
                    orderItem.LOTS_LIST.Add(lot);
                }

                // The totals are zeroed because Calculate adds to them for every lot in the list;
                // without the reset, lots bound earlier would be counted again.
                orderItem.QUANTITY_BIND = 0;
                orderItem.RETAIL_SUM_PASS = 0;
                Calculate(orderItem);

                // The "+" mark is set only when the item has lots and no state yet, and it also
                // enables deletion.
                if (orderItem.LOTS_LIST.Count > 0 && string.IsNullOrEmpty(orderItem.STATE))
                {
                    orderItem.STATE = "+";
                    _tsmiDel.Enabled = tbDelete.Enabled = true;
                }

                // The lot grid is rebound whole because the list changed, while only the current
                // item row needs repainting for its new totals.
                GridResetLot(false);
                SetAddEnabledValidateBindLot(orderItem);
                GridResetItem(true);
            }
        }

        /// <summary>
        /// Add is allowed only while QUANTITY is above QUANTITY_BIND; for example, with QUANTITY 10
        /// and QUANTITY_BIND 10 the add controls are disabled. The lot grid's context menu itself
        /// stays enabled so that delete remains reachable.
        /// </summary>
        private void SetAddEnabledValidateBindLot(ORDER_ITEM item)
        {
            if (item.QUANTITY <= item.QUANTITY_BIND)
            {
                _tsmiAdd.Enabled = tbAdd.Enabled = btnSelectCur.Enabled = false;
            }
            else
            {
                _tsmiAdd.Enabled = tbAdd.Enabled = btnSelectCur.Enabled = true;
            }
            tecLots.ContextMenuGrid.Enabled = true;
        }
        /// <summary>
        /// Removes the lots selected in the lot grid from the current item, clears the item's state
        /// when none remain, and recomputes the totals from what is left.
        /// </summary>
        private void OnDelItems(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            if (tecLots.DataGridView.SelectedRows.Count == 0)
            {
                return;
            }

            ORDER_ITEM orderItem = (ORDER_ITEM)tecItems.BindingSource.Current;
            List<ORDERS_ITEM_LOTS> dataBoundItems = new List<ORDERS_ITEM_LOTS>();
            // The bound objects are copied out first, so the removal loop does not walk the grid's
            // selection collection while the list under it changes.
            foreach(DataGridViewRow row in tecLots.DataGridView.SelectedRows)
            {
                dataBoundItems.Add(row.DataBoundItem as ORDERS_ITEM_LOTS);
            }
            foreach (ORDERS_ITEM_LOTS lot in dataBoundItems)
            {
                orderItem.LOTS_LIST.Remove(lot);
            }

            GridResetLot(false);

            if (orderItem.LOTS_LIST.Count == 0)
            {
                orderItem.STATE = string.Empty;
            }

            orderItem.QUANTITY_BIND = 0;
            orderItem.RETAIL_SUM_PASS = 0;
            Calculate(orderItem);
            SetAddEnabledValidateBindLot(orderItem);
            GridResetItem(true);

        }
        /// <summary>
        /// With true, only the current row is re-read; with false, the whole list is rebound, which
        /// is needed after lots are added or removed.
        /// </summary>
        private void GridResetLot(bool current)
        {
            if (current)
            {
                tecLots.BindingSource.ResetCurrentItem();
            }
            else
            {
                tecLots.BindingSource.ResetBindings(false);
            }
            tecLots.DataGridView.Refresh();
        }

        /// <summary>
        /// Same as GridResetLot, but for the item grid.
        /// </summary>
        private void GridResetItem(bool current)
        {
            if (current)
            {
                tecItems.BindingSource.ResetCurrentItem();
            }
            else
            {
                tecItems.BindingSource.ResetBindings(false);
            }
            tecItems.DataGridView.Refresh();
        }


        #endregion

        /// <summary>
        /// Shared by both grids: every cell edit is cancelled, so the grids are view-only.
        /// </summary>
        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            RefreshLotsList();
        }

        /// <summary>
        /// Points the lot grid at the current item's own LOTS_LIST, so edits to that list show
        /// through the lot grid.
        /// </summary>
        private void RefreshLotsList()
        {
            ORDER_ITEM list = (ORDER_ITEM)tecItems.BindingSource.Current;
            tecLots.DataSource = list.LOTS_LIST;
        }


        /// <summary>
        /// Replaces the lot grid's context menu with the add and delete items and leaves the item
        /// grid's context menu empty.
        /// </summary>
        private void OrdersForm_Load(object sender, EventArgs e)
        {
            tecLots.ContextMenuGrid.Items.Clear();
            tecLots.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel });
            tecItems.ContextMenuGrid.Items.Clear();
        }


        /// <summary>
        /// Rebuilds the current item's lots from the controller and then recomputes its totals and
        /// button state.
        /// </summary>
        private void btnSelectCur_Click(object sender, EventArgs e)
        {
            ORDERS command = (ORDERS)EditObject;
            ORDER_ITEM item = (ORDER_ITEM)tecItems.BindingSource.Current;
            // Replaces the item's lots with those the controller loads for this order and item;
            // the totals are reset before Calculate.
            List< ORDERS_ITEM_LOTS> lots = ((OrdersController)_controller).OrdersItemLotsLoad(command.ID_ORDER_GLOBAL, item.ID_ORDER_ITEM_GLOBAL);

            item.LOTS_LIST.Clear();
            item.LOTS_LIST.AddRange(lots);
            GridResetLot(false);

            item.QUANTITY_BIND = 0;
            item.RETAIL_SUM_PASS = 0;
            Calculate(item);
            SetAddEnabledValidateBindLot(item);
            GridResetItem(true);
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            ORDERS command = (ORDERS)EditObject;
            // Guid.Empty asks for lots of all items; they are split by ID_ORDER_ITEM_GLOBAL and
            // replace each item's existing lots.
            List<ORDERS_ITEM_LOTS> lots = ((OrdersController)_controller).OrdersItemLotsLoad(command.ID_ORDER_GLOBAL, Guid.Empty);

            foreach (ORDER_ITEM item in command.Items)
            {
                item.LOTS_LIST.Clear();
                item.LOTS_LIST.AddRange(lots.FindAll(lot => lot.ID_ORDER_ITEM_GLOBAL == item.ID_ORDER_ITEM_GLOBAL));
                item.QUANTITY_BIND = 0;
                item.RETAIL_SUM_PASS = 0;
                Calculate(item);
            }

            // Button state follows the current item only, and the item grid is not reset here,
            // although every item's totals were recomputed.
            SetAddEnabledValidateBindLot((ORDER_ITEM)tecItems.BindingSource.Current);
            GridResetLot(false);
        }

        /// <summary>
        /// Binds the item's lots in list order until the item's QUANTITY is covered. Each quantity
        /// is scaled by NUMERATOR/DENOMINATOR to a common unit (the LCM of the two denominators),
        /// the lot amount is capped by the remainder, and the result adds to QUANTITY_BIND and to
        /// RETAIL_SUM_PASS at the supplier or retail price. Example with every numerator and
        /// denominator 1: QUANTITY 10, lots of 4 and 8 give 4, then min(8, 6) = 6, so QUANTITY_BIND
        /// becomes 10 and the loop stops.
        /// </summary>
        private void Calculate(ORDER_ITEM item)
        {
            ORDERS order = (ORDERS)EditObject;
            string priceSale = order.PRICE_SALE;

            int nok;
            foreach (ORDERS_ITEM_LOTS lot in item.LOTS_LIST)
            {
                // Найдём НОК
                nok = FindNOK(item.DENOMINATOR, lot.DENOMINATOR);

                // Остаток не связанного количества
                decimal urestQuantity = ((decimal)(item.QUANTITY - item.QUANTITY_BIND)) * item.NUMERATOR * nok / item.DENOMINATOR;
                // Количество в новой партии
                decimal qlot = ((decimal)lot.QUANTITY) * lot.NUMERATOR * nok / lot.DENOMINATOR;

                // The lot contributes no more than the item still needs.
                qlot = qlot < urestQuantity ? qlot : urestQuantity;

                // Округляем не связанное количество партии
                qlot = Math.Truncate(qlot / nok * lot.DENOMINATOR);

                // A lot that contributes nothing is removed from the list, and processing stops;
                // any lots after it are left as they are.
                if (qlot == 0)
                {
                    item.LOTS_LIST.RemoveAll(l => l.ID_LOT_GLOBAL == lot.ID_LOT_GLOBAL);
                    return;
                }

                // Converts the truncated lot quantity back into the common unit.
                decimal quantity = qlot * lot.NUMERATOR * nok / lot.DENOMINATOR;
                // Divides by nok and multiplies by the item denominator to express the amount in
                // item units; for example, 4 lot units at denominator 2 add 2 to an item at
                // denominator 1.
                item.QUANTITY_BIND += quantity * item.DENOMINATOR / nok;
                // PRICE_SALE "SUPPLIER" takes the lot's SUPPLIER_PRICE per item unit; otherwise
                // RETAIL_PRICE is rescaled between the lot's and the item's unit fractions.
                item.RETAIL_SUM_PASS += quantity * item.DENOMINATOR / nok * (priceSale == "SUPPLIER" ? lot.SUPPLIER_PRICE : lot.RETAIL_PRICE * nok * item.NUMERATOR / lot.NUMERATOR / item.DENOMINATOR);

                // Once the item is fully bound, later lots are neither counted nor removed.
                if (item.QUANTITY == item.QUANTITY_BIND)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Least common multiple of two ints: the loop is Euclid's algorithm for the GCD, then
        /// a·b/GCD. Example FindNOK(4, 6): the remainders go 4, 2, 0, so the GCD is 2 and the
        /// result is 24 / 2 = 12. Signs are dropped, and a zero argument throws ArgumentException.
        /// </summary>
        public int FindNOK(int nok, int b)
        {
            //Проверка нул
            nok = System.Math.Abs(nok);
            b = System.Math.Abs(b);
            if (nok == 0 || b == 0)
            {
                throw new ArgumentException("Нет наименьшего общего кратного если хотя бы один из аргиметов 0");
            }
            int temp;
            int nod = nok;
            int b1 = b;
            do
            {
                temp = nod;
                nod = b1;
                b1 = temp - (nod * (temp / nod));
            }
            while (b1 != 0);
            temp = (nok * b) / nod;
            return temp;
        }

        #region IBaseFormMethods Members

        /// <summary>
        /// Writes back only the fields the user can edit here; the number, date, state and
        /// price-list type are shown read-only and are not copied.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            ORDERS command = (ORDERS)editObject;

            command.ID_CONTRACTS_GLOBAL = ucContracts.Guid;
            command.COMMENT = tbComment.Text;
            
            command.DATE_PAYMENT = dtPayment.Value;
            command.DATE_SHIPPING = dtShipping.Value;
        }

        /// <summary>
        /// A fixed document-type name for this form.
        /// </summary>
        public string DocumentType
        {
            get { return "Заказ"; }
        }

        /// <summary>
        /// Stores the chosen contract on the order, reopens adding and lot selection when the
        /// contract is cleared, re-binds every item through ContractsGoodsBind against the new
        /// contract, and rebinds the whole item grid.
        /// </summary>
        private void ucContracts_ValueChanged(object sender, EventArgs e)
        {
            ORDERS order = (ORDERS)EditObject;
            order.ID_CONTRACTS_GLOBAL = ucContracts.Guid;

            // если потеряли контракт то открываем задачи
            if (order.ID_CONTRACTS_GLOBAL == Guid.Empty)
            {
                _tsmiAdd.Enabled = tbAdd.Enabled = btnSelectCur.Enabled = btnSelectAll.Enabled = true;
            }

            foreach (ORDER_ITEM item in order.Items)
            {
                ContractsGoodsBind.Bind(ucContracts.Contract, item);
            }

            GridResetItem(false);
        }

        /// <summary>
        /// Scopes the contract picker to logistic contracts for the sender store's contractor as
        /// payer and the order's contractor as consignee.
        /// </summary>
        private void ucContracts_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            ORDERS order = (ORDERS)EditObject;

            e.DocumentType = ContractsDocumentType.Logistic;
            e.IdPayer = scSender.Contractor.Id;
            e.IdConsignee = order.ID_CONTRACTOR;
        }

        /// <summary>
        /// Item validator hooked into the order by Object2Control. The checks come from the
        /// controller; afterwards, any error clears the lots of an item whose contract goods lookup
        /// found nothing, and disables lot adding, deleting and selecting.
        /// </summary>
        private void ValidateItem(object sender, ValidationArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            ORDERS order = (ORDERS)EditObject;
            ((OrdersController)_controller).ValidateItem(sender, order, ucContracts.Contract, e);

            foreach (IValidationError error in e.Errors)
            {
                ORDER_ITEM item = (ORDER_ITEM)e.Item;
                ContractGoodsInvalidBindValidationError approachingError = error as ContractGoodsInvalidBindValidationError;
                if (approachingError != null)
                {
                    if (approachingError.SearchResult == ContractGoodsSearchResult.NotFound)
                    {
                        // After the clear, Calculate finds no lots, so both totals stay at zero.
                        if (item.QUANTITY_BIND > 0 || item.LOTS_LIST.Count > 0)
                        {
                            item.LOTS_LIST.Clear();

                            GridResetLot(false);

                            item.QUANTITY_BIND = 0;
                            item.RETAIL_SUM_PASS = 0;
                            Calculate(item);
                        }
                    }
                }
                // Runs for every error, not only contract-binding ones.
                _tsmiAdd.Enabled = tbAdd.Enabled = btnSelectCur.Enabled = 
                _tsmiDel.Enabled = tbDelete.Enabled = false;
                btnSelectAll.Enabled = false;
            }
        }

        /// <summary>
        /// Loads the order into the controls, binds the item grid to command.Items and installs
        /// ValidateItem as the order's item validator.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            ORDERS command = (ORDERS)editObject;
            tbDocNumber.Text = command.DOC_NUM;
            dtpDate.Value = command.DOC_DATE;
            tbState.Text = command.DOC_STATE;

            // The handler is detached while the stored Guid is loaded, so that
            // ucContracts_ValueChanged does not re-bind every item during loading if setting Guid
            // raises ValueChanged.
            ucContracts.ValueChanged -= ucContracts_ValueChanged;
            ucContracts.Guid = command.ID_CONTRACTS_GLOBAL;
            ucContracts.ValueChanged += ucContracts_ValueChanged;

            scSender.LoadByStoreId(command.ID_STORE);

            ucContractor.Id = command.ID_CONTRACTOR;
            tbComment.Text = command.COMMENT;

            tecItems.DataSource = command.Items;

            mpPriceListType.Guid = command.ID_PRICE_LIST_TYPE;

            command.ValidateItem = ValidateItem;

            dtPayment.Value = command.DATE_PAYMENT;
            dtShipping.Value = command.DATE_SHIPPING;

            tbTypePriceSale.Text = command.TYPE_PRICE_SALE;
        }
        
        /// <summary>
        /// Header fields are always read-only. The contract is editable only for an order with a
        /// non-empty IMPORT_KEY and a PRICE_SALE of "PRICE". Lot add, delete and selection follow
        /// canModify, but only when IMPORT_KEY is non-empty; otherwise they are off.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            tbDocNumber.Enabled = false;
            dtpDate.Enabled = false;
            tbState.Enabled = false;
            mpPriceListType.Enabled = false;
            tbTypePriceSale.Enabled = false;
            
            ucContracts.Enabled = !string.IsNullOrEmpty(((ORDERS)EditObject).IMPORT_KEY) 
                && ((ORDERS)EditObject).PRICE_SALE.Trim() == "PRICE";
            tbComment.Enabled = ucContractor.Enabled = canModify;
            _tsmiAdd.Enabled = tbAdd.Enabled = _tsmiDel.Enabled = tbDelete.Enabled =
                tecLots.ContextMenuGrid.Enabled = btnSelectCur.Enabled = btnSelectAll.Enabled = toolStrip1.Enabled =
                    string.IsNullOrEmpty(((ORDERS)EditObject).IMPORT_KEY) ? false : canModify;

            dtPayment.Enabled = dtShipping.Enabled = canModify;

            scSender.Enabled = canModify;
        }

        /// <summary>
        /// The controller validates the whole order against the contract currently loaded in
        /// ucContracts.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            ORDERS order = (ORDERS)editObject;
            return((OrdersController)_controller).ValidateObject(order, ucContracts.Contract);
        }

        #endregion

        /// <summary>
        /// Releases the designer's component container before the base form's cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates and places the controls and wires the contract picker events,
        /// the two select buttons, the toolbar buttons and Load.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            groupBox1 = new GroupBox();
            scSender = new StoreContractor();
            groupBox2 = new GroupBox();
            ucContractor = new MetaPluginDictionarySelectControl();
            groupBox3 = new GroupBox();
            tbComment = new TextBox();
            dtpDate = new DateControl();
            tbDocNumber = new TextBox();
            tbState = new TextBox();
            tecItems = new TableEditorControl();
            tecLots = new TableEditorControl();
            ucContracts = new ucContract();
            btnSelectAll = new Button();
            btnSelectCur = new Button();
            splitContainer1 = new SplitContainer();
            toolStrip1 = new ToolStrip();
            tbAdd = new ToolStripButton();
            tbDelete = new ToolStripButton();
            label5 = new Label();
            mpPriceListType = new MetaPluginDictionarySelectControl();
            label6 = new Label();
            label7 = new Label();
            dtShipping = new DateControl();
            dtPayment = new DateControl();
            label8 = new Label();
            tbTypePriceSale = new TextBox();
            pBottom.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new Point(660, 3);
            // 
            // bCancel
            // 
            bCancel.Location = new Point(735, 3);
            // 
            // bSave
            // 
            bSave.Location = new Point(585, 3);
            // 
            // pBottom
            // 
            pBottom.Controls.Add(btnSelectAll);
            pBottom.Controls.Add(btnSelectCur);
            pBottom.Location = new Point(0, 437);
            pBottom.Size = new Size(813, 29);
            pBottom.Controls.SetChildIndex(btnSelectCur, 0);
            pBottom.Controls.SetChildIndex(btnSelectAll, 0);
            pBottom.Controls.SetChildIndex(bCancel, 0);
            pBottom.Controls.SetChildIndex(bOK, 0);
            pBottom.Controls.SetChildIndex(bSave, 0);
            pBottom.Controls.SetChildIndex(bNext, 0);
            pBottom.Controls.SetChildIndex(bPrev, 0);
            // 
            // bPrev
            // 
            bPrev.Location = new Point(417, 3);
            // 
            // bNext
            // 
            bNext.Location = new Point(501, 3);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(4, 12);
            label1.Name = "label1";
            label1.Size = new Size(101, 13);
            label1.TabIndex = 1;
            label1.Text = "Номер документа:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(271, 13);
            label2.Name = "label2";
            label2.Size = new Size(93, 13);
            label2.TabIndex = 2;
            label2.Text = "Дата документа:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(498, 13);
            label3.Name = "label3";
            label3.Size = new Size(64, 13);
            label3.TabIndex = 3;
            label3.Text = "Состояние:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(12, 37);
            label4.Name = "label4";
            label4.Size = new Size(54, 13);
            label4.TabIndex = 4;
            label4.Text = "Договор:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(scSender);
            groupBox1.Location = new Point(7, 59);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(345, 70);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Склад отправителя (ЦО)";
            // 
            // scSender
            // 
            scSender.ClosePlugin = false;
            scSender.ContractorId = null;
            scSender.Dock = DockStyle.Fill;
            scSender.DocumentTypeId = null;
            scSender.Location = new Point(3, 16);
            scSender.Name = "scSender";
            scSender.NotContractorId = null;
            scSender.Size = new Size(339, 51);
            scSender.StoreTypeCheckMode = 1;
            scSender.TabIndex = 1;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(ucContractor);
            groupBox2.Location = new Point(355, 59);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(276, 40);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "Покупатель";
            // 
            // ucContractor
            // 
            ucContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            ucContractor.Dock = DockStyle.Fill;
            ucContractor.ELikeTextOption = default(ELikeTextOption);
            ucContractor.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            ucContractor.Location = new Point(3, 16);
            ucContractor.Name = "ucContractor";
            ucContractor.PluginMnemocode = "CONTRACTOR";
            ucContractor.SelectNextControlAfterSelectEntity = false;
            ucContractor.Size = new Size(270, 20);
            ucContractor.TabIndex = 14;
            ucContractor.UseSpaceToOpenPlugin = true;
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(tbComment);
            groupBox3.Location = new Point(7, 140);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(798, 63);
            groupBox3.TabIndex = 7;
            groupBox3.TabStop = false;
            groupBox3.Text = "Комментарии";
            // 
            // tbComment
            // 
            tbComment.Dock = DockStyle.Fill;
            tbComment.Location = new Point(3, 16);
            tbComment.Multiline = true;
            tbComment.Name = "tbComment";
            tbComment.Size = new Size(792, 44);
            tbComment.TabIndex = 0;
            // 
            // dtpDate
            // 
            dtpDate.BackColor = SystemColors.Window;
            dtpDate.Checked = true;
            dtpDate.DefaultDay = 10;
            dtpDate.DefaultMonth = 1;
            dtpDate.DefaultYear = 2008;
            dtpDate.ErrorColor = Color.Red;
            dtpDate.InsertKeyMode = InsertKeyMode.Overwrite;
            dtpDate.Location = new Point(362, 9);
            dtpDate.Mask = "00/00/0000";
            dtpDate.MaxDate = new DateTime(0L);
            dtpDate.MinDate = new DateTime(0L);
            dtpDate.Name = "dtpDate";
            dtpDate.NormalColor = SystemColors.Window;
            dtpDate.Size = new Size(115, 20);
            dtpDate.TabIndex = 8;
            dtpDate.Text = "05072006";
            dtpDate.Value = new DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // tbDocNumber
            // 
            tbDocNumber.Location = new Point(109, 9);
            tbDocNumber.Name = "tbDocNumber";
            tbDocNumber.Size = new Size(148, 20);
            tbDocNumber.TabIndex = 9;
            // 
            // tbState
            // 
            tbState.Location = new Point(566, 10);
            tbState.Name = "tbState";
            tbState.Size = new Size(114, 20);
            tbState.TabIndex = 10;
            // 
            // tecItems
            // 
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.Location = new Point(0, 0);
            tecItems.Margin = new Padding(0);
            tecItems.Mnemocode = "ORDERS_ITEM";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new Size(789, 110);
            tecItems.TabIndex = 11;
            // 
            // tecLots
            // 
            tecLots.DataSource = null;
            tecLots.Dock = DockStyle.Fill;
            tecLots.Location = new Point(0, 25);
            tecLots.Margin = new Padding(0);
            tecLots.Mnemocode = "ORDERS_ITEM_LOTS";
            tecLots.Name = "tecLots";
            tecLots.ObjectList = null;
            tecLots.SearchingEnabled = true;
            tecLots.Size = new Size(789, 86);
            tecLots.TabIndex = 12;
            // 
            // ucContracts
            // 
            ucContracts.ClearTextOnValidatingIfValueIsEmpty = true;
            ucContracts.ELikeTextOption = default(ELikeTextOption);
            ucContracts.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            ucContracts.Location = new Point(70, 34);
            ucContracts.Name = "ucContracts";
            ucContracts.PluginMnemocode = "CONTRACTS";
            ucContracts.SelectNextControlAfterSelectEntity = false;
            ucContracts.Size = new Size(258, 20);
            ucContracts.TabIndex = 13;
            ucContracts.UseSpaceToOpenPlugin = true;
            ucContracts.ValueChanged += ucContracts_ValueChanged;
            ucContracts.BeforePluginShow += ucContracts_BeforePluginShow;
            // 
            // btnSelectAll
            // 
            btnSelectAll.Dock = DockStyle.Left;
            btnSelectAll.Location = new Point(123, 3);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new Size(98, 23);
            btnSelectAll.TabIndex = 5;
            btnSelectAll.Text = "Подобрать все";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += btnSelectAll_Click;
            // 
            // btnSelectCur
            // 
            btnSelectCur.Dock = DockStyle.Left;
            btnSelectCur.Location = new Point(3, 3);
            btnSelectCur.Name = "btnSelectCur";
            btnSelectCur.Size = new Size(120, 23);
            btnSelectCur.TabIndex = 6;
            btnSelectCur.Text = "Подобрать тек.поз.";
            btnSelectCur.UseVisualStyleBackColor = true;
            btnSelectCur.Click += btnSelectCur_Click;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.Location = new Point(10, 206);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(tecItems);
            splitContainer1.Panel2.Controls.Add(tecLots);
            splitContainer1.Panel2.Controls.Add(toolStrip1);
            splitContainer1.Size = new Size(789, 225);
            splitContainer1.SplitterDistance = 110;
            splitContainer1.TabIndex = 14;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { tbAdd, tbDelete });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(789, 25);
            toolStrip1.TabIndex = 13;
            toolStrip1.Text = "toolStrip1";
            // 
            // tbAdd
            // 
            tbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tbAdd.Image = Resource1.mn16_add;
            tbAdd.ImageTransparentColor = Color.Magenta;
            tbAdd.Name = "tbAdd";
            tbAdd.Size = new Size(23, 22);
            tbAdd.Text = "Добавить";
            tbAdd.Click += OnAddItems;
            // 
            // tbDelete
            // 
            tbDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tbDelete.Image = Resource1.mn16_delmark;
            tbDelete.ImageTransparentColor = Color.Magenta;
            tbDelete.Name = "tbDelete";
            tbDelete.Size = new Size(23, 22);
            tbDelete.Text = "Удалить";
            tbDelete.Click += OnDelItems;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(339, 37);
            label5.Name = "label5";
            label5.Size = new Size(48, 13);
            label5.TabIndex = 15;
            label5.Text = "Тип ПЛ:";
            // 
            // mpPriceListType
            // 
            mpPriceListType.ClearTextOnValidatingIfValueIsEmpty = true;
            mpPriceListType.ELikeTextOption = default(ELikeTextOption);
            mpPriceListType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            mpPriceListType.Location = new Point(388, 34);
            mpPriceListType.Name = "mpPriceListType";
            mpPriceListType.PluginMnemocode = "PRICE_LIST_TYPE";
            mpPriceListType.SelectNextControlAfterSelectEntity = false;
            mpPriceListType.Size = new Size(287, 20);
            mpPriceListType.TabIndex = 16;
            mpPriceListType.UseSpaceToOpenPlugin = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(356, 105);
            label6.Name = "label6";
            label6.Size = new Size(76, 13);
            label6.TabIndex = 17;
            label6.Text = "Дата оплаты:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(577, 105);
            label7.Name = "label7";
            label7.Size = new Size(84, 13);
            label7.TabIndex = 19;
            label7.Text = "Дата отгрузки:";
            // 
            // dtShipping
            // 
            dtShipping.Checked = false;
            dtShipping.DefaultDay = 19;
            dtShipping.DefaultMonth = 10;
            dtShipping.DefaultYear = 2010;
            dtShipping.ErrorColor = Color.Red;
            dtShipping.InsertKeyMode = InsertKeyMode.Overwrite;
            dtShipping.Location = new Point(665, 102);
            dtShipping.Mask = "00/00/0000";
            dtShipping.MaxDate = new DateTime(0L);
            dtShipping.MinDate = new DateTime(0L);
            dtShipping.Name = "dtShipping";
            dtShipping.NormalColor = SystemColors.Window;
            dtShipping.Size = new Size(124, 20);
            dtShipping.TabIndex = 2;
            dtShipping.Value = new DateTime(0L);
            // 
            // dtPayment
            // 
            dtPayment.Checked = false;
            dtPayment.DefaultDay = 19;
            dtPayment.DefaultMonth = 10;
            dtPayment.DefaultYear = 2010;
            dtPayment.ErrorColor = Color.Red;
            dtPayment.InsertKeyMode = InsertKeyMode.Overwrite;
            dtPayment.Location = new Point(444, 102);
            dtPayment.Mask = "00/00/0000";
            dtPayment.MaxDate = new DateTime(0L);
            dtPayment.MinDate = new DateTime(0L);
            dtPayment.Name = "dtPayment";
            dtPayment.NormalColor = SystemColors.Window;
            dtPayment.Size = new Size(124, 20);
            dtPayment.TabIndex = 1;
            dtPayment.Value = new DateTime(0L);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(662, 59);
            label8.Name = "label8";
            label8.Size = new Size(99, 13);
            label8.TabIndex = 21;
            label8.Text = "Цена реализации:";
            // 
            // tbTypePriceSale
            // 
            tbTypePriceSale.Location = new Point(637, 75);
            tbTypePriceSale.Name = "tbTypePriceSale";
            tbTypePriceSale.Size = new Size(162, 20);
            tbTypePriceSale.TabIndex = 22;
            // 
            // OrdersForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(813, 466);
            Controls.Add(tbTypePriceSale);
            Controls.Add(label8);
            Controls.Add(dtPayment);
            Controls.Add(dtShipping);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(mpPriceListType);
            Controls.Add(label5);
            Controls.Add(splitContainer1);
            Controls.Add(tbState);
            Controls.Add(tbDocNumber);
            Controls.Add(dtpDate);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(ucContracts);
            MinimumSize = new Size(691, 499);
            Name = "OrdersForm";
            Text = "s";
            Load += OrdersForm_Load;
            Controls.SetChildIndex(ucContracts, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(groupBox1, 0);
            Controls.SetChildIndex(groupBox2, 0);
            Controls.SetChildIndex(groupBox3, 0);
            Controls.SetChildIndex(dtpDate, 0);
            Controls.SetChildIndex(tbDocNumber, 0);
            Controls.SetChildIndex(tbState, 0);
            Controls.SetChildIndex(splitContainer1, 0);
            Controls.SetChildIndex(label5, 0);
            Controls.SetChildIndex(mpPriceListType, 0);
            Controls.SetChildIndex(label6, 0);
            Controls.SetChildIndex(label7, 0);
            Controls.SetChildIndex(dtShipping, 0);
            Controls.SetChildIndex(dtPayment, 0);
            Controls.SetChildIndex(label8, 0);
            Controls.SetChildIndex(tbTypePriceSale, 0);
            pBottom.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            splitContainer1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
