/*
 * Edits one document held in EditObject through this form. Its header holds a store, a date, a
 * base document and a comment, and its item list is bound to the tecItems grid. Picking a base
 * document from the ACT_DEDUCTION plugin copies that document's store and reason fields and asks
 * the controller to load its items. The search panel and barcode scans add lots through
 * AddItemsHelperReturnToCirculation, and deletions release reserves before removing rows. Every
 * change goes through RefreshForm, which resets the bindings, recomputes the totals and re-enables
 * controls. Values set from code detach their own ValueChanged handler so they do not re-enter the
 * handlers that edit the document.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.Properties;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.MetaGe;

#endregion

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    /// <summary>
    /// Форма документа акт повторного ввода в оборот
    /// </summary>
    public partial class ActReturnToCirculationForm : BaseForm, IBaseFormMethods, IKizView<ACT_RETURN_TO_CIRCULATION_ITEM>
    {
        /// <summary>
        /// Built with this form as its IKizView. Each scanned KIZ from searchPanel_ValuesChanged is
        /// attached to it, and its KizNotReady and KizNotUnique flags are read right after.
        /// </summary>
        private readonly KizController<ACT_RETURN_TO_CIRCULATION_ITEM> _kizController;
        /// <summary>
        /// Context-menu twin of tsbAdd with the Insert shortcut. Its Enabled state is set together
        /// with the button's in SetControlsState.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiAdd;
        /// <summary>
        /// Context-menu twin of tsbDel with the Delete shortcut. OnGridSelectionChanged and
        /// SetControlsState set its Enabled state together with the button's.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiDel;

        public ActReturnToCirculationForm()
        {
            InitializeComponent();
            // The second argument is passed as true; the controller reads barcode view, grid and
            // items back through the explicit IKizView members at the end of the class.
            _kizController = new KizController<ACT_RETURN_TO_CIRCULATION_ITEM>(this, true);
            tecItems.DataGridView.SelectionChanged += OnGridSelectionChanged;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;
            tecItems.DataGridView.CellFormatting += OnCellForamtting;
            // Limits the base-document picker to the ACT_DEDUCTION plugin. Hiding the clear button
            // leaves no button for emptying a chosen base document.
            ucBaseDoc.PluginMnemocode = "ACT_DEDUCTION";
            ucBaseDoc.ButtonClearHidden = true;

            // Both menu items reuse the toolbar's text, image and handlers, so they pass through
            // the same CanModify checks in OnAddItems and OnDelItems.
            _tsmiAdd = new ToolStripMenuItem(tsbAdd.Text, tsbAdd.Image, OnAddItems, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem(tsbDel.Text, tsbDel.Image, OnDelItems, Keys.Delete);
            searchPanel.IdTable = 277;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            searchPanel.NoCheckLotRemains = true; //поставщики документов списания не обязаны создавать документы учета
        }

        private void ActReturnToCirculationForm_Load(object sender, EventArgs e)
        {
            // Replaces any items already in the grid's context menu with just the add and delete
            // entries.
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[]
                {
                    _tsmiAdd,
                    _tsmiDel,
                });

            // Full-row selection is needed because OnDelItems and the delete enabled state read
            // SelectedRows, which holds only rows selected as whole rows. MultiSelect lets one
            // delete remove several rows.
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            // The presenter is given the same grid the form edits.
            searchPanel.KizPresenter = new ActReturnToCirculationKizPresenter(tecItems);
        }

        /// <summary>
        /// Превращение количества в весовой вид
        /// </summary>
        private void OnCellForamtting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Rows are read from the BindingSource by grid row index. The helper receives the
            // column names QUANTITY and QUANTITY_REM along with the row item's IS_WEIGHT flag.
            ACT_RETURN_TO_CIRCULATION_ITEM item = (ACT_RETURN_TO_CIRCULATION_ITEM) tecItems.BindingSource[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REM", item.IS_WEIGHT, sender, e);
        }

        #region RefreshForm

        /// <summary>
        /// Tells RefreshForm which part of the document changed, so it can pick how much of the
        /// form to redraw.
        /// </summary>
        private enum DocumentChangedType
        {
            DateChanged,            //дата
            BaseDocChanged,         //документ основание
            ItemsAdded,             //позиции были добавлены
            ItemsDeleted,           //позиции были удалены
            ItemChanged,            //позиция была изменена вручную
        }

        private void RefreshForm(DocumentChangedType changed)
        {
            // Each branch either pushes a document value back to a control or resets bindings and
            // totals. After any branch the grid is repainted so cell formatting runs again.
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            switch (changed)
            {
                case DocumentChangedType.DateChanged:
                    SetDate(document.DOCUMENT_DATE);
                    break;
                case DocumentChangedType.BaseDocChanged:
                    SetBaseDoc(document.ID_DOCUMENT_NAME_BASE, document.ID_DOCUMENT_GLOBAL_BASE, document.ID_DOCUMENT_BASE);
                    break;
                case DocumentChangedType.ItemsAdded:
                    // The number of items changed, so the whole binding list is reset rather than
                    // one row. The parameterless SetControlsState is called here, not the bool
                    // overload below.
                    tecItems.BindingSource.ResetBindings(false);
                    CalculateSummary();
                    SetControlsState();
                    break;
                case DocumentChangedType.ItemsDeleted:
                    tecItems.BindingSource.ResetBindings(false);
                    CalculateSummary();
                    SetControlsState();
                    break;
                case DocumentChangedType.ItemChanged:
                    // Only the edited row changed, so only the current item is rebound before the
                    // totals are recomputed.
                    tecItems.BindingSource.ResetCurrentItem();
                    CalculateSummary();
                    break;
                default:
                    // Any enum value not listed above throws instead of leaving the form half
                    // refreshed.
                    throw new ArgumentOutOfRangeException("changed");
            }
            tecItems.DataGridView.Refresh();
        }

        private void SetBaseDoc(string baseDocumentName, Guid baseDocumentIdGlobal, long baseDocumentId)
        {
            // Detaching the handler keeps this code-driven assignment from running
            // ucBaseDoc_ValueChanged, which would rewrite the document and reload its items. The
            // finally block reattaches it even if an assignment throws.
            ucBaseDoc.ValueChanged -= ucBaseDoc_ValueChanged;
            try
            {
                ucBaseDoc.Value.Id = baseDocumentId;
                ucBaseDoc.Value.Guid = baseDocumentIdGlobal;
                ucBaseDoc.Value.Text = baseDocumentName;
                // Besides Value, the control's own Id, Guid and Text are set, because
                // Control2Object and the search panel read them.
                ucBaseDoc.Id = baseDocumentId;
                ucBaseDoc.Guid = baseDocumentIdGlobal;
                ucBaseDoc.Text = baseDocumentName;
            }
            finally
            {
                ucBaseDoc.ValueChanged += ucBaseDoc_ValueChanged;
            }
        }

        private void SetDate(DateTime date)
        {
            // Without detaching, dtpDate_ValueChanged would write the date back and call
            // RefreshForm(DateChanged), which would call SetDate again.
            dtpDate.ValueChanged -= dtpDate_ValueChanged;
            try
            {
                dtpDate.Value = date;
            }
            finally
            {
                dtpDate.ValueChanged += dtpDate_ValueChanged;
            }
        }

        private void SetStore(long idStore)
        {
            // ucStore is always disabled in SetControlsState, so only the document's ID_STORE or
            // the base document's ID_STORE reach it.
            ucStore.LoadByStoreId(idStore);
        }

        #endregion

        #region События контролов

        private void ucBaseDoc_BeforePluginShow(object sender, CancelEventArgs e)
        {
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            // Sets @NO_DESTRUCTION to true on the picker's first grid each time it is about to
            // open.
            ucBaseDoc.PluginForm.Grid(0).SetParameterValue("@NO_DESTRUCTION", true);
            // The prompt only appears when the document already has items. Choosing Cancel stops
            // the picker from opening; with zero items it always opens.
            e.Cancel = document.Items.Count > 0
                       && MessageBox.Show("Текущие позиции документа будут очищены.\r\nПродолжить ?",
                                          "Подтверждение",
                                          MessageBoxButtons.OKCancel,
                                          MessageBoxIcon.Question) == DialogResult.Cancel;
        }

        private void ucBaseDoc_ValueChanged(object sender, EventArgs e)
        {
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            // The selected plugin row supplies the display text, the store and the deduction
            // reason.
            DataRow row = ucBaseDoc.Value.Row;
            // Replaces the display text with MNEMOCODE and the row DATE in dd.MM.yyyy form. For
            // example, MNEMOCODE "A-7" gives "Акт списания: A-7 от " followed by that
            // day.month.year.
            ucBaseDoc.Value.Text = string.Format("Акт списания: {0} от {1}",
                                                 Utils.GetString(row["MNEMOCODE"]),
                                                 Utils.GetDate(row["DATE"]).ToString("dd.MM.yyyy"));
            document.ID_DOCUMENT_GLOBAL_BASE = ucBaseDoc.Value.Guid;
            document.ID_DOCUMENT_BASE = ucBaseDoc.Value.Id;
            // Base document type 20 is the same constant the designer puts in
            // ucStore.DocumentTypeId.
            document.ID_DOCUMENT_TYPE_BASE = 20;
            document.ID_DOCUMENT_NAME_BASE = ucBaseDoc.Value.Text;
            document.DEDUCTION_REASON_CODE = Utils.GetInt(row["DEDUCTION_REASON_CODE"]);
            document.DEDUCTION_REASON_NAME = Utils.GetString(row["DEDUCTION_REASON_NAME"]);
            SetStore(Utils.GetLong(row["ID_STORE"]));
            // The order matters. The header controls are refreshed first, then the controller
            // loads items into the document, then ItemsAdded rebinds the grid and recomputes the
            // totals.
            RefreshForm(DocumentChangedType.BaseDocChanged);
            Controller.LoadItemsByActDeduction(document);
            RefreshForm(DocumentChangedType.ItemsAdded);
        }

        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            // Delete is possible only while the document can be modified and at least one row is
            // selected.
            tsbDel.Enabled = _tsmiDel.Enabled = CanModify && tecItems.DataGridView.SelectedRows.Count > 0;
        }

        private void OnAddItems(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            // Opens the search plugin with whatever text is in the panel. Chosen lots come back
            // through searchPanel_ValuesChanged.
            searchPanel.ShowPlugin(SearchType.None, searchPanel.Text);
        }

        private ActReturnToCirculationController Controller
        {
            // Casts the base _controller. Any other controller type throws InvalidCastException
            // here.
            get { return (ActReturnToCirculationController) _controller; }
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ACT_RETURN_TO_CIRCULATION_ITEM item = (ACT_RETURN_TO_CIRCULATION_ITEM) tecItems.DataGridView.Rows[e.RowIndex].DataBoundItem;
            // Cancels every cell edit while the document is read-only.
            if (!CanModify)
                e.Cancel = true;
        }

        private void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ACT_RETURN_TO_CIRCULATION_ITEM item = (ACT_RETURN_TO_CIRCULATION_ITEM) tecItems.DataGridView.Rows[e.RowIndex].DataBoundItem;
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            // After an edit, only the current row is rebound and the totals are recomputed.
            RefreshForm(DocumentChangedType.ItemChanged);
        }

        private void OnDelItems(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            var selectedItems = new List<ACT_RETURN_TO_CIRCULATION_ITEM>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                // The as cast puts null in the list for a row whose bound item is not of this item
                // type.
                selectedItems.Add(row.DataBoundItem as ACT_RETURN_TO_CIRCULATION_ITEM);
            }
            // An empty selection returns before the reserve is touched.
            if (selectedItems.Count == 0)
                return;

            // Reserves for all selected items are released in one call, before they are removed
            // from document.Items.
            Controller.Reserve.DelReserve(document, selectedItems.ConvertAll(x => (IReserveDocItem) x));
            foreach (ACT_RETURN_TO_CIRCULATION_ITEM item in selectedItems)
            {
                document.Items.Remove(item);
            }
            RefreshForm(DocumentChangedType.ItemsDeleted);
        }

        /// <summary>
        /// Добавление позиций (метод возвращает true, если были добавлены новые позиции)
        /// </summary>
        private bool AddItems(List<ACT_RETURN_TO_CIRCULATION_ITEM> items, ValuesChangedEventArgs e)
        {
            // An empty list returns false without refreshing the form or changing the grid
            // selection.
            if (items.Count == 0)
                return false;

            var document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            var helper = new AddItemsHelperReturnToCirculation(this, e);
            List<ACT_RETURN_TO_CIRCULATION_ITEM> selectedItems;
            // The helper merges the incoming items into document.Items, using IsDuplicate and the
            // quantity accessors below. It returns in selectedItems the rows that should be
            // highlighted.
            bool result = helper.AddItems(document.Items, items, out selectedItems);

            // The refresh runs for any non-empty input, whatever the helper returned.
            RefreshForm(DocumentChangedType.ItemsAdded);
            ralraRexSearchPanel.SelectItems(tecItems, selectedItems);
            return result;
        }

        /// <summary>
        /// Adapts the generic add helper to this item type. Duplicates are detected by
        /// ActReturnToCirculationUtils, and quantities are read and written through QUANTITY.
        /// </summary>
        private class AddItemsHelperReturnToCirculation : AddItemsHelper<ACT_RETURN_TO_CIRCULATION_ITEM>
        {
            readonly ActReturnToCirculationForm _form;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;
            
            public AddItemsHelperReturnToCirculation(
                ActReturnToCirculationForm form, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _form = form;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override bool IsDuplicate(
                ACT_RETURN_TO_CIRCULATION_ITEM sourceItem, ACT_RETURN_TO_CIRCULATION_ITEM newItem)
            {
                return ActReturnToCirculationUtils.IsDuplicate(sourceItem, newItem);
            }

            protected override decimal GetItemQuantity(ACT_RETURN_TO_CIRCULATION_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(ACT_RETURN_TO_CIRCULATION_ITEM item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            /// <summary>
            /// Has an empty body, so EditSingleItem leaves every field except QUANTITY unchanged.
            /// </summary>
            protected override void CalculateItem(
                ACT_RETURN_TO_CIRCULATION_ITEM editingItem, ACT_RETURN_TO_CIRCULATION_ITEM newItem, EEditMode itemEditMode)
            {
            }

            /// <summary>
            /// Shows the existing item and the incoming one in an edit dialog. When the user
            /// confirms, QUANTITY is set to the dialog's overall quantity and true is returned.
            /// When the user cancels in ADD mode, the reserve for editingItem is released. Other
            /// modes keep it, and false is returned.
            /// </summary>
            public override bool EditSingleItem(
                ACT_RETURN_TO_CIRCULATION_ITEM editingItem, ACT_RETURN_TO_CIRCULATION_ITEM newItem, EEditMode itemEditMode)
            {
                var controller = (ActReturnToCirculationController) _form._controller;
                var document = (ACT_RETURN_TO_CIRCULATION) _form.EditObject;
                var items = new ralraRexSearchPanelItems(ConvertToSearchPanelEditItem(editingItem), ConvertToSearchPanelEditItem(newItem));
                if (ralraRexSearchPanelItemEditForm.EditItem(items))
                {
                    editingItem.QUANTITY = items.OverallQuantity;
                    CalculateItem(editingItem, newItem, itemEditMode);
                    return true;
                }
                if (itemEditMode == EEditMode.ADD)
                {
                    controller.Reserve.DelReserve(document, new List<IReserveDocItem> {editingItem});
                }
                return false;
            }

            private ralraRexSearchPanelItem ConvertToSearchPanelEditItem(ACT_RETURN_TO_CIRCULATION_ITEM item)
            {
                // A null item becomes null, so the dialog can receive an empty side.
                if (item == null)
                    return null;
                // Passes name, scaling ratio name, quantity and weight flag.
                return new ralraRexSearchPanelItem(item.GOODS_NAME, item.SCALING_RATIO_NAME, item.QUANTITY, item.IS_WEIGHT);
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                // Hands the scan arguments captured at construction to the base helper.
                get { return _valuesChangedEventArgs; }
            }
        }

        /// <summary>
        /// Расчет сумм
        /// </summary>
        private void CalculateSummary()
        {
            // Works out three totals and a per-rate VAT breakdown from the current items. For
            // example, PRICE_SUP 80, PRICE_SAL 120, PVAT_SAL 20, VAT_SAL 20 and QUANTITY 2 give a
            // supplier sum of 160, a retail sum with VAT of 240, a retail sum without VAT of 200
            // and a VAT entry of 40 at rate 20. With no items, all are 0 and the text is empty.
            var doc = (ACT_RETURN_TO_CIRCULATION)EditObject;
            decimal sumSal = 0;
            decimal sumSup = 0;
            decimal sumSalVat = 0;
            Dictionary<decimal, decimal> vats = new Dictionary<decimal, decimal>();

            foreach (ACT_RETURN_TO_CIRCULATION_ITEM item in doc.Items)
            {
                sumSup += item.PRICE_SUP * item.QUANTITY;
                sumSalVat += item.PRICE_SAL * item.QUANTITY;
                sumSal += (item.PRICE_SAL - item.PVAT_SAL) * item.QUANTITY;

                // Items are grouped by their VAT_SAL rate. Each rate's entry adds up that rate's
                // per-unit VAT times quantity.
                if (!vats.ContainsKey(item.VAT_SAL))
                    vats.Add(item.VAT_SAL, 0);
                vats[item.VAT_SAL] += item.PVAT_SAL * item.QUANTITY;
            }

            neSumSup.Value = sumSup;
            neSumSal.Value = sumSal;
            neSumSalVat.Value = sumSalVat;

            string vatSummaryVal = string.Empty;
            // Entries are formatted with the current culture's number and currency formats, and
            // each is followed by a space.
            foreach (var vat in vats)
                vatSummaryVal += string.Format("НДС {0:n}%: {1:c} ", vat.Key, vat.Value);
            tbRetailVats.Text = vatSummaryVal;
        }

        #endregion

        #region Реализация IBaseFormMethods

        /// <summary>
        /// Перенос данных с объекта в форму
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            // Reads from EditObject, not from the editObject parameter.
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION)EditObject;

            beNumber.Text = document.MNEMOCODE;
            SetStore(document.ID_STORE);
            SetDate(document.DOCUMENT_DATE);
            SetBaseDoc(document.ID_DOCUMENT_NAME_BASE, document.ID_DOCUMENT_GLOBAL_BASE, document.ID_DOCUMENT_BASE);
            teComment.Text = document.COMMENT;

            // The grid must be bound before CalculateSummary and any later RefreshForm call,
            // because both work through the document's Items.
            tecItems.DataSource = document.Items;
            CalculateSummary();

            // Installed last, so the item validation hook only runs once the form shows this
            // document.
            document.ValidateItem = ValidateItem;
        }

        private void ValidateItem(object sender, ValidationArgs e)
        {
            // Validation is skipped while the document is read-only. Otherwise it goes to the
            // controller with false as the last argument.
            if (!CanModify)
                return;
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            Controller.ValidateItem(sender, document, e, false);
        }

        /// <summary>
        /// Установка состояния контролов
        /// </summary>
        /// <param name="canModify">Можно ли документ модифицировать</param>
        public void SetControlsState(bool canModify)
        {
            // Store and number stay locked whatever canModify is. The store comes only from the
            // document or its base document.
            ucStore.Enabled = false;
            beNumber.ReadOnly = true;
            searchPanel.KizEnabled = canModify;
            dtpDate.ReadOnly = !canModify;
            ucBaseDoc.Enabled = canModify;
            teComment.ReadOnly = !canModify;

            searchPanel.Enabled = canModify;
            tsbAdd.Enabled = _tsmiAdd.Enabled = canModify;
            tsbDel.Enabled = _tsmiDel.Enabled = canModify && tecItems.DataGridView.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Перенос данных с формы в объект
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            // Copies only date, base document and comment. Store, base type and deduction reason
            // are written straight to the document by ucBaseDoc_ValueChanged.
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION)EditObject;

            document.DOCUMENT_DATE = dtpDate.Value;
            document.ID_DOCUMENT_NAME_BASE = ucBaseDoc.Text;
            document.ID_DOCUMENT_GLOBAL_BASE = ucBaseDoc.Guid;
            document.ID_DOCUMENT_BASE = ucBaseDoc.Id;
            document.COMMENT = teComment.Text;
        }

        /// <summary>
        /// Проверка объекта на корректность введенных данных
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION)editObject;
            // Unlike Object2Control, this uses the passed object. The false flag is forwarded to
            // the controller.
            return Controller.ValidateObject(document, false);
        }

        /// <summary>
        /// Тип документа
        /// </summary>
        public string DocumentType
        {
            get { return "Акт повторного ввода в оборот"; }
        }

        #endregion

        #region Поиск по штрих кодам

        private List<Template> GetTemplates(List<DataRowItem> lots)
        {
            // Makes one Template per lot, in the same order, with only ID_LOT_GLOBAL filled. An
            // empty lot list gives an empty list.
            List<Template> templates = new List<Template>();

            foreach (DataRowItem item in lots)
            {
                Template template = new Template();
                template.ID_LOT_GLOBAL = item.Guid;
                templates.Add(template);
            }

            return templates;
        }

        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            // Keeps the stock plugin from opening while the document is read-only.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            // Both the panel and the filter get the base document's Guid. The filter also gets the
            // document's own copy of it, which ucBaseDoc_ValueChanged keeps in step.
            searchPanel.DocumentId = ucBaseDoc.Guid;
            var document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            StockSelectWrapper stockWrapper = (StockSelectWrapper)e.PluginWrapper;
            stockWrapper.MultiSelect = true;
            stockWrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.ACT_RETURN_TO_CIRCULATION;
            // Lets the picker ask for the quantity of a lot already in the document, through
            // DocQuantityValueNeeded.
            stockWrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;
            stockWrapper.StockFilter.DocDate = dtpDate.Value;
            stockWrapper.StockFilter.IdDocumentGlobal = document.ID_DOCUMENT_GLOBAL_BASE;
            stockWrapper.StockFilter.ContractorEnabled = false;
            // Clears any deduction-reason goods kinds left in the filter.
            stockWrapper.StockFilter.DeductionReasonGoodsKind.Clear();
            //показывать только не остатки
            stockWrapper.StockFilter.Remains = false;

            stockWrapper.StockFilter.IdActDeductionGlobalForActReturnToCirculation = ucBaseDoc.Guid;
        }

        /// <summary>Обработчик события генерации позиций с помощью поиска по штрих кодам</summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
                return;
            var document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            // The controller builds document items from the lot GUIDs alone.
            List<Template> templates = GetTemplates(e.Lots);
            var resultItems = Controller.LoadItems(document, templates);

            decimal quantity;
            // The matching item and its quantity are captured before AddItems merges the new rows,
            // so the growth from this scan can be compared afterwards.
            ACT_RETURN_TO_CIRCULATION_ITEM item = FindItemByKiz(e, out quantity);
            bool refreshForm = AddItems(resultItems, e);
            if (refreshForm)
                RefreshForm(DocumentChangedType.BaseDocChanged);
            _kizController.Attach(e.Kiz);
            if (item != null)
            {
                // Rolls back this scan's increase when the attached KIZ is reported not ready or
                // not unique. For example, if an item held 3 and the scan raised it to 4, a
                // non-unique KIZ subtracts BarcodeQuantity 1 and brings it back to 3.
                if (quantity < item.QUANTITY)
                {
                    if (_kizController.KizNotReady || _kizController.KizNotUnique)
                        item.QUANTITY -= (decimal) e.BarcodeQuantity;
                }
            }
        }

        private ACT_RETURN_TO_CIRCULATION_ITEM FindItemByKiz(ValuesChangedEventArgs e, out decimal quantity)
        {
            quantity = 0;
            // Matching needs exactly one lot and a KIZ with a non-empty lot GUID. Otherwise null
            // is returned with quantity 0.
            if (e.Lots.Count != 1)
                return null;
            if (e.Kiz == null)
                return null;
            if (e.Kiz.ID_LOT_GLOBAL == Guid.Empty)
                return null;
            var document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            foreach(var item in document.Items)
            {
                // Returns the first item with the KIZ's lot GUID, together with its current
                // quantity.
                if (item.ID_LOT_GLOBAL != e.Kiz.ID_LOT_GLOBAL)
                    continue;
                quantity = item.QUANTITY;
                return item;
            }
            return null;
        }

        /// <summary>
        /// Метод вызывается перед добавлением позиции в документ.
        /// Устанавливает значение количества для позиций, которые уже находятся в документе
        /// </summary>
        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            ACT_RETURN_TO_CIRCULATION document = (ACT_RETURN_TO_CIRCULATION)EditObject;
            // Lots not yet in the document leave the picker's quantity untouched.
            ACT_RETURN_TO_CIRCULATION_ITEM item = (ACT_RETURN_TO_CIRCULATION_ITEM)document.Items.Find(x => x.ID_LOT_GLOBAL == e.Lot.Guid);
            if (item != null)
                e.SetQuantity(item.QUANTITY);
        }

        #endregion

        #region Обработчики событий формы

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            var document = (ACT_RETURN_TO_CIRCULATION) EditObject;
            // Writes the new date to the document. The DateChanged refresh then sets it back on
            // the picker with this handler detached.
            document.DOCUMENT_DATE = dtpDate.Value;
            RefreshForm(DocumentChangedType.DateChanged);
        }

        #endregion

        #region Реализация IKizView

        Control IKizView<ACT_RETURN_TO_CIRCULATION_ITEM>.BarcodeView
        {
            // Exposes the search panel's barcode control, the item grid and the document's Items
            // to the KIZ controller.
            get { return searchPanel.BarcodeControl; }
        }

        ralraRex.MetaData.Core.MetaGe.TableEditorControl IKizView<ACT_RETURN_TO_CIRCULATION_ITEM>.ItemsView
        {
            get { return tecItems; }
        }

        IList<ACT_RETURN_TO_CIRCULATION_ITEM> IKizView<ACT_RETURN_TO_CIRCULATION_ITEM>.Items
        {
            get { return ((ACT_RETURN_TO_CIRCULATION)EditObject).Items; }
        }

        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While a scan is in progress, it returns false without calling the base, so no key is
            // handled as a command.
            if (searchPanel.IsScanned)
                return false;
            if ((keyData & Keys.F6) == Keys.F6)
            {
                // F6 opens the KIZ input, and returning true stops the key from going further.
                searchPanel.ShowKiz();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
