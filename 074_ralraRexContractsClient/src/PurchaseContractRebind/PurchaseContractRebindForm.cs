/*
 * Edits a purchase-contract rebind document. Object2Control loads the header, contract and
 * pharmacy into the controls, recalculates every item against the chosen contract and binds the
 * item list to the grid, while Control2Object writes only the header fields back. New rows come
 * from the search panel: picked lots or goods become stub items, the controller fills them in,
 * lots from another contractor are dropped, and AddItemsHelperPurchaseContractRebind merges the
 * rest, binding each to the contract and computing its contract figures. Changing the contract
 * rebinds and recalculates all items. Deletions, additions and cell edits all end in
 * CalculateSummary, and the add, delete, edit, validate and search handlers do nothing unless
 * CanModify is set.
 */
using System;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.ContractsGoods;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.PurchaseContractRebind {
    /// <summary>
    /// Форма редактирования документа <see cref="PURCHASE_CONTRACT_REBIND"/>.
    /// </summary>
    public class PurchaseContractRebindForm : BaseForm, IBaseFormMethods {
        /// <summary>
        /// Context-menu twins of the toolbar buttons. They are created in the constructor, not in
        /// the layout code, and are put into the grid's context menu on Load.
        /// </summary>
        private ToolStripMenuItem tsmiAdd;
        private ToolStripMenuItem tsmiDel;

        private System.ComponentModel.IContainer components;
        private Panel panel10;
        private Label label2;
        private Label label1;
        private DateControl dtDocDate;
        private TextBox tbDocNum;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel1;
        private Panel panel11;
        private TableEditorControl tecItems;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbDel;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel5;
        private CheckBox chkStock;
        private Panel panel9;
        private ralraRexSearchPanel searchPanel;
        private TextBox tbComment;
        private Label label15;
        private UCContractInfo ucContractInfo;
        private Label label4;
        private Label label3;
        private ralraRexNumericBox nbContractorSum;
        private ralraRexNumericBox nbContractSum;
        private Panel panel2;
        private Label label5;
        private ContractorSelect ucContractor;

        //***************************
        #region  Public Constructors
        //***************************
        //--------------------
        #region  Constructor
        //--------------------

        public PurchaseContractRebindForm() { // Конструктор формы документа
            // Must run first, because every subscription below attaches to controls that it
            // creates.
            InitializeComponent();

            // Подписка на события грида позиций

            tecItems.DataGridView.SelectionChanged += OnGridSelectionChanged;   
            // Begin-edit can veto edits, and end-edit recomputes the totals after each committed
            // cell change.
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;

            tecItems.DataGridView.CellFormatting += OnCellFormatting;

            // Reuse the toolbar buttons' text and image and the same handlers, adding Insert and
            // Delete as shortcut keys.
            tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, tsbAdd.Image, OnAddItems, Keys.Insert);
            tsmiDel = new ToolStripMenuItem(tsbDel.Text, tsbDel.Image, OnDelItems, Keys.Delete);

            // Блок работы с панелью интеллектуального поиска.

            ucContractInfo.DocDateNeeded += OnDocDateNeeded;

            searchPanel.IdTable = 40L;
            // BeforePluginShow narrows the picker to this document's contract and pharmacy, and
            // ValuesChanged turns the picked rows into document items.
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
        }
        #endregion  Constructor

        #endregion  Public Constructors

        #region  Private Methods

        //---------------------------------
        // Обработчики событий формы/грида 
        //---------------------------------


        private void OnDocDateNeeded(object sender, DocDateEventArgs e) {
            // Supplies the date shown in the date control rather than the stored DOC_DATE, so a
            // date the user has changed but not saved is used.
            e.DocDate = dtDocDate.Value;
        }

        private void OnDelItems(object sender, EventArgs e) {
            if (!CanModify)
                return;

            // With no rows selected there is nothing to remove, and the totals stay as they are.
            if (tecItems.DataGridView.SelectedRows.Count == 0) return;

            PURCHASE_CONTRACT_REBIND editObject = (PURCHASE_CONTRACT_REBIND)EditObject;
            // Selected items are copied out first, so the removal loop does not walk SelectedRows
            // while the grid rebinds after each removal.
            var itemsToDelete = new System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM>();

            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                itemsToDelete.Add(row.DataBoundItem as PURCHASE_CONTRACT_REBIND_ITEM);

            foreach (var item in itemsToDelete) {

                editObject.Items.Remove(item);
            }


            // Makes the grid re-read the list after the removals, before the button state and the
            // totals are refreshed.
            tecItems.BindingSource.ResetBindings(false);
            SetControlsState();
            CalculateSummary();
        }

        private void OnAddItems(object sender, EventArgs e) {
            if (!CanModify)
                return;

            // Opens the goods picker, seeded with the text currently in the search panel.
            searchPanel.ShowPlugin(SearchType.ShowGoods, searchPanel.Text);
        }


        /// <summary>
        /// Draws the current cell with its normal colours instead of the inverted selection
        /// colours, so it stands out within a highlighted full-row selection.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {

            var grid = (DataGridView)sender;
            var currentCell = grid.CurrentCell;

            if (currentCell == null) return;
            // Row-header cells share the template header cell's column index and are left
            // unstyled.
            if (grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex)
                return;

            if (currentCell.RowIndex == e.RowIndex && currentCell.ColumnIndex == e.ColumnIndex) {
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor; // по умолчанию используется инвертированное отображение для выделения;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor; // отключаем инвертированное отображение
            }
        }

        private void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // A changed QTY or PRICE_SUP alters both totals, so they are recomputed and the grid
            // is redrawn.
            CalculateSummary();

            tecItems.DataGridView.Refresh();
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            if (!CanModify) {
                e.Cancel = true;
                return;
            }

            // The column is matched by DataPropertyName, so reordering or renaming the grid
            // columns does not break the PRICE_SUP check.
            var columnGrid = tecItems.DataGridView.Columns[e.ColumnIndex];

            var editableItem = (PURCHASE_CONTRACT_REBIND_ITEM)tecItems.DataGridView.Rows[e.RowIndex].DataBoundItem;

            // Устанавливать цену поставщика по лоту можно только для тех лотов, что созданы
            // вручную (не синхронизированы). DLOT-1395

            if (columnGrid.DataPropertyName == "PRICE_SUP" && editableItem.ID_LOT_GLOBAL != Guid.Empty) e.Cancel = true;
        }

        private void OnGridSelectionChanged(object sender, EventArgs e) {
            // Uses the same rule as SetControlsState: editable document and at least one selected
            // row.
            tsbDel.Enabled = tsmiDel.Enabled = CanModify && tecItems.DataGridView.SelectedRows.Count > 0;
        }

        #region  Object <=> Control

        //---------------------------
        // Обработка прочих элементов
        //---------------------------

        // Копирует объект документа в контролы

        public void Object2Control(IBusinessObject editObject) {
            // The order matters: the contract figures are computed before the grid is bound, so
            // the grid shows them, and the totals come last.
            var doc = (PURCHASE_CONTRACT_REBIND)editObject;

            // Заполняем панель редактирования документа

            tbDocNum.Text = doc.DOC_NUM;
            dtDocDate.Value = doc.DOC_DATE;
            tbComment.Text = doc.COMMENT;

            // Заполняем панель интелектуального поиска.

            chkStock.Checked = true;
            // Set explicitly because CheckedChanged fires only on a change, so a box that is
            // already checked would leave the plugin unchanged.
            searchPanel.SearchPlugin = SearchPlugin.Lots;

            // Заполняем панель договора

            ucContractInfo.ContractChanged -= ucContractInfo_ContractChanged;
            // The handler is detached around this assignment, so loading the stored contract does
            // not rebind the items as if the user had picked a new one.
            ucContractInfo.IdContract = doc.ID_CONTRACT;
            ucContractInfo.ContractChanged += ucContractInfo_ContractChanged;

            // Limits the pharmacy selector to drugstore and ungrouped contractors.
            ucContractor.ContractorGroup = ContractorGroup.Drugstore | ContractorGroup.NoGroup;
            ucContractor.Id = doc.ID_CONTRACTOR;

            // Пересчет позиций документа

            CalculateItems(); // через этот метод происходит обновление полей CONTRACT_QTY, CONTRACT_MOVE_QTY, CONTRACT_REMAIN_QTY и CONTRACT_PRICE

            // Заполняем грид

            doc.ValidateItem = ValidateItem;

            // Items are edited in place through this binding, which is why Control2Object never
            // copies them back.
            tecItems.DataSource = doc.Items;

            CalculateSummary(); // Обновление итоговой информации.
        }

        private void ValidateItem(object sender, CommonEx.Base.Validation.ValidationArgs e) {
            // Read-only documents skip item validation entirely. Otherwise the controller checks
            // the item against the contract object currently loaded in the contract panel.
            if (!CanModify)
                return;
            var doc = (PURCHASE_CONTRACT_REBIND)EditObject;

            ((PurchaseContractRebindController)_controller).ValidateItem(sender, doc, ucContractInfo.Contract, e);
        }

        //------------------------

        private void CalculateItem(PURCHASE_CONTRACT_REBIND_ITEM item) {
            // Converts contract-goods figures into the item's units. Quantities scale by
            // DENOMINATOR/NUMERATOR and the price by NUMERATOR/DENOMINATOR, so quantity × price is
            // preserved. Example: QUANTITY 10, QUANTITY_MOVE 4, PRICE 100, NUMERATOR 1,
            // DENOMINATOR 2 gives CONTRACT_QTY 20, CONTRACT_MOVE_QTY 8, CONTRACT_REMAIN_QTY 12 and
            // CONTRACT_PRICE 50. When no matching contract goods are found, all four are 0.
            CONTRACTS_GOODS contractsGoods;
            ContractsGoodsUtils.GetContractsGoods(ucContractInfo.Contract, item, out contractsGoods);

            item.CONTRACT_QTY = contractsGoods == null ? 0 : contractsGoods.QUANTITY * item.DENOMINATOR / item.NUMERATOR;
            item.CONTRACT_MOVE_QTY = contractsGoods == null ? 0 : contractsGoods.QUANTITY_MOVE * item.DENOMINATOR / item.NUMERATOR;
            item.CONTRACT_REMAIN_QTY = contractsGoods == null ? 0 : (contractsGoods.QUANTITY - contractsGoods.QUANTITY_MOVE) * item.DENOMINATOR / item.NUMERATOR;
            item.CONTRACT_PRICE = contractsGoods == null ? 0 : contractsGoods.PRICE * item.NUMERATOR / item.DENOMINATOR;
        }

        // Пересчет всех позиций в соответствии с данными контракта.

        private void CalculateItems() {
            // Only recomputes the fields; callers refresh the grid and the totals themselves.
            var selfTransferObject = (PURCHASE_CONTRACT_REBIND)EditObject;

            foreach (PURCHASE_CONTRACT_REBIND_ITEM item in selfTransferObject.Items) {
                CalculateItem(item);
            }
        }



        /// <summary>
        /// The document number is never editable, and the pharmacy selector is always disabled: it
        /// is set only from the loaded document or from the first added lot.
        /// </summary>
        public void SetControlsState(bool canModify) {
            tbDocNum.ReadOnly = true;
            dtDocDate.ReadOnly = !canModify;
            tbComment.ReadOnly = !canModify;
            ucContractInfo.Enabled = canModify;
            chkStock.Enabled = canModify;

            searchPanel.Enabled = canModify;

            tsmiAdd.Enabled = tsbAdd.Enabled = canModify;
            tsmiDel.Enabled = tsbDel.Enabled = canModify && tecItems.DataGridView.SelectedRows.Count > 0;

            ucContractInfo.Enabled = canModify;

            ucContractor.Enabled = false;
        }

        /// <summary>
        /// Only header fields are written here, because the item rows live in doc.Items and are
        /// edited directly through the grid binding.
        /// </summary>
        public void Control2Object(IBusinessObject editObject) {
            var doc = (PURCHASE_CONTRACT_REBIND)editObject;

            // Редактируем шапку

            doc.DOC_NUM = tbDocNum.Text;
            doc.DOC_DATE = dtDocDate.Value;
            doc.COMMENT = tbComment.Text;

            doc.ID_CONTRACT = ucContractInfo.IdContract;

            doc.ID_CONTRACTOR = ucContractor.Id;
        }

        public bool ValidateObject(IBusinessObject editObject) {
            var doc = (PURCHASE_CONTRACT_REBIND)editObject;

            // Whole-document validation also goes to the controller, together with the contract
            // loaded in the contract panel.
            return ((PurchaseContractRebindController)_controller).ValidateObject(doc, ucContractInfo.Contract);
        }

        #endregion  Object <=> Control

        #endregion  Private Methods

        #region  Public Properties

        public string DocumentType {
            get { return "Распределение остатков по договорам покупки"; }
        }


        #endregion  Public Properties

        #region  Contract Info

        //---------------------------
        // Обработка прочих элементов
        //---------------------------

        // Пользователь выбрал другой контракт; документ должен быть перепривязан к другом контракту.

        private void ucContractInfo_ContractChanged(object sender, EventArgs e) {
            // Each item is rebound to the new contract, then its contract figures and the totals
            // are recomputed. Bind's result is ignored here, unlike in InitItem, where CancelBind
            // rejects the item.
            var doc = (PURCHASE_CONTRACT_REBIND)EditObject;

            
            // Привязка позиций определяется контрактом.
            foreach(var i in doc.Items) {
                ContractsGoodsBind.Bind(ucContractInfo.Contract, i);
            }
            
            CalculateItems();
            CalculateSummary();

            tecItems.DataGridView.Refresh();
        }
        #endregion Contract Info

        #region  Search Panel

        //---------------------------
        // Обработка прочих элементов
        //---------------------------

        // Настройка фильтра плагина выбора перед его показом.

        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e) {
            // A read-only document cancels the picker before it opens.
            if (!CanModify) {
                e.Cancel = true;
                return;
            }

            if (e.PluginWrapper is StockSelectWrapper) {
                var stockWrapper = (StockSelectWrapper)e.PluginWrapper;

                // The lot picker is restricted to the contract, to the contract's supplier (0 when
                // no contract is loaded) and to the pharmacy. The pharmacy filter stays editable
                // only while no pharmacy is chosen (Id 0). Remains is forced on only when the
                // picker is first initialised, so later shows do not reset it.
                stockWrapper.MultiSelect = true;
                stockWrapper.StockFilter.CheckTaskProgram = false;
                stockWrapper.StockFilter.Contract = ucContractInfo.IdContract;
                stockWrapper.StockFilter.SupplierId = ucContractInfo.Contract != null ? ucContractInfo.Contract.ID_CONTRACTOR : 0L;
                stockWrapper.StockFilter.ContractorId = ucContractor.Id;
                stockWrapper.StockFilter.ContractorEnabled = ucContractor.Id == 0L;
                if (e.Init) 
                    stockWrapper.StockFilter.Remains = true;
            }
            // The goods picker is limited to the current contract.
            if (e.PluginWrapper is Dictionary.Client.GoodsSelectWrapper) {
                ((Dictionary.Client.GoodsSelectWrapper)e.PluginWrapper).Contract = ucContractInfo.IdContract;
            }
        }

        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e) {
            if (!CanModify)
                return;

            // Lot mode fills ID_LOT_GLOBAL and goods mode fills ID_GOODS; every other field is
            // left to the controller.
            var selectLots = searchPanel.SearchPlugin == SearchPlugin.Lots;
            var items = selectLots ? e.Lots
                                   : e.Goods;

            var newItems = new System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM>();

            foreach (var item in items) {
                PURCHASE_CONTRACT_REBIND_ITEM srItem = new PURCHASE_CONTRACT_REBIND_ITEM();

                if (selectLots) {
                    srItem.ID_LOT_GLOBAL = item.Guid;   // Используем глобальный лот
                } else {
                    srItem.ID_GOODS = item.Id;
                } 
                newItems.Add(srItem);
            }

            // The controller fills the stub items. Lot rows whose contractor differs from the
            // chosen pharmacy are then dropped; with no pharmacy chosen (Id 0), they are compared
            // with the first loaded row instead. Goods rows (empty lot GUID) always stay. Example:
            // pharmacy 0 and lots from contractors 7, 7 and 9 leave only the two from 7.
            var itemsWithLootData = ((PurchaseContractRebindController)_controller).LoadItems(newItems);

            // Отрезаем те лоты, что не соответствуют выбраному поставщику
            itemsWithLootData.RemoveAll(item => item.ID_LOT_GLOBAL != Guid.Empty && (item.ID_CONTRACTOR != ucContractor.Id && ucContractor.Id > 0 || item.ID_CONTRACTOR != itemsWithLootData[0].ID_CONTRACTOR && ucContractor.Id == 0));
            
            AddItems(itemsWithLootData, e);
        }

        private void AddItems(System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM> items, ValuesChangedEventArgs e) {
            // An empty list ends early, so the helper, the grid refresh and the totals are
            // skipped.
            if (items.Count == 0) return;

            var sdi = (PURCHASE_CONTRACT_REBIND)EditObject;

            // The helper merges into the document's item list through the overrides below:
            // duplicate test, quantity access, contract binding and calculation. newItems receives
            // the items it reports back.
            AddItemsHelper<PURCHASE_CONTRACT_REBIND_ITEM> helper = new AddItemsHelperPurchaseContractRebind(this, e);

            System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM> newItems;
            helper.AddItems(sdi.Items, items, out newItems);

            // Если это первые позиции и Id не задан то назначаем первого поставщика

            if (ucContractor.Id == 0 && newItems.Count > 0 && newItems[0].ID_LOT_GLOBAL != Guid.Empty) 
                ucContractor.Id = newItems[0].ID_CONTRACTOR;

            ralraRexSearchPanel.RefreshGrid(tecItems, newItems);
            SetControlsState();
            CalculateSummary();
        }

        #endregion  Search Panel
        #region  Summary Panel`


        //---------------------------
        // Обработка прочих элементов
        //---------------------------
        private void CalculateSummary() {
            // Расчет итоговых сумм
            var editingDocument = (PURCHASE_CONTRACT_REBIND)EditObject;
            // Sums QTY × PRICE_SUP and QTY × CONTRACT_PRICE. Example: rows (QTY 2, 10, 12) and
            // (QTY 1, 5, 6) give a supplier total of 25 and a contract total of 30.
            decimal sum = 0, contractSum = 0;

            foreach (var item in editingDocument.Items) {
                sum += item.PRICE_SUP * item.QTY;
                contractSum += item.CONTRACT_PRICE * item.QTY;
            }

            nbContractorSum.Value = sum;
            nbContractSum.Value = contractSum;

            {
                // Each item reports its own share for the current contract id, and the sum is
                // shown as the contract panel's remaining sum.
                decimal total = 0;
                foreach (PURCHASE_CONTRACT_REBIND_ITEM item in editingDocument.Items) {
                    total += ((IContractsGoodsRebindDocItem)item).GetSubSum(ucContractInfo.IdContract);
                }
                ucContractInfo.RemainSum = total;
            }
        }
        #endregion Summary Panel


        //----------------------------------------------
        // Обработчики событий для полей редактирования
        //----------------------------------------------
        private void chkStock_CheckedChanged(object sender, EventArgs e) {
            // Checked means the search panel picks lots from stock; unchecked means it picks
            // goods.
            searchPanel.SearchPlugin = chkStock.Checked ? SearchPlugin.Lots : SearchPlugin.Goods;
        }

        private void PurchaseContractRebindForm_Load(object sender, EventArgs e) {
            // Аддитивные пункты контекстного меню в гриде

            tecItems.ContextMenuGrid.Items.Clear();
            // Replaces the grid's default menu entries with the form's own add and delete items.
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] {tsmiAdd, tsmiDel});


            // Full-row multi-selection is what OnDelItems and the delete-button rule read through
            // SelectedRows.
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        private void ucContractor_ValueChanged(object sender, EventArgs e) {
            var doc = (PURCHASE_CONTRACT_REBIND)EditObject;
            // The pharmacy id goes straight into the document without waiting for Control2Object,
            // then the grid is redrawn.
            doc.ID_CONTRACTOR = ucContractor.Id;
            tecItems.Refresh();

        }

        #region  Designer

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and layout, and wires the toolbar buttons, contract change,
        /// pharmacy change, stock checkbox and Load handlers; the rest are wired in the
        /// constructor.
        /// </summary>
        private void InitializeComponent() {
            panel10 = new Panel();
            label2 = new Label();
            label1 = new Label();
            dtDocDate = new DateControl();
            tbDocNum = new TextBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            ucContractInfo = new UCContractInfo();
            panel2 = new Panel();
            label5 = new Label();
            ucContractor = new ContractorSelect();
            tabPage2 = new TabPage();
            tbComment = new TextBox();
            label15 = new Label();
            panel1 = new Panel();
            nbContractorSum = new ralraRexNumericBox();
            nbContractSum = new ralraRexNumericBox();
            label4 = new Label();
            label3 = new Label();
            panel11 = new Panel();
            tecItems = new TableEditorControl();
            toolStrip1 = new ToolStrip();
            tsbAdd = new ToolStripButton();
            tsbDel = new ToolStripButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel5 = new Panel();
            chkStock = new CheckBox();
            panel9 = new Panel();
            searchPanel = new ralraRexSearchPanel();
            pBottom.SuspendLayout();
            panel10.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            panel2.SuspendLayout();
            tabPage2.SuspendLayout();
            panel1.SuspendLayout();
            panel11.SuspendLayout();
            toolStrip1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel5.SuspendLayout();
            panel9.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new System.Drawing.Point(551, 3);
            // 
            // bCancel
            // 
            bCancel.Location = new System.Drawing.Point(626, 3);
            // 
            // bSave
            // 
            bSave.Location = new System.Drawing.Point(476, 3);
            // 
            // pBottom
            // 
            pBottom.Location = new System.Drawing.Point(0, 396);
            pBottom.Size = new System.Drawing.Size(704, 29);
            // 
            // bPrev
            // 
            bPrev.Location = new System.Drawing.Point(308, 3);
            // 
            // bNext
            // 
            bNext.Location = new System.Drawing.Point(392, 3);
            // 
            // panel10
            // 
            panel10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panel10.Controls.Add(label2);
            panel10.Controls.Add(label1);
            panel10.Controls.Add(dtDocDate);
            panel10.Controls.Add(tbDocNum);
            panel10.Location = new System.Drawing.Point(359, -1);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(342, 25);
            panel10.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(188, 7);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(36, 13);
            label2.TabIndex = 2;
            label2.Text = "Дата:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(1, 7);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(44, 13);
            label1.TabIndex = 0;
            label1.Text = "Номер:";
            // 
            // dtDocDate
            // 
            dtDocDate.Checked = true;
            dtDocDate.DefaultDay = 14;
            dtDocDate.DefaultMonth = 1;
            dtDocDate.DefaultYear = 2010;
            dtDocDate.ErrorColor = System.Drawing.Color.Red;
            dtDocDate.InsertKeyMode = InsertKeyMode.Overwrite;
            dtDocDate.Location = new System.Drawing.Point(230, 3);
            dtDocDate.Mask = "00/00/0000";
            dtDocDate.MaxDate = new DateTime(0L);
            dtDocDate.MinDate = new DateTime(0L);
            dtDocDate.Name = "dtDocDate";
            dtDocDate.NormalColor = System.Drawing.SystemColors.Window;
            dtDocDate.Size = new System.Drawing.Size(104, 20);
            dtDocDate.TabIndex = 3;
            dtDocDate.Text = "14012010";
            dtDocDate.Value = new DateTime(2010, 1, 14, 14, 29, 4, 687);
            // 
            // tbDocNum
            // 
            tbDocNum.Location = new System.Drawing.Point(51, 3);
            tbDocNum.Name = "tbDocNum";
            tbDocNum.ReadOnly = true;
            tbDocNum.Size = new System.Drawing.Size(131, 20);
            tbDocNum.TabIndex = 1;
            tbDocNum.TabStop = false;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Top;
            tabControl1.Location = new System.Drawing.Point(0, 6);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(704, 163);
            tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(ucContractInfo);
            tabPage1.Controls.Add(panel2);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new System.Drawing.Size(696, 137);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Договор";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // ucContractInfo
            // 
            ucContractInfo.Dock = DockStyle.Fill;
            ucContractInfo.Location = new System.Drawing.Point(3, 38);
            ucContractInfo.MinimumSize = new System.Drawing.Size(369, 90);
            ucContractInfo.Name = "ucContractInfo";
            ucContractInfo.Size = new System.Drawing.Size(690, 96);
            ucContractInfo.TabIndex = 0;
            ucContractInfo.ContractChanged += ucContractInfo_ContractChanged;
            // 
            // panel2
            // 
            panel2.Controls.Add(label5);
            panel2.Controls.Add(ucContractor);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new System.Drawing.Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(690, 35);
            panel2.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 10);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(46, 13);
            label5.TabIndex = 0;
            label5.Text = "Аптека:";
            // 
            // ucContractor
            // 
            ucContractor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            ucContractor.ELikeTextOption = ELikeTextOption.None;
            ucContractor.FocusAfterSelectEntity = true;
            ucContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            ucContractor.Location = new System.Drawing.Point(63, 7);
            ucContractor.Name = "ucContractor";
            ucContractor.PluginMnemocode = "CONTRACTOR";
            ucContractor.SelectNextControlAfterSelectEntity = false;
            ucContractor.Size = new System.Drawing.Size(622, 20);
            ucContractor.TabIndex = 1;
            ucContractor.UseEnterToOpenPlugin = true;
            ucContractor.UseSpaceToOpenPlugin = true;
            ucContractor.ValueChanged += ucContractor_ValueChanged;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(tbComment);
            tabPage2.Controls.Add(label15);
            tabPage2.Location = new System.Drawing.Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new System.Drawing.Size(696, 137);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Дополнительно";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbComment
            // 
            tbComment.Dock = DockStyle.Fill;
            tbComment.Location = new System.Drawing.Point(3, 16);
            tbComment.Multiline = true;
            tbComment.Name = "tbComment";
            tbComment.Size = new System.Drawing.Size(690, 118);
            tbComment.TabIndex = 5;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Dock = DockStyle.Top;
            label15.Location = new System.Drawing.Point(3, 3);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(80, 13);
            label15.TabIndex = 4;
            label15.Text = "Комментарий:";
            // 
            // panel1
            // 
            panel1.Controls.Add(nbContractorSum);
            panel1.Controls.Add(nbContractSum);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label3);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 368);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(704, 28);
            panel1.TabIndex = 3;
            // 
            // nbContractorSum
            // 
            nbContractorSum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            nbContractorSum.DecimalPlaces = 2;
            nbContractorSum.DecimalSeparator = '.';
            nbContractorSum.Location = new System.Drawing.Point(377, 6);
            nbContractorSum.MaxLength = 18;
            nbContractorSum.Name = "nbContractorSum";
            nbContractorSum.Nullable = false;
            nbContractorSum.Positive = true;
            nbContractorSum.ReadOnly = true;
            nbContractorSum.Size = new System.Drawing.Size(77, 20);
            nbContractorSum.TabIndex = 11;
            nbContractorSum.Text = "0.00";
            nbContractorSum.ThousandSeparator = ' ';
            nbContractorSum.TypingMode = TypingMode.Normal;
            nbContractorSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // nbContractSum
            // 
            nbContractSum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            nbContractSum.DecimalPlaces = 2;
            nbContractSum.DecimalSeparator = '.';
            nbContractSum.Location = new System.Drawing.Point(618, 6);
            nbContractSum.MaxLength = 18;
            nbContractSum.Name = "nbContractSum";
            nbContractSum.Nullable = false;
            nbContractSum.Positive = true;
            nbContractSum.ReadOnly = true;
            nbContractSum.Size = new System.Drawing.Size(77, 20);
            nbContractSum.TabIndex = 10;
            nbContractSum.Text = "0.00";
            nbContractSum.ThousandSeparator = ' ';
            nbContractSum.TypingMode = TypingMode.Normal;
            nbContractSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(460, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(152, 13);
            label4.TabIndex = 1;
            label4.Text = "Сумма по данным договора:";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(204, 9);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(167, 13);
            label3.TabIndex = 0;
            label3.Text = "Сумма по данным поставщика:";
            // 
            // panel11
            // 
            panel11.Controls.Add(tecItems);
            panel11.Controls.Add(toolStrip1);
            panel11.Dock = DockStyle.Fill;
            panel11.Location = new System.Drawing.Point(0, 196);
            panel11.Name = "panel11";
            panel11.Size = new System.Drawing.Size(704, 172);
            panel11.TabIndex = 6;
            // 
            // tecItems
            // 
            tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.Location = new System.Drawing.Point(0, 25);
            tecItems.Margin = new Padding(0);
            tecItems.Mnemocode = "PURCHASE_CONTRACT_REBIND_ITEMS";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new System.Drawing.Size(704, 147);
            tecItems.TabIndex = 3;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { tsbAdd, tsbDel });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(704, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAdd.Image = global::ralraRex.Contracts.Properties.Resources.mn16_add;
            tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbAdd.Name = "tsbAdd";
            tsbAdd.Size = new System.Drawing.Size(23, 22);
            tsbAdd.Text = "Добавить";
            tsbAdd.Click += OnAddItems;
            // 
            // tsbDel
            // 
            tsbDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbDel.Image = global::ralraRex.Contracts.Properties.Resources.mn16_delmark;
            tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbDel.Name = "tsbDel";
            tsbDel.Size = new System.Drawing.Size(23, 22);
            tsbDel.Text = "Удалить";
            tsbDel.Click += OnDelItems;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel5, 0, 0);
            tableLayoutPanel1.Controls.Add(panel9, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 169);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 31F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 31F));
            tableLayoutPanel1.Size = new System.Drawing.Size(704, 27);
            tableLayoutPanel1.TabIndex = 7;
            // 
            // panel5
            // 
            panel5.Controls.Add(chkStock);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new System.Drawing.Point(0, 0);
            panel5.Margin = new Padding(0);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(100, 31);
            panel5.TabIndex = 2;
            // 
            // chkStock
            // 
            chkStock.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkStock.AutoSize = true;
            chkStock.Location = new System.Drawing.Point(29, 2);
            chkStock.Name = "chkStock";
            chkStock.Size = new System.Drawing.Size(68, 17);
            chkStock.TabIndex = 4;
            chkStock.Text = "Остатки";
            chkStock.UseVisualStyleBackColor = true;
            chkStock.CheckedChanged += chkStock_CheckedChanged;
            // 
            // panel9
            // 
            panel9.Controls.Add(searchPanel);
            panel9.Dock = DockStyle.Fill;
            panel9.Location = new System.Drawing.Point(100, 0);
            panel9.Margin = new Padding(0);
            panel9.Name = "panel9";
            panel9.Size = new System.Drawing.Size(604, 31);
            panel9.TabIndex = 3;
            // 
            // searchPanel
            // 
            searchPanel.Dock = DockStyle.Fill;
            searchPanel.ExcludeGoodsNotForSale = false;
            searchPanel.Location = new System.Drawing.Point(0, 0);
            searchPanel.Margin = new Padding(0);
            searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
            searchPanel.Name = "searchPanel";
            searchPanel.SearchPlugin = SearchPlugin.Goods;
            searchPanel.ShowNotFound = true;
            searchPanel.Size = new System.Drawing.Size(604, 26);
            searchPanel.TabIndex = 1;
            // 
            // PurchaseContractRebindForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(704, 425);
            Controls.Add(panel11);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(panel1);
            Controls.Add(panel10);
            Controls.Add(tabControl1);
            Name = "PurchaseContractRebindForm";
            Padding = new Padding(0, 6, 0, 0);
            Text = "PurchaseContractRebindForm";
            Load += PurchaseContractRebindForm_Load;
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(tabControl1, 0);
            Controls.SetChildIndex(panel10, 0);
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(tableLayoutPanel1, 0);
            Controls.SetChildIndex(panel11, 0);
            pBottom.ResumeLayout(false);
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel11.ResumeLayout(false);
            panel11.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel9.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion  Designer

        #region  Add Items Helper

        // Добавление выбранных позиций в документ с привязкой к контракту.

        private class AddItemsHelperPurchaseContractRebind : AddItemsHelper<PURCHASE_CONTRACT_REBIND_ITEM> {
            /// <summary>
            /// The form is needed to reach the contract panel and its CalculateItem method, and the
            /// event args are handed back to the base helper through ValuesChangedArgs.
            /// </summary>
            private readonly PurchaseContractRebindForm _form;
            private readonly ValuesChangedEventArgs _e;

            public AddItemsHelperPurchaseContractRebind(PurchaseContractRebindForm form, ValuesChangedEventArgs e) {
                _form = form;
                _e = e;
            }

            /// <summary>
            /// What counts as the same row is decided by PurchaseContractRebindItemUtils.
            /// </summary>
            protected override bool IsDuplicate(PURCHASE_CONTRACT_REBIND_ITEM sourceItem, PURCHASE_CONTRACT_REBIND_ITEM newItem) {
                return PurchaseContractRebindItemUtils.IsDuplicate(sourceItem, newItem);
            }

            protected override decimal GetItemQuantity(PURCHASE_CONTRACT_REBIND_ITEM item) {
                return item.QTY;
            }

            protected override void SetItemQuantity(PURCHASE_CONTRACT_REBIND_ITEM item, decimal quantity) {
                item.QTY = quantity;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs {
                get { return _e; }
            }

            /// <summary>
            /// Returns false when contract binding reports CancelBind, and true in every other
            /// case.
            /// </summary>
            protected override bool InitItem(PURCHASE_CONTRACT_REBIND_ITEM item) {
                if (ContractsGoodsBind.Bind(_form.ucContractInfo.Contract, item) == BindState.CancelBind)
                    return false;

                return true;
            }

            /// <summary>
            /// Recomputes the contract figures of the item being kept, using the form's unit
            /// conversion.
            /// </summary>
            protected override void CalculateItem(PURCHASE_CONTRACT_REBIND_ITEM editingItem, PURCHASE_CONTRACT_REBIND_ITEM newItem, EEditMode itemEditMode) {
                _form.CalculateItem(editingItem);
            }
        }

        #endregion  Add Items Helper
    }
}
