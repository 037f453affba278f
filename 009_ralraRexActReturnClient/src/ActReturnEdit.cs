/*
 * Edits one return-to-supplier act (ActReturnToContractor) held in EditItem. Initialize loads it
 * through _bl, decides from its state and a row lock whether it may be changed, fills the controls
 * and only then attaches the change handlers, so that filling the form never writes back into the
 * document. Each control handler copies its value into EditItem and calls RefreshForm, whose Set*
 * helpers detach that same handler while writing, which stops handlers from re-entering each
 * other. Items arrive from the search panel, a base document or the defect journal; all go through
 * AddItems, and RecalcSum then updates the totals. Saving runs UpdateEditObject, validation and
 * _bl.SaveDocument, then the store, reserve and lock steps; mcf, olf, srf and _reserve are single
 * instances shared by loading, saving and closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.Controls.Windows;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.MetaGe;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using System.Collections.Generic;
using GoodsFoundSource = ralraRex.Dictionary.Client.Controls.GoodsFoundSource;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Акт о возврате товаров поставщику
    /// </summary>
    public partial class ActReturnEdit : DocumentBase, IObject, IKizView<ActReturnToContractorItem>
    {
        /// <summary>
        /// Используем этот класс вместо менеджера объектов в ObjectController.
        /// Таким образом, экземпляр объекта должен быть один для всех операций,
        /// связанных с отслеживанием изменений, что гарантирует работу слежения.
        /// </summary>
        private readonly ReturnToContractorMonitorChangesFeature mcf = new ReturnToContractorMonitorChangesFeature();

        /// <summary>
        /// Как и для монитора, экземпляр типа OLF будет один
        /// </summary>
        private readonly OptimisticLockDocumentFeatureReturnToContractor olf = new OptimisticLockDocumentFeatureReturnToContractor();

        /// <summary>
        /// Как и для монитора, экземпляр типа _reserve будет один
        /// </summary>
        private readonly DocumentReserveFeature _reserve;

        /// <summary>
        /// Business layer for this document: loads and saves it, builds items from lots and loads
        /// items from base documents.
        /// </summary>
        private readonly ACT_RETURN_TO_CONTRACTOR_BL _bl = new ACT_RETURN_TO_CONTRACTOR_BL();
        /// <summary>
        /// Used only in FillItem, to look up the VAT of a lot whose item arrives with VAT_SUP equal
        /// to zero.
        /// </summary>
        private readonly VatFinder _vatFinder = new VatFinder();

        /// <summary>
        /// Backing field of CanModifyDocument; it starts as true, and each Initialize overwrites it
        /// with the result of the state and lock checks.
        /// </summary>
        private bool isSave = true;

        /// <summary>
        /// Mode given to the latest Initialize call; it decides the Prev/Next buttons and is passed
        /// to the store, reserve, monitor and lock features.
        /// </summary>
        private EEditMode _editMode;
        /// <summary>
        /// Created on first use by the GosContractDocValidator property and reused for every item
        /// check in ValidateItem.
        /// </summary>
        private GosContractDocValidator _gosContractDocValidator;
        /// <summary>
        /// List controller of the journal that opened the form; it may be null or belong to a
        /// closed plugin form, so every use is guarded by
        /// GridController.IsNullOrPluginFormDisposed.
        /// </summary>
        private GridController _gridController;
        /// <summary>
        /// Gets the document after load and after save (AfterLoad, AfterSave); its overrides at the
        /// end of the class read and write ID_STORE.
        /// </summary>
        private readonly StoreReminderFeatureReturnToContractor srf = new StoreReminderFeatureReturnToContractor();
        /// <summary>
        /// Cached value of the system option; null until IsIncomingNumberRequired first reads it,
        /// then kept for the life of the form.
        /// </summary>
        private bool? _isIncomingNumberRequired;
        /// <summary>
        /// Runs item validation (ValidateItem) and whole-document validation (IsDocumentValid)
        /// against the selected contracts.
        /// </summary>
        private readonly Process _processAction;
        /// <summary>
        /// Logging context handed to _bl.SaveDocument; the navigation and Save buttons reinitialize
        /// with null, so later saves from this form get null.
        /// </summary>
        private string _xmlLoggerContext;
        /// <summary>
        /// Read from a system option at the end of Initialize; SetControlsState uses it to freeze
        /// filled supplier and contract selectors once a base document is set.
        /// </summary>
        private bool isLimitingChoiceOfContractors;
        /// <summary>
        /// Raises item quantities for scanned marking codes in searchPanel_ValuesChanged; it works
        /// on the grid and items exposed through IKizView.
        /// </summary>
        private readonly KizController<ActReturnToContractorItem> _kizController;

        public ActReturnEdit()
        {
            // The document exists only after Initialize; until then handlers that read EditItem
            // must not run, which is why Initialize attaches them last.
            EditItem = null;

            InitializeComponent();
            // The controller takes this form as its IKizView, so it is created after the controls
            // exist, since the view returns searchPanel and tecItems.
            _kizController = new KizController<ActReturnToContractorItem>(this);

            _processAction = new Process();

            // Grid-only key handling: Up on the first row returns to the search panel, Tab jumps
            // to OK.
            tecItems.DataGridView.KeyDown += tecItems_KeyDown;

            tecItems.DataGridView.SelectionChanged += OnGridSelectionChanged;
            tecItems.DataGridView.CellFormatting += OnCellFormatting;

            // Only the second assignment decides where focus starts, on dateCreated.
            ActiveControl = txtDocumentNumber;
            ActiveControl = dateCreated;
            // Задание ActiveControl вызывает событие EndEdit на элементе управления TableEditor'а.


            _reserve = new DocumentReserveFeature();

            // The base-document selector offers just invoices and provider protocols; LoadItems
            // and txtNameDocumentBase_ValueChanged handle exactly these two types.
            txtNameDocumentBase.DocumentTypes = new[]
            {
                BaseDocumentType.Invoice,
                BaseDocumentType.ProviderProtocol,
            };

            // Binds the print button to this document type; buttonPrint_ActionExcecuting then
            // blocks printing of any row whose number differs from the one shown in the form.
            buttonPrint.Mnemocode = "ActReturnToContractor";
            buttonPrint.ActionsMnemocode = "PRINT";
            searchPanel.IdTable = 3;
            // BeforePluginShow configures the stock filter for this document, and ValuesChanged
            // turns the chosen lots into items.
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
        }

        /// <summary>
        /// Single flag that gates every edit: handlers return early or set Cancel when it is false,
        /// and SetControlsState disables the editing controls.
        /// </summary>
        private bool CanModifyDocument
        {
            get { return isSave; }
            set { isSave = value; }
        }

        /// <summary>
        /// Replaced on every Initialize, including Prev/Next/Save, so handlers must read it each
        /// time and not keep a copy.
        /// </summary>
        public ActReturnToContractor EditItem { get; private set; }

        /// <summary>
        /// Lazily created so the validator is built only when the first item is validated.
        /// </summary>
        private GosContractDocValidator GosContractDocValidator
        {
            get { return _gosContractDocValidator ?? (_gosContractDocValidator = new GosContractDocValidator()); }
        }

        /// <summary>
        /// The option counts as on only when its lower-cased value equals "да"; any other text
        /// turns the incoming-number check in CheckItemsByInvoiceSupplierNumber off.
        /// </summary>
        public bool IsIncomingNumberRequired
        {
            get
            {
                if (!_isIncomingNumberRequired.HasValue)
                {
                    string isIncomingNumberRequired = SysOption.GetValue("IS_INCOMING_NUMBER_REQUIRED");
                    _isIncomingNumberRequired = isIncomingNumberRequired.ToLower() == "да";
                }
                return _isIncomingNumberRequired.Value;
            }
        }

        /// <summary>
        /// Applies the weight display style to the quantity and remaining-quantity columns of each
        /// row, driven by the item's IS_WEIGHT flag.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var item = tecItems.BindingSource[e.RowIndex] as ActReturnToContractorItem;

            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REM", item.IS_WEIGHT, sender, e);
        }

        /// <summary>
        /// Edit and Delete depend on whether a row is current, so menu availability is recomputed
        /// on every selection change.
        /// </summary>
        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateContextMenuEnabled();
        }

        /// <summary>
        /// Names the part of EditItem that has just changed, so RefreshForm pushes only that part
        /// back into the controls.
        /// </summary>
        private enum DocumentChanged
        {
            StoreChanged,
            ContractorChanged,
            ContractChanged,
            BaseDocChanged,
            ItemsAdded,
            ItemsRemoved,
            ItemChanged,
            DateChanged,
            FixInvoiceNumChanged,
            FixInvoiceDateChanged,
            FixOfFixInvoiceNumChanged,
            FixOfFixInvoiceDateChanged,
            IncomingNumberChanged
        }

        /// <summary>
        /// Model-to-view step called after EditItem is changed in code. Field cases write the new
        /// value into their control through a Set* helper that suppresses the control's handler;
        /// item cases rebind the grid and recompute totals. Any value outside the enum throws, and
        /// the grid is repainted after every case.
        /// </summary>
        private void RefreshForm(DocumentChanged changed)
        {
            switch (changed)
            {
                case DocumentChanged.StoreChanged:
                    SetStore(EditItem.ID_STORE);
                    break;
                case DocumentChanged.ContractorChanged:
                    SetSupplier(EditItem.ID_CONTRACTOR_TO);
                    break;
                case DocumentChanged.ContractChanged:
                    SetContract(EditItem.ID_CONTRACTS_GLOBAL);
                    break;
                case DocumentChanged.BaseDocChanged:
                    // A base-document change re-evaluates control state as well, since in limiting
                    // mode a set base document disables filled supplier and contract selectors.
                    SetBaseDoc(EditItem.ID_DOCUMENT_BASE,
                               EditItem.ID_DOCUMENT_BASE_GLOBAL,
                               EditItem.BASE_DOCUMENT_NAME);
                    SetControlsState();
                    break;
                case DocumentChanged.ItemsAdded:
                    // ResetBindings re-reads the whole list, needed after adding or removing
                    // items; a single edited item only needs ResetCurrentItem.
                    tecItems.BindingSource.ResetBindings(false);
                    SetControlsState();
                    RecalcSum(); // При добавлении в грид элементов таблицы перерасчитываем суммы документа
                    break;
                case DocumentChanged.ItemsRemoved:
                    tecItems.BindingSource.ResetBindings(false);
                    UpdateContextMenuEnabled();
                    RecalcSum(); // При удалении из грида элементов таблицы перерасчитываем суммы документа
                    break;

                case DocumentChanged.ItemChanged:
                    tecItems.BindingSource.ResetCurrentItem();
                    UpdateContextMenuEnabled();
                    RecalcSum(); // При изменении в гриде элементов таблицы перерасчитываем суммы документа
                    break;
                case DocumentChanged.DateChanged:
                    SetDate(EditItem.DATE);
                    break;
                case DocumentChanged.FixInvoiceNumChanged:
                    SetFixInvoiceNum(EditItem.FIX_INVOICE_NUM);
                    break;
                case DocumentChanged.FixInvoiceDateChanged:
                    SetFixInvoiceDate(EditItem.FIX_INVOICE_DATE);
                    break;
                case DocumentChanged.FixOfFixInvoiceNumChanged:
                    SetFixOfFixInvoiceNum(EditItem.FIX_OF_FIX_INVOICE_NUM);
                    break;
                case DocumentChanged.FixOfFixInvoiceDateChanged:
                    SetFixOfFixInvoiceDate(EditItem.FIX_OF_FIX_INVOICE_DATE);
                    break;
                case DocumentChanged.IncomingNumberChanged:
                    SetIncomingNumber(EditItem.INCOMING_NUMBER);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("changed");
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// tbIncomingNumber has no change handler in this form, so nothing is detached; its text
        /// reaches EditItem in UpdateEditObject.
        /// </summary>
        private void SetIncomingNumber(string p)
        {
            tbIncomingNumber.Text = p;
        }

        /// <summary>
        /// The handler is detached because txtNameDocumentBase_ValueChanged loads the base
        /// document's items and would add them to the document again; the id, global id and name
        /// are shown with an empty third field.
        /// </summary>
        private void SetBaseDoc(long baseDocId, Guid baseDocIdGlobal, string baseDocumentName)
        {
            txtNameDocumentBase.ValueChanged -= txtNameDocumentBase_ValueChanged;
            txtNameDocumentBase.SetValue(new DataRowItem(baseDocId, baseDocIdGlobal, string.Empty, baseDocumentName));
            txtNameDocumentBase.ValueChanged += txtNameDocumentBase_ValueChanged;
        }

        /// <summary>
        /// Without detaching, dateCreated_ValueChanged would write the date back and call
        /// RefreshForm(DateChanged), which calls this method again.
        /// </summary>
        private void SetDate(DateTime date)
        {
            dateCreated.ValueChanged -= dateCreated_ValueChanged;
            dateCreated.Value = date;
            dateCreated.ValueChanged += dateCreated_ValueChanged;
        }

        /// <summary>
        /// Same detach-write-reattach pattern; an empty Guid clears the contract selector.
        /// </summary>
        private void SetContract(Guid idContractsGlobal)
        {
            contractSelector.ValueChanged -= contractsSelector_ValueChanged;
            contractSelector.Guid = idContractsGlobal;
            contractSelector.ValueChanged += contractsSelector_ValueChanged;
        }

        /// <summary>
        /// Supplier and payer controls get the same contractor; the handler is detached because
        /// OnCtrlContractorValueChanged itself ends in RefreshForm(ContractorChanged), which calls
        /// this method.
        /// </summary>
        private void SetSupplier(long idContractorTo)
        {
            ctrlContractorTo.OnValueChanged -= OnCtrlContractorValueChanged;
            ctrlContractorTo.IdContractor = idContractorTo;
            ucPayer.IdContractor = idContractorTo;
            ctrlContractorTo.OnValueChanged += OnCtrlContractorValueChanged;
        }

        private void SetStore(long idStore)
        {
            ctrlContractorFrom.ValueChanged -= CtrlContractorFrom_ValueChanged;
            // The store-and-contractor control resolves its display from the store id alone; 0
            // comes from a cleared selection.
            ctrlContractorFrom.LoadByStoreId(idStore);
            ctrlContractorFrom.ValueChanged += CtrlContractorFrom_ValueChanged;
        }

        /// <summary>
        /// Same detach-write-reattach pattern as SetDate, for the correction invoice number.
        /// </summary>
        private void SetFixInvoiceNum(string locFIX_INVOICE_NUM)
        {
            txtFixInvoiceNum.TextChanged -= txtFixInvoiceNum_TextChanged;
            txtFixInvoiceNum.Text = locFIX_INVOICE_NUM;
            txtFixInvoiceNum.TextChanged += txtFixInvoiceNum_TextChanged;
        }

        /// <summary>
        /// Same pattern for the correction invoice date.
        /// </summary>
        private void SetFixInvoiceDate(DateTime locFIX_INVOICE_DATE)
        {
            dateFixInvoiceDate.ValueChanged -= dateFixInvoiceDate_ValueChanged;
            dateFixInvoiceDate.Value = locFIX_INVOICE_DATE;
            dateFixInvoiceDate.ValueChanged += dateFixInvoiceDate_ValueChanged;
        }

        /// <summary>
        /// Same pattern for the number of the corrected correction invoice.
        /// </summary>
        private void SetFixOfFixInvoiceNum(string locFIX_OF_FIX_INVOICE_NUM)
        {
            txtFixOfFixInvoiceNum.TextChanged -= txtFixOfFixInvoiceNum_TextChanged;
            txtFixOfFixInvoiceNum.Text = locFIX_OF_FIX_INVOICE_NUM;
            txtFixOfFixInvoiceNum.TextChanged += txtFixOfFixInvoiceNum_TextChanged;
        }

        /// <summary>
        /// Same pattern for the date of the corrected correction invoice.
        /// </summary>
        private void SetFixOfFixInvoiceDate(DateTime locFIX_OF_FIX_INVOICE_DATE)
        {
            dateFixOfFixInvoiceDate.ValueChanged -= dateFixOfFixInvoiceDate_ValueChanged;
            dateFixOfFixInvoiceDate.Value = locFIX_OF_FIX_INVOICE_DATE;
            dateFixOfFixInvoiceDate.ValueChanged += dateFixOfFixInvoiceDate_ValueChanged;
        }

        /// <summary>
        /// Because ucGosContract_ValueChanged is suppressed here, the target program text is
        /// refreshed directly while the handler is detached.
        /// </summary>
        private void SetGosContract(Guid gosContractGuid)
        {
            ucGosContract.ValueChanged -= ucGosContract_ValueChanged;
            ucGosContract.Guid = gosContractGuid;
            _RefreshTargetProgram();
            ucGosContract.ValueChanged += ucGosContract_ValueChanged;
        }
        /// <summary>
        /// The description box is usable only for ReturnReason.Other; UpdateEditObject applies the
        /// same rule and stores null as the description for every other reason.
        /// </summary>
        private void SetReturnReasonDescriptionEnabled()
        {
            var reason = GetCurrentReturnReason();
            lblDescription.Enabled = txtDescription.Enabled =
                reason == ReturnReason.Other;
        }

        /// <summary>
        /// The chosen supplier also becomes the payer. A contract that belongs to another
        /// contractor is dropped, and when no contract remains a default one is asked for; e.g.
        /// switching supplier from A to B while A's contract is selected clears it, then requests
        /// B's default for the document date and store.
        /// </summary>
        private void OnCtrlContractorValueChanged(object sender, EventArgs e)
        {
            // выбран поставщик
            EditItem.ID_CONTRACTOR_TO = ctrlContractorTo.IdContractor;
            EditItem.ID_PAYER = ctrlContractorTo.IdContractor;
            RefreshForm(DocumentChanged.ContractorChanged);

            if ((EditItem.ID_CONTRACTOR_TO > 0) && (EditItem.ID_CONTRACTS_GLOBAL != Guid.Empty))
            {
                if (contractSelector.Contract.ID_CONTRACTOR != EditItem.ID_CONTRACTOR_TO)
                {
                    EditItem.ID_CONTRACTS_GLOBAL = Guid.Empty;
                    RefreshForm(DocumentChanged.ContractChanged);
                }
            }

            if ((EditItem.ID_CONTRACTOR_TO > 0) && (EditItem.ID_CONTRACTS_GLOBAL == Guid.Empty))
            {
                // The default contract is looked up with the same supplier, date, type and store
                // that contractsSelector_BeforePluginShow passes to the contract list.
                ContractsBeforePluginShowCancelEventArgs cancelEventArgs = // установим значения по умолчанию
                    new ContractsBeforePluginShowCancelEventArgs();
                cancelEventArgs.IdSupplier = EditItem.ID_CONTRACTOR_TO;
                cancelEventArgs.DocDate = EditItem.DATE;
                cancelEventArgs.DocumentType = ContractsDocumentType.ReturnToContractor;
                cancelEventArgs.IdStore = EditItem.ID_STORE;

                EditItem.ID_CONTRACTS_GLOBAL = contractSelector.GetDefaultContract(cancelEventArgs);
                RefreshForm(DocumentChanged.ContractChanged);
            }

        }

        /// <summary>
        /// Base handling runs first; then Escape closes, Ctrl+Enter saves and closes, and Insert
        /// without modifiers opens lot selection through OnAddItem.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
                DoActionEscape();

            if (e.KeyCode == Keys.Enter && e.Control)
                DoActionAccept();

            if (e.KeyCode == Keys.Insert && !e.Control && !e.Shift && !e.Alt)
            {
                OnAddItem(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The optimistic-lock feature checks the object before validation; IsDocumentValid calls
        /// this as its first step.
        /// </summary>
        private void BeforeValidate(ActReturnToContractor editObject)
        {
            olf.BeforeValidate(editObject, _editMode);
        }

        /// <summary>
        /// Only warns and never stops the save. It counts the four correction fields that are
        /// null/empty or DateTime.MinValue and picks a singular or plural heading; e.g. a missing
        /// correction number and date give a count of 2 and one plural message listing both.
        /// </summary>
        private void InformUserBeforeSave()
        {
            int numberOfEmptyFields = 0;
            StringBuilder message = new StringBuilder();

            if (string.IsNullOrEmpty(EditItem.FIX_INVOICE_NUM))
            {
                numberOfEmptyFields++;
                message.Append("- Номер корректировочной счет-фактуры\n");
            }

            if (EditItem.FIX_INVOICE_DATE == DateTime.MinValue)
            {
                numberOfEmptyFields++;
                message.Append("- Дата корректировочной счет-фактуры\n");
            }

            if (string.IsNullOrEmpty(EditItem.FIX_OF_FIX_INVOICE_NUM))
            {
                numberOfEmptyFields++;
                message.Append("- Номер исправления корректировочной счет-фактуры\n");
            }

            if (EditItem.FIX_OF_FIX_INVOICE_DATE == DateTime.MinValue)
            {
                numberOfEmptyFields++;
                message.Append("- Дата исправления корректировочной счет-фактуры\n");
            }

            if (numberOfEmptyFields == 1)
            {
                message.Insert(0, "На вкладке: Корректировка не заполнено поле:\n\n");
                MessageBox.Show(message.ToString(), "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (numberOfEmptyFields > 1)
            {
                message.Insert(0, "На вкладке: Корректировка не заполнены поля:\n\n");
                MessageBox.Show(message.ToString(), "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true without saving for a read-only document, so OK and navigation still go on.
        /// Otherwise the order matters: controls are copied into EditItem first, so the warning and
        /// validation see current values; false is returned only when validation fails.
        /// </summary>
        private bool DoActionSave()
        {
            if (!CanModifyDocument)
                return true; // просто не сохраняем

            UpdateEditObject();
            InformUserBeforeSave();
            if (IsDocumentValid() == false)
                return false;
            SaveDocument();
            return true;
        }

        /// <summary>
        /// The form closes with OK only after a successful save, or at once for a read-only
        /// document.
        /// </summary>
        private void DoActionAccept()
        {
            if (!DoActionSave()) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without saving; ActReturnEdit_FormClosing then hands the form to mcf and
        /// _reserve.
        /// </summary>
        private bool DoActionEscape()
        {
            Close();
            return true;
        }

        #region Implementation of IEditingForm

        /// <summary>
        /// Called when the form opens and again by Prev/Next/Save with EEditMode.Edit. All change
        /// handlers are detached first, so filling controls for the new document cannot write into
        /// EditItem, and they are reattached at the end.
        /// </summary>
        public void Initialize(IGridController gridController, long rowId, EEditMode editMode,
            string xmlLoggerContext)
        {
            _xmlLoggerContext = xmlLoggerContext;
            ctrlContractorTo.OnValueChanged -= OnCtrlContractorValueChanged;
            ctrlContractorFrom.ValueChanged -= CtrlContractorFrom_ValueChanged;
            contractSelector.BeforePluginShow -= contractsSelector_BeforePluginShow;
            contractSelector.ValueChanging -= contractsSelector_ValueChanging;
            contractSelector.ValueChanged -= contractsSelector_ValueChanged;
            dateCreated.ValueChanged -= dateCreated_ValueChanged;
            txtFixInvoiceNum.TextChanged -= txtFixInvoiceNum_TextChanged;
            dateFixInvoiceDate.ValueChanged -= dateFixInvoiceDate_ValueChanged;
            txtFixOfFixInvoiceNum.TextChanged -= txtFixOfFixInvoiceNum_TextChanged;
            dateFixOfFixInvoiceDate.ValueChanged -= dateFixOfFixInvoiceDate_ValueChanged;

            _editMode = editMode;
            _gridController = gridController as GridController;
            // The reason list is rebuilt from every ReturnReason value on each call, with the
            // default selected; InitControls then selects the document's own reason.
            cbReason.Items.Clear();
            foreach (ReturnReason reasonValue in Enum.GetValues(typeof(ReturnReason)))
            {
                cbReason.Items.Add(new ReturnReasonDescription(reasonValue));
            }
            if (cbReason.Items.Count > 0)
            {
                cbReason.SelectedItem = ReturnReasonDescription.Default;
            }

            // Add loads id 0; Copy loads rowId with the copy flag set.
            EditItem = _bl.Load(editMode == EEditMode.Add ? 0 : rowId, editMode == EEditMode.Copy);

            // Only Edit keeps the stored state; Add and Copy start as Create, which
            // CanModifyObject requires.
            EditItem.EDOCUMENT_STATE = editMode == EEditMode.Edit
                ? EditItem.EDOCUMENT_STATE
                : MasterDocState.Create;
            // Lock rules: a non-Create or externally locked document is read-only; Add and Copy
            // are editable without a lock; Edit is editable only when TryLock succeeds. TryLock
            // may throw OperationCanceledException, which CancellableOperationThatMustCloseForm
            // turns into closing the form.
            bool canLock = CanModifyObject(EditItem);
            bool needLock = editMode == EEditMode.Edit;
            bool editable = canLock && !needLock;
            if (canLock)
            {
                if (needLock)
                {
                    editable = TryLock(EditItem.ID_ACT_RETURN_TO_CONTRACTOR);
                }
            }
            // Same as canLock && (!needLock || editable): e.g. Edit with a refused lock gives true
            // && (false || false) = false.
            CanModifyDocument = canLock && !needLock || canLock && needLock && editable;
            // Runs before InitControls, so a store it writes through SetStore appears in
            // ctrlContractorFrom.
            srf.AfterLoad(EditItem, _editMode);
            InitControls();
            SetControlsState();
            RecalcSum();
            // The print button gets the list controller and this form as its source of rows.
            buttonPrint.Init(_gridController, this);
            // пользователь
            EditItem.ID_USER = SecurityContextEx.Context.User.Id_user_global;
            // монитор
            mcf.LoadComplete(EditItem, CanModifyDocument == false, editMode);
            // <временная отметка> - только для чтения для редактирования
            olf.LoadComplete(EditItem, CanModifyDocument == false, editMode);
            // резервирвание
            _reserve.LoadComplete(EditItem, CanModifyDocument == false, editMode);

            // Handlers are reattached only after every control holds the new document's values.
            ctrlContractorTo.OnValueChanged += OnCtrlContractorValueChanged;
            ctrlContractorFrom.ValueChanged += CtrlContractorFrom_ValueChanged;
            contractSelector.BeforePluginShow += contractsSelector_BeforePluginShow;
            contractSelector.ValueChanging += contractsSelector_ValueChanging;
            contractSelector.ValueChanged += contractsSelector_ValueChanged;
            dateCreated.ValueChanged += dateCreated_ValueChanged;
            txtFixInvoiceNum.TextChanged += txtFixInvoiceNum_TextChanged;
            dateFixInvoiceDate.ValueChanged += dateFixInvoiceDate_ValueChanged;
            txtFixOfFixInvoiceNum.TextChanged += txtFixOfFixInvoiceNum_TextChanged;
            dateFixOfFixInvoiceDate.ValueChanged += dateFixOfFixInvoiceDate_ValueChanged;
            // "1" turns limiting on, which makes the supplier selector offer only PURCHASE
            // contract types; any other value removes that restriction.
            isLimitingChoiceOfContractors = SysOption.GetValue("LIMITING_CHOICE_OF_CONTRACTORS_IN_ACT_RETURN_TO_CONTRACTOR") == "1";
            ctrlContractorTo.ContractType = isLimitingChoiceOfContractors ? "PURCHASE" : "";
        }

        /// <summary>
        /// Only a document still in Create state and free of an external store lock can be changed.
        /// </summary>
        private bool CanModifyObject(ActReturnToContractor editItem)
        {
            return editItem.EDOCUMENT_STATE == MasterDocState.Create &&
                   editItem.EXTERNAL_STORE_LOCK == false;
        }

        private void CtrlContractorFrom_ValueChanged(object sender, EventArgs e)
        {
            // A cleared store selection is stored as 0.
            EditItem.ID_STORE = ctrlContractorFrom.Store == null ? 0 : ctrlContractorFrom.Store.Id;
            RefreshForm(DocumentChanged.StoreChanged);
        }

        /// <summary>
        /// Text edits reach EditItem on every keystroke, so a save needs no separate read of this
        /// field; UpdateEditObject copies it again anyway.
        /// </summary>
        private void txtFixInvoiceNum_TextChanged(object sender, EventArgs e)
        {
            EditItem.FIX_INVOICE_NUM = txtFixInvoiceNum.Text;
            RefreshForm(DocumentChanged.FixInvoiceNumChanged);
        }

        /// <summary>
        /// Writes the correction invoice date into the document as soon as it changes.
        /// </summary>
        private void dateFixInvoiceDate_ValueChanged(object sender, EventArgs e)
        {
            EditItem.FIX_INVOICE_DATE = dateFixInvoiceDate.Value;
            RefreshForm(DocumentChanged.FixInvoiceDateChanged);
        }

        /// <summary>
        /// Same immediate copy for the number of the corrected correction invoice.
        /// </summary>
        private void txtFixOfFixInvoiceNum_TextChanged(object sender, EventArgs e)
        {
            EditItem.FIX_OF_FIX_INVOICE_NUM = txtFixOfFixInvoiceNum.Text;
            RefreshForm(DocumentChanged.FixOfFixInvoiceNumChanged);
        }

        /// <summary>
        /// Same immediate copy for the date of the corrected correction invoice.
        /// </summary>
        private void dateFixOfFixInvoiceDate_ValueChanged(object sender, EventArgs e)
        {
            EditItem.FIX_OF_FIX_INVOICE_DATE = dateFixOfFixInvoiceDate.Value;
            RefreshForm(DocumentChanged.FixOfFixInvoiceDateChanged);
        }

        /// <summary>
        /// Model-to-view fill used by Initialize while all handlers are detached, which is why the
        /// correction fields below can be set directly without writing back.
        /// </summary>
        public void InitControls()
        {
            SetDate(EditItem.DATE);
            ctrlContractorTo.ContractDate = EditItem.DATE;
            txtDocumentNumber.Text = EditItem.MNEMOCODE;
            memComment.Text = EditItem.COMMENT;
            cbReason.SelectedItem = new ReturnReasonDescription(EditItem.RETURN_REASON);
            txtDescription.Text = EditItem.REASON_DESCRIPTION;
            SetReturnReasonDescriptionEnabled();

            SetStore(EditItem.ID_STORE);
            SetContract(EditItem.ID_CONTRACTS_GLOBAL);
            SetSupplier(EditItem.ID_CONTRACTOR_TO);
            // The grid binds to the document's own item list, so additions and removals show after
            // a binding reset.
            tecItems.DataSource = EditItem.Items;
            SetBaseDoc(EditItem.ID_DOCUMENT_BASE,
                       EditItem.ID_DOCUMENT_BASE_GLOBAL,
                       EditItem.BASE_DOCUMENT_NAME);

            ucPayer.IdContractor = EditItem.ID_PAYER;
            SetGosContract(EditItem.ID_GOS_CONTRACT);
            // Item validation on the document is routed to this form, so it runs with the
            // currently selected contract and state contract.
            EditItem.ValidateItem = ValidateItem;
            txtFixInvoiceNum.Text = EditItem.FIX_INVOICE_NUM;
            dateFixInvoiceDate.Value = EditItem.FIX_INVOICE_DATE;
            txtFixOfFixInvoiceNum.Text = EditItem.FIX_OF_FIX_INVOICE_NUM;
            dateFixOfFixInvoiceDate.Value = EditItem.FIX_OF_FIX_INVOICE_DATE;
            tbIncomingNumber.Text = EditItem.INCOMING_NUMBER;
        }

        /// <summary>
        /// Read-only documents skip item validation entirely.
        /// </summary>
        private void ValidateItem(object sender, ValidationArgs e)
        {
            if (!CanModifyDocument)
                return;

            _processAction.ValidateItem(sender, EditItem, ucGosContract.Contract, contractSelector.Contract,
                                        GosContractDocValidator, e);
        }


        /// <summary>
        /// Enables the editing controls from CanModifyDocument. In limiting mode with a base
        /// document set, supplier and contract selectors stay enabled only while empty; e.g.
        /// supplier 15 disables the supplier selector, supplier 0 keeps it open so it can still be
        /// filled.
        /// </summary>
        private void SetControlsState()
        {
            bool canModifying = CanModifyDocument;
            bool disabledByContractChoosed = isLimitingChoiceOfContractors && EditItem.ID_DOCUMENT_BASE_GLOBAL != Guid.Empty;
            txtDocumentNumber.Enabled = canModifying;
            dateCreated.Enabled = canModifying;
            memComment.Enabled = canModifying;
            txtNameDocumentBase.Enabled = canModifying;
            ctrlContractorTo.Enabled = canModifying && (!disabledByContractChoosed || EditItem.ID_CONTRACTOR_TO == 0);
            ctrlContractorFrom.Enabled = canModifying;
            searchPanel.Enabled = canModifying;
            ucPayer.Enabled = canModifying;
            buttonSave.Enabled = buttonOK.Enabled = canModifying;
            contractSelector.Enabled = canModifying && (!disabledByContractChoosed || EditItem.ID_CONTRACTS_GLOBAL == Guid.Empty);
            cbReason.Enabled = canModifying;
            ucGosContract.Enabled = canModifying;

            // Prev/Next work only in Edit mode with a live list and when not at the first or last
            // row.
            buttonPrev.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController)
                                 && !_gridController.IsFirstItem
                                 && _editMode == EEditMode.Edit;
            buttonNext.Enabled = !GridController.IsNullOrPluginFormDisposed(_gridController)
                                 && !_gridController.IsLastItem
                                 && _editMode == EEditMode.Edit;
            txtFixInvoiceNum.Enabled = canModifying;
            dateFixInvoiceDate.Enabled = canModifying;
            txtFixOfFixInvoiceNum.Enabled = canModifying;
            dateFixOfFixInvoiceDate.Enabled = canModifying;
            SetReturnReasonDescriptionEnabled();

            // Marking-code input follows the same editability as the rest of the form.
            searchPanel.KizEnabled = canModifying;
        }

        /// <summary>
        /// Falls back to the default reason when nothing is selected.
        /// </summary>
        private ReturnReason GetCurrentReturnReason()
        {
            var selected = cbReason.SelectedItem as ReturnReasonDescription;
            return selected == null 
                ? ReturnReasonDescription.Default
                : selected.Reason;
        }

        /// <summary>
        /// View-to-model copy. It takes the object as a parameter so the monitor feature can apply
        /// it to the object it is handed. With an empty base-document selector the base fields
        /// become empty string, 0 and Guid.Empty.
        /// </summary>
        private void UpdateEditObject(ActReturnToContractor editObject)
        {
            editObject.ID_STORE = ctrlContractorFrom.Store == null ? 0 : ctrlContractorFrom.Store.Id;
            editObject.ID_CONTRACTOR_TO = ctrlContractorTo.IdContractor;
            editObject.DATE = dateCreated.Value;
            editObject.MNEMOCODE = txtDocumentNumber.Text;
            editObject.COMMENT = memComment.Text;
            editObject.ID_PAYER = ucPayer.IdContractor;
            var reason = GetCurrentReturnReason();
            editObject.RETURN_REASON = reason;
            editObject.REASON_DESCRIPTION = reason == ReturnReason.Other ? txtDescription.Text : null;

            editObject.ID_CONTRACTS_GLOBAL = contractSelector.Guid;
            var value = txtNameDocumentBase.Value;
            editObject.BASE_DOCUMENT_NAME = value == null ? string.Empty : value.Text;
            editObject.ID_DOCUMENT_BASE = value == null ? 0 : value.Id;
            editObject.ID_DOCUMENT_BASE_GLOBAL = value == null ? Guid.Empty : value.Guid;
            editObject.FIX_INVOICE_NUM = txtFixInvoiceNum.Text;
            editObject.FIX_INVOICE_DATE = dateFixInvoiceDate.Value;
            editObject.FIX_OF_FIX_INVOICE_NUM = txtFixOfFixInvoiceNum.Text;
            editObject.FIX_OF_FIX_INVOICE_DATE = dateFixOfFixInvoiceDate.Value;
            editObject.INCOMING_NUMBER = tbIncomingNumber.Text;
        }

        private void UpdateEditObject()
        {
            UpdateEditObject(EditItem);
        }

        /// <summary>
        /// The server returns the saved id and it is written back, so the Save button can
        /// reinitialize the same record by id; the lock taken in Initialize is released with that
        /// id.
        /// </summary>
        private void SaveDocument(ActReturnToContractor editObject)
        {
            editObject.ID_ACT_RETURN_TO_CONTRACTOR = _bl.SaveDocument(editObject, _xmlLoggerContext);
            srf.AfterSave(editObject, _editMode);
            _reserve.AfterSave(editObject, _editMode);
            Unlock(editObject.ID_ACT_RETURN_TO_CONTRACTOR);
        }

        private void SaveDocument()
        {
            SaveDocument(EditItem);
        }

        /// <summary>
        /// The state contract is loaded fresh from ID_GOS_CONTRACT and a new validator is built on
        /// each call, so the check does not depend on the cached validator used for items.
        /// </summary>
        private bool IsDocumentValid(ActReturnToContractor editObject)
        {
            BeforeValidate(editObject);
            GosContractController contractController = new GosContractController();
            GOS_CONTRACT gosContract = contractController.Load(editObject.ID_GOS_CONTRACT);
            GosContractDocValidator docValidator = new GosContractDocValidator();
            return _processAction.ValidateObject(editObject, gosContract, contractSelector.Contract,
                docValidator, false);
        }

        private bool IsDocumentValid()
        {
            return IsDocumentValid(EditItem);
        }

        /// <summary>
        /// Net line sum only: e.g. QUANTITY 3 and PRICE 12.50 give SUMMA 37.50.
        /// </summary>
        public void RecalcSum(ActReturnToContractorItem item)
        {
            item.SUMMA = item.QUANTITY * item.PRICE;
        }

        private void RecalcSum()
        {
            decimal locStamountSums = 0;
            decimal locStamountSumsVat = 0;
            foreach (var item in EditItem.Items)
            {
                RecalcSum(item);
                locStamountSums += item.SUMMA; // сумма без налогов
                locStamountSumsVat += item.QUANTITY * item.PRICE_VAT;
            }

            // Refreshes the bound grid so the new SUMMA values appear.
            tecItems.BindingSource.CurrencyManager.Refresh();

            txtPriceSum.Text = locStamountSums.ToString("c");
            txtPriceVatSum.Text = locStamountSumsVat.ToString("c");
            txtVatSum.Text = (locStamountSumsVat - locStamountSums).ToString("c");
        }

        /// <summary>
        /// Used when items come from the stock search or the defect journal, and when the last item
        /// is removed, so the document no longer points to a base document.
        /// </summary>
        private void ClearDocumentBase()
        {
            EditItem.BASE_DOCUMENT_NAME = string.Empty;
            EditItem.ID_DOCUMENT_BASE = 0;
            EditItem.ID_DOCUMENT_BASE_GLOBAL = Guid.Empty;
            RefreshForm(DocumentChanged.BaseDocChanged);
        }

        #endregion

        /// <summary>
        /// Выполняет операцию и закрывает родительскую форму в случае установки флага
        /// <see cref="OperationCanceledException"/>
        /// </summary>
        /// <param name="op"></param>
        private void CancellableOperationThatMustCloseForm(MethodInvoker op)
        {
            // Only OperationCanceledException is caught, such as the one TryLock throws for
            // view-only; it closes the form with Cancel, and other exceptions propagate.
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

        /// <summary>
        /// Saves the current document first and stays put if validation fails. The list row is
        /// refreshed before moving, while the selection still points at it, then the previous row
        /// is loaded in Edit mode.
        /// </summary>
        private void recordsNavigation_PreviousClick(object sender, EventArgs e)
        {
            if (GridController.IsNullOrPluginFormDisposed(_gridController))
                return;

            if (!DoActionSave())
                return;

            _gridController.RefreshRow(_gridController.RowId(_gridController.SelectedRow()));
            _gridController.PrevItem();
            var rowId = _gridController.RowId();
            CancellableOperationThatMustCloseForm(delegate
                {
                    Initialize(_gridController, rowId, EEditMode.Edit, null);
                });
            SetControlsState();
        }

        /// <summary>
        /// Same steps as the previous-record handler, moving forward.
        /// </summary>
        private void recordsNavigation_NextClick(object sender, EventArgs e)
        {
            if (GridController.IsNullOrPluginFormDisposed(_gridController))
                return;

            if (!DoActionSave())
                return;

            _gridController.RefreshRow(_gridController.RowId(_gridController.SelectedRow()));
            _gridController.NextItem();
            var rowId = _gridController.RowId();

            CancellableOperationThatMustCloseForm(delegate
                {
                    Initialize(_gridController, rowId, EEditMode.Edit, null);
                });
            SetControlsState();
        }

        /// <summary>
        /// After saving, the same record is reopened in Edit mode; SaveDocument released the lock,
        /// so Initialize takes it again through TryLock, and a newly added act continues as an edit
        /// of the saved row.
        /// </summary>
        private void recordsNavigation_SaveClick(object sender, EventArgs e)
        {
            if (!DoActionSave())
                return;

            if (!GridController.IsNullOrPluginFormDisposed(_gridController))
                _gridController.RefreshRow(EditItem.ID_ACT_RETURN_TO_CONTRACTOR);

            CancellableOperationThatMustCloseForm(delegate
            {
                Initialize(_gridController, EditItem.ID_ACT_RETURN_TO_CONTRACTOR, EEditMode.Edit, null);
            });
            SetControlsState();
        }

        private void recordsNavigation_OKClick(object sender, EventArgs e)
        {
            DoActionAccept();
        }

        private void recordsNavigation_CancelClick(object sender, EventArgs e)
        {
            DoActionEscape();
        }

        /// <summary>
        /// Cancels in read-only mode; otherwise passes the store, and for invoices narrows the list
        /// by supplier and contract when they are set; e.g. supplier 42 adds the clause with 42
        /// formatted by "#", then the contract Guid in quotes.
        /// </summary>
        private void txtNameDocumentBase_BeforePluginShow(object sender, BaseDocumentSelectBeforePluginShowCancelEventArgs e)
        {
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }
            e.IdStore = EditItem.ID_STORE;
            if (e.SelectedDocumentType != BaseDocumentType.Invoice)
                return;
            if (EditItem.ID_CONTRACTOR_TO > 0)
                e.Filter += string.Format("AND ID_CONTRACTOR_SUPPLIER ={0:#}", EditItem.ID_CONTRACTOR_TO);
            if (EditItem.ID_CONTRACTS_GLOBAL != Guid.Empty)
                e.Filter += string.Format(" AND ID_CONTRACTS_GLOBAL = '{0}'", EditItem.ID_CONTRACTS_GLOBAL);
        }

        /// <summary>
        /// Rows the selected type cannot parse are skipped. Provider protocols load items by the
        /// row's global id and invoices by its numeric id, all into one list.
        /// </summary>
        private List<ActReturnToContractorItem> LoadItems(BaseDocumentSelectValuesChangedEventArgs e)
        {
            var items = new List<ActReturnToContractorItem>();
            foreach (DataRow row in e.SelectedDocuments)
            {
                DataRowItem item;

                if (!e.SelectedDocumentType.ParseRow(row, out item))
                    continue;

                if (e.SelectedDocumentType.Type == BaseDocumentType.ProviderProtocol)
                    items.AddRange(_bl.LoadItemsByBaseDocument(item.Guid));

                if (e.SelectedDocumentType.Type == BaseDocumentType.Invoice)
                    items.AddRange(_bl.LoadItemsByInvoiceDocument(item.Id));

            }
            return items;
        }

        /// <summary>
        /// Loads the selected documents' items first, then the effective base value, which depends
        /// on whether the document is still empty. The base fields are set or cleared, a single
        /// invoice also sets the contract, the items are added, and an empty document takes store
        /// and supplier from the first loaded item.
        /// </summary>
        private void txtNameDocumentBase_ValueChanged(object sender, BaseDocumentSelectValuesChangedEventArgs e)
        {
            var items = LoadItems(e);
            var value = e.CalculateEffectiveBaseDocumentValue(EditItem.Items.Count == 0);

            if (value == null)
            {
                EditItem.BASE_DOCUMENT_NAME = string.Empty;
                EditItem.ID_DOCUMENT_BASE = 0;
                EditItem.ID_DOCUMENT_BASE_GLOBAL = Guid.Empty;
                EditItem.ID_TABLE_DATA_DOCUMENT_BASE = 0;
            }
            else
            {
                EditItem.BASE_DOCUMENT_NAME = value.Text;
                EditItem.ID_DOCUMENT_BASE = value.Id;
                EditItem.ID_DOCUMENT_BASE_GLOBAL = value.Guid;

                if (e.SelectedDocumentType != null)
                    switch (e.SelectedDocumentType.Type)
                    {
                        case BaseDocumentType.Invoice:
                            // The table id written depends on the selected type; it is reset to 0
                            // when no type is given or no base value results.
                            EditItem.ID_TABLE_DATA_DOCUMENT_BASE = 2;
                            break;
                        case BaseDocumentType.ProviderProtocol:
                            EditItem.ID_TABLE_DATA_DOCUMENT_BASE = 8;
                            break;
                    }
                else
                    EditItem.ID_TABLE_DATA_DOCUMENT_BASE = 0;

                RefreshForm(DocumentChanged.BaseDocChanged);
            }

            // The contract is copied from the row only when exactly one invoice is selected.
            if (!string.IsNullOrEmpty(EditItem.BASE_DOCUMENT_NAME) && e.SelectedDocuments.Count == 1)
            {
                if (e.SelectedDocumentType.Type == BaseDocumentType.Invoice)
                { // Если выбрана накладная, то подставляем фин. договор
                    EditItem.ID_CONTRACTS_GLOBAL = Utils.GetGuid(e.SelectedDocuments[0], "ID_CONTRACTS_GLOBAL");
                    RefreshForm(DocumentChanged.ContractChanged);
                }
            }

            // Captured before AddItems, since after adding the item list is no longer empty.
            bool fillStore = EditItem.Items.Count == 0;
            bool added = AddItems(items, null);
            if (added)
            {
                if (fillStore)
                {
                    EditItem.ID_STORE = items[0].ID_STORE;
                    RefreshForm(DocumentChanged.StoreChanged);
                }
            }
            if (added && EditItem.ID_CONTRACTOR_TO == 0)
            {
                EditItem.ID_CONTRACTOR_TO = items[0].ID_SUPPLIER;
                RefreshForm(DocumentChanged.ContractorChanged);
            }
            RefreshForm(DocumentChanged.BaseDocChanged);
        }

        /// <summary>
        /// After a numeric cell edit, the reserve is updated and returns the remaining quantity,
        /// PRICE is rederived from PRICE_VAT by removing VAT at rate VAT_SUP, and
        /// RefreshForm(ItemChanged) recalculates the totals.
        /// </summary>
        private void tecItems_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (currentEditCell is DataGridViewNumericCell)
            {
                // Если пользователь изменял количество, надо пересчитать НДС
                ActReturnToContractorItem item = (ActReturnToContractorItem)tecItems.BindingSource.Current;
                item.QUANTITY_REM = _reserve.UpdReserve(EditItem, item);
                item.PRICE = item.PRICE_VAT - item.PRICE_VAT.ExtractVat(item.VAT_SUP);
                RefreshForm(DocumentChanged.ItemChanged);
            }
        }

        /// <summary>
        /// Set in the begin-edit handler and read in the end-edit handler to learn which cell type
        /// was edited.
        /// </summary>
        private DataGridViewCell currentEditCell;

        /// <summary>
        /// Cancels any cell edit in read-only mode; otherwise remembers the cell for the end-edit
        /// handler.
        /// </summary>
        private void tecItems_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ActReturnToContractorItem item = (ActReturnToContractorItem)tecItems.BindingSource.Current;
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }

            currentEditCell = tecItems.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        /// <summary>
        /// Up on the first row moves focus back to the search panel; Tab leaves the grid for OK.
        /// </summary>
        private void tecItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Up && e.Modifiers == 0 && tecItems.BindingSource.Position == 0)
                ActiveControl = searchPanel;

            if (e.KeyData == Keys.Tab && e.Modifiers == 0)
                ActiveControl = buttonOK;
        }

        /// <summary>
        /// Printing is cancelled when the row's MNEMOCODE is empty or differs from the number box;
        /// e.g. a row numbered 5 prints only while the box shows 5.
        /// </summary>
        private void buttonPrint_ActionExcecuting(object sender, CancelActionEventArgs e)
        {
            var cancel = Utils.GetString(e.Row, "MNEMOCODE");
            e.Cancel = string.IsNullOrEmpty(cancel) ||
                        (!string.IsNullOrEmpty(cancel) && cancel != txtDocumentNumber.Text);
        }

        /// <summary>
        /// Configures the stock picker for this document: its type and global id, the document
        /// date, supplier, contract, store and state contract. Store and contractor filters stay
        /// editable only while the document is empty, and the supplier filter only when no supplier
        /// is set yet; the remains filter is set on the first show.
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }
            var wp = (StockSelectWrapper)e.PluginWrapper;
            wp.StockFilter.StockFilterDocumentType = StockFilterDocumentType.RETURN_TO_CONTRACTOR;
            wp.StockFilter.IdDocumentGlobal = EditItem.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL;
            wp.DocQuantityValueNeeded = DocQuantityValueNeeded;
            wp.StockFilter.DocDate = dateCreated.Value;
            wp.StockFilter.ContractorEnabled = wp.StockFilter.StoreEnabled = EditItem.Items.Count == 0;
            wp.StockFilter.SupplierEnabled = EditItem.Items.Count == 0 && EditItem.ID_CONTRACTOR_TO == 0;
            wp.StockFilter.SupplierId = EditItem.ID_CONTRACTOR_TO;
            wp.StockFilter.Contract = contractSelector.Guid;
            wp.StockFilter.CheckTaskProgram = false;
            wp.StockFilter.StoreId = EditItem.ID_STORE;
            wp.StockFilter.IdGosContract = ucGosContract.Guid;
            wp.MultiSelect = true;
            if (e.Init)
                wp.StockFilter.Remains = true;
        }

        /// <summary>
        /// Tells the picker how much of a lot is already in the document; lots not yet in the
        /// document leave the value unset.
        /// </summary>
        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            ActReturnToContractorItem item = EditItem.Items.Find(i => i.ID_LOT_GLOBAL == e.Lot.Guid);
            if (item != null)
                e.SetQuantity(item.QUANTITY);
        }

        /// <summary>
        /// Reads the lot global id of a stock row by a direct cast to Guid.
        /// </summary>
        private Guid GetLotIdGlobal(DataRow row)
        {
            return (Guid)row["ID_LOT_GLOBAL"];
        }

        /// <summary>
        /// Each chosen lot becomes an item through FillItem, then goes through AddItems. An empty
        /// document takes store and supplier from the first item, the base document is cleared
        /// because the items now come from stock, and scanned marking codes raise quantities.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModifyDocument)
                return;

            List<ActReturnToContractorItem> items = e.Lots.Select(l => FillItem(l.Guid)).ToList();

            bool fillStore = EditItem.Items.Count == 0;
            bool added = AddItems(items, e);
            if (added)
            {
                if (fillStore)
                {
                    EditItem.ID_STORE = items[0].ID_STORE;
                    RefreshForm(DocumentChanged.StoreChanged);
                }
            }
            if (added && EditItem.ID_CONTRACTOR_TO == 0)
            {
                EditItem.ID_CONTRACTOR_TO = items[0].ID_SUPPLIER;
                RefreshForm(DocumentChanged.ContractorChanged);
            }

            if (added)
                ClearDocumentBase();

            _kizController.IncreaseInQuantity(e.Kiz);
        }

        /// <summary>
        /// When the option is off, items pass through unchanged. Otherwise an empty document adopts
        /// the first item's incoming number, and only matching items are kept; e.g. an empty
        /// document and items numbered N1, N1, N2 keep two items and show one warning. A single
        /// mismatching item gets an error naming both numbers.
        /// </summary>
        private IEnumerable<ActReturnToContractorItem> CheckItemsByInvoiceSupplierNumber(
            IEnumerable<ActReturnToContractorItem> items)
        {
            if (!IsIncomingNumberRequired)
            {
                return items;
            }
            int itemTotalCount = items.Count();
            if (EditItem.Items.Count == 0 && itemTotalCount > 0)
            {
                EditItem.INCOMING_NUMBER = items.First().INCOMING_NUMBER;
                tbIncomingNumber.Text = EditItem.INCOMING_NUMBER;
            }
            var validatedList = new List<ActReturnToContractorItem>();
            int unsuitableItemsCount = 0;
            foreach (var item in items)
            {
                if (EditItem.INCOMING_NUMBER == item.INCOMING_NUMBER)
                {
                    validatedList.Add(item);
                    continue;
                }

                if (itemTotalCount > 1)
                {
                    unsuitableItemsCount++;
                    continue;
                }

                MessageBox.Show(string.Format(
                    "ВНИМАНИЕ! Выбран товар из накладной {0}, подбор товара возможен только для товара из накладной {1}! Добавление данного товара в текущий момент невозможно!",
                    item.INCOMING_NUMBER ?? string.Empty, EditItem.INCOMING_NUMBER), "Добавление товара", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (unsuitableItemsCount > 0)
            {
                MessageBox.Show("Товары, Не соответсвующие указанной накладной поставщика, в документ Не добавлены!!!", "Добавление товара", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return validatedList;
        }

        /// <summary>
        /// Prefers INCOMING_NUM when the row has it, else INCOMING_NUMBER; the as-cast yields null
        /// for DBNull.
        /// </summary>
        private string GetLotIncomingNumber(DataRow row)
        {
            if (!row.Table.Columns.Contains("INCOMING_NUM"))
            {
                return row["INCOMING_NUMBER"] as string;
            }

            return row["INCOMING_NUM"] as string;
        }

        /// <summary>
        /// Returns false when the invoice-number filter leaves nothing, or when a weight-barcode
        /// scan carries a marking code whose lot is already in the document. Otherwise the helper
        /// merges items, the grid is refreshed and the touched rows are shown, and the helper's
        /// result is returned.
        /// </summary>
        private bool AddItems(List<ActReturnToContractorItem> items, ValuesChangedEventArgs e)
        {
            items = CheckItemsByInvoiceSupplierNumber(items).ToList();
            if (items.Count == 0)
                return false;
            var doc = EditItem;
            var isWeightBarcode = e != null && e.BarcodeSource == GoodsFoundSource.WeightBarcode;
            var item = e == null || e.Kiz == null ? null : doc.Items.FirstOrDefault(i => i.ID_LOT_GLOBAL == e.Kiz.ID_LOT_GLOBAL);
            if (isWeightBarcode && item != null)
                return false;
            var helper = new AddItemsHelperActReturnToContractor(this, e);
            List<ActReturnToContractorItem> gridItems;
            var result = helper.AddItems(doc.Items, items, out gridItems);
            RefreshForm(DocumentChanged.ItemsAdded);
            ralraRexSearchPanel.RefreshGrid(tecItems, gridItems);
            return result;
        }

        /// <summary>
        /// Builds an item from the lot; when its supplier VAT is zero, the VAT is looked up and
        /// PRICE_VAT rebuilt from PRICE with CalcVat. A failed lookup is logged and leaves VAT_SUP
        /// at zero.
        /// </summary>
        public ActReturnToContractorItem FillItem(Guid ID_LOT_GLOBAL)
        {
            ActReturnToContractorItem item = _bl.CreateItemFromLot(ID_LOT_GLOBAL);
            if (item.VAT_SUP == 0)
            {
                var task = _vatFinder.FindVatAsync(ID_LOT_GLOBAL)
                    .ContinueWith(t =>
                    {
                        if (t.Status == TaskStatus.Faulted)
                        {
                            _logger.Error(t.Exception, "Для лота '{0}' не удалось найти НДС", ID_LOT_GLOBAL);
                            return;
                        }
                        if (t.Status == TaskStatus.RanToCompletion)
                        {
                            item.VAT_SUP = t.Result;
                            item.PRICE_VAT = item.PRICE + item.PRICE.CalcVat(item.VAT_SUP);
                        }
                    });
                // Blocks until the continuation has run, so the item is complete when returned.
                task.Wait();
            }

            return item;
        }

        /// <summary>
        /// Null gives false. The reserve and line sum are refreshed before the dialog so it shows
        /// the current remainder, and again on the dialog's item after OK; CopyTo then writes the
        /// result into the grid item, while Cancel returns false without copying.
        /// </summary>
        private bool EditSomeItem(ActReturnToContractorItem item, ActReturnToContractorItem newItem, EEditMode editMode)
        {
            if (item == null)
                return false;

            using (var f = new ActRetrunToContractorItemEditForm())
            {
                item.QUANTITY_REM = _reserve.UpdReserve(EditItem, item);
                RecalcSum(item);
                f.InitForm(item, newItem, editMode, CanModifyDocument, this);
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                f.Item.QUANTITY_REM = _reserve.UpdReserve(EditItem, f.Item);
                RecalcSum(f.Item);
                f.Item.CopyTo(item);
            }
            return true;
        }

        #region Events

        /// <summary>
        /// Builds the grid context menu with Insert, F2 and Delete shortcuts plus the defect entry
        /// without one, replacing any existing items, then sets row-wise multiselect and creates
        /// the marking-code presenter for the grid.
        /// </summary>
        private void ActReturnEdit_Load(object sender, EventArgs e) // important: it's form's OnLoad

        {
            // Replaces the menu items created by the field initializers.
            tsmiAdd = new ToolStripMenuItem("Добавить партию", null, OnAddItem, Keys.Insert);
            tsmiEdit = new ToolStripMenuItem("Изменить", null, OnEditItem, Keys.F2);
            tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);
            tsmiFals = new ToolStripMenuItem("Добавить фальсификаты", null, OnAddDefect, (string)null);
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAdd, tsmiEdit, tsmiDel, tsmiFals });
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecItems.ContextMenuGrid.Enabled = true;
            SetControlsState();
            UpdateContextMenuEnabled();
            tecItems.DataGridView.MultiSelect = true;
            searchPanel.KizPresenter = new KizPresenter(tecItems);
        }


        /// <summary>
        /// Rows chosen in the defect journal, set by pfv_KeyPress before the items are built from
        /// them.
        /// </summary>
        private List<DataRow> m_DefectRowsSelected;

        /// <summary>
        /// Opens the defect journal modally, filtered by the chosen store and supplier when they
        /// are set, e.g. store 7 gives "dj.ID_STORE=7". Enter on the form or a double-click in its
        /// second grid passes the selection to pfv_KeyPress.
        /// </summary>
        private void OnAddDefect(object sender, EventArgs e)
        {
            PluginFormView pfv = AppManager.GetPluginView("DEFECT_JOURNAL");
            pfv.Grid(0).SetParameterValue("@F_ID_STORE",
                                          string.Format("{0}",
                                                        ctrlContractorFrom.Store != null && ctrlContractorFrom.Store.Id > 0
                                                            ? string.Format("dj.ID_STORE={0}", ctrlContractorFrom.Store.Id)
                                                            : string.Empty));
            pfv.Grid(1).SetParameterValue("@ID_SUPPLIER",
                                          string.Format("{0}",
                                                        ctrlContractorTo.IdContractor > 0
                                                            ? string.Format("l.ID_SUPPLIER={0}", ctrlContractorTo.IdContractor)
                                                            : string.Empty));
            pfv.KeyPress += pfv_KeyPress;
            pfv.GridControllers[1].GridControl.MouseDoubleClick += pfv_KeyPress;
            pfv.ShowDialog();
        }

        /// <summary>
        /// Acts only on Enter or a mouse event. It takes the selected rows from the journal's
        /// DETAIL grid or from the clicked grid and closes the journal; then, when the document is
        /// editable and a store is chosen, it replaces all lines with the defect remains of the
        /// chosen lots.
        /// </summary>
        private void pfv_KeyPress(object sender, EventArgs e)
        {
            if (e is KeyPressEventArgs && ((KeyPressEventArgs)e).KeyChar == '\r' || e is MouseEventArgs)
            {
                try
                {
                    if (sender is PluginFormView)
                    {
                        m_DefectRowsSelected = ((PluginFormView)sender).Grid("DETAIL").SelectedRows();
                        ((PluginFormView)sender).Close();
                    }
                    if (sender is GridControlEx)
                    {
                        // The clicked grid sits eight parent levels below the journal form, which
                        // is closed through that chain.
                        m_DefectRowsSelected = ((GridControlEx)sender).GridController.SelectedRows();
                        ((PluginFormView)((GridControlEx)sender).Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent).Close();
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                if (!CanModifyDocument)
                    return;

                if (ctrlContractorFrom.Store == null || ctrlContractorFrom.Store.Id == 0)
                {
                    return;
                }

                // Confirmation is asked only when lines exist; any answer other than Yes stops
                // before anything is cleared.
                if (EditItem.Items.Count > 0 &&
                    Logger.Ask("Следующая операция удалит все текущие строки документа.\r\nПродолжить?") !=
                    DialogResult.Yes)
                    return;

                EditItem.Items.Clear();
                RefreshForm(DocumentChanged.ItemsRemoved);

                var items = new List<ActReturnToContractorItem>();
                foreach (DataRow row in m_DefectRowsSelected)
                {
                    // Loads the store's defect remains of each chosen lot and ties every resulting
                    // item to this document's id.
                    var storeRemain = ActReturnToContractorItem.GetStoreRemainsDefect(ctrlContractorFrom.Store.Id, (long)row["ID_LOT"]);
                    foreach (ActReturnToContractorItem storeItem in storeRemain)
                    {
                        storeItem.ID_ACT_RETURN_TO_CONTRACTOR = EditItem.ID_ACT_RETURN_TO_CONTRACTOR;
                        items.Add(storeItem);
                    }
                }
                AddItems(items, null);
                ClearDocumentBase();

                // Если выбранный список пуст, то следующий блок не отработает
                // Сделано так, чтобы не огромная вложенность циклов
                if (EditItem.ID_CONTRACTOR_TO == 0 && items.Count > 0)
                {
                    EditItem.ID_CONTRACTOR_TO = items[0].ID_SUPPLIER;
                    RefreshForm(DocumentChanged.ContractorChanged);
                }
            }

        }

        /// <summary>
        /// Opens the stock picker with no preset search type and no text; its result returns
        /// through searchPanel_ValuesChanged.
        /// </summary>
        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanModifyDocument)
                return;
            searchPanel.ShowPlugin(SearchType.None, string.Empty);
        }

        /// <summary>
        /// Works in read-only mode too, since EditSomeItem hands CanModifyDocument to the item
        /// dialog; totals are refreshed only after OK.
        /// </summary>
        private void OnEditItem(object sender, EventArgs e)
        {
            ActReturnToContractorItem item = (ActReturnToContractorItem)tecItems.BindingSource.Current;
            if (item == null)
                return;
            if (EditSomeItem(item, null, EEditMode.Edit))
                RefreshForm(DocumentChanged.ItemChanged);
        }

        private void OnDelItem(object sender, EventArgs e)
        {
            DeleteItem();
        }

        /// <summary>
        /// The selected items are copied first because removing bound items changes the grid
        /// selection. Each item's reserve is released before removal. When the document becomes
        /// empty, the base document and incoming number are cleared so the next added batch can set
        /// them again.
        /// </summary>
        private void DeleteItem()
        {
            if (!CanModifyDocument)
                return;
            if (!GTINUtilsEx.TrySelectKiz(Kz.UI, tecItems))
                return;

            var items = new List<ActReturnToContractorItem>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                items.Add((ActReturnToContractorItem)row.DataBoundItem);
            }

            foreach (ActReturnToContractorItem item in items)
            {
                _reserve.DelReserve(EditItem, new List<IReserveDocItem> { item });
                EditItem.Items.Remove(item);
            }

            RefreshForm(DocumentChanged.ItemsRemoved);

            if (EditItem.Items.Count == 0)
            {
                ClearDocumentBase();
                ClearIncomingNumber();
            }
        }

        /// <summary>
        /// Clears both the document field and its text box.
        /// </summary>
        private void ClearIncomingNumber()
        {
            EditItem.INCOMING_NUMBER = null;
            tbIncomingNumber.Text = string.Empty;
        }
        #endregion

        #region ContextMenu

        /// <summary>
        /// <para>Метод "UpdateContextMenuEnabled"
        /// обновляет доступность пунктов меню
        /// для табличной части</para>
        /// </summary>
        private void UpdateContextMenuEnabled()
        {
            // Edit stays available for viewing whenever a row is current; Add and Delete also
            // require an editable document.
            bool enable = CanModifyDocument;
            tsmiAdd.Enabled = enable;
            tsmiEdit.Enabled = tecItems.BindingSource.Current != null;
            tsmiDel.Enabled = enable && tecItems.BindingSource.Current != null;
        }

        /// <summary>
        /// Placeholders until ActReturnEdit_Load creates the real menu items.
        /// </summary>
        private ToolStripMenuItem tsmiAdd = new ToolStripMenuItem();
        private ToolStripMenuItem tsmiDel = new ToolStripMenuItem();
        private ToolStripMenuItem tsmiEdit = new ToolStripMenuItem();
        private ToolStripMenuItem tsmiFals = new ToolStripMenuItem();

        #endregion

        #region Locking methods

        /// <summary>
        /// Тут методы типа "сохранить эту запись как блокированную для редактирования"
        /// их тут не очень много, так как большинство этих методов
        /// реализовано в <see cref="MonitorChangesFeature"/>
        /// </summary>
        /// <param name="rowId">
        /// ID редактируемой строки
        /// </param>
        /// <returns>
        /// Если не получилось заблочить, возвращает <see langword="false"/>,
        /// иначе <see langword="true"/>
        /// </returns>
        /// <exception cref="OperationCanceledException">
        /// Пользователь запросил просмотр, а не редактирования
        /// </exception>
        private bool TryLock(long rowId)
        {
            // Loops until the lock is taken: on a lock error the user chooses to force an unlock
            // and retry, to open view-only, which throws, or anything else, which returns false
            // and leaves the document read-only.
            var metaLock = new MetaBindableLock("ACT_RETURN", rowId);
            do
            {
                try
                {
                    metaLock.Lock();
                }
                catch (LockException lockException)
                {
                    UnlockOption unlockResult = UnlockForm.Show(lockException);
                    switch (unlockResult)
                    {
                        case UnlockOption.TryToUnlock:
                            Unlock(rowId);
                            continue;
                        case UnlockOption.SuggestViewOnly:
                            throw new OperationCanceledException();
                        default:
                            return false;
                    }
                }
                break;
            }
            while (true);
            return true;
        }

        /// <summary>
        /// Uses the same lock key as TryLock; called after each save and when the user forces an
        /// unlock.
        /// </summary>
        public void Unlock(long rowId)
        {
            MetaBindableLock metaLock = new MetaBindableLock("ACT_RETURN", rowId);
            metaLock.Unlock();
        }

        #endregion


        /// <summary>
        /// Cancels in read-only mode; otherwise filters the contract list by the document's
        /// supplier, date, type and store.
        /// </summary>
        private void contractsSelector_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }

            e.IdSupplier = EditItem.ID_CONTRACTOR_TO;
            e.DocDate = EditItem.DATE;
            e.DocumentType = ContractsDocumentType.ReturnToContractor;
            e.IdStore = EditItem.ID_STORE;
        }

        private void contractsSelector_ValueChanging(object sender, ValueChangingCancelEventArgs e)
        {

        }

        /// <summary>
        /// Stores the chosen contract; when no supplier is set yet, the contract's contractor
        /// becomes the supplier and is pushed to the supplier and payer controls.
        /// </summary>
        private void contractsSelector_ValueChanged(object sender, EventArgs e)
        {
            EditItem.ID_CONTRACTS_GLOBAL = contractSelector.Guid;
            RefreshForm(DocumentChanged.ContractChanged);
            if ((contractSelector.Contract != null) && (EditItem.ID_CONTRACTOR_TO == 0))
            {
                EditItem.ID_CONTRACTOR_TO = contractSelector.Contract.ID_CONTRACTOR;
                RefreshForm(DocumentChanged.ContractorChanged);
            }
        }

        private void dateCreated_ValueChanged(object sender, EventArgs e)
        {
            // The date also becomes the contract date used by the supplier selector.
            EditItem.DATE = dateCreated.Value;
            ctrlContractorTo.ContractDate = EditItem.DATE;
            RefreshForm(DocumentChanged.DateChanged);
        }

        //Эти методы должны быть на всех формах

        private void txtDocumentNumber_EnabledChanged(object sender, EventArgs e)
        {
            // A disabled box gets the system control color, an enabled one the window color.
            TextBox control = (TextBox)sender;
            if (control.Enabled == true)
            {
                control.BackColor = SystemColors.Window;
            }
            else
            {
                control.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Used by FillItem to log a failed VAT lookup.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Both features get the form, the read-only flag and the closing event arguments.
        /// </summary>
        private void ActReturnEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            mcf.EditingFormClosing(EditItem, CanModifyDocument == false, (Form)sender, e);
            _reserve.EditingFormClosing(EditItem, CanModifyDocument == false, (Form)sender, e);
        }

        /// <summary>
        /// The state-contract list is filtered by document date and by lot number: null with no
        /// contract selected, otherwise the contract's LOT_NUM or an empty string.
        /// </summary>
        private void ucGosContract_BeforePluginShow(object sender, GosContractsBeforePluginShowCancelEventArgs e)
        {
            ucGosContract.Filter.DocDate = dateCreated.Value;
            ucGosContract.Filter.RestrictLotNum = contractSelector.Contract != null ? contractSelector.Contract.LOT_NUM ?? string.Empty : null;
        }

        private void ucGosContract_ValueChanged(object sender, EventArgs e)
        {
            // Stores the new state contract and repaints the grid and the target program name.
            EditItem.ID_GOS_CONTRACT = ucGosContract.Guid;
            tecItems.Refresh();
            _RefreshTargetProgram();

        }

        /// <summary>
        /// Shows the name of the contract's task program, or clears the box when there is no
        /// contract or no task program.
        /// </summary>
        private void _RefreshTargetProgram()
        {
            if (ucGosContract.Contract != null && ucGosContract.Contract.ID_TASK_PROGRAM != Guid.Empty)
            {
                TASK_PROGRAM_BL bl = new TASK_PROGRAM_BL();
                var taskProgram = bl.Load(ucGosContract.Contract.ID_TASK_PROGRAM, false);
                TargetProgramText.Text = taskProgram.PROGRAM_NAME;
            }
            else
            {
                TargetProgramText.Text = string.Empty;
            }
        }

        /// <summary>
        /// Focus has no effect while the description box is disabled, so it only lands there when
        /// Other is chosen.
        /// </summary>
        private void cbReason_SelectedValueChanged(object sender, EventArgs e)
        {
            SetReturnReasonDescriptionEnabled();
            txtDescription.Focus();
            txtDescription.SelectAll();
        }

        #region IObject Members

        /// <summary>
        /// Returns the document being edited.
        /// </summary>
        public object GetObject()
        {
            return EditItem;
        }

        #endregion

        #region IKizView<ActReturnToContractorItem> Members

        /// <summary>
        /// Scanned barcodes are read from the search panel's barcode control.
        /// </summary>
        Control IKizView<ActReturnToContractorItem>.BarcodeView
        {
            get { return searchPanel.BarcodeControl; }
        }

        /// <summary>
        /// The marking-code view works on the document's own item list.
        /// </summary>
        IList<ActReturnToContractorItem> IKizView<ActReturnToContractorItem>.Items
        {
            get { return EditItem.Items; }
        }

        /// <summary>
        /// The grid that displays those items.
        /// </summary>
        TableEditorControl IKizView<ActReturnToContractorItem>.ItemsView
        {
            get { return tecItems; }
        }

        #endregion

        /// <summary>
        /// While the search panel is scanning, key commands are not processed here; F6 opens
        /// marking-code input.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (searchPanel.IsScanned)
                return false;

            if ((keyData & Keys.F6) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Reads and writes the document's store for the store reminder; its document type id
        /// matches the one set on ctrlContractorFrom.
        /// </summary>
        internal class StoreReminderFeatureReturnToContractor : StoreReminderFeature
        {
            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                return ((ActReturnToContractor)editObject).ID_STORE;
            }

            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((ActReturnToContractor)editObject).ID_STORE = idStore;
            }

            protected override int DocumentTypeId
            {
                get { return 3; }
            }

            protected override string Mnemocode
            {
                get { return "RETURN_TO_CONTRACTOR"; }
            }
        }

        /// <summary>
        /// Loads the stored timestamp by the document's global id for the optimistic-lock check.
        /// </summary>
        private class OptimisticLockDocumentFeatureReturnToContractor : OptimisticLockDocumentFeature
        {
            public override long LoadTimestamp(object editObject)
            {
                return GetTimestamp(((ActReturnToContractor)editObject).ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL);
            }
        }

        /// <summary>
        /// Routes the monitor's update, validation and save back to the form's methods with the
        /// object it passes, so they follow the same paths as the Save button.
        /// </summary>
        private class ReturnToContractorMonitorChangesFeature : MonitorChangesFeature
        {
            protected override void UpdateEditingObject(Form editingForm, object editObject)
            {
                ((ActReturnEdit)editingForm).UpdateEditObject((ActReturnToContractor)editObject);
            }

            protected override bool ValidateEditingObject(Form editingForm, object editObject)
            {
                return ((ActReturnEdit)editingForm).IsDocumentValid((ActReturnToContractor)editObject);
            }

            protected override void SaveEditingObject(Form editingForm, object editObject)
            {
                ((ActReturnEdit)editingForm).SaveDocument((ActReturnToContractor)editObject);
            }
        }

        /// <summary>
        /// Merges new items into the document: duplicates are items with the same lot global id,
        /// quantities come from QUANTITY, and every merged item gets a fresh reserve remainder and
        /// line sum.
        /// </summary>
        private class AddItemsHelperActReturnToContractor : AddItemsHelper<ActReturnToContractorItem>
        {
            private readonly ActReturnEdit _actReturnEdit;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperActReturnToContractor(ActReturnEdit actReturnEdit, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _actReturnEdit = actReturnEdit;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }

            protected override bool IsDuplicate(ActReturnToContractorItem sourceItem, ActReturnToContractorItem newItem)
            {
                return sourceItem.ID_LOT_GLOBAL == newItem.ID_LOT_GLOBAL;
            }

            protected override decimal GetItemQuantity(ActReturnToContractorItem item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(ActReturnToContractorItem item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            protected override void CalculateItem(ActReturnToContractorItem editingItem, ActReturnToContractorItem newItem, EEditMode itemEditMode)
            {
                var doc = _actReturnEdit.EditItem;
                editingItem.QUANTITY_REM = _actReturnEdit._reserve.UpdReserve(doc, editingItem);
                _actReturnEdit.RecalcSum(editingItem);
            }

            /// <summary>
            /// Opens the item dialog; when a new item's dialog is cancelled, the reserve made for
            /// it is released.
            /// </summary>
            public override bool EditSingleItem(ActReturnToContractorItem editingItem, ActReturnToContractorItem newItem, EEditMode itemEditMode)
            {
                bool edited = _actReturnEdit.EditSomeItem(editingItem, newItem, itemEditMode);
                if (!edited && itemEditMode == EEditMode.Add)
                    _actReturnEdit._reserve.DelReserve(_actReturnEdit.EditItem, new List<IReserveDocItem> { editingItem });
                return edited;
            }
        }
    }
}
