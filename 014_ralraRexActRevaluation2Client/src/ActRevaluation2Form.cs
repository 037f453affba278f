/*
 * Edits a revaluation act. Object2Control and Control2Object copy the act's fields into the
 * controls and back. The user fills the item table from store stock, base documents, a revaluation
 * request or a revaluation reason, and item prices are recomputed through an
 * ActRevaluation2Calculator built for the act's pricing model. A handler first writes the new
 * value into the act and then calls RefreshForm with a DocumentChanged kind, which pushes that
 * value back to the UI and refreshes the grid and totals. Each Set* helper detaches its control's
 * change handler while assigning, so a programmatic update does not re-run that handler. The
 * cached _calculator is rebuilt by InitCalculator when the act's model id changes.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;
using ralraRex.CommonEx.Controls;
using System.Windows.Forms;
using ralraRex.ActRevaluation2.BusinessObjects;
using System.Collections.Generic;
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Client;
using System.Drawing;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Dictionary.Client.RevaluationReason;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Client;
using ralraRex.StockRobot;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Форма редактирования акта переоценки
    /// </summary>
    public partial class ActRevaluation2Form : BaseForm, IBaseFormMethods, IKizView<ACT_REVALUATION2_ITEM> 
    {
        /// <summary>
        /// Класс для регламентированного вызова пересчета цен
        /// </summary>
        public class PriceRecalc
        {
            /// <summary>
            /// Создает описание действия по пересчету
            /// </summary>
            /// <param name="type">Тип расчета цен</param>
            /// <param name="value">Параметр операции расчета цен, по умолчанию не используется</param>
            public PriceRecalc(PricingRecalculationType type, decimal value)
            {
                // Value is read by CalculateItem according to Type: Percent uses it as the new
                // ПРНац value, PlusPercent and MinusPercent add it to or subtract it from
                // RETAIL_ADPRICE, PlusPrice and MinusPrice change RETAIL_PRICE_VAT by Value
                // percent, Multi* and Divide* use it as a factor or divisor, and the Model, Price,
                // OldPrice, VATPlus, SupplierPrice and Price4Goods types ignore it.
                Type = type;
                Value = value;
            }

            /// <summary>
            /// Создает описание без задания параметров
            /// </summary>
            public PriceRecalc()
            {
            }

            /// <summary>
            /// Тип расчета цен
            /// </summary>
            public PricingRecalculationType Type { get; set; }
            /// <summary>
            /// Параметр операции расчета цен, по умолчанию не используется
            /// </summary>
            public decimal Value { get; set; }
        }

        /// <summary>
        /// Built by InitCalculatorByModel for the act's current pricing model. It is null when the
        /// act has no model or building failed; CanModifyItem reports this, and the instance
        /// CalculateItem then leaves items untouched.
        /// </summary>
        private ActRevaluation2Calculator _calculator;
        /// <summary>
        /// Filled by DisableVatChange on first read, so the security check runs at most once per
        /// form instance.
        /// </summary>
        private bool? _disableVatChange;
        /// <summary>
        /// Receives marking codes from searchPanel_ValuesChanged; it works through the IKizView
        /// members this form implements.
        /// </summary>
        private readonly KizController<ACT_REVALUATION2_ITEM> _kizController;

        /// <summary>
        /// Конструктор формы
        /// </summary>
        public ActRevaluation2Form()
        {
            // Must run first, because the handlers attached below belong to controls that it
            // creates.
            InitializeComponent();
            _kizController = new KizController<ACT_REVALUATION2_ITEM>(this);

            // A double click opens the same item editor as the context menu's edit item.
            tecItems.DataGridView.MouseDoubleClick += OnMouseDoubleClick;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;
            tecItems.DataGridView.CellFormatting += OnDataGridViewCellFormatting;

            // Restricts which document types the base-document picker offers;
            // seDocBase_ValueChanged loads items from whatever documents are picked.
            seDocBase.DocumentTypes = new[]
            {
                default(BaseDocumentType),
                BaseDocumentType.IncomingInvoice,
                BaseDocumentType.UPD,
                BaseDocumentType.SalesInvoice,
                BaseDocumentType.RevaluationRequest
            };

            searchPanel.IdTable = 13;
            // The plugin is configured in searchPanel_BeforePluginShow, and the lots picked there
            // come back through searchPanel_ValuesChanged.
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            // Attached here rather than in the designer code; Object2Control detaches it while it
            // assigns the stored reason.
            revaluationReasonSelector.ValueChanged += RevaluationReasonSelector_ValueChanged;
        }

        /// <summary>
        /// Runs after a caller has already updated the act, and pushes the affected part back to
        /// the UI. The item cases rebind the grid and recompute totals. The single-field cases call
        /// the Set* helpers, which assign values without re-firing the control handlers. Any other
        /// value throws ArgumentOutOfRangeException, so each new DocumentChanged member needs a
        /// case here.
        /// </summary>
        private void RefreshForm(DocumentChanged changed)
        {
            switch (changed)
            {
                case DocumentChanged.ItemChanged:
                    // Only one row changed, so only the current item is re-read from the binding
                    // source rather than the whole list.
                    tecItems.BindingSource.ResetCurrentItem();
                    CalculateSummary();
                    break;
                case DocumentChanged.ItemsRemoved:
                    // The item count changed, so the whole list is rebound; the menu is
                    // re-evaluated because Edit and Delete depend on there being a current row.
                    tecItems.BindingSource.ResetBindings(false);
                    UpdateContextMenuState();
                    CalculateSummary();
                    break;
                case DocumentChanged.PricingModelChanged:
                    // Rebuilds the calculator but does not reprice the items; callers that need
                    // new prices call RecalcItems afterward.
                    SetPricingModel(Act.ID_PRICING_PRICING_MODEL);
                    break;
                case DocumentChanged.StoreChanged:
                    SetStore(Act.ID_STORE);
                    break;
                case DocumentChanged.ItemsAdded:
                    tecItems.BindingSource.ResetBindings(false);
                    UpdateContextMenuState();
                    CalculateSummary();
                    break;
                case DocumentChanged.BaseDocChanged:
                    SetBaseDoc(Act.BASE_DOC_TEXT);
                    break;
                case DocumentChanged.ItemsChanged:
                    tecItems.BindingSource.ResetBindings(false);
                    CalculateSummary();
                    break;
                case DocumentChanged.StoreToChanged:
                    SetStoreTo(Act.ID_STORE_TO);
                    break;
                case DocumentChanged.DateChanged:
                    SetDate(Act.DATE);
                    break;
                case DocumentChanged.RequestChanged:
                    // Several controls are enabled only while ID_REVALUATION_REQUEST is 0, so a
                    // request change also re-runs SetControlsState.
                    SetRequest(Act.ID_REVALUATION_REQUEST, Act.REQUEST_TYPE);
                    SetControlsState();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("changed");
            }

            // The repaint re-runs CellFormatting, which colours PRICE_DIFF from the updated
            // values.
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Detaching the handler keeps a stored request from re-running
        /// mpsRevaluationRequest_ValueChanged, which would load that request's items into the act
        /// again.
        /// </summary>
        private void SetRequest(int idRevaluationRequest, string requestType)
        {
            mpsRevaluationRequest.ValueChanged -= mpsRevaluationRequest_ValueChanged;
            mpsRevaluationRequest.RequestType = requestType;
            mpsRevaluationRequest.Id = idRevaluationRequest;
            mpsRevaluationRequest.ValueChanged += mpsRevaluationRequest_ValueChanged;
        }

        /// <summary>
        /// Without the detach, the assignment would fire dtpDate_ValueChanged, which writes the act
        /// and calls RefreshForm(DateChanged), and that in turn lands back here.
        /// </summary>
        private void SetDate(DateTime date)
        {
            dtpDate.ValueChanged -= dtpDate_ValueChanged;
            dtpDate.Value = date;
            dtpDate.ValueChanged += dtpDate_ValueChanged;
        }

        private void SetBaseDoc(string baseDocText)
        {
            seDocBase.ValueChanged -= seDocBase_ValueChanged;
            // A row with id 0 and an empty Guid carries only display text, so the picker shows the
            // stored description without pointing at a real document.
            seDocBase.SetValue(new DataRowItem(0, Guid.Empty, string.Empty, baseDocText));
            seDocBase.ValueChanged += seDocBase_ValueChanged;
        }

        private void SetStoreTo(long idStoreTo)
        {
            scStoreTo.ValueChanged -= scStoreTo_ValueChanged;
            scStoreTo.LoadByStoreId(idStoreTo);
            // Records the destination store's type mnemocode on the act, or an empty string when
            // the loaded store has no type.
            Act.STORE_TO_TYPE = scStoreTo.StoreType == null ? string.Empty : scStoreTo.StoreType.Mnemocode;
            if (ExistsContractors && IsEqualContractors)
            {
                // A movement between stores of the same contractor gets no new barcode, so the
                // option is cleared; SetControlsState also disables it in this case.
                chkMovementNewBarcode.Checked = false; 
            }
            scStoreTo.ValueChanged += scStoreTo_ValueChanged;
        }

        /// <summary>
        /// Both the ValueChanging and ValueChanged handlers are detached, so neither the AskRecalc
        /// prompt nor an item recalculation runs. InitCalculator(true) reads
        /// act.ID_PRICING_PRICING_MODEL, not the argument, so the calculator matches the control
        /// only when the act already holds the same id.
        /// </summary>
        private void SetPricingModel(long idPricingPricingModel)
        {
            pricingModelSelect.ValueChanging -= pricingModelSelect_ValueChanging;
            pricingModelSelect.ValueChanged -= pricingModelSelect_OnValueChanged;
            pricingModelSelect.Id = idPricingPricingModel;
            InitCalculator(true);
            pricingModelSelect.ValueChanged += pricingModelSelect_OnValueChanged;
            pricingModelSelect.ValueChanging += pricingModelSelect_ValueChanging;
        }
        
        private void SetStore(long idStore)
        {
            storeContractor.ValueChanged -= storeContractor_ValueChanged;
            storeContractor.LoadByStoreId(idStore);
            // Copies the store's contractor id into the act, or 0 when the loaded store has none.
            Act.ID_CONTRACTOR = storeContractor.Contractor == null ? 0 : storeContractor.Contractor.Id;
            if (ExistsContractors && IsEqualContractors)
            {
                chkMovementNewBarcode.Checked = false;
            }
            storeContractor.ValueChanged += storeContractor_ValueChanged;
        }

        private void RevaluationReasonSelector_ValueChanged(object sender, EventArgs e)
        {
            // A reason that carries its own pricing model locks the model picker and applies that
            // model; a reason without one unlocks the picker.
            pricingModelSelect.Enabled = !revaluationReasonSelector.IdPricingModel.HasValue;
            if (revaluationReasonSelector.IdPricingModel.HasValue)
            {
                SetPricingModel(revaluationReasonSelector.IdPricingModel.Value);
            }

            // With no reason selected, or a reason without a procedure, only the pricing-model
            // effect above applies and the item table is left alone.
            if (revaluationReasonSelector.Id == 0 || string.IsNullOrEmpty(revaluationReasonSelector.ReasonProcedure))
            {
                return;
            }

            var act = (ACT_REVALUATION2) EditObject;
            // SetPricingModel set only the control, so the id is copied into the act here before
            // the items are loaded.
            act.ID_PRICING_PRICING_MODEL = pricingModelSelect.Id;
            // Items are cleared only when some exist and the user answers Yes. On No, the loaded
            // items are merged into the existing ones by AddItems.
            if (act.Items.Count > 0
                && MessageBox.Show("Табличная часть будет очищена и заполнена товарами, соответствующими выбранной причине переоценки. Продолжить?", @"Предупреждение",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                act.Items.Clear();
            }
            // Stored before the load, because OnAddItemsFromStore passes
            // act.ID_REVALUATION_REASON_GLOBAL to the controller.
            act.ID_REVALUATION_REASON_GLOBAL = revaluationReasonSelector.Guid;
            RefreshForm(DocumentChanged.ItemsRemoved);
            // ReasonProcedure is non-empty at this point, so OnAddItemsFromStore takes its
            // reason-based branch.
            OnAddItemsFromStore(null, null);
        }

        /// <summary>
        /// Редактируемый документ
        /// </summary>
        private ACT_REVALUATION2 Act
        {
            get { return (ACT_REVALUATION2)EditObject; }
        }

        /// <summary>
        /// Контроллер документа
        /// </summary>
        private ActRevaluation2Controller Controller
        {
            get { return (ActRevaluation2Controller)_controller; }
        }

        /// <summary>
        /// Можно ли изменять позиции (задана модель ценообразования)
        /// </summary>
        public bool CanModifyItem
        {
            // True only while a calculator exists, that is, while the act has a pricing model for
            // which a calculator could be built.
            get { return _calculator != null; }
        }

        private bool ExistsContractors
        {
            get
            {
                // True only when both the source selector and the destination selector hold a
                // contractor with a positive id.
                return scStoreTo.Contractor != null && scStoreTo.Contractor.Id > 0
                    && storeContractor.Contractor != null && storeContractor.Contractor.Id > 0;
            }
        }

        private bool IsEqualContractors
        {
            // Repeats the ExistsContractors test, so it is false whenever either contractor is
            // missing, even when both ids are 0.
            get { return ExistsContractors && scStoreTo.Contractor.Id == storeContractor.Contractor.Id; }
        }

        public string DocumentType
        {
            get { return "Акт переоценки"; }
        }

        protected bool DisableVatChange
        {
            get
            {
                if (!_disableVatChange.HasValue)
                {
                    // Checked once through the grid controller; the result is passed to every
                    // ActRevaluation2ItemForm that EditItem opens.
                    _disableVatChange = SecurityHelper.CheckDisableVATChange(Controller.GetGridController());
                }
                return _disableVatChange.Value;
            }
        }

        private void OnDataGridViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            ACT_REVALUATION2_ITEM item = (ACT_REVALUATION2_ITEM)tecItems.BindingSource[e.RowIndex];

            // Both quantity columns are styled from the row item's IS_WEIGHT flag.
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REM", item.IS_WEIGHT, sender, e);
            
            // The bounds check skips cells with no real column, such as index -1, before the
            // column is looked up.
            if (e.ColumnIndex >= 0 && e.ColumnIndex < tecItems.DataGridView.Columns.Count)
            {
                DataGridViewColumn column = tecItems.DataGridView.Columns[e.ColumnIndex];
                if (column != null && column.DataPropertyName == "PRICE_DIFF") 
                {
                    // Colours the difference by its sign: 0 is dark blue, 12.5 is green, and -3 is
                    // red.
                    e.CellStyle.ForeColor = item.PRICE_DIFF == 0
                        ? Color.DarkBlue
                        : (item.PRICE_DIFF > 0 ? Color.Green : Color.Red);
                }
                
            }
        }

        /// <summary>
        /// Lets an inline edit start only when the form is modifiable, a calculator can be built,
        /// and the column maps to one of the pricing entries КВ, ПРНац or ЦРсНДС. Every other
        /// column is cancelled, so computed values cannot be typed over.
        /// </summary>
        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ACT_REVALUATION2_ITEM item = (ACT_REVALUATION2_ITEM)tecItems.BindingSource.Current;
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            string PropertyName = tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName;

            // Reuses the cached calculator or rebuilds it for the act's current model; false means
            // no model, so nothing can be edited.
            if (!InitCalculator(false))
            {
                e.Cancel = true;
                return;
            }

            // Map links a grid property name to a pricing entry name; columns outside it are not
            // pricing values.
            if (!_calculator.Map.ContainsKey(PropertyName))
            {
                e.Cancel = true;
                return;
            }

            PricingEntry entry = _calculator.Entries.Find(_calculator.Map[PropertyName]);
            if (entry.Name != "КВ" && entry.Name != "ПРНац" && entry.Name != "ЦРсНДС")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Recalculates the row from the entry that was edited. The flags tell CalculateItem
        /// whether ПРНац or ЦРсНДС was changed; an edit of КВ passes both as false, which leaves
        /// the КВ entry in use. It does not call InitCalculator itself and uses the calculator
        /// prepared in OnGridCellBeginEdit.
        /// </summary>
        private void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ACT_REVALUATION2_ITEM item = (ACT_REVALUATION2_ITEM)tecItems.BindingSource[e.RowIndex];
            string PropertyName = tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName;
            if (!_calculator.Map.ContainsKey(PropertyName))
            {
                return;
            }

            PricingEntry entry = _calculator.Entries.Find(_calculator.Map[PropertyName]);
            CalculateItem(item, null, entry.Name == "ПРНац", entry.Name == "ЦРсНДС");
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            // UpdReserve adjusts the act's reservation to the item's possibly changed quantity and
            // returns the remaining quantity shown in QUANTITY_REM.
            item.QUANTITY_REM = Controller.Reserve.UpdReserve(act, item);
            RefreshForm(DocumentChanged.ItemChanged);
        }

        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Passes the edit menu item as sender, so a double click behaves exactly like choosing
            // Edit from the menu.
            OnEditItem(_tsmiEdit, EventArgs.Empty);
        }

        #region Калькулятор

        /// <summary>
        /// Builds the calculator for the model together with a LinkedPricingModels set. Its factory
        /// creates each linked model's calculator and initializes it with the same act. Any
        /// exception is shown to the user; the calculator is then set to null and false is
        /// returned, so callers treat the case as having no model.
        /// </summary>
        private bool InitCalculatorByModel(long pricingPricingModel)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            try
            {
                _calculator = new ActRevaluation2Calculator(pricingPricingModel,
                    new LinkedPricingModels(pricingPricingModel,
                        id =>
                        {
                            // Calculators created for linked models get null in place of their own
                            // linked-model set.
                            var calc = new ActRevaluation2Calculator(id, null);
                            calc.Init(act);
                            return calc;
                        }));
                _calculator.Init(act);
                return true;
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
                _calculator = null;
                return false;
            }
        }

        /// <summary>
        /// Decides whether the cached calculator can be used. With reinit, the calculator is
        /// rebuilt unless the model id is 0. Without reinit, a calculator is built when there is
        /// none and the id is non-zero, rebuilt when it was built for another model, and reused
        /// when the ids match. For example, a calculator built for model 5 is rebuilt when the act
        /// holds 7, reused when it holds 5, and dropped when it holds 0.
        /// </summary>
        private bool InitCalculator(bool reinit)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            long ID_PRICING_MODEL = act.ID_PRICING_PRICING_MODEL;

            if (reinit)
            {
                if (ID_PRICING_MODEL == 0)
                {
                    _calculator = null;
                    return false;
                }
                return InitCalculatorByModel(ID_PRICING_MODEL);
            }

            if (_calculator == null && ID_PRICING_MODEL != 0)
            {
                return InitCalculatorByModel(ID_PRICING_MODEL);
            }

            if (_calculator != null && ID_PRICING_MODEL != 0 && ID_PRICING_MODEL != _calculator.Model.ID_PRICING_PRICING_MODEL)
            {
                return InitCalculatorByModel(ID_PRICING_MODEL);
            }

            if (_calculator != null && ID_PRICING_MODEL != 0 && ID_PRICING_MODEL == _calculator.Model.ID_PRICING_PRICING_MODEL)
            {
                return true;
            }

            //В этом случае калькулятор инициализирован, но цены не задаются - Сброс
            _calculator = null;
            return false;
        }

        #endregion


        #region Обработчики Load и OpenPlugin
        /// <summary>
        /// Обработчик Load
        /// </summary>
        private void ActRevaluation2Form_Load(object sender, EventArgs e)
        {
            // Removes the grid's existing menu entries so that only the three item actions added
            // below remain.
            tecItems.ContextMenuGrid.Items.Clear();

            pricingModelSelect.BackColor = SystemColors.Window;
            // The shortcut keys Insert, F2 and Delete work while the grid has focus through these
            // menu items.
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            _tsmiEdit = new ToolStripMenuItem("Изменить", null, OnEditItem, Keys.F2);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);
            _tsmiAddFromStore = new ToolStripMenuItem("Загрузить остатки со склада", null, OnAddItemsFromStore);
            _tsmRemoveInvalidItems = new ToolStripMenuItem("Удалить строки, не прошедшие проверку", null, OnRemoveInvalidItems);
            _tsmiLoadItemsWithDifferentPrice = new ToolStripMenuItem("Загрузить товары с разной ценой", null, OnLoadItemsWithDifferentPrice);

            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Holds the document-level actions that bActions_Click shows at the cursor.
            _cmsActions = new ContextMenuStrip();
            _cmsActions.Items.AddRange(new ToolStripItem[] {
                _tsmiAddFromStore,
                _tsmiLoadItemsWithDifferentPrice,
                _tsmRemoveInvalidItems
            });

            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] {
                _tsmiAdd, 
                _tsmiEdit, 
                _tsmiDel});

            // Must run after the menu items above are created, because UpdateContextMenuState
            // writes their Enabled flags.
            SetControlsState();
            UpdateContextMenuState();

            tecItems.DataGridView.MultiSelect = true;
            // Sets the new-barcode option for the loaded store; a stock-robot store forces it off.
            ValidateStore();

            // Created last, once the grid is configured, and bound to the item grid used for
            // marking-code display.
            searchPanel.KizPresenter = new KizPresenter(tecItems);
        }

        /// <summary>
        /// Обработчик изменения элементов документа
        /// </summary>
        private void OnEditItem(object sender, EventArgs e)
        {
            ACT_REVALUATION2_ITEM item = tecItems.BindingSource.Current as ACT_REVALUATION2_ITEM;
            if (item == null)
            {
                return;
            }

            // EditItem returns false when the dialog is cancelled; no refresh is needed then,
            // because the item was left as it was.
            if (!EditItem(item, null, EEditMode.EDIT))
            {
                return;
            }

            RefreshForm(DocumentChanged.ItemChanged);
        }
        /// <summary>
        /// Обработчик добавления элементов в документ
        /// </summary>
        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            // Opens the goods search; the lots picked there arrive in searchPanel_ValuesChanged.
            searchPanel.ShowPlugin(SearchType.Search, string.Empty);
        }

        /// <summary>
        /// Enables the actions that load or add goods only when no revaluation request is attached,
        /// the form is modifiable and a model is chosen. Removing invalid rows requires the
        /// business logic to find some. Edit needs only a current row, so a read-only act can still
        /// be viewed, while Delete also requires CanModify.
        /// </summary>
        private void UpdateContextMenuState()
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            ACT_REVALUATION2_BL bl = new ACT_REVALUATION2_BL();
            //Показываем только в обычных просчетах, для Присланных цен - показывать ни к чему
            _tsmiLoadItemsWithDifferentPrice.Enabled = act.ID_REVALUATION_REQUEST == 0 && CanModify && pricingModelSelect.Model != null;
            _tsmiAddFromStore.Enabled = act.ID_REVALUATION_REQUEST == 0 && CanModify && pricingModelSelect.Model != null;
            // Runs the business-logic check over all items on every menu update.
            _tsmRemoveInvalidItems.Enabled = bl.HasInvalidItems(act);

            _tsmiAdd.Enabled = act.ID_REVALUATION_REQUEST == 0 && CanModify && pricingModelSelect.Model != null;
            _tsmiEdit.Enabled = tecItems.BindingSource.Current != null;
            _tsmiDel.Enabled = CanModify && tecItems.BindingSource.Current != null;
            
        }
        /// <summary>
        /// Подсчитать суммы по документу
        /// </summary>
        private void CalculateSummary()
        {
            // Sums the four per-item totals into the act, then shows each net amount as the total
            // with VAT minus the VAT. For example, supplier items of 118 with VAT 18 and 59 with
            // VAT 9 give SUM_SUP 177, SVAT_SUP 27 and a net figure of 150.
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            decimal supvat = 0;
            decimal sup = 0;
            decimal salvat = 0;
            decimal sal = 0;
            foreach (ACT_REVALUATION2_ITEM item in act.Items)
            {
                supvat += item.SUPPLIER_VAT_SUM;
                sup += item.SUPPLIER_SUM_VAT;
                salvat += item.RETAIL_VAT_SUM;
                sal += item.RETAIL_SUM_VAT;
            }
            act.SVAT_SUP = supvat;
            act.SUM_SUP = sup;
            act.SVAT_SAL = salvat;
            act.SUM_SAL = sal;
            nbSupplierSum.Value = act.SUM_SUP - act.SVAT_SUP;
            nbSupplierVatSum.Value = act.SVAT_SUP;
            nbSupplierSumVat.Value = act.SUM_SUP;
            nbRetailSum.Value = act.SUM_SAL - act.SVAT_SAL;
            nbRetailVatSum.Value = act.SVAT_SAL;
            nbRetailSumVat.Value = act.SUM_SAL; 
        }

        /// <summary>
        /// Обработчик удаления элемента документа
        /// </summary>
        void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            // The selected items are copied into a list first, so removing them from the act does
            // not change the collection being read.
            List<ACT_REVALUATION2_ITEM> items = new List<ACT_REVALUATION2_ITEM>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                items.Add((ACT_REVALUATION2_ITEM)row.DataBoundItem);
            }

            foreach (ACT_REVALUATION2_ITEM item in items)
            {
                // Each item's reservation is released before the item leaves the act.
                Controller.Reserve.DelReserve(Act, new List<IReserveDocItem> { item });
                
                Act.Items.Remove(item);
            }

            RefreshForm(DocumentChanged.ItemsRemoved);

            // An act that no longer has items no longer derives from a base document, so the base
            // text is cleared.
            if (Act.Items.Count == 0)
            {
                ClearBaseDoc();
            }
        }

        
        
        #endregion

        /// <summary>
        /// Runs before the model changes. Clearing the model, or having no model yet, skips the
        /// prompt. Otherwise AskRecalc asks how to reprice the existing items, and a refusal
        /// (Cancel, or a form that cannot be modified) cancels the change. The chosen PriceRecalc
        /// travels through Tag to pricingModelSelect_OnValueChanged.
        /// </summary>
        private void pricingModelSelect_ValueChanging(object sender, ValueChangingCancelEventArgs e)
        {
            if (e.Value == null || e.Value.Id == 0)
            {
                return;
            }

            if (pricingModelSelect.Model == null)
            {
                return;
            }

            PriceRecalc recalc;
            // The dialog is filled from the selector's Model, showing its name and its default
            // percent.
            if (!AskRecalc(pricingModelSelect.Model, out recalc))
            {
                e.Cancel = true;
                return;
            }

            pricingModelSelect.Tag = recalc;
        }

        private void pricingModelSelect_OnValueChanged(object sender, EventArgs e)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            // Writes the model first, because the RefreshForm call below rebuilds the calculator
            // from the act.
            act.ID_PRICING_PRICING_MODEL = pricingModelSelect.Id;
            // Every item's retail VAT is reset to its goods VAT before repricing under the new
            // model.
            SetRetailVATFromGoodsVAT(act.Items);
            RefreshForm(DocumentChanged.PricingModelChanged);

            // A Tag that is not a PriceRecalc becomes null, and RecalcItems then does nothing.
            RecalcItems(pricingModelSelect.Tag as PriceRecalc);
        }

        /// <summary>
        /// Returns false when the form cannot be modified or there is no model. An empty table
        /// returns true without a dialog and with a default PriceRecalc. Otherwise the dialog's OK
        /// fills Type and Value from the user's choice. recalc is non-null on every return,
        /// including false.
        /// </summary>
        private bool AskRecalc(PRICING_PRICING_MODEL model, out PriceRecalc recalc)
        {
            recalc = new PriceRecalc();
            if (!CanModify)
            {
                return false;
            }

            if (model == null)
            {
                return false;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            if (act.Items.Count == 0)
            {
                return true;
            }

            using (AskRecalcItemsForm dlg = new AskRecalcItemsForm())
            {
                dlg.Init(model.NAME, model.ADPRICE_PERCENT_DF);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                recalc.Type = dlg.RecalculationType;
                recalc.Value = dlg.SelectedValue;
                return true;
            }
        }

        /// <summary>
        /// Leaves everything as it was when the form cannot be modified, no recalculation was
        /// chosen, or no calculator can be built. Otherwise it reprices every item with the same
        /// PriceRecalc and refreshes once at the end.
        /// </summary>
        private void RecalcItems(PriceRecalc recalc)
        {
            if (!CanModify)
            {
                return;
            }

            if (recalc == null)
            {
                return;
            }

            if (!InitCalculator(false))
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            foreach (ACT_REVALUATION2_ITEM item in act.Items)
            {
                CalculateItem(item, recalc, false, false);
            }
            RefreshForm(DocumentChanged.ItemsChanged);
        }

        private void ValidateStore()
        {
            // A store that RobotManager reports as a stock robot cannot form new barcodes, so the
            // box is cleared and locked. Any other store restores the act's saved flag.
            if (RobotManager.Instance.IsStockRobot(storeContractor.Store.Id))
            {
                chkNewBarcode.Checked = false;
                chkNewBarcode.Enabled = false;
            }
            else
            {
                chkNewBarcode.Checked = ((ACT_REVALUATION2)EditObject).NEW_BARCODE;
                chkNewBarcode.Enabled = CanModify;
            }
        }

        /// <summary>
        /// The order matters. The store is written and shown first, then the model assigned to that
        /// store replaces the act's model and the calculator is rebuilt. Last, every item is
        /// repriced from its current retail price under that model.
        /// </summary>
        private void storeContractor_ValueChanged(object sender, EventArgs e)
        {
            ValidateStore();
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            act.ID_STORE = storeContractor.Store.Id;
            RefreshForm(DocumentChanged.StoreChanged);

            Act.ID_PRICING_PRICING_MODEL = CachedPricing.GetModelIdByStoreId(act.ID_STORE);
            RefreshForm(DocumentChanged.PricingModelChanged);

            // The Price type feeds each item's own RETAIL_PRICE_VAT into ЦРсНДС, keeping the
            // retail price while recomputing the entries derived from it.
            RecalcItems(new PriceRecalc(PricingRecalculationType.Price, 0));
        }

        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            StockSelectWrapper wrapper = (StockSelectWrapper)e.PluginWrapper;
            // Set before the cancel check, so it applies on every call.
            wrapper.MultiSelect = true;
            // Without a calculator, found items could not be priced, so the search is not opened.
            if (!CanModify || !InitCalculator(false))
            {
                e.Cancel = true;
                return;
            }

            wrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.RevaluationAct2;
            wrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;

            wrapper.StockFilter.DocDate = act.DATE;
            wrapper.StockFilter.IdDocumentGlobal = act.ID_ACT_REVALUATION2_GLOBAL;
            // Store and contractor can be changed in the search only while the act is empty; once
            // items exist, the search stays on act.ID_STORE.
            wrapper.StockFilter.ContractorEnabled = wrapper.StockFilter.StoreEnabled = act.Items.Count == 0;
            wrapper.StockFilter.StoreId = act.ID_STORE;

            wrapper.StockFilter.IdRevaluationRequest = act.ID_REVALUATION_REQUEST;
            wrapper.StockFilter.RevaluationRequestType = act.REQUEST_TYPE;

            if (e.Init)
            {
                // Remains is switched on only when the plugin is first initialized, so a user's
                // later change to it is kept.
                wrapper.StockFilter.Remains = true;
            }
        }

        /// <summary>
        /// Finds the act item for the same lot Guid and reports its quantity to the picker; when no
        /// item matches, the quantity is left unset.
        /// </summary>
        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            ACT_REVALUATION2_ITEM FindItem = act.Items.Find(item => item.ID_LOT_GLOBAL == e.Lot.Guid);
            if (FindItem != null)
            {
                e.SetQuantity(FindItem.QUANTITY);
            }
        }

        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            var loadedItems = new List<ACT_REVALUATION2_ITEM>();
            ActRevaluation2Controller c = (ActRevaluation2Controller)_controller;
            // Each picked lot is loaded as a full item for the act's store, one controller call
            // per lot.
            foreach (DataRowItem item in e.Lots)
            {
                ACT_REVALUATION2_ITEM loadedItem = c.LoadItem(act.ID_ACT_REVALUATION2_GLOBAL, item.Guid, act.ID_STORE);
                loadedItems.Add(loadedItem);
            }


            // Captured before AddItems, because adding changes the count.
            bool newDocument = Act.Items.Count == 0;

            bool added = AddItems(loadedItems, e);
            if (added)
            {
                if(newDocument) 
                {
                    // Safe to index: AddItems returns false for an empty list, so added implies at
                    // least one loaded item.
                    Act.ID_STORE = loadedItems[0].ID_STORE;
                    RefreshForm(DocumentChanged.StoreChanged);
                }
            }

            if (added)
            {
                // Items picked by hand no longer match a base document, so its text is cleared.
                ClearBaseDoc();
            }

            // Runs whether or not anything was added, so scanned codes reach the controller in
            // both cases.
            _kizController.Attach(e.Kiz);
        }

        public static void SetRetailVATFromGoodsVAT(List<ACT_REVALUATION2_ITEM> items)
        {
            foreach (ACT_REVALUATION2_ITEM item in items)
            {
                // Overwrites any earlier retail VAT with the goods VAT.
                item.RETAIL_VAT = item.GOODS_VAT;
            }
        }

        /// <summary>
        /// Returns false for an empty list without refreshing. Otherwise it resets retail VAT,
        /// merges the items into the act through the helper (matching by lot), refreshes the grid
        /// and totals, highlights the changed rows, and returns the helper's result. e is null for
        /// every source other than the search panel.
        /// </summary>
        private bool AddItems(List<ACT_REVALUATION2_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
            {
                return false;
            }
            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            
            ActRevaluation2Form.SetRetailVATFromGoodsVAT(items);
            var addItemsHelper = new AddItemsHelperRevaluation(this, e);
            List<ACT_REVALUATION2_ITEM> changedItems;
            var result = addItemsHelper.AddItems(act.Items, items, out changedItems);
            RefreshForm(DocumentChanged.ItemsAdded);
            ralraRexSearchPanel.RefreshGrid(tecItems, changedItems);
            return result;
        }
        /// <summary>
        /// Выполняет регламентированное редактирование элемента
        /// </summary>
        /// <param name="editItem">Редактируемый объект</param>
        /// <param name="newItem">Если не null - то при редактировании элементов, загруженных, например, из накладной - это будет тот, данными которого нужно заполнить</param>
        /// <param name="itemEditMode">Режим редактирвоания</param>
        /// <returns>true Если в элементе что-то изменилось</returns>
        private bool EditItem(ACT_REVALUATION2_ITEM editItem, ACT_REVALUATION2_ITEM newItem, EEditMode itemEditMode)
        {
            // Opens the item dialog with the VAT-change lock. Before it shows, the reservation is
            // refreshed and the prices are recalculated from the retail price. On Cancel, only the
            // change reason is restored. On OK, the dialog's copy is written into editItem, and
            // the old reason is kept when the price did not change and no new reason was given.
            // For example, 100 before and 100 after with an empty reason keeps the old reason.
            using (ActRevaluation2ItemForm itemForm = new ActRevaluation2ItemForm(DisableVatChange))
            {
                itemForm.RetailPriceChangeReason = editItem.RETAIL_PRICE_CHANGE_REASON;

                // Refreshed first so that the dialog shows the remaining quantity as it stands
                // now.
                editItem.QUANTITY_REM = Controller.Reserve.UpdReserve(((ACT_REVALUATION2) EditObject), editItem);

                //Сюда запоминаем причину переоценки для сохранения
                string retailPriceChangeReason = editItem.RETAIL_PRICE_CHANGE_REASON;

                //Сюда запоминаем цену розн. для последующего сравнения после редактирования
                decimal OldRetailPrice = editItem.RETAIL_PRICE_VAT;

                //Пересчитываем от розничной цены
                if (CanModify)
                {
                    CalculateItem(editItem, null, false, true);
                }


                // The last argument is true when the act is tied to a revaluation request.
                itemForm.Init(editItem, newItem, itemEditMode, this, ((ACT_REVALUATION2)EditObject).ID_REVALUATION_REQUEST != 0);

                if (itemForm.ShowDialog(this) != DialogResult.OK)
                {
                    //Считаем, что ничего не было изменено
                    editItem.RETAIL_PRICE_CHANGE_REASON = retailPriceChangeReason;
                    return false;
                }
                else
                {
                    // The reservation is recomputed for the dialog's copy before CopyTo, so the
                    // copied QUANTITY_REM reflects the edited quantity.
                    itemForm.Item.QUANTITY_REM = Controller.Reserve.UpdReserve((ACT_REVALUATION2)EditObject, itemForm.Item);
                    itemForm.Item.CopyTo(editItem);
                    if (OldRetailPrice == editItem.RETAIL_PRICE_VAT && string.IsNullOrEmpty(editItem.RETAIL_PRICE_CHANGE_REASON))
                    {
                        //Этот случай когда новая цена равна старой - причину не меняем
                        editItem.RETAIL_PRICE_CHANGE_REASON = retailPriceChangeReason;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Выполняет регламентированные расчеты цен по позиции
        /// </summary>
        public void CalculateItem(ACT_REVALUATION2_ITEM item, PriceRecalc recalc, bool hasAdprice, bool hasRetailPrice, PricingRecalculationType? uiCalcType = null)
        {
            // Makes sure the calculator matches the act's model. Without one the item is left
            // unchanged. Next the shared static calculation runs; then, when the act has no
            // REQUEST_TYPE, CalcItemByRequest applies the attached request's value for this goods
            // and lot.
            InitCalculator(false);

            //Если калькулятора нет, значит режим пересчета Цен  = отключен - выходим
            if (_calculator == null)
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            CalculateItem(_calculator, act, item, recalc, hasAdprice, hasRetailPrice, null);
            if (string.IsNullOrEmpty(act.REQUEST_TYPE))
            {
                CalcItemByRequest(act.ID_REVALUATION_REQUEST, item.ID_GOODS, item.ID_LOT_GLOBAL);
            }
        }

        /// <summary>
        /// Shared by the form and by callers without a form. PricingItem is set first, because
        /// every CalcEntry call works on it. A non-null recalc selects one repricing rule per type,
        /// and types without a case leave the item as it is. A null recalc recomputes from the
        /// entry the user edited. The third CalcEntry flag is set for the ПРНац targets and the
        /// fourth for the ЦРсНДС and ЦР targets.
        /// </summary>
        public static void CalculateItem(ActRevaluation2Calculator _calculator, ACT_REVALUATION2 act, ACT_REVALUATION2_ITEM item, PriceRecalc recalc, bool hasAdprice, bool hasRetailPrice = false, PricingRecalculationType? uiCalcType = null)
        {
            _calculator.PricingItem = item;
            if (recalc != null)
            {
                switch (recalc.Type)
                {
                    case PricingRecalculationType.Model:
                        // Model recomputes every entry from the pricing model's own rules.
                        _calculator.CalcAllEntries();
                        break;
                    case PricingRecalculationType.Percent:
                        // Sets ПРНац to Value itself, so a Value of 20 gives every item 20.
                        _calculator.CalcEntry(_calculator.Entries.Find("ПРНац"), recalc.Value, true, false);
                        break;
                    case PricingRecalculationType.Price:
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), item.RETAIL_PRICE_VAT, false, true);
                        break;
                    case PricingRecalculationType.OldPrice:
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), item.OLD_PRICE, false, true);
                        break;
                    case PricingRecalculationType.VATPlus:
                        // Feeds the current RETAIL_PRICE_VAT into the ЦР entry rather than ЦРсНДС.
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦР"), item.RETAIL_PRICE_VAT, false, true);
                        break;
                    case PricingRecalculationType.PlusPercent:
                        // Adds Value to the item's current RETAIL_ADPRICE: 25 with a Value of 5
                        // becomes 30.
                        _calculator.CalcEntry(_calculator.Entries.Find("ПРНац"),
                            item.RETAIL_ADPRICE + recalc.Value, true, false);
                        break;
                    case PricingRecalculationType.PlusPrice:
                        {
                            // Raises the price by Value percent: 200 with a Value of 10 gives 200
                            // + 2 × 10 = 220, which the model then rounds.
                            decimal sal = item.RETAIL_PRICE_VAT + item.RETAIL_PRICE_VAT / 100 * recalc.Value;
                            sal = _calculator.RoundPrice(sal);
                            _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), sal, false, true);
                            break;
                        }
                    case PricingRecalculationType.MinusPercent:
                        // Subtracts Value from RETAIL_ADPRICE: 25 with a Value of 5 becomes 20.
                        _calculator.CalcEntry(_calculator.Entries.Find("ПРНац"),
                            item.RETAIL_ADPRICE - recalc.Value, true, false);
                        break;
                    case PricingRecalculationType.MinusPrice:
                        {
                            // Lowers the price by Value percent: 200 with a Value of 10 gives 180
                            // before rounding.
                            decimal sal = item.RETAIL_PRICE_VAT - item.RETAIL_PRICE_VAT / 100 * recalc.Value;
                            sal = _calculator.RoundPrice(sal);
                            _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), sal, false, true);
                            break;
                        }
                    case PricingRecalculationType.MultiPercent:
                        // Multiply and divide apply only for a positive Value; zero or a negative
                        // value leaves the item unchanged.
                        if (recalc.Value > 0)
                        {
                            // Scales RETAIL_ADPRICE: 20 with a Value of 1.5 becomes 30.
                            _calculator.CalcEntry(_calculator.Entries.Find("ПРНац"),
                                item.RETAIL_ADPRICE * recalc.Value, true, false);
                        }
                        break;
                    case PricingRecalculationType.MultiPrice:
                        if (recalc.Value > 0)
                        {
                            // Scales the retail price: 150 with a Value of 2 gives 300 before
                            // rounding.
                            decimal sal = item.RETAIL_PRICE_VAT * recalc.Value;
                            sal = _calculator.RoundPrice(sal);
                            _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), sal, false, true);
                        }
                        break;
                    case PricingRecalculationType.DividePercent:
                        if (recalc.Value > 0)
                        {
                            // Divides RETAIL_ADPRICE: 30 with a Value of 2 becomes 15.
                            _calculator.CalcEntry(_calculator.Entries.Find("ПРНац"),
                                item.RETAIL_ADPRICE / recalc.Value, true, false);
                        }
                        break;
                    case PricingRecalculationType.DividePrice:
                        if (recalc.Value > 0)
                        {
                            // The outer check already excludes zero; 300 with a Value of 3 gives
                            // 100 before rounding.
                            decimal sal = item.RETAIL_PRICE_VAT /
                                          (recalc.Value == 0 ? 1 : recalc.Value);
                            sal = _calculator.RoundPrice(sal);
                            _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), sal, false, true);
                        }
                        break;
                    case PricingRecalculationType.MostRecentPrice4Goods:
                        // The Price4Goods types differ only in the finder strategy passed in; each
                        // result is rounded by the model and then fed in as the retail price with
                        // VAT.
                        decimal price = Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsRecent());
                        price = _calculator.RoundPrice(price);
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), price, false, true);
                        break;
                    case PricingRecalculationType.MaxPrice4Goods:
                        decimal maxPrice4Goods = Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsMax());
                        maxPrice4Goods = _calculator.RoundPrice(maxPrice4Goods);
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), maxPrice4Goods, false, true);
                        break;
                    case PricingRecalculationType.MinPrice4Goods:
                        decimal minPrice4Goods = Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsMin());
                        minPrice4Goods = _calculator.RoundPrice(minPrice4Goods);
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), minPrice4Goods, false, true);
                        break;                    
                    case PricingRecalculationType.AvgPrice4Goods:
                        decimal avgPrice4Goods = Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsAvg());
                        avgPrice4Goods = _calculator.RoundPrice(avgPrice4Goods);
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), avgPrice4Goods, false, true); 
                        break;
                    case PricingRecalculationType.StorePrice4Goods:
                        decimal storePrice4Goods = Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsStore());
                        storePrice4Goods = _calculator.RoundPrice(storePrice4Goods);
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), storePrice4Goods, false, true);
                        break;
                    case PricingRecalculationType.SupplierPrice:
                        // Sets the retail price to the supplier price with VAT as it stands,
                        // without a RoundPrice call.
                        _calculator.CalcEntry(_calculator.Entries.Find("ЦРсНДС"), item.SUPPLIER_PRICE_VAT, false, true);
                        break;
                }
            }

            if (recalc == null)
            {
                // КВ is the default entry. hasAdprice switches to ПРНац, and hasRetailPrice
                // switches to ЦРсНДС; since it is checked second, it wins when both are true.
                PricingEntry entry = _calculator.Entries.Find("КВ");

                if (!uiCalcType.HasValue)
                {
                    if (hasAdprice)
                    {
                        entry = _calculator.Entries.Find("ПРНац");
                    }
                    if (hasRetailPrice)
                    {
                        entry = _calculator.Entries.Find("ЦРсНДС");
                    }
                    // The entry is recalculated with its own current value, so a value just
                    // written by a cell edit propagates to the entries that depend on it.
                    _calculator.CalcEntry(entry, entry.Value, hasAdprice, hasRetailPrice);
                }
                else
                {
                    // An explicit calculation type: Quantity recomputes from КВ with no flags,
                    // Percent and Price recompute from ПРНац or ЦРсНДС with the given flags, and
                    // any other type throws.
                    switch (uiCalcType.Value)
                    {
                        default:
                            if (uiCalcType.Value == PricingRecalculationType.Quantity)
                            {
                                entry = _calculator.Entries.Find("КВ");
                                _calculator.CalcEntry(entry, entry.Value, false, false);
                                break;
                            }
                            throw new ArgumentOutOfRangeException("uiCalcType", uiCalcType, null);
                        case PricingRecalculationType.Percent:
                            entry = _calculator.Entries.Find("ПРНац");
                            _calculator.CalcEntry(entry, entry.Value, hasAdprice, hasRetailPrice);
                            break;
                        case PricingRecalculationType.Price:
                            entry = _calculator.Entries.Find("ЦРсНДС");
                            _calculator.CalcEntry(entry, entry.Value, hasAdprice, hasRetailPrice);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the request in the controller's cache and finds its line for this goods and
        /// lot; when either is missing nothing happens. An Adprice request sets ПРНац to
        /// AdpriceSal. A Price request sets ЦРсНДС to PriceSal scaled by the item's NUMERATOR over
        /// DENOMINATOR and rounded to 2 places. Any other request type re-runs КВ with its own
        /// value. The method depends on _calculator.PricingItem, which the preceding static
        /// CalculateItem call set.
        /// </summary>
        private void CalcItemByRequest(int idRequest, long idGoods, Guid idLotGlobal)
        {
            IndexedRevaluationRequest revaluationRequest = ((ActRevaluation2Controller)_controller).RequestCache.Get(idRequest);
            RevaluationRequestItem revaluationRequestItem = revaluationRequest == null ? null : revaluationRequest.GetItem(idGoods, idLotGlobal);
            if (revaluationRequestItem != null)
            {
                var entry = _calculator.Entries.Find("КВ");
                var value = (decimal)entry.Value;
                bool hasAdprice = false, hasRetailPrice = false;

                if (revaluationRequest.Request.RequestType == RevaluationRequestType.Adprice)
                {
                    entry = _calculator.Entries.Find("ПРНац");
                    hasAdprice = true;
                    value = revaluationRequestItem.AdpriceSal;
                }

                if (revaluationRequest.Request.RequestType == RevaluationRequestType.Price)
                {
                    entry = _calculator.Entries.Find("ЦРсНДС");
                    hasRetailPrice = true;
                    // For example, a PriceSal of 120 with NUMERATOR 1 and DENOMINATOR 10 gives
                    // 12.00.
                    value = Math.Round(revaluationRequestItem.PriceSal * _calculator.PricingItem.NUMERATOR / _calculator.PricingItem.DENOMINATOR, 2);
                }

                _calculator.CalcEntry(entry, value, hasAdprice, hasRetailPrice);
            }
        }

        private void ClearBaseDoc()
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            // An empty text makes SetBaseDoc show a blank picker.
            act.BASE_DOC_TEXT = string.Empty;
            RefreshForm(DocumentChanged.BaseDocChanged);
        }

        private void bRecalc_Click(object sender, EventArgs e)
        {
            PriceRecalc recalc;
            // F5 reaches this through ActRevaluation2Form_KeyDown as well; declining or cancelling
            // the dialog leaves the items unchanged.
            if (!AskRecalc(pricingModelSelect.Model, out recalc))
            {
                return;
            }

            RecalcItems(recalc);
        }

        private void OnRemoveInvalidItems(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            ACT_REVALUATION2_BL bl = new ACT_REVALUATION2_BL();
            // The business logic decides which rows fail its check and removes them from the act.
            bl.RemoveInvalidItems(act, false);

            RefreshForm(DocumentChanged.ItemsRemoved);
        }

        private void OnAddItemsFromStore(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            var act = (ACT_REVALUATION2)EditObject;
            // Without a reason procedure, the store's remains as of the act date are loaded. With
            // one, the goods that the reason's procedure selects for the store are loaded.
            var items = string.IsNullOrEmpty(revaluationReasonSelector.ReasonProcedure)
                ? ((ActRevaluation2Controller) _controller).LoadItems(act.ID_STORE, act.ID_ACT_REVALUATION2_GLOBAL, act.DATE)
                : ((ActRevaluation2Controller) _controller).LoadItems(act.ID_STORE, act.ID_REVALUATION_REASON_GLOBAL, revaluationReasonSelector.ReasonProcedure, act.ID_ACT_REVALUATION2_GLOBAL);
            // A null args value tells AddItems that these items did not come from the search
            // panel.
            AddItems(items, null);
            ClearBaseDoc();
        }

        private void OnLoadItemsWithDifferentPrice(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            
            // Collects each distinct goods id once; an empty act sends an empty array to the
            // controller.
            var goodsList = new List<long>();
            foreach (var item in act.Items)
            {
                if (!goodsList.Contains(item.ID_GOODS))
                {
                    goodsList.Add(item.ID_GOODS); 
                }
            }

            var items = ((ActRevaluation2Controller) _controller).LoadItemsWithDifferentPrice(act.ID_STORE, goodsList.ToArray());
            // All reservations are released and the table is cleared before the new items are
            // added, so the result replaces the old rows.
            Controller.Reserve.DelReserve(Act, act.Items.ConvertAll(i => i as IReserveDocItem));
            act.Items.Clear();
            // When nothing is added, AddItems does no refresh, so the emptied table is redrawn
            // here.
            if (!AddItems(items, null))
            {
                RefreshForm(DocumentChanged.ItemsRemoved);
            }
            ClearBaseDoc();
        }

        /// <summary>
        /// Replaced in ActRevaluation2Form_Load by the configured menu; bActions_Click shows
        /// whatever this field holds.
        /// </summary>
        private ContextMenuStrip _cmsActions = new ContextMenuStrip();

        /// <summary>
        /// These initial items are replaced by the named, handled items created in
        /// ActRevaluation2Form_Load.
        /// </summary>
        private ToolStripMenuItem _tsmiAdd = new ToolStripMenuItem();
        private ToolStripMenuItem _tsmRemoveInvalidItems = new ToolStripMenuItem();
        private ToolStripMenuItem _tsmiAddFromStore = new ToolStripMenuItem();
        private ToolStripMenuItem _tsmiDel = new ToolStripMenuItem();
        private ToolStripMenuItem _tsmiEdit = new ToolStripMenuItem();
        private ToolStripMenuItem _tsmiLoadItemsWithDifferentPrice = new ToolStripMenuItem();

        private void bActions_Click(object sender, EventArgs e)
        {
            // The actions menu opens at the mouse position rather than under the button.
            _cmsActions.Show(Cursor.Position, ToolStripDropDownDirection.Default);
        }

        private void ActRevaluation2Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on for this form, so F5 is seen here before the focused control;
            // SuppressKeyPress stops it from reaching that control.
            if (e.KeyData == Keys.F5)
            {
                bRecalc_Click(bRecalc, EventArgs.Empty);
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// After the destination store is written, its pricing model replaces the act's only when
        /// it differs and is positive; a store without a model (id 0) leaves the act's model alone.
        /// When it does change, the items are repriced from their current retail prices.
        /// </summary>
        private void scStoreTo_ValueChanged(object sender, EventArgs e)
        {
            var act = (ACT_REVALUATION2)EditObject;
            act.ID_STORE_TO = scStoreTo.Store.Id;
            RefreshForm(DocumentChanged.StoreToChanged);

            // отображаем модель ценообразования для склада куда
            var toModelId = CachedPricing.GetModelIdByStoreId(act.ID_STORE_TO);
            if (toModelId != Act.ID_PRICING_PRICING_MODEL && toModelId > 0)
            {
                Act.ID_PRICING_PRICING_MODEL = toModelId;
                RefreshForm(DocumentChanged.PricingModelChanged);

                RecalcItems(new PriceRecalc(PricingRecalculationType.Price, 0));
            }
        }

        private void beNumber_EnabledChanged(object sender, EventArgs e)
        {
            // A disabled number box is greyed, and an enabled one gets the normal window colour.
            if (((TextBox)sender).Enabled)
            {
                ((TextBox)sender).BackColor = SystemColors.Window;
            }
            else
            {
                ((TextBox)sender).BackColor = SystemColors.Control;
            }
        }

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            // The RefreshForm call below writes the same value back through SetDate with the
            // handler detached, so it does not loop.
            act.DATE = dtpDate.Value;
            RefreshForm(DocumentChanged.DateChanged);
        }

        /// <summary>
        /// Writes the request id and type into the act. An ISG request first switches the model to
        /// the store's ISG model. The request's items are merged, RequestChanged re-runs the
        /// control state, which locks search and base-document input once a request is set. Last,
        /// every item's ISG is refreshed and only the items whose ISG changed are recalculated.
        /// </summary>
        private void mpsRevaluationRequest_ValueChanged(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            ACT_REVALUATION2 act = (ACT_REVALUATION2) EditObject;
            act.ID_REVALUATION_REQUEST = (int) mpsRevaluationRequest.Id;
            act.REQUEST_TYPE = mpsRevaluationRequest.RequestType;

            if (act.REQUEST_TYPE == "ISG" && act.ID_REVALUATION_REQUEST != 0)
            {
                act.ID_PRICING_PRICING_MODEL = ((ActRevaluation2Controller)_controller).GetIsgPricingModelFromStore(act.ID_STORE);
                RefreshForm(DocumentChanged.PricingModelChanged);
            }

            List<ACT_REVALUATION2_ITEM> items = ((ActRevaluation2Controller)_controller).GetItemsByRequest(act.ID_REVALUATION_REQUEST, act.ID_STORE, act.REQUEST_TYPE);
            // A null list from the controller means nothing is added, but the refreshes below
            // still run.
            if (items != null)
            {
                AddItems(items, null);
            }
            RefreshForm(DocumentChanged.RequestChanged);

            RecalcItemsIsg();
            RefreshForm(DocumentChanged.ItemsChanged);
        }

        /// <summary>
        /// Tells RefreshForm which part of the act changed; each member has its own case there.
        /// </summary>
        private enum DocumentChanged
        {
            ItemChanged,
            ItemsRemoved,
            PricingModelChanged,
            StoreChanged,
            ItemsAdded,
            BaseDocChanged,
            ItemsChanged,
            StoreToChanged,
            DateChanged,
            RequestChanged
        }

        /// <summary>
        /// Uses the request id only when the act's request is of type ISG, and looks up 0
        /// otherwise. A request line is matched by goods, series, best-before date and lot; without
        /// a match the lot's own LOT_ISG applies. Returns true only when ISG changed, so callers
        /// recalculate only those items.
        /// </summary>
        internal bool UpdateItemIsg(ACT_REVALUATION2_ITEM item)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            int requestId = act.REQUEST_TYPE == "ISG" ? act.ID_REVALUATION_REQUEST : 0;
            ActRevaluation2Controller c = ((ActRevaluation2Controller)_controller);
            RevaluationIsgRequest revaluationIsgRequest = c.IsgRequestCache.Get(requestId);
            RevaluationIsgRequestItem revaluationIsgRequestItem = revaluationIsgRequest == null ? null : revaluationIsgRequest.GetItem(item.ID_GOODS, item.SERIES, item.BEST_BEFORE, item.ID_LOT_GLOBAL);
            decimal isg = revaluationIsgRequestItem == null ? item.LOT_ISG : revaluationIsgRequestItem.Isg;
            if (item.ISG != isg)
            {
                item.ISG = isg;
                return true;
            }
            return false;
        }

        private void RecalcItemsIsg()
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            foreach (ACT_REVALUATION2_ITEM item in act.Items)
            {
                // Recalculation runs only for items whose ISG actually changed.
                if (UpdateItemIsg(item))
                {
                    CalculateItem(item, null, false, false);
                }
            }
        }

        private void mpsRevaluationRequest_BeforePluginShow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A form that cannot be modified cannot attach a request, so the picker does not open.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            if (string.IsNullOrEmpty(mpsRevaluationRequest.RequestType))
            {
                var Component = (RevaluationRequestFilterComponent) mpsRevaluationRequest.PluginForm.FindControl(typeof (RevaluationRequestFilterComponent));
                if (Component != null)
                {
                    // A missing store is passed as 0.
                    Component.IdStore = storeContractor.Store == null ? 0 : storeContractor.Store.Id;
                    // Requests without a type are filtered to the act's store and to processed
                    // requests only.
                    Component.ProcessedOnly = true;
                }
            }

            if (mpsRevaluationRequest.RequestType == "ISG")
            {
                var Component = (RevaluationRequestIsgFilterComponent) mpsRevaluationRequest.PluginForm.FindControl(typeof (RevaluationRequestIsgFilterComponent));
                // FindControl may find no ISG filter; the plugin then opens with its own filter
                // values.
                if (Component != null)
                {
                    Component.IdStore = storeContractor.Store == null ? 0 : storeContractor.Store.Id;
                    Component.IdActRevaluationGlobal = ((ACT_REVALUATION2)EditObject).ID_ACT_REVALUATION2_GLOBAL;
                }
            }
        }

        private void seDocBase_BeforePluginShow(object sender, BaseDocumentSelectBeforePluginShowCancelEventArgs e)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            // The picker always searches documents of the act's store.
            e.IdStore = act.ID_STORE;
        }

        private void seDocBase_ValueChanged(object sender, BaseDocumentSelectValuesChangedEventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            // Runs before the selection check, so clearing the picker also updates the stored base
            // text. The argument tells the event whether the act has no items yet.
            DataRowItem baseDoc = e.CalculateEffectiveBaseDocumentValue(Act.Items.Count == 0);
            Act.BASE_DOC_TEXT = baseDoc == null ? string.Empty : baseDoc.Text;

            if (e.SelectedDocuments == null || e.SelectedDocuments.Count == 0)
            {
                return;
            }

            List<ACT_REVALUATION2_ITEM> items = LoadItems(e);
            bool newDocument = Act.Items.Count == 0;
            // When the act was empty, it takes the store of the first loaded item, which exists
            // because AddItems returned true.
            if (AddItems(items, null))
            {
                if (newDocument)
                {
                    Act.ID_STORE = items[0].ID_STORE;
                    RefreshForm(DocumentChanged.StoreChanged);
                }
            }
        }

        private List<ACT_REVALUATION2_ITEM> LoadItems(BaseDocumentSelectValuesChangedEventArgs e)
        {
            List<ACT_REVALUATION2_ITEM> items = new List<ACT_REVALUATION2_ITEM>();
            foreach (DataRow row in e.SelectedDocuments)
            {
                DataRowItem document;
                // Rows that the selected document type cannot parse are skipped; each parsed
                // document's items are loaded for the act's store.
                if (e.SelectedDocumentType.ParseRow(row, out document))
                {
                    items.AddRange(((ActRevaluation2Controller)_controller).LoadItems(Act.ID_ACT_REVALUATION2_GLOBAL, document.Guid, Act.ID_STORE));
                }
            }
            return items;
        }

        private void pricingModelSelect_BeforePluginShow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((MetaPluginDictionarySelectControl)sender).PluginForm.Grid(0).SetParameterValue("@ID_CONTRACTOR",
                storeContractor.Contractor == null ? 0L : storeContractor.Contractor.Id);
        }

        private void scStoreTo_BeforePluginShow(PluginFormView pluginForm)
        {
            // The designer sets this to false; it becomes true when the destination picker first
            // opens, and the first store selection is not limited by it.
            scStoreTo.UsingOnlyMyStores = true;
        }

        /// <summary>
        /// Loads the act into the controls. The date and store come first, then SetPricingModel
        /// builds the calculator before the items are bound. The totals come from the sums stored
        /// on the act and are not recomputed. The reason is assigned with its handler detached, so
        /// opening an act never prompts to reload items; the request is set last.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)editObject;
            beNumber.Text = act.MNEMOCODE;
            SetDate(act.DATE);
            SetStore(act.ID_STORE);
            SetPricingModel(act.ID_PRICING_PRICING_MODEL);
            tecItems.DataSource = act.Items;
            teComment.Text = act.COMMENT;
            SetBaseDoc(act.BASE_DOC_TEXT);
            nbSupplierSum.Value = act.SUM_SUP - act.SVAT_SUP;
            nbSupplierVatSum.Value = act.SVAT_SUP;
            nbSupplierSumVat.Value = act.SUM_SUP;
            nbRetailSum.Value = act.SUM_SAL - act.SVAT_SAL;
            nbRetailVatSum.Value = act.SVAT_SAL;
            nbRetailSumVat.Value = act.SUM_SAL;
            // Loads the destination store and records its type on the act, as when the user picks
            // it.
            SetStoreTo(act.ID_STORE_TO);
            chkMovementNewBarcode.Checked = act.MOVEMENT_NEW_BARCODE;
            chkNewBarcode.Checked = act.NEW_BARCODE;
            revaluationReasonSelector.ValueChanged -= RevaluationReasonSelector_ValueChanged;
            revaluationReasonSelector.Guid = act.ID_REVALUATION_REASON_GLOBAL;
            revaluationReasonSelector.ValueChanged += RevaluationReasonSelector_ValueChanged;
            SetRequest(act.ID_REVALUATION_REQUEST, act.REQUEST_TYPE);
        }

        public void SetControlsState(bool canModify)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)EditObject;
            // The number is never typed in; Enabled only switches its background through
            // beNumber_EnabledChanged.
            beNumber.ReadOnly = true;
            beNumber.Enabled = canModify;
            dtpDate.Enabled = canModify;
            storeContractor.Enabled = canModify;
            // The model can be changed only when the form is modifiable, no request is attached,
            // and the selected reason does not fix its own model.
            pricingModelSelect.Enabled = canModify && act.ID_REVALUATION_REQUEST == 0 && !revaluationReasonSelector.IdPricingModel.HasValue;
            teComment.ReadOnly = !canModify;
            bRecalc.Enabled = canModify;
            searchPanel.Enabled = canModify && act.ID_REVALUATION_REQUEST == 0;
            searchPanel.KizEnabled = canModify && act.ID_REVALUATION_REQUEST == 0;
            seDocBase.Enabled = canModify && act.ID_REVALUATION_REQUEST == 0;
            scStoreTo.Enabled = canModify;
            // Moving with a new barcode makes sense only between two different contractors, so the
            // option needs both contractors and different ids.
            chkMovementNewBarcode.Enabled = canModify && ExistsContractors && !IsEqualContractors;
            chkNewBarcode.Enabled = canModify;
            revaluationReasonSelector.Enabled = canModify;
            // The request picker is disabled in every state this method sets.
            mpsRevaluationRequest.Enabled = false;
            // The warning label is shown according to the act's OPT_PRICE flag.
            lOptPrice.Visible = act.OPT_PRICE;
            UpdateContextMenuState();
        }

        /// <summary>
        /// Copies the controls into the act for saving. An empty store selector keeps the act's
        /// previous ID_STORE. The sums come from the numeric boxes, so they reflect the last
        /// CalculateSummary or load. MOVEMENT_NEW_BARCODE is saved only when its box is enabled, so
        /// a checked but disabled box saves false.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            ACT_REVALUATION2 act = (ACT_REVALUATION2)editObject;
            act.MNEMOCODE = beNumber.Text;
            act.DATE = dtpDate.Value;
            if (storeContractor.Store != null)
            {
                act.ID_STORE = storeContractor.Store.Id;
            }
            act.ID_PRICING_PRICING_MODEL = pricingModelSelect.Id;
            act.COMMENT = teComment.Text;
            act.BASE_DOC_TEXT = seDocBase.Text;
            act.SVAT_SUP = nbSupplierVatSum.Value;
            act.SUM_SUP = nbSupplierSumVat.Value;
            act.SVAT_SAL = nbRetailVatSum.Value;
            act.SUM_SAL = nbRetailSumVat.Value;
            act.ID_STORE_TO = scStoreTo.Store == null ? 0 : scStoreTo.Store.Id;
            act.MOVEMENT_NEW_BARCODE = chkMovementNewBarcode.Enabled && chkMovementNewBarcode.Checked;
            act.NEW_BARCODE = chkNewBarcode.Checked;
            act.ID_REVALUATION_REASON_GLOBAL = revaluationReasonSelector.Guid;
            act.ID_REVALUATION_REQUEST = (int)mpsRevaluationRequest.Id;
            act.REQUEST_TYPE = mpsRevaluationRequest.RequestType;
            act.ID_REVALUATION_REASON_GLOBAL = revaluationReasonSelector.Guid;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is left to the controller's rules for the whole act.
            return ((ActRevaluation2Controller)_controller).Validate((ACT_REVALUATION2)editObject);
        }

        Control IKizView<ACT_REVALUATION2_ITEM>.BarcodeView
        {
            // These three members give the marking-code controller the scanner input control, the
            // act's live item list and the grid.
            get { return searchPanel.BarcodeControl; }
        }

        IList<ACT_REVALUATION2_ITEM> IKizView<ACT_REVALUATION2_ITEM>.Items
        {
            get { return ((ACT_REVALUATION2)EditObject).Items; }
        }

        TableEditorControl IKizView<ACT_REVALUATION2_ITEM>.ItemsView
        {
            get { return tecItems; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the search panel is receiving scanner input, no shortcut is handled here or in
            // the base form, so scanned characters reach the panel unchanged.
            if (searchPanel.IsScanned)
            {
                return false;
            }

            // Masking with KeyCode ignores modifier keys, so Shift+F6 or Ctrl+F6 also opens the
            // marking-code window.
            if ((keyData & Keys.KeyCode) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adapts the shared item-merging logic to this act: duplicates are matched by lot,
        /// quantities are read and written through QUANTITY, each merged or added item is repriced,
        /// and cancelling the dialog for a new item releases its reservation.
        /// </summary>
        private class AddItemsHelperRevaluation : AddItemsHelper<ACT_REVALUATION2_ITEM>
        {
            private readonly ActRevaluation2Form _actRevaluation2Form;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperRevaluation(ActRevaluation2Form actRevaluation2Form, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _actRevaluation2Form = actRevaluation2Form;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }

            protected override bool IsDuplicate(ACT_REVALUATION2_ITEM sourceItem, ACT_REVALUATION2_ITEM newItem)
            {
                // Two items count as the same line when they share a lot Guid, whatever their
                // other fields.
                return sourceItem.ID_LOT_GLOBAL == newItem.ID_LOT_GLOBAL;
            }

            protected override decimal GetItemQuantity(ACT_REVALUATION2_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(ACT_REVALUATION2_ITEM item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            protected override void CalculateItem(ACT_REVALUATION2_ITEM editingItem, ACT_REVALUATION2_ITEM newItem, EEditMode itemEditMode)
            {
                ActRevaluation2Controller controller = (ActRevaluation2Controller)_actRevaluation2Form._controller;
                ACT_REVALUATION2 act = (ACT_REVALUATION2)_actRevaluation2Form.EditObject;
                // The sequence is reservation first, then ISG, then prices, so the pricing works
                // from the current remaining quantity and ISG.
                editingItem.QUANTITY_REM = controller.Reserve.UpdReserve(act, editingItem);
                _actRevaluation2Form.UpdateItemIsg(editingItem);
                // An item edited in place keeps its retail price fixed (hasRetailPrice is true);
                // new items are recomputed from the КВ entry.
                _actRevaluation2Form.CalculateItem(editingItem, null, false, itemEditMode == EEditMode.EDIT);
            }

            public override bool EditSingleItem(ACT_REVALUATION2_ITEM editingItem, ACT_REVALUATION2_ITEM newItem, EEditMode itemEditMode)
            {
                ActRevaluation2Controller controller = (ActRevaluation2Controller)_actRevaluation2Form._controller;
                ACT_REVALUATION2 act = (ACT_REVALUATION2)_actRevaluation2Form.EditObject;
                bool result = _actRevaluation2Form.EditItem(editingItem, newItem, itemEditMode);
                // A new item whose dialog was cancelled does not stay in the act, so its
                // reservation is released here.
                if (!result && itemEditMode == EEditMode.ADD)
                {
                    controller.Reserve.DelReserve(act, new List<IReserveDocItem> { editingItem });
                }
                return result;
            }
        }
    }
}
