/*
 * Edits one disassembling act and its item lines in a WinForms form. InitForm decides whether the
 * document is editable from its state and an edit lock, then Object2Control copies the document
 * into the controls and binds the items grid to _editItem.Items. On save, Control2Object copies
 * control values back, ValidateObject checks the document, and Save(editObject) persists it, runs
 * the post-save hooks and releases the lock. Items come from search-panel scans (including KIZ
 * codes), the stock plugin or a chosen base document. Each route updates reserves and the totals
 * via RecalcSum. The handlers share _editItem, _reserve and the CanModifyDocument flag, and they
 * expect InitForm to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.ActDisassembling.Server;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Server;
using ralraRex.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot;
using ralraRex.Dictionary.Server;
using EEditMode = ralraRex.MetaData.Core.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using ralraRex.Client.Core.Store;
using ralraRex.Server.Core;
using ralraRex.Server.Core.ScalingRatio;

namespace ralraRex.ActDisassembling.Client
{
    public partial class FrmDisassemblingNew : BaseForm, IObject, IBaseFormMethods, IKizView<ACT_DISASSEMBLING_ITEM>
    {
        private SCALING_RATIO_BL _scalingRatioBl;
        private ACT_DISASSEMBLING_BL2 _actDisBl;
        private LOT_BL _lotBl;
        private EEditMode _editMode;
        private GridController _gridController;
        /// <summary>
        /// The document being edited; Object2Control reassigns it from the base form's EditObject,
        /// so after any refresh both refer to the same instance.
        /// </summary>
        private ACT_DISASSEMBLING _editItem;
        /// <summary>
        /// Recreated on every InitForm call; save, item edits, deletions and closing all go through
        /// it.
        /// </summary>
        private DocumentReserveFeature _reserve;

        private PriceCalculationHelper calculationHelper = new PriceCalculationHelper();
        private readonly StringFormat _textFormat = StringFormat.GenericDefault;
        /// <summary>
        /// These feature instances live for the whole form; each InitForm call notifies them about
        /// the newly shown document through LoadComplete.
        /// </summary>
        private readonly OptimisticLockDocumentFeatureDisassembling olf = new OptimisticLockDocumentFeatureDisassembling();
        private readonly StoreReminderFeatureDisassembling srf = new StoreReminderFeatureDisassembling();
        private readonly DisassemblingMonitorChangesFeature mcf = new DisassemblingMonitorChangesFeature();
        private readonly KizController<ACT_DISASSEMBLING_ITEM> _kizController;
        /// <summary>
        /// Backing field for CanModifyDocument; it starts true and InitForm recomputes it from the
        /// document state and the lock result.
        /// </summary>
        private bool isSave = true;

        public ACT_DISASSEMBLING EditItem { get { return _editItem; } }

        public FrmDisassemblingNew()
        {
            // Wires grid and search-panel events and creates the business-logic helpers; no
            // document is loaded here, that happens in InitForm.
            InitializeComponent();

            // The controller gets this form as its IKizView, which exposes the barcode control,
            // the item list and the grid at the end of the class.
            _kizController = new KizController<ACT_DISASSEMBLING_ITEM>(this);

            searchPanel.IdTable = 6;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            // CheckPallet also runs here so a pallet already present among the boxes can be
            // refused before ValuesChanged adds anything.
            searchPanel.BeforeValuesChanged += CheckPallet;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;

            tecItems.ContextMenuDelRow += ContextMenuDelRow;
            tecItems.ContextMenuAddRow += ContextMenuAddRow;
            tecItems.DataGridView.CellMouseDoubleClick += OnDoubleClick;
            tecItems.DataGridView.KeyDown += OnGridViewKeyDown;
            tecItems.DataGridView.CellPainting += TecItemsViewOnCellPainting;
            // Sorting stays off because TecItemsViewOnCellPainting reads _editItem.Items by the
            // grid's row index, which only lines up while rows keep list order.
            tecItems.SupportsSorting = false;
            tecItems.EnableInteractiveSorting = false;

            _actDisBl = new ACT_DISASSEMBLING_BL2();
            _scalingRatioBl = (SCALING_RATIO_BL)BLProvider.Instance.GetBL(typeof(SCALING_RATIO_BL));
            _lotBl = (LOT_BL)BLProvider.Instance.GetBL(typeof(LOT_BL));
            hashUnitName = new System.Collections.Hashtable();
            tabPage1.Focus();

            // The same validator checks the whole document in ValidateObject and single items
            // through the ValidateItem callback set in Object2Control.
            _validator = new ActDisassemblingValidator(false);

            buttonPrint.ActionsMnemocode = "PRINT";
            buttonPrint.Mnemocode = "ACT_DISASSEMBLING";
        }

        private void TecItemsViewOnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Negative indexes mean a header row or column, and those keep the default painting.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            var name = tecItems.DataGridView.Columns[e.ColumnIndex].Name;
            // Wrapping both the list and the name in commas forces an exact-name match. For
            // example ",QUANTITY," is found at the end of the list, but a column named QUANTITY_F
            // would give ",QUANTITY_F," and not match.
            if (!(",KIZ_BOX,KIZ_SCAN_QTY,QUANTITY_FROM,QUANTITY,".Contains(string.Format(",{0},", name))))
            {
                return;
            }

            var view = tecItems.DataGridView;
            var cell = view.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell == null)
            {
                return;
            }

            var obj = _editItem.Items[e.RowIndex];
            // Marking the event handled suppresses the grid's own text, so the background is
            // painted here first and the text is drawn over it.
            e.Handled = true;
            e.PaintBackground(e.CellBounds, true);

            using var brush = new SolidBrush(cell.Selected ? view.DefaultCellStyle.SelectionForeColor : view.DefaultCellStyle.ForeColor);
            var rect = (RectangleF)e.CellBounds;
            rect.Inflate(-2, -4);
            // For QUANTITY, a row whose KIZ id is Guid.Empty shows its own QUANTITY, and any other
            // row shows NUMERATOR_FROM as a decimal. Names other than the four listed cannot reach
            // this point because of the filter above.
            var text = name == "KIZ_BOX" ? _editItem.Items.GetSgtin(e.RowIndex)
                : name == "KIZ_SCAN_QTY" ? _editItem.Items.GetScannedQuantity(e.RowIndex).ToString()
                : name == "QUANTITY_FROM" ? _editItem.Items.GetQuantity(e.RowIndex).As<string>()
                : name == "QUANTITY" ? _editItem.Items.GetKizId(e.RowIndex) == Guid.Empty ? obj.QUANTITY.As<string>() : ((decimal)obj.NUMERATOR_FROM).As<string>()
                : string.Empty;

            // _textFormat is one shared instance, so its alignment is set on every paint: near for
            // the SGTIN text, far (right) for the numbers.
            _textFormat.Alignment = name == "KIZ_BOX" ? StringAlignment.Near : StringAlignment.Far;
            e.Graphics.DrawString(text, tecItems.Font, brush, rect, _textFormat);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnGridViewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter with no modifiers moves focus to OK; Space with no modifiers opens the focused
            // item's dialog the same way a double-click does.
            if (e.KeyData == Keys.Return && e.Modifiers == Keys.None)
            {
                ActiveControl = buttonOK;
                return;
            }

            if (e.KeyData == Keys.Space && e.Modifiers == Keys.None)
            {
                OnDoubleClick(EEditMode.emEditing);
            }
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            // For a read-only document Save returns true without writing, so OK still closes the
            // form.
            if (!Save())
            {
                return;
            }

            DialogResult = DialogResult.OK; // Стобы отличать выход по кнопке OK
            Close();
        }

        private void Save(ACT_DISASSEMBLING editObject)
        {
            // Persists through a new ACT_DISASSEMBLING_BL2 instance, then lets the store reminder
            // and the reserve feature react to the saved document. It releases the lock taken by
            // TryLock only if SaveDocument returns without throwing.
            var actDisBl = new ACT_DISASSEMBLING_BL2();
            actDisBl.SaveDocument(editObject);

            srf.AfterSave(editObject, _editMode);
            _reserve.AfterSave(editObject, _editMode);
            Unlock(editObject.ID_ACT_DISASSEMBLING_GLOBAL);
        }

        private void BeforeValidate(ACT_DISASSEMBLING editObject)
        {
            // ValidateObject calls this first, so the optimistic-lock check happens before any
            // field validation.
            olf.BeforeValidate(editObject, _editMode);
        }

        public bool Save()
        {
            // This public save path is used by OK, Save and navigation. Read-only documents report
            // success without writing; otherwise the controls are copied into _editItem,
            // validated, persisted and shown again. It returns false only when validation fails.
            if (!CanModifyDocument)
            {
                return true;
            }

            Control2Object();
            if (!ValidateObject())
            {
                return false;
            }

            Save(_editItem);

            Object2Control();
            return true;
        }

        private bool ValidateObject(ACT_DISASSEMBLING editObject)
        {
            BeforeValidate(editObject);
            // The GosContract for ID_GOS_CONTRACT is loaded on every validation, so the check uses
            // the contract currently set on the document.
            var gosContract = new GosContractController().Load(editObject.ID_GOS_CONTRACT);
            var gosContractValidator = new GosContractDocValidator();
            var validationFactor = _validator.Validate(editObject, gosContract, gosContractValidator);
            return validationFactor;
        }

        private bool ValidateObject()
        {
            return ValidateObject(_editItem);
        }

        private void Control2Object(ACT_DISASSEMBLING editObject)
        {
            // Only header fields are copied here, because the grid is bound directly to
            // _editItem.Items and item edits already land in the document.
            editObject.ID_STORE = ctrlStore.Store.Id;
            editObject.DATE = dtpDocDate.Value;
            editObject.MNEMOCODE = txtMnemocode.Text;
            editObject.COMMENT = memoComment.Text;
            editObject.BASE_DOCUMENT_NAME = txtDocumentBase.Text;
            editObject.NEW_BARCODE = chkNewBarcode.Checked;
            editObject.IS_KIZ_UNPACK_RECURSIVE = chkKizUnpack.Checked;
        }

        private void Control2Object()
        {
            Control2Object(_editItem);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void CancellableOperationThatMustCloseForm(MethodInvoker op)
        {
            // TryLock throws OperationCanceledException when the user chooses exit in the unlock
            // dialog; the form then closes with DialogResult.Cancel. Any other exception
            // propagates.
            try
            {
                op();
            }
            catch (OperationCanceledException)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            // Saves before moving so edits to the current document are kept; a failed save leaves
            // the grid position where it was. InitForm then runs again with the controller's new
            // row id in edit mode, which takes a new lock.
            if (GridController.IsNullOrPluginFormDisposed(_gridController))
            {
                return;
            }

            if (!Save())
            {
                return;
            }

            _gridController.PrevItem();
            CancellableOperationThatMustCloseForm(() => InitForm(_gridController, _gridController.RowId(), EEditMode.emEditing));
            SetControlsState();
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            if (GridController.IsNullOrPluginFormDisposed(_gridController))
            {
                return;
            }

            if (!Save())
            {
                return;
            }
            // Same steps as OnPreviousClick but moving forward; SetControlsState disables this
            // button on the last row.
            _gridController.NextItem();
            CancellableOperationThatMustCloseForm(() => InitForm(_gridController, _gridController.RowId(), EEditMode.emEditing));
            SetControlsState();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            if (!Save())
            {
                return;
            }
            // Save released the lock, so rerunning InitForm for the same id in edit mode takes it
            // again through TryLock.
            CancellableOperationThatMustCloseForm(() => InitForm(_gridController, _editItem.ID_ACT_DISASSEMBLING, EEditMode.emEditing));
            SetControlsState();
        }

        /// <summary>
        /// Очистка документа-основания для текущей формы
        /// </summary>
        private void ClearDocumentBase()
        {
            // Resets the three base-document keys and the text box but not BASE_DOCUMENT_NAME;
            // Control2Object later copies the emptied text box into that field on save.
            if (_editItem != null)
            {
                _editItem.BASE_DOCUMENT_GUID = Guid.Empty;
                _editItem.ID_DOCUMENT_BASE = 0;
                _editItem.ID_TABLE_DATA_BASE = 0;
                txtDocumentBase.Text = "";
            }
        }

        public void InitForm(GridController gridController, long rowId, EEditMode editMode)
        {
            // Rebuilds all per-document state: a new reserve feature, the editability decision,
            // the totals and the controls. It then notifies the reserve, change-monitoring and
            // optimistic-lock features in that order, each with the read-only flag.
            _reserve = new DocumentReserveFeature();
            _gridController = gridController;
            _editMode = editMode;
            // New documents take the default from the ACT_DIS_NEW_BARCODE system option, and
            // existing ones keep their stored flag.
            _editItem.NEW_BARCODE = editMode == EEditMode.emNew || _editItem == null ? ConstNewBarcode : _editItem.NEW_BARCODE;
            var canModifyObject = CanModifyObject(_editItem);
            var isEditModeEditing = _editMode == EEditMode.emEditing;
            var editable = false;

            if (canModifyObject)
            {
                if (isEditModeEditing)
                {
                    // Only an existing projected document needs the lock. If the lock is refused,
                    // the form opens read-only; choosing exit throws OperationCanceledException
                    // out of InitForm.
                    editable = TryLock(_editItem.ID_ACT_DISASSEMBLING_GLOBAL);
                }
            }

            // Worked cases: projected and new is editable; projected, editing and locked is
            // editable; projected, editing with the lock refused is read-only; any other state is
            // read-only.
            CanModifyDocument = (canModifyObject && !isEditModeEditing) || (canModifyObject && isEditModeEditing && editable);
            srf.AfterLoad(_editItem, _editMode);
            var state = new DocumentState(_editItem.DOCUMENT_STATE);
            Text = string.Format("Разукомплектация товара [{0}]", state.Description);
            // RecalcSum also rewrites each item's QUANTITY from QUANTITY_FROM, so quantities and
            // totals are current before the controls are filled.
            RecalcSum();
            buttonPrint.Init(_gridController, this);
            SetControlsState();
            Object2Control();
            _reserve.LoadComplete(_editItem, !CanModifyDocument, editMode);
            mcf.LoadComplete(_editItem, !CanModifyDocument, editMode);
            olf.LoadComplete(_editItem, !CanModifyDocument, editMode);
        }

        private bool CanModifyObject(ACT_DISASSEMBLING editItem)
        {
            // A document is editable only when its DOCUMENT_STATE equals the mnemocode of the
            // projected state.
            return editItem.DOCUMENT_STATE == new DocumentState(EDocumentState.dsProjected).Mnemocode;
        }

        private bool ConstNewBarcode
        {
            get
            {
                var option = ClientConfig.GetSysOption("ACT_DIS_NEW_BARCODE");
                // True only when the option exists and its value equals this exact string; a
                // missing option gives false.
                return option != null && option.VALUE == "Новый ШК";
            }
        }

        private void Object2Control()
        {
            // Reloads _editItem from EditObject, fills the header controls, binds the grid and
            // installs the per-item validation callback.
            _editItem = (ACT_DISASSEMBLING)EditObject;
            ctrlStore.LoadByStoreId(_editItem.ID_STORE);
            dtpDocDate.Value = _editItem.DATE;
            txtMnemocode.Text = _editItem.MNEMOCODE;
            chkNewBarcode.Checked = _editItem.NEW_BARCODE;
            chkKizUnpack.Checked = _editItem.IS_KIZ_UNPACK_RECURSIVE;
            memoComment.Text = _editItem.COMMENT;
            txtDocumentBase.Text = string.Empty;
            if (!string.IsNullOrEmpty(_editItem.BASE_DOCUMENT_NAME))
            {
                txtDocumentBase.Text = _editItem.BASE_DOCUMENT_NAME;
            }

            SetGosContract(_editItem.ID_GOS_CONTRACT);

            tecItems.DataSource = _editItem.Items;
            tecItems.DataGridView.RefreshEdit();
            ((DataGridViewEx)tecItems.DataGridView).KizLabeling = _editItem;

            // The contract is loaded once here and captured by the callback, so a contract change
            // has to rerun Object2Control, which ucGosContract_ValueChanged does.
            var gosContract = new GosContractController().Load(_editItem.ID_GOS_CONTRACT);
            var gosContractValidator = new GosContractDocValidator();
            _editItem.ValidateItem = (sender, e) =>
            {
                // CanModifyDocument is read each time the callback runs, so item validation stops
                // as soon as the form becomes read-only.
                if (!CanModifyDocument)
                {
                    return;
                }

                _validator.ValidateItem(_editItem, gosContract, gosContractValidator, e);
            };
        }

        private void SetGosContract(Guid gosContractGuid)
        {
            // The handler is detached while Guid is set from the document; otherwise
            // ucGosContract_ValueChanged would call Object2Control, which calls this method again.
            ucGosContract.ValueChanged -= ucGosContract_ValueChanged;
            ucGosContract.Guid = gosContractGuid;
            _RefreshTargetProgram();
            ucGosContract.ValueChanged += ucGosContract_ValueChanged;
        }

        public override bool CanModify
        {
            // Both properties share isSave, so setting CanModify from outside changes what Save,
            // SetControlsState and the handlers treat as editable.
            get { return CanModifyDocument; }
            set { CanModifyDocument = value; }
        }

        private bool CanModifyDocument
        {
            get { return isSave; }
            set { isSave = value; }
        }

        private void SetControlsState()
        {
            var canModify = CanModifyDocument;
            dtpDocDate.Enabled = canModify;
            txtMnemocode.Enabled = canModify;
            ctrlStore.Enabled = canModify;
            memoComment.Enabled = canModify;
            txtDocumentBase.Enabled = canModify;
            chkNewBarcode.Enabled = canModify;

            // Prev and Next also need a live grid controller and edit mode, and they are off at
            // the first and the last row respectively.
            buttonPrev.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController) && _editMode == EEditMode.emEditing && !_gridController.IsFirstItem;
            buttonNext.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController) && _editMode == EEditMode.emEditing && !_gridController.IsLastItem;
            buttonOK.Enabled = canModify;
            buttonSave.Enabled = canModify;

            ucGosContract.Enabled = canModify;
            searchPanel.KizEnabled = canModify;
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(EEditMode.emEditing);
        }

        private void OnDoubleClick(EEditMode editMode)
        {
            OnDoubleClick((ACT_DISASSEMBLING_ITEM)tecItems.FocusedItem(), editMode);
        }

        /// <summary>
        /// Открыть диалоговое окошко по позиции документа
        /// </summary>
        /// <param name="item">Objekt класса позиции документа</param>
        /// <param name="editMode">параметр на редактирования или просмотр документа</param>
        private bool OnDoubleClick(ACT_DISASSEMBLING_ITEM item, EEditMode editMode)
        {
            // Opens the position dialog and, on OK, copies the target unit, the quantities and the
            // prices back into the same item object. It returns false for a read-only document, a
            // null or weight item, a cancelled dialog, or an item already in the list when not in
            // edit mode.
            if (!CanModifyDocument)
            {
                return false;
            }

            if (item == null || item.IS_WEIGHT)
            {
                return false;
            }

            using (var frm = new FrmDisassemblingPosition())
            {
                if (item == null)
                {
                    return false;
                }

                frm.InitForm(item);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    item.ID_SCALING_RATIO_TO = frm.Item.ID_SCALING_RATIO_TO;
                    item.SCALING_RATIO_TO = frm.Item.SCALING_RATIO_TO;
                    item.QUANTITY_FROM = frm.Item.QUANTITY_FROM;
                    item.QUANTITY = frm.Item.QUANTITY;
                    item.PRICE = frm.Item.PRICE;
                    item.PRICE_VAT = frm.Item.PRICE_VAT;

                    if (_editItem.Items.Contains(item) && (editMode != EEditMode.emEditing))
                    {
                        MessageBox.Show("Повторяющаяся позиция. Добавление невозможно.", "Предупреждение");
                        return false;
                    }

                    // The reserve is updated before the scaling ratio is reloaded and the sums
                    // recalculated; Accessible receives the value UpdReserve returns.
                    item.Accessible = _reserve.UpdReserve(_editItem, item);

                    _actDisBl.LoadScalingRatio(item);
                    RecalcSum();
                    // ResetItem at the item's current index redraws just that row, and the
                    // CurrencyManager refresh then updates the bound views.
                    tecItems.BindingSource.ResetItem(tecItems.BindingSource.IndexOf(item));
                    tecItems.BindingSource.CurrencyManager.Refresh();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Установка цены и количества (в базовых единицах) позиции документа
        /// </summary>
        /// <param name="item">Объект клсса "Позиции документа"</param>
        /// <param name="restoreBaseUnitQuantity">флаг</param>
        private void SetQuantityAndPriceTo(ACT_DISASSEMBLING_ITEM item, bool restoreBaseUnitQuantity)
        {
            // Looks up both scaling ratios by id and changes nothing unless each lookup returns
            // exactly one row. With the flag set, QUANTITY_FROM is derived from QUANTITY;
            // otherwise QUANTITY is derived from QUANTITY_FROM. Both prices are then recomputed
            // from the source prices and rounded down.
            var to = _scalingRatioBl.GetList(new ParamSet("ID_SCALING_RATIO", item.ID_SCALING_RATIO_TO));
            if (to == null || to.Count != 1)
            {
                return;
            }

            var from = _scalingRatioBl.GetList(new ParamSet("ID_SCALING_RATIO", item.ID_SCALING_RATIO_FROM));
            if (@from == null || @from.Count != 1)
            {
                return;
            }

            if (restoreBaseUnitQuantity)
            {
                // Quantities are cast to int before conversion, so a quantity of 2.5 is converted
                // as 2.
                item.QUANTITY_FROM = (decimal)SCALING_RATIO_UTILS.ConvertToAnotherScalingRatio((SCALING_RATIO)from[0], (SCALING_RATIO)to[0], (int)item.QUANTITY);
            }
            else
            {
                item.QUANTITY = (decimal)SCALING_RATIO_UTILS.ConvertToAnotherScalingRatio((SCALING_RATIO)to[0], (SCALING_RATIO)from[0], (int)item.QUANTITY_FROM);
            }

            item.PRICE = calculationHelper.RoundDown(_actDisBl.CalcPrice(item.PRICE_FROM, (SCALING_RATIO)from[0], (SCALING_RATIO)to[0]));
            item.PRICE_VAT = calculationHelper.RoundDown(_actDisBl.CalcPrice(item.PRICE_VAT_FROM, (SCALING_RATIO)from[0], (SCALING_RATIO)to[0]));
        }

        /// <summary>
        /// Пересчет полей с общей стоимостью
        /// </summary>
        private void RecalcSum()
        {
            // Supplier and retail totals before disassembly use the source lot's prices times
            // QUANTITY_FROM. The retail total after disassembly uses the item's PRICE_VAT times
            // the recomputed QUANTITY. Only non-box items are summed.
            var factSumSup = 0m;
            var factSell = 0m;
            var sumVatSell = 0m;

            foreach (var i in _editItem.Items.OnlyItems())
            {
                // Example: QUANTITY_FROM 2, NUMERATOR_FROM 10, DENOMINATOR_TO 1, NUMERATOR_TO 1
                // and DENOMINATOR_FROM 1 give 2 * (10 * 1) / (1 * 1) = 20. A zero NUMERATOR_TO or
                // DENOMINATOR_FROM throws DivideByZeroException.
                i.QUANTITY = i.QUANTITY_FROM * ((decimal)i.NUMERATOR_FROM * (decimal)i.DENOMINATOR_TO) / ((decimal)i.NUMERATOR_TO * (decimal)i.DENOMINATOR_FROM);
                // Each item's lot is loaded from the business layer on every recalculation.
                var lot = _lotBl.Load(i.ID_LOT_FROM);
                factSumSup += lot.PRICE_SUP * i.QUANTITY_FROM;
                factSell += lot.PRICE_SAL * i.QUANTITY_FROM;
                sumVatSell += i.PRICE_VAT * i.QUANTITY;
            }

            // The currency format follows the current culture.
            txtSupVatSum.Text = factSumSup.ToString("c");
            txtSalVatSumAfter.Text = sumVatSell.ToString("c");
            txtSalVatSumBefore.Text = factSell.ToString("c");
        }

        private void SetQuantityAndPriceTo(ACT_DISASSEMBLING_ITEM item)
        {
            SetQuantityAndPriceTo(item, false);
        }

        /// <summary>
        /// Добавление позици в грид
        /// </summary>
        private void ContextMenuAddRow()
        {
            // Both context-menu entries go through GridMovementItem_Action, so they share its
            // editability and store checks.
            GridMovementItem_Action(EGridAction.gaAppend);
        }

        private void ContextMenuDelRow()
        {
            GridMovementItem_Action(EGridAction.gaRemove);
        }

        void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            // Sets up the stock plugin opened from the search panel, much like AddItemAction, and
            // adds multi-select and store-type checking. It is cancelled for a read-only form or
            // when no document is loaded.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }
            if (_editItem == null)
            {
                e.Cancel = true;
                return;
            }
            var pluginWrapper = (StockSelectWrapper)e.PluginWrapper;
            pluginWrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.Disassembling;
            pluginWrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;
            pluginWrapper.StockFilter.DocDate = dtpDocDate.Value;
            pluginWrapper.StockFilter.IdDocumentGlobal = _editItem.ID_ACT_DISASSEMBLING_GLOBAL;
            // StoreEnabled is set to true again below, so only ContractorEnabled keeps the
            // no-items condition.
            pluginWrapper.StockFilter.ContractorEnabled = pluginWrapper.StockFilter.StoreEnabled = _editItem.Items.Count == 0;
            pluginWrapper.StockFilter.DocumentType = ctrlStore.DocumentTypeId.HasValue ? ctrlStore.DocumentTypeId.Value : 0;
            pluginWrapper.StockFilter.StoreTypeCheckMode = ctrlStore.StoreTypeCheckMode;
            pluginWrapper.StockFilter.StoreId = _editItem.ID_STORE;
            pluginWrapper.MultiSelect = true;
            pluginWrapper.StockFilter.StoreEnabled = true;
            pluginWrapper.StockFilter.IdGosContract = ucGosContract.Guid;

            // The remains filter is set only when e.Init is true.
            if (e.Init)
            {
                pluginWrapper.StockFilter.Remains = true;
            }
        }

        void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            // Turns the selected lots into items and refuses box items added without a KIZ scan or
            // pallets already present. It then merges the items and counts the scanned KIZ. If the
            // KIZ controller reports the code as not ready or not unique, the scanned quantity is
            // taken back from the selected item.
            if (!CanModify)
            {
                return;
            }

            var items = calculationHelper.GetItems(e.Lots, _actDisBl, _scalingRatioBl);

            // Without a scanned KIZ, one item flagged IS_KIZ_SSCC stops the whole batch with a
            // displayed message, and nothing from the batch is added.
            if (e.Kiz == null)
            {
                foreach (var x in items)
                {
                    if (x.IS_KIZ_SSCC)
                    {
                        Kz.Log.Trace<EfDisplayFault>("Для добавления короба с КИЗ-ами сканируйте его штрих-код");
                        return;
                    }
                }
            }

            if (!CheckPallet(e.Kiz))
            {
                return;
            }

            // After a successful add the item list no longer comes from the base document, so the
            // base-document link is cleared.
            if (AddItems(items, e, out var selectedItem))
            {
                ClearDocumentBase();
            }

            _kizController.IncreaseInQuantity(e.Kiz);

            if ((selectedItem != null) && (_kizController.KizNotReady || _kizController.KizNotUnique))
            {
                // Example: a scan with BarcodeQuantity 1 on an item whose KIZ is then found not
                // unique lowers its QUANTITY_FROM by 1.
                selectedItem.QUANTITY_FROM -= e.BarcodeQuantity;
            }

            RefreshForm();
        }

        private bool CheckPallet(KizLot kizLot)
        {
            // Passes when the scan has no pallet id, where null and Guid.Empty both count as none.
            // Otherwise it fails with an error if any KIZ in any box item already carries the same
            // pallet id.
            if (kizLot?.ID_KIZ_PALLET is null || kizLot.ID_KIZ_PALLET == Guid.Empty)
            {
                return true;
            }

            foreach (var item in _editItem.Items.OnlyBoxes())
            {
                foreach (var kiz in item.Kiz)
                {
                    if (kiz.ID_KIZ_PALLET.HasValue &&
                        kiz.ID_KIZ_PALLET != Guid.Empty &&
                        kiz.ID_KIZ_PALLET == kizLot.ID_KIZ_PALLET)
                    {
                        MessageBox.Show("Повторное сканирование КИЗ", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            return true;
        }

        private bool AddItems(List<ACT_DISASSEMBLING_ITEM> items, ValuesChangedEventArgs e, out ACT_DISASSEMBLING_ITEM selectedItem)
        {
            selectedItem = null;
            // An empty list returns false without touching the grid; otherwise the helper merges
            // the items, the grid is refreshed for the selected rows, and the first selected item
            // or null is reported.
            if (items.Count == 0)
            {
                return false;
            }

            var helper = new AddItemsHelperActDisassembling(this, e);
            var result = helper.AddItems(_editItem.Items, items, out var selectedItems);
            ralraRexSearchPanel.RefreshGrid(tecItems, selectedItems);
            selectedItem = selectedItems.Count > 0 ? selectedItems[0] : null;
            return result;
        }

        private void RefreshForm()
        {
            // Rebinding comes before RecalcSum so the added rows are in the grid; SetControlsState
            // then re-evaluates the buttons.
            tecItems.BindingSource.ResetBindings(false);
            RecalcSum();
            SetControlsState();
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Добавить позицию документа
        /// </summary>
        /// <param name="searchText">строчка текста на поиск</param>
        private void AddItemAction(string searchText)
        {
            // Adds items interactively through the stock plugin. A link exists if either the
            // global or the local base id is set, and any answer other than Yes leaves the
            // document unchanged. Each selection then builds an item from the stock record and
            // derives its target quantity and price. The item is added after the position dialog
            // confirms it, or the existing line for the same lot is edited instead.
            if (_editItem.BASE_DOCUMENT_GUID != Guid.Empty || _editItem.ID_DOCUMENT_BASE > 0)
            {
                if (MessageBox.Show("Поле документ-основание будет очищено\r\nПродолжить?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            var item = new ACT_DISASSEMBLING_ITEM();
            item.ID_ACT_DISASSEMBLING = _editItem.ID_ACT_DISASSEMBLING;

            using (var stockPlugin = new StockSelectWrapper {Pinnable = true})
            {
                stockPlugin.StockFilter.StockFilterDocumentType = StockFilterDocumentType.Disassembling;
                stockPlugin.StockFilter.IdDocumentGlobal = _editItem.ID_ACT_DISASSEMBLING_GLOBAL;
                stockPlugin.AllowQuantityDocEdit = false;
                stockPlugin.DocQuantityValueNeeded = DocQuantityValueNeeded;
                stockPlugin.StockFilter.DocDate = dtpDocDate.Value;
                stockPlugin.StockFilter.StoreId = _editItem.ID_STORE;
                stockPlugin.StockFilter.StoreEnabled = true;
                stockPlugin.StockFilter.Remains = true;
                stockPlugin.StockFilter.IdGosContract = ucGosContract.Guid;

                if (!string.IsNullOrEmpty(searchText))
                {
                    stockPlugin.StockFilter.SetFilterText(QuickStockFilterType.Goods, searchText);
                }
                if (LicenseChecker.TryModuleLicensed(LicensedModules.StockRobot))
                {
                    stockPlugin.StockFilter.HideDisassembled = true;
                }

                stockPlugin.Selected += delegate //Обработка события вложенного плагина
                {
                    // Each selection starts a fresh item, so the one created above is replaced on
                    // the first selection.
                    item = new ACT_DISASSEMBLING_ITEM();
                    item.ID_ACT_DISASSEMBLING = _editItem.ID_ACT_DISASSEMBLING;

                    var dataRow = stockPlugin.GridController.SelectedRow();
                    var stockRecord = StockSelectWrapper.GetStockRecord(dataRow);

                    item.ID_GOODS = stockRecord.IdGoods;
                    item.GOODS_NAME = stockRecord.Goods;

                    item.GOODS_CODE = dataRow["CODE"].GetString();

                    item.ID_LOT_FROM = stockRecord.IdLot;
                    item.LOT_FROM = stockRecord.LotName;

                    item.SCALING_RATIO_FROM = stockRecord.UnitName;
                    item.ID_SCALING_RATIO_FROM = stockRecord.IdScalingRatio;

                    item.PRICE_FROM = stockRecord.PriceSalWoVat;
                    item.PRICE_VAT_FROM = stockRecord.PriceSal;
                    item.Accessible = stockRecord.Accessible;
                    // The source quantity defaults to all accessible stock as a whole number; 7.6
                    // accessible gives 7.
                    item.QUANTITY_FROM = (int)stockRecord.Accessible;
                    item.LOT_DOC_DATE = stockRecord.DocDate;
                    item.ID_GOS_CONTRACT_GOODS = stockRecord.IdGosContractGoods;

                    item.IS_WEIGHT = stockRecord.IsWeight;
                    item.IS_KIZ = stockRecord.IsKiz;

                    ClearDocumentBase();
                    SetQuantityAndPriceTo(item);
                    FillUnitNameCombo(item.ID_GOODS);

                    // Matching is by source lot only: choosing a lot already in the document edits
                    // that line instead of adding a second one.
                    var found = false;
                    foreach (var t in _editItem.Items)
                    {
                        if (item.ID_LOT_FROM == t.ID_LOT_FROM)
                        {
                            found = true;
                            item = t;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // The new item is added only when the dialog returns OK; a cancelled
                        // dialog discards it.
                        if (OnDoubleClick(item, EEditMode.emNew))
                        {
                            _editItem.Items.Add(item);
                        }
                    }
                    else
                    {
                        OnDoubleClick(item, EEditMode.emEditing);
                    }

                    // Moves the grid to the added or existing row and restores the plugin settings
                    // for the next selection.
                    tecItems.BindingSource.Position = tecItems.BindingSource.IndexOf(item);
                    tecItems.BindingSource.CurrencyManager.Refresh();
                    stockPlugin.AllowQuantityDocEdit = false;
                    stockPlugin.DocQuantityValueNeeded = DocQuantityValueNeeded;
                    stockPlugin.StockFilter.StoreId = _editItem.ID_STORE;
                };
                stockPlugin.Show();
            }
        }

        /// <summary>
        /// Обработка события вводит количество для результатов отбора в плагине складов
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы</param>
        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            // Shows the quantity already in the document for a lot in the stock plugin, using the
            // first item of that lot; lots not in the document leave e unchanged.
            var item = _editItem.Items.FirstOrDefault(x => x.ID_LOT_FROM == e.Lot.Id);
            if (item != null)
            {
                e.SetQuantity(item.QUANTITY_FROM);
            }
        }

        /// <summary>
        /// Работа с моментом изменения позиции
        /// </summary>
        private void GridMovementItem_Action(EGridAction action)
        {
            // Adding and removing both need an editable document and a chosen store, and the sums
            // are recalculated after either.
            if (!CanModifyDocument)
            {
                return;
            }
            if (_editItem.ID_STORE == 0)
            {
                MessageBox.Show("\tНе задан склад\t\t");
                ctrlStore.Focus();
                return;
            }

            if (action == EGridAction.gaAppend)
            {
                AddItemAction(string.Empty);
            }
            else if (action == EGridAction.gaRemove)
            {
                var currencyManager = tecItems.BindingSource.CurrencyManager;
                if ((currencyManager != null) && (currencyManager.Count > 0))
                {
                    // The reserve is released before removal, while the item is still in the
                    // document; the row is then removed through the CurrencyManager's list and
                    // current position.
                    if (tecItems.BindingSource.Current is ACT_DISASSEMBLING_ITEM currentObject)
                    {
                        var reservedObjects = new List<IReserveDocItem> { currentObject };
                        _reserve.DelReserve(_editItem, reservedObjects);
                    }
                    currencyManager.List.Remove(currencyManager.Current);
                }
                tecItems.BindingSource.CurrencyManager.Refresh();
            }
            RecalcSum();
        }

        /// <summary>
        /// Выбор товара из доступных позиций документа
        /// </summary>
        /// <param name="item">Объект класса "Позиции документа"</param>
        /// <param name="searchText">строчка текста на поиск</param>
        private bool SelectGoodsFromStore(ACT_DISASSEMBLING_ITEM item, string searchText)
        {
            // Modal variant: when the plugin closes with OK it fills the item's source fields from
            // the selected stock record and returns true; otherwise it returns false and leaves
            // the item unchanged.
            StockRecord stockRecord;
            using (var stockPlugin = new StockSelectWrapper())
            {
                stockPlugin.StockFilter.StockFilterDocumentType = StockFilterDocumentType.Disassembling;
                stockPlugin.AllowQuantityDocEdit = false;
                stockPlugin.DocQuantityValueNeeded = DocQuantityValueNeeded;
                stockPlugin.StockFilter.StoreId = _editItem.ID_STORE;
                stockPlugin.StockFilter.StoreEnabled = true;

                if (!string.IsNullOrEmpty(searchText))
                {
                    stockPlugin.StockFilter.SetFilterText(QuickStockFilterType.Goods, searchText);
                }

                stockPlugin.Selected += delegate //Обработка события вложенного плагина
                {
                    StockSelectWrapper.GetStockRecord(stockPlugin.GridController.SelectedRow());
                };

                if (stockPlugin.Show() == DialogResult.OK)
                {
                    stockRecord = StockSelectWrapper.GetStockRecord(stockPlugin.GridController.SelectedRow());
                    item.ID_GOODS = stockRecord.IdGoods;
                    item.GOODS_NAME = stockRecord.Goods;
                    item.ID_LOT_FROM = stockRecord.IdLot;
                    item.LOT_FROM = stockRecord.LotName;
                    item.SCALING_RATIO_FROM = stockRecord.UnitName;
                    item.ID_SCALING_RATIO_FROM = stockRecord.IdScalingRatio;
                    item.PRICE_FROM = stockRecord.PriceSalWoVat;
                    item.PRICE_VAT_FROM = stockRecord.PriceSal;
                    item.Accessible = stockRecord.Accessible;
                    item.QUANTITY_FROM = (int)stockRecord.Accessible;
                    return true;
                }
            }
            return false;
        }

        private void txtDocumentBase_CloseButtonClick(object sender, EventArgs e)
        {
            // Acts only when the local base id is set; a link that has only a global id stays in
            // place.
            if (_editItem.ID_DOCUMENT_BASE != 0)
            {
                _editItem.ID_DOCUMENT_BASE = 0;
                _editItem.BASE_DOCUMENT_GUID = Guid.Empty;
                _editItem.ID_TABLE_DATA_BASE = 0;
                _editItem.BASE_DOCUMENT_NAME = string.Empty;
                txtDocumentBase.Text = string.Empty;
            }
        }

        private void txtDocumentBase_SelectButtonClick(object sender, EventArgs e)
        {
            // Base documents are filtered by store, so a store must be chosen first.
            if (_editItem.ID_STORE == 0)
            {
                MessageBox.Show(@"Не задан склад");
                ctrlStore.Focus();
                return;
            }

            GetBaseDoc();
        }

        private bool GetBaseDoc()
        {
            // Replaces the items with those of a processed invoice or movement. It confirms when
            // items exist, asks for the type, and opens the matching plugin filtered to processed
            // documents of the current store. Then it checks that the chosen document's store
            // matches, clears the items and loads new ones from the business layer. It returns
            // true only after the items are loaded.
            var cm = tecItems.BindingSource.CurrencyManager;
            if ((cm.Count > 0) && (MessageBox.Show("После выбора документа-основания имеющиеся позиции документа будут очищены!" + "\r\n" + "Вместо них будут добавлены позиции из выбранного документа." + "\r\n" + "Продолжить?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes))
            {
                return false;
            }

            var name = new StringBuilder(string.Empty);
            var baseDocType = EBaseDocumentType.Invoice;
            using (var typeSelectForm = new DocumentTypeSelectForm())
            {
                if (typeSelectForm.ShowDialog() == DialogResult.OK)
                {
                    baseDocType = typeSelectForm.BaseDocType;
                }
                else
                {
                    return false;
                }
            }

            PluginFormView plugin;
            switch (baseDocType)
            {
                case EBaseDocumentType.Invoice:
                    plugin = AppManager.GetPluginView("INVOICE");
                    // Example: with ID_STORE 5 the filter becomes I.DOCUMENT_STATE='PROC' AND
                    // I.ID_STORE=5; without a store only the state condition remains. For
                    // movements the store test is on ID_STORE_TO.
                    plugin.Grid().SetParameterValue("@ADV_FILTER", string.Format("I.DOCUMENT_STATE='PROC'{0}", _editItem.ID_STORE > 0 ? string.Format(" AND I.ID_STORE={0}", _editItem.ID_STORE) : string.Empty));
                    break;
                case EBaseDocumentType.Movement:
                    plugin = AppManager.GetPluginView("Movement");
                    plugin.Grid().SetParameterValue("@ADV_FILTER", string.Format("TAB.DOCUMENT_STATE='PROC'{0}", _editItem.ID_STORE > 0 ? string.Format(" AND TAB.ID_STORE_TO={0}", _editItem.ID_STORE) : string.Empty));
                    break;
                default:
                    return false;
            }

            plugin.SelectMode = ESelectMode.smSingle;
            plugin.ShowDialog();

            if (!plugin.SelectResult)
            {
                return false;
            }

            var dataRow = plugin.Grid().SelectedRow();

            Guid baseDocGlobalGuid;
            long idStore;
            switch (baseDocType)
            {
                case EBaseDocumentType.Invoice:
                    baseDocGlobalGuid = dataRow.GetGuid("ID_INVOICE_GLOBAL");
                    idStore = dataRow.GetLong("ID_STORE");
                    name.Append("Приходная накладная");
                    _editItem.ID_DOCUMENT_BASE = dataRow.GetLong("ID_INVOICE");
                    _editItem.BASE_DOCUMENT_GUID = baseDocGlobalGuid;
                    // Invoice links store table id 2 in ID_TABLE_DATA_BASE and movement links
                    // store 8, together with the local and global ids.
                    _editItem.ID_TABLE_DATA_BASE = 2;
                    name.AppendFormat(": {0} ({1})", dataRow["MNEMOCODE"], ((DateTime)dataRow["DOCUMENT_DATE"]).ToString("dd.MM.yyyy"));
                    break;
                case EBaseDocumentType.Movement:
                    baseDocGlobalGuid = (Guid)dataRow["ID_MOVEMENT_GLOBAL"];
                    idStore = (long)dataRow["ID_STORE_TO"];
                    name.Append("Перемещение");
                    _editItem.ID_DOCUMENT_BASE = (long)dataRow["ID_MOVEMENT"];
                    _editItem.BASE_DOCUMENT_GUID = (Guid)dataRow["ID_MOVEMENT_GLOBAL"];
                    _editItem.ID_TABLE_DATA_BASE = 8;
                    name.AppendFormat(": {0} ({1})", dataRow["MNEMOCODE"], ((DateTime)dataRow["DATE"]).ToString("dd.MM.yyyy"));
                    break;
                default:
                    baseDocGlobalGuid = Guid.Empty;
                    idStore = 0;
                    break;
            }

            // A mismatch undoes the link fields set above and returns before any items are
            // cleared.
            if (_editItem.ID_STORE != idStore)
            {
                Logger.ShowInfo("Выбранный документ проводился по другому складу.\nИзмените склад или выберите новый документ-основание.");
                _editItem.ID_DOCUMENT_BASE = 0;
                _editItem.BASE_DOCUMENT_GUID = Guid.Empty;
                _editItem.ID_TABLE_DATA_BASE = 0;
                _editItem.BASE_DOCUMENT_NAME = string.Empty;
                txtDocumentBase.Text = string.Empty;
                return false;
            }

            _editItem.BASE_DOCUMENT_NAME = name.ToString();
            txtDocumentBase.Text = _editItem.BASE_DOCUMENT_NAME;
            // Clearing first releases the reserves of the old items, and then the base document's
            // items are loaded into _editItem.
            ClearItems();
            _actDisBl.GetItemsByBaseDoc(_editItem, baseDocGlobalGuid);

            foreach (var item in _editItem.Items)
            {
                // Each loaded item gets rounded target prices and a reserve; here the UpdReserve
                // result is not written to Accessible.
                calculationHelper.RountPriceTo(item, _scalingRatioBl, _actDisBl);
                _reserve.UpdReserve(_editItem, item);
            }

            ActiveControl = tecItems;
            tecItems.Focus();
            tecItems.BindingSource.CurrencyManager.Refresh();
            RecalcSum();
            // Called with null arguments to reapply the current view mode to the newly loaded
            // list.
            RadioButtonViewCheckedChanged(null, null);
            return true;
        }

        public IList FillUnitNameCombo(long goodsid)
        {
            return _actDisBl.GetScalingRatiosByGoodsID(goodsid);
        }

        private void txtMnemocode_KeyDown(object sender, KeyEventArgs e)
        {
            // Up goes back to the date. Down goes to the grid and selects its first row when the
            // base-document field is disabled, and to that field otherwise.
            switch (e.KeyData)
            {
                case Keys.Down:
                    if (!txtDocumentBase.Enabled)
                    {
                        ActiveControl = tecItems;
                        tecItems.Select();
                        tecItems.DataGridView.Focus();
                        if (tecItems.DataGridView.Rows.Count > 0)
                        {
                            tecItems.DataGridView.Rows[0].Selected = true;
                        }
                    }
                    else
                    {
                        ActiveControl = txtDocumentBase;
                    }
                    break;
                case Keys.Up:
                    ActiveControl = dtpDocDate;
                    break;
            }
        }

        private void txtDocumentBase_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Down:
                    ActiveControl = tecItems;
                    tecItems.Select();
                    if (tecItems.DataGridView.Rows.Count > 0)
                    {
                        tecItems.DataGridView.Focus();
                        tecItems.DataGridView.Rows[0].Selected = true;
                    }
                    break;
                case Keys.Up:
                    ActiveControl = txtMnemocode;
                    break;
            }
        }

        private void FrmDisassemblingNew_Load(object sender, EventArgs e)
        {
            SetControlsState();
            // The KIZ presenter is attached to the search panel here, bound to the items grid.
            searchPanel.KizPresenter = new ActDisassemblingKizPresenter(tecItems);
        }

        /// <summary>
        /// Очистка позиций в документе
        /// </summary>
        private void ClearItems()
        {
            // Reserves for every item are released before the list is emptied, so none remain for
            // removed rows.
            _reserve.DelReserve(_editItem, _editItem.Items.Cast<IReserveDocItem>().ToList());
            _editItem.Items.Clear();
            tecItems.BindingSource.CurrencyManager.Refresh();
        }

        /// <summary>
        /// Moving away from a set store is refused for a robot store, and when items exist it needs
        /// confirmation; declining reloads the old store. In every path the last line copies
        /// ctrlStore.Store.Id into ID_STORE.
        /// </summary>
        private void ctrlStore_idStoreChanged(object sender, EventArgs e)
        {
            //если при редактировании документа поменяли склад, 
            //нужно очистить все позиции, для этого сначала спросим подтверждение

            if (ctrlStore.Store.Id != _editItem.ID_STORE && _editItem.ID_STORE > 0)
            {
                if (RobotManager.Instance.IsStockRobot(ctrlStore.Store.Id))
                {
                    Logger.ShowInfo("Нельзя проводить разукомплектацию на складе робота");
                    ctrlStore.LoadByStoreId(_editItem.ID_STORE);
                }
                else
                {
                    if (tecItems.DataGridView.RowCount > 0)
                    {
                        var result = DialogResult.None;
                        // Either OK or Yes counts as consent.
                        result = Logger.Ask("При изменении склада будут потеряны позиции документа.\nПродолжить выполнение команды?");
                        if (result == DialogResult.OK || result == DialogResult.Yes)
                        {
                            ClearDocumentBase();
                            ClearItems();
                        }
                        else
                        {
                            ctrlStore.LoadByStoreId(_editItem.ID_STORE);
                        }
                    }
                }
            }

            _editItem.ID_STORE = ctrlStore.Store.Id;
        }

        private bool TryLock(Guid rowGuid)
        {
            // Loops until the lock is taken. Choosing unlock clears the existing lock and retries,
            // exit throws OperationCanceledException, and any other choice returns false so the
            // form opens read-only.
            var locker = new MetaBindableLock("ACT_DIS", rowGuid);
            while (true)
            {
                try
                {
                    locker.Lock();
                    break;
                }
                catch (LockException lockException)
                {
                    var unlockOption = UnlockForm.Show(lockException);
                    if (unlockOption == UnlockOption.unlock)
                    {
                        Unlock(rowGuid);
                    }
                    else if (unlockOption == UnlockOption.exit)
                    {
                        throw new OperationCanceledException();
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void Unlock(Guid rowGuid)
        {
            // Uses the same ACT_DIS key as TryLock; Save calls this after each successful write.
            var locker = new MetaBindableLock("ACT_DIS", rowGuid);
            locker.Unlock();
        }

        private void dtpDocDate_ValueChanged(object sender, EventArgs e)
        {
            // Keeps DATE in step with the control at once and repaints the grid.
            _editItem.DATE = dtpDocDate.Value;
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Глобальный валидатор формы
        /// </summary>
        private ActDisassemblingValidator _validator;

        private void FrmDisassemblingNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Change monitoring is notified before the reserve feature; both receive the read-only
            // flag and the closing arguments.
            mcf.EditingFormClosing(_editItem, !CanModifyDocument, (Form)sender, e);
            _reserve.EditingFormClosing(_editItem, !CanModifyDocument, (Form)sender, e);
        }

        void ucGosContract_BeforePluginShow(object sender, GosContractsBeforePluginShowCancelEventArgs e)
        {
            // Filters the contract picker by the current document date.
            ucGosContract.Filter.DocDate = dtpDocDate.Value;
        }

        void ucGosContract_ValueChanged(object sender, EventArgs e)
        {
            _editItem.ID_GOS_CONTRACT = ucGosContract.Guid;
            // Stores the new contract and reruns Object2Control, so the controls and the item
            // validation callback use it.
            Object2Control();
        }

        private void _RefreshTargetProgram()
        {
            // Shows the program name of the contract's task program, or clears the box when there
            // is no contract or program id.
            if (ucGosContract.Contract != null && ucGosContract.Contract.ID_TASK_PROGRAM != Guid.Empty)
            {
                TASK_PROGRAM_BL taskprogramBl = new TASK_PROGRAM_BL();
                TASK_PROGRAM task = taskprogramBl.Load(ucGosContract.Contract.ID_TASK_PROGRAM, false);
                TargetProgramText.Text = task.PROGRAM_NAME;
            }
            else
            {
                TargetProgramText.Text = String.Empty;
            }
        }

        public object GetObject()
        {
            return _editItem;
        }

        Control IKizView<ACT_DISASSEMBLING_ITEM>.BarcodeView
        {
            get { return searchPanel.BarcodeControl; }
        }

        IList<ACT_DISASSEMBLING_ITEM> IKizView<ACT_DISASSEMBLING_ITEM>.Items
        {
            // Each access wraps the document's items in a new KizBoxList.
            get { return new KizBoxList<ACT_DISASSEMBLING_ITEM>(EditItem.Items); }
        }

        TableEditorControl IKizView<ACT_DISASSEMBLING_ITEM>.ItemsView
        {
            get { return tecItems; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the search panel is mid-scan no command key is handled here.
            if (searchPanel.IsScanned)
            {
                return false;
            }

            // The test masks F6's bits, so a combination such as Ctrl+F6 also opens KIZ input.
            if ((keyData & Keys.F6) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region IBaseFormMethods

        public string DocumentType => "Акт разукомплектации";

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ValidateObject();
        }

        public void SetControlsState(bool canModify)
        {
            // Applies the same enabling rules as the parameterless SetControlsState, driven by the
            // argument and leaving the search panel's KIZ flag alone.
            dtpDocDate.Enabled = canModify;
            txtMnemocode.Enabled = canModify;
            ctrlStore.Enabled = canModify;
            memoComment.Enabled = canModify;
            txtDocumentBase.Enabled = canModify;
            chkNewBarcode.Enabled = canModify;

            buttonPrev.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController) && _editMode == EEditMode.emEditing && !_gridController.IsFirstItem;
            buttonNext.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController) && _editMode == EEditMode.emEditing && !_gridController.IsLastItem;
            buttonOK.Enabled = canModify;
            buttonSave.Enabled = canModify;

            ucGosContract.Enabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            Control2Object();
        }

        public void Object2Control(IBusinessObject editObject)
        {
            Object2Control();
        }

        #endregion

        private void RadioButtonViewCheckedChanged(object sender, EventArgs e)
        {
            // Keeps exactly one view option checked, falling back to items when none is, then
            // rebinds the grid with the matching list mode. Handlers are detached so clearing the
            // other buttons does not re-enter, and the finally block reattaches them even on
            // error.
            radioButtonItems.CheckedChanged -= RadioButtonViewCheckedChanged;
            radioButtonBoxes.CheckedChanged -= RadioButtonViewCheckedChanged;
            radioButtonAll.CheckedChanged -= RadioButtonViewCheckedChanged;

            try
            {
                if (!radioButtonItems.Checked && !radioButtonBoxes.Checked && !radioButtonAll.Checked)
                {
                    radioButtonItems.Checked = true;
                }

                if (radioButtonItems.Checked)
                {
                    radioButtonBoxes.Checked = radioButtonAll.Checked = false;
                }

                if (radioButtonBoxes.Checked)
                {
                    radioButtonItems.Checked = radioButtonAll.Checked = false;
                }

                if (radioButtonAll.Checked)
                {
                    radioButtonBoxes.Checked = radioButtonItems.Checked = false;
                }

                // The data source is cleared before Mode changes and set again afterwards, so the
                // grid rebuilds from the filtered list.
                tecItems.DataSource = null;
                _editItem.Items.Mode = radioButtonItems.Checked ? EKizBoxListMode.OnlyItems : radioButtonBoxes.Checked ? EKizBoxListMode.OnlyBoxes : EKizBoxListMode.ItemsAndBoxes;

                tecItems.DataSource = _editItem.Items;
                tecItems.BindingSource.CurrencyManager.Refresh();
                tecItems.DataGridView.Refresh();
            }
            finally
            {
                radioButtonItems.CheckedChanged += RadioButtonViewCheckedChanged;
                radioButtonBoxes.CheckedChanged += RadioButtonViewCheckedChanged;
                radioButtonAll.CheckedChanged += RadioButtonViewCheckedChanged;
            }
        }

        private void CheckButtonKizUnpackCheckedChanged(object sender, EventArgs e)
        {
            _editItem.IS_KIZ_UNPACK_RECURSIVE = chkKizUnpack.Checked;
        }

        /// <summary>
        /// Connects the shared add-items logic to this form: recalculation goes to RecalcSum, and
        /// editing a single item goes to the position dialog through OnDoubleClick.
        /// </summary>
        private class AddItemsHelperActDisassembling : AddItemsHelperActDisassemblingBase
        {
            private readonly FrmDisassemblingNew _form;

            public AddItemsHelperActDisassembling(FrmDisassemblingNew form, ValuesChangedEventArgs args) : base(args) => _form = form;

            protected override void CalculateItem(ACT_DISASSEMBLING_ITEM editingItem, ACT_DISASSEMBLING_ITEM newItem, EEditMode itemEditMode)
            {
                _form.RecalcSum();
            }

            public override bool EditSingleItem(ACT_DISASSEMBLING_ITEM editingItem, ACT_DISASSEMBLING_ITEM newItem, EEditMode itemEditMode)
            {
                return _form.OnDoubleClick(editingItem, itemEditMode);
            }
        }
    }
}
