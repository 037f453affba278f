/*
 * Windows Forms dialog that lists electronic invoice files for a recipient store and either one
 * chosen supplier or every supplier with an import provider and folder, runs a fixed set of checks
 * on them, previews the focused invoice and passes the checked files to an importer form. Nearly
 * every input change goes through RunUpdateFiles. RunUpdateFiles does nothing until the Load
 * handler sets inited; after that it calls UpdateFilesGrid, which rebuilds _files with list
 * notifications and binding suspended and restores them in a finally block. A change of the
 * current row in the files grid runs BindingSource_CurrentChanged, which fills the preview and the
 * message footer. Per-user options live in _settings: they are loaded on Load and written by
 * SaveSettings when the supplier changes or the user closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Controls.Controls;
using ralraRex.Controls.NewControls;
using ralraRexButton = ralraRex.Controls.Controls.ralraRexButton;
using Logger = ralraRex.MetaData.Core.Logger;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Server;
using ralraRex.EDM.Core;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.XmlLoader.Saratov;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Checks;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
    public class ImportDigitalInvoiceForm : Form
    {
        #region Constructors

        /// <summary>
        /// Runs the parameterless constructor first. For a non-zero id it then loads the supplier
        /// and points the supplier selector at it. An id of 0 leaves Supplier null, so the Load
        /// handler may take a supplier from the system option instead.
        /// </summary>
        public ImportDigitalInvoiceForm(long idSupplier)
            : this()
        {
            if (idSupplier != 0)
            {
                var bl = new CONTRACTOR_BL();
                Supplier = (CONTRACTOR)bl.Load(idSupplier);
                smSupplier.IdContractor = Supplier.ID_CONTRACTOR;
            }
        }

        #endregion

        /// <summary>
        /// Data source of the files grid. Each DigitalInvoiceFile is paired with an
        /// InvoiceFileInfo, which is fetched with GetValue when a file is processed after import or
        /// deleted.
        /// </summary>
        private readonly Collection<DigitalInvoiceFile, InvoiceFileInfo> _files = new Collection<DigitalInvoiceFile, InvoiceFileInfo>();
        private readonly INVOICE_BL _invoiceBl = new INVOICE_BL();
        /// <summary>
        /// Memo of IsInvoiceLoaded results, keyed by document number, date and supplier id. The
        /// bool tells whether the check produced a message, and the error is that message. A key is
        /// filled on its first lookup and reused afterwards; nothing in the form clears it.
        /// </summary>
        private readonly Dictionary<Tuple<string, DateTime, long>, Tuple<bool, IValidationError>> _loadedInvoices = new Dictionary<Tuple<string, DateTime, long>, Tuple<bool, IValidationError>>();
        /// <summary>
        /// Items of the invoice shown in the preview grid. ShowPreview refills it and ClearPreview
        /// empties it.
        /// </summary>
        private readonly BindingList<IDigitalInvoiceItem> _previewedItems = new BindingList<IDigitalInvoiceItem>();
        /// <summary>
        /// Footer total format: {0} is the number of checked files and {1} is the sum of their
        /// invoice totals with two decimals.
        /// </summary>
        private readonly string TEMPLATE_TOTAL_INFO = @"Накладных: {0}, итого на сумму: {1:n2}";
        private readonly XmlSettingsManager<ImportDigitalInvoiceFormSettings> _settingsManager;
        private readonly ISupplierDataValidator _supplierDataValidator;
        private ImportDigitalInvoiceFormSettings _settings;
        private AccessPointManager apmImport;
        /// <summary>
        /// Set to true only at the end of the Load handler. Until then RunUpdateFiles returns at
        /// once, so events raised while the form is being built do not start file scans.
        /// </summary>
        private bool inited;
        /// <summary>
        /// Writes messages into the teInfo footer box. It is cleared and refilled on each change of
        /// the current file row.
        /// </summary>
        public DIErrorInfo mErrorInfo;

        private IContainer components;
        private ucContractorSelect smSupplier;
        private GroupBox grpSupplier;
        private Label lblSupplier;
        private Label lblFolder;
        private ErrorProvider errProvider;
        private ralraRexButton btnImport;
        private Panel pnlDetail;
        private SplitContainer splitContainerMain;
        private Panel pnlFiles;
        private TableEditorControl gridFiles;
        private ralraRexButton btnRefreshPeriod;
        private Panel pnlFilesTools;
        private ralraRexButton btnSelectNew;
        private ralraRexButton btnDeselectAll;
        private ralraRexGroupControl grpPreview;
        private ralraRexGridEditEx gridGoods;
        private ralraRexPanel pnlPreviewHeader;
        private Label lblPreviewPayer;
        private Label lblPreviewSum;
        private ralraRexLabel txtPreviewPayer;
        private Label lblPreviewDate;
        private Label lblPreviewSupplier;
        private Label lblPreviewInvoice;
        private ralraRexLabel txtPreviewSupplier;
        private ralraRexLabel txtPreviewRecipient;
        private ralraRexLabel txtPreviewInvoice;
        private ralraRexLabel txtPreviewDate;
        private ralraRexLabel txtPreviewSum;
        private Panel pnlHeader;
        private ralraRexCollectionButtonEdit txtFolder;
        private ralraRexCollectionButton cbtFolderSelect;
        private ralraRexCollectionButton cbtFolderSave;
        private ToolTip toolTipMain;
        private TextBox teInfo;
        private Splitter splDetail;
        private Panel panel1;
        private RadioButton rbCatDel;
        private RadioButton rbCatArchive;
        private RadioButton rbCatBase;
        private ralraRexButton btnDeleteSelected;
        private Button bInvoiceLoaderSetup;
        private Label label1;
        private Panel pnlCatalog;
        private ralraRexCollectionButtonEdit beInvoiceLoaderSettingsFile;
        private ralraRexCollectionButton ralraRexCollectionButton1;
        private ralraRexCollectionButton cbSaveInvoiceLoaderSettings;
        private UCSmartPeriod datePeriod;
        private CheckBox chkTrustSupplierGoodsInfo;
        private AlternateConcursionCheckBox chkCustomGoodsConcur;
        private TextBox tbNumberSearch;
        private Panel panel2;
        private Button bSearch;
        private Label label2;
        private Label lblPreviewReceiver;
        private CheckBox chkShowInvoiceProtokol;
        private Button bGetInvoice;
        private StoreContractor storeContractorRecipient;
        private GroupBox groupBoxRecipient;
        private CheckBox chkHideImported;
        private CheckBox chkWatchRequest;
        private CheckBox chkImportFromDraft;
        private Panel panel4;
        private Label label3;
        private TextBox tbRecipientCode;
        private Label labelTotalInfo;
        private CheckBox checkBoxUseCache;
        internal Panel pnlFooter;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog xtraFolderBrowserDialog;

        /// <summary>
        /// Builds the controls, wires the grids and the period, and picks the own contractor as
        /// recipient. InitializePeriod calls RunUpdateFiles, but inited is still false at that
        /// point, so no files are loaded here.
        /// </summary>
        public ImportDigitalInvoiceForm()
        {
            inited = false;
            InitializeComponent();
            // Must follow InitializeComponent, because teInfo is created there.
            mErrorInfo = new DIErrorInfo(teInfo);
            InitializeFilesGrid();
            InitializePreviewGoodsGrid();
            InitializePeriod();
            // With _files still empty, the total reads zero files and a zero sum.
            UpdateTotalInfo();

            // Устанавлием получателя по данным из БД
            var bl = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
            // If no own contractor is found, the recipient stays unset, and the list stays empty
            // unless draft import is checked.
            var selfContractor = bl.GetSelfContractor1();
            if (selfContractor != null)
                IdContractorRecipient = selfContractor.ID_CONTRACTOR;

            // When a shared refresh image exists, the refresh button becomes a square image button
            // with no text. Otherwise it keeps its designer caption.
            var refreshButton = AppManager.MetaButtons["refresh"] as MetaButton;
            if (refreshButton != null && refreshButton.Image != null)
            {
                btnRefreshPeriod.Width = btnRefreshPeriod.Height;
                btnRefreshPeriod.Text = "";
                btnRefreshPeriod.Image = refreshButton.Image;
            }

            // Settings are kept in a per-user config file. Only the manager is created here; the
            // settings are read in the Load handler.
            _settingsManager = new XmlSettingsManager<ImportDigitalInvoiceFormSettings>(new FileXmlSettingsRepositoryProvider(ralraRex.MetaData.Core.Utils.ConfigFile(ralraRex.MetaData.Client.SecurityContextEx.Context.User, "ImportDigitalInvoiceFormSettings")));
            var bl1 = new PRICING_CONDITION_PARAM_BL();

            // The validator is built from the parameter type definitions, the supplier check
            // definitions and an entity cache. IsInvoiceLoaded and OnImport use it only for the
            // IsInvoiceLoaded check type.
            var parametersDefinitions = bl1.LoadParameterTypes();
            var settingsExpressionFactory = new SettingsExpressionFactory(parametersDefinitions, new CachedHierarchicalTableProvider());
            var supplierChecks = new SupplierDataChecks_BL().LoadSupplierChecks();
            _supplierDataValidator = SupplierDataCheckController.CreateValidator(settingsExpressionFactory, supplierChecks, new EntityCache());
        }

        /// <summary>
        /// Returns the recipient contractor id from the store selector, or 0 when no contractor is
        /// chosen or its id is not positive.
        /// </summary>
        private long IdContractorRecipient
        {
            get
            {
                if (storeContractorRecipient != null && storeContractorRecipient.Contractor != null && storeContractorRecipient.Contractor.Id > 0)
                    return storeContractorRecipient.Contractor.Id;
                return 0;
            }
            // Assigning ContractorId and then calling DefaultStore selects that contractor's
            // default store in the selector. ContractorId is then set back to null.
            set
            {
                storeContractorRecipient.ContractorId = (int)value;
                storeContractorRecipient.DefaultStore();
                storeContractorRecipient.ContractorId = null;
            }
        }

        private long IdStoreRecipient { get { return storeContractorRecipient.Store.Id; } }

        /// <summary>
        /// Returns 0 when no supplier is selected. SaveSettings and SetControlsState also use that
        /// 0 as the key for the trust setting of "no supplier".
        /// </summary>
        private long IdContractorSupplier
        {
            get
            {
                if (Supplier != null)
                    return Supplier.ID_CONTRACTOR;
                return 0;
            }
        }

        private CONTRACTOR Supplier { get; set; }
        private bool HideImported { get { return chkHideImported.Checked; } }
        /// <summary>
        /// When true, UpdateFilesGrid returns at once and leaves the list untouched.
        /// </summary>
        private bool FilesListUpdateSuspended { get; set; }

        private void OnSupplierValueChanged(object sender, EventArgs e)
        {
            OnSupplierSelect();
        }

        /// <summary>
        /// Reloads the chosen supplier, copies its settings file and import folder into the
        /// editors, adjusts the recipient store, updates control state and reloads the files.
        /// </summary>
        private void OnSupplierSelect()
        {
            // Must run before Supplier is replaced. SaveSettings stores the trust checkbox under
            // IdContractorSupplier, which reads the current Supplier, so this keeps the previous
            // supplier's flag under that supplier's id.
            SaveSettings(new MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons.RetryCancel));

            var idSupplierNew = smSupplier.SelectedItem != null ? smSupplier.SelectedItem.Id : 0;
            CONTRACTOR supplierNew = null;

            if (idSupplierNew != 0)
            {
                var bl = new CONTRACTOR_BL();
                supplierNew = (CONTRACTOR)bl.Load(idSupplierNew);
            }

            Supplier = supplierNew;

            // With no supplier, both editors get empty strings. SetControlsState later compares
            // the editor texts with the supplier's stored values to decide whether the save
            // buttons are enabled.
            var fileName = Supplier != null ? Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME : string.Empty;
            beInvoiceLoaderSettingsFile.Text = fileName;

            var folder = Supplier != null ? Supplier.FOLDER_INVOICE_IMPORT : string.Empty;
            txtFolder.Value = folder;

            SelectStorageBySupplier();

            SetControlsState();
            RunUpdateFiles();
        }

        /// <summary>
        /// Acts only when the supplier's global id equals the non-empty global contractor id from
        /// the cached GetNortavel options. It then looks up the doc store entry with IdDocumentType
        /// 2, asks for the matching store of the current recipient contractor, and switches the
        /// recipient store only when that id is positive. If any piece is missing, the current
        /// store selection is kept.
        /// </summary>
        private void SelectStorageBySupplier()
        {
            if (Supplier != null)
            {
                var values = ralraRex.MetaData.Cache.SysOptionCached.GetNortavel();

                // The Guid.Empty test keeps a supplier whose global id is empty from matching an
                // option that has no global id set.
                if (values.IdContractorGlobal != Guid.Empty && Supplier.ID_CONTRACTOR_GLOBAL == values.IdContractorGlobal)
                {
                    var docStore = values.DocStoreList.Find(x => x.IdDocumentType == 2L);

                    if (docStore != null && storeContractorRecipient.Contractor != null)
                    {
                        var storeId = _invoiceBl.GetStoreNortavel(storeContractorRecipient.Contractor.Id, docStore.StoreTypeCode);

                        if (storeId > 0)
                        {
                            storeContractorRecipient.LoadByStoreId(storeId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one band with seven columns, each bound by property name to IDigitalInvoiceItem,
        /// and binds the grid to _previewedItems. BeginUpdate and EndUpdate group the changes into
        /// one layout pass.
        /// </summary>
        private void InitializePreviewGoodsGrid()
        {
            gridGoods.BeginUpdate();
            var band = gridGoods.AddGridBand("band1", 99);
            gridGoods.AddColumn(band, 0, 10, "GoodsCode", "Код поставщика");
            gridGoods.AddColumn(band, 0, 45, "Goods", "Товар");
            gridGoods.AddColumn(band, 0, 8, "Quantity", "Количество");
            gridGoods.AddColumn(band, 0, 12, "Series", "Серия");
            gridGoods.AddColumn(band, 0, 8, "ManufacturerPriceWithoutVat", "Цена изготовителя");
            gridGoods.AddColumn(band, 0, 8, "SupplierPriceWithoutVat", "Цена поставщика без НДС");
            gridGoods.AddColumn(band, 0, 8, "SupplierPrice", "Цена поставщика");

            // The row style handler colors items whose quantities are fractional or negative.
            gridGoods.View.RowStyle += GridGoodsRowStyle;
            gridGoods.DataSource = _previewedItems;
            gridGoods.HideContexMenu();
            gridGoods.Grid.LookAndFeel.SetWindowsXPStyle();
            gridGoods.EndUpdate();
            gridGoods.View.OptionsCustomization.AllowColumnMoving = false;
        }

        /// <summary>
        /// Colors preview rows whose quantity is not a non-negative whole number. Row handle -1 and
        /// rows with no data source index are skipped.
        /// </summary>
        private void GridGoodsRowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle == -1)
            {
                return;
            }

            // Converts the view's row handle, which can differ from the list index when the view
            // is sorted, into the index in _previewedItems.
            var dataSourceRowIndex = gridGoods.View.GetDataSourceRowIndex(e.RowHandle);

            if (dataSourceRowIndex == -1) return;

            var dataItem = _previewedItems[dataSourceRowIndex];

            var quantity = dataItem.Quantity;

            // A quantity counts as whole when its absolute value has no fraction and it is not
            // negative. Example: 2.5 gives 2.5 - 2 = 0.5, so it is not whole and turns red. -3 has
            // no fraction but fails quantity >= 0, so it is red too. 4 keeps the default colors.
            var integralQty = Math.Abs(quantity) - Math.Floor(Math.Abs(quantity)) == 0 &&
                              quantity >= 0;

            try
            {
                // The view-level appearance is reset on every row paint. This also clears
                // focused-row colors set for an earlier row before they may be set again below.
                gridGoods.View.Appearance.BeginUpdate();
                gridGoods.View.Appearance.Reset();
                if (!integralQty)
                {
                    // A row that is not focused gets red text through its own appearance. The
                    // focused row is colored through the view's FocusedCell and FocusedRow
                    // appearance instead.
                    if (e.RowHandle != gridGoods.View.FocusedRowHandle)
                    {
                        try
                        {
                            e.Appearance.BeginUpdate();
                            e.Appearance.Reset();
                            e.Appearance.ForeColor = Color.Red;
                        }
                        finally
                        {
                            e.Appearance.EndUpdate();
                        }
                    }
                    else
                    {
                        gridGoods.View.Appearance.FocusedCell.ForeColor = Color.Red;
                        gridGoods.View.Appearance.FocusedRow.ForeColor = Color.LightCoral;
                    }
                }
            }
            finally
            {
                gridGoods.View.Appearance.EndUpdate();
            }
        }

        /// <summary>
        /// Starts with today as both ends of the period. The ValueChanged handler is attached after
        /// the two assignments, so setting the dates here does not cause a reload.
        /// </summary>
        private void InitializePeriod()
        {
            datePeriod.DateFrom = DateTime.Now;
            datePeriod.DateTo = DateTime.Now;
            datePeriod.ValueChanged += OnPeriodChanged;
            RunUpdateFiles();
        }

        private void OnPeriodChanged(object sender, EventArgs e)
        {
            RunUpdateFiles();
        }

        /// <summary>
        /// Hooks the editing, formatting, current-row and key events before binding _files. The
        /// OnFilesChanged subscription keeps the Import button and the totals in step with checkbox
        /// changes.
        /// </summary>
        private void InitializeFilesGrid()
        {
            gridFiles.GridCellBeginEdit += gridFiles_GridCellBeginEdit;
            gridFiles.DataGridView.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
            gridFiles.BindingSource.CurrentChanged += BindingSource_CurrentChanged;
            gridFiles.DataGridView.CellFormatting += DataGridView_CellFormatting;
            _files.ListChanged += OnFilesChanged;
            gridFiles.DataGridView.KeyDown += DataGridView_KeyDown;
            gridFiles.DataSource = _files;
        }

        /// <summary>
        /// Colors only the StatusDescription column: New is green, Imported is navy and Error is
        /// red. Any other status keeps the default color.
        /// </summary>
        private void DataGridView_CellFormatting(object sender,
                                                 DataGridViewCellFormattingEventArgs e)
        {
            // Formatting can be asked for cells outside the current row or column range. Those
            // requests are ignored.
            if (e.RowIndex < 0 || e.RowIndex >= gridFiles.DataGridView.RowCount)
            {
                return;
            }

            if (e.ColumnIndex < 0 || e.ColumnIndex >= gridFiles.DataGridView.ColumnCount)
            {
                return;
            }

            var row = (DigitalInvoiceFile)gridFiles.DataGridView.Rows[e.RowIndex].DataBoundItem;
            var column = gridFiles.DataGridView.Columns[e.ColumnIndex];
            if (column.DataPropertyName == "StatusDescription")
            {
                var setColor = e.CellStyle.ForeColor;
                switch (row.Status)
                {
                    case InvoiceImportStatus.EStatus.New:
                        setColor = Color.Green;
                        break;
                    case InvoiceImportStatus.EStatus.Imported:
                        setColor = Color.Navy;
                        break;
                    case InvoiceImportStatus.EStatus.Error:
                        setColor = Color.Red;
                        break;
                    case (InvoiceImportStatus.EStatus)0:
                        break;
                    default:
                        break;
                }

                // setColor starts as the cell's current fore color, which can be Color.Empty. Only
                // a non-empty color is applied.
                if (setColor != Color.Empty)
                {
                    e.CellStyle.ForeColor = setColor;
                }

                // Устанавливаем цвет выделенной строки равным цвету строки
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                // Copying the normal colors into the selection colors lets a selected row keep its
                // status color instead of the highlight colors.
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>
        /// Commits a checkbox edit at once, so the CheckedForImport change reaches _files and
        /// raises OnFilesChanged without waiting for the cell to lose focus.
        /// </summary>
        private void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            gridFiles.DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Space toggles CheckedForImport on every selected row, so several rows can be flipped in
        /// one keystroke. EndEdit finishes any pending cell edit first, and SuppressKeyPress keeps
        /// the key from reaching the grid.
        /// </summary>
        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                gridFiles.DataGridView.EndEdit();
                e.SuppressKeyPress = true;
                foreach (DataGridViewRow row in gridFiles.DataGridView.SelectedRows)
                {
                    var digitalInvoiceFile = (DigitalInvoiceFile)row.DataBoundItem;
                    digitalInvoiceFile.CheckedForImport = !digitalInvoiceFile.CheckedForImport;
                }
            }
        }

        /// <summary>
        /// Returns whether the IsInvoiceLoaded supplier check produced a message for this file's
        /// number, date and supplier, and outputs that message's error or null. The result is
        /// looked up without the lock and, on a miss, looked up again under the lock before
        /// validating, so a key is validated and added at most once.
        /// </summary>
        private bool IsInvoiceLoaded(DigitalInvoiceFile digitalInvoiceFile, out IValidationError validationResult)
        {
            var environment = new DigitalInvoiceFileEnvironment(digitalInvoiceFile);
            var key = Tuple.Create(environment.DocumentNumber, environment.DocumentDate, environment.IdSupplier);
            Tuple<bool, IValidationError> validation;

            if (!_loadedInvoices.TryGetValue(key, out validation))
            {
                lock (_loadedInvoices)
                {
                    if (!_loadedInvoices.TryGetValue(key, out validation))
                    {
                        var args = new ValidationSupplierDataCheckArgs(environment);
                        _supplierDataValidator.ValidateEnvironment(environment, args, new[] { TypeSupplierDataCheck.IsInvoiceLoaded });
                        // Only errors with a non-empty message count, and the first one decides.
                        // Example: for errors [empty message, "loaded earlier"] the result is
                        // (true, the second error). If there are no such errors, the result is
                        // (false, null).
                        var error = args.Errors.FirstOrDefault(v => !string.IsNullOrEmpty(v.Message));
                        validation = Tuple.Create(error != null, error);
                        _loadedInvoices.Add(key, validation);
                    }
                }
            }

            validationResult = validation.Item2;
            return validation.Item1;
        }

        /// <summary>
        /// Rebuilds _files from scratch: it clears the list and the preview, loads files or drafts
        /// for each supplier, then runs the configured checks on the whole list. The finally block
        /// re-enables binding and notifications, resets the bindings and refreshes the preview for
        /// the new current row, even after the early return.
        /// </summary>
        private void UpdateFilesGrid()
        {
            if (FilesListUpdateSuspended)
            {
                return;
            }

            // Detached here and attached again in the finally block. The pair must stay balanced,
            // or OnFilesChanged would be attached twice and run twice for each change.
            _files.ListChanged -= OnFilesChanged;
            _files.Clear();
            ClearPreview();
            gridFiles.BindingSource.ResetBindings(false);
            gridFiles.BindingSource.RaiseListChangedEvents = false;
            gridFiles.BindingSource.SuspendBinding();
            try
            {
                // Without a recipient contractor and store, nothing is loaded unless drafts are
                // being imported, and the grid shows an empty list.
                if (IdContractorRecipient == 0 || IdStoreRecipient == 0)
                {
                    if (!chkImportFromDraft.Checked)
                        return;
                }

                var folderType = GetFolderType();

                // With a selected supplier this loop runs once. Otherwise it runs once for each
                // row returned by LoadInvoiceSuppliers.
                foreach (var invoiceSupplier in GetSuppliers())
                {
                    var digitalInvoiceFileLoader = new DigitalInvoiceFileLoader(IdContractorRecipient,
                                                   invoiceSupplier.IdContractor);
                    if (chkImportFromDraft.Checked)
                    {
                        // Drafts go into the same _files list. The loop below then checks every
                        // file in the list, including files added for earlier suppliers, and marks
                        // it Imported when the loaded check reports a message. The message is
                        // added as an error or a warning according to its error type. The memo in
                        // IsInvoiceLoaded makes the repeat lookups cheap.
                        digitalInvoiceFileLoader.LoadDrafts(_files, folderType);

                        foreach (var file in _files)
                        {
                            IValidationError error;
                            if (IsInvoiceLoaded(file, out error))
                            {
                                file.Status = InvoiceImportStatus.EStatus.Imported;
                                if (error.ErrorType == ValidationErrorType.Error)
                                    file.AppendErrorInfo(error.Message);
                                else
                                    file.AppendWarningInfo(error.Message);
                            }
                        }

                        // In draft mode the folder-based loading below is skipped for this
                        // supplier.
                        continue;
                    }

                    // A supplier is skipped without a message when it has no provider, its folder
                    // does not exist, or its provider needs a settings file that is missing.
                    if (string.IsNullOrEmpty(invoiceSupplier.ImportProvider)) continue;

                    var folder = invoiceSupplier.Folder;
                    if ((!Directory.Exists(folder))) continue;

                    if (InvoiceLoaderSettingsEditor.IsSettingsFileRequired(invoiceSupplier.ImportProvider) && !File.Exists(invoiceSupplier.SettingsFilePath))
                        continue;

                    var reader = DigitalInvoiceReadersFactory.GetDigitalInvoiceReader(invoiceSupplier.ImportProvider, invoiceSupplier.SettingsFilePath);
                    // The use-cache checkbox value is passed straight to the loader.
                    digitalInvoiceFileLoader.LoadFiles(_files, reader, folder, folderType, checkBoxUseCache.Checked);
                }

                // Memo of recipient codes keyed by (contractor id, code). The three checks that
                // take fnCheckRecipientCode share it, so each pair is looked up once per rebuild.
                var contractorCodes = new Dictionary<Tuple<long, string>, List<CONTRACTOR_CODE>>();

                Func<long, string, List<CONTRACTOR_CODE>> fnCheckRecipientCode = (long id, string code) =>
                {
                    var key = new Tuple<long, string>(id, code);
                    List<CONTRACTOR_CODE> codes;
                    if (!contractorCodes.TryGetValue(key, out codes))
                    {
                        codes = RecipientCodeUtils.RecipientCodes(id, code);
                        contractorCodes.Add(key, codes);
                    }
                    return codes;
                };
                // The period, the typed recipient code, the selected recipient id and the
                // HideImported flag are read here when the list is built. Changing them affects
                // the list only on the next RunUpdateFiles.
                var configuredChecks = new List<IDigitalInvoiceCheck>
                {
                    new DigitalInvoiceCheckDigitalInvoice(false),
                    new DigitalInvoiceCheckPeriod(true, datePeriod.DateFrom, datePeriod.DateTo),
                    new DigitalInvoiceCheckRecipientCode(true, tbRecipientCode.Text),
                    new DigitalInvoiceCheckRecipientCodeUnknown(false, fnCheckRecipientCode),
                    new DigitalInvoiceCheckRecipientCodeForSelectedRecipient(true, IdContractorRecipient, fnCheckRecipientCode),
                    new DigitalInvoiceCheckPayerCode(false, fnCheckRecipientCode),
                    new DigitalInvoiceCheckQuantity(false),
                    new DigitalInvoiceCheckSupplier(false),
                    new DigitalInvoiceCheckStoreByMCod(false),
                    new DigitalInvoiceCheckContract(false),
                    new DigitalInvoiceCheckGosContract(false),
                    new DigitalInvoiceCheckImported(HideImported),
                    new DigitalInvoiceCheckVat18To20(false),
                    new DigitalInvoiceCheckGoscontractCode(false)
                };
                // The comittent check is added only when its module is licensed. It uses the code
                // of the recipient store.
                if (LicenseChecker.TryModuleLicensed(LicensedModules.InvoiceCheckIsComittent))
                {
                    configuredChecks.Add(new DigitalInvoiceCheckIsComittent(storeContractorRecipient.Store.Code));
                }

                // Runs all configured checks over the complete list after every supplier has been
                // loaded.
                DigitalInvoiceFileLoader.CheckFiles(_files, configuredChecks, null);
            }
            finally
            {
                gridFiles.BindingSource.ResumeBinding();
                gridFiles.BindingSource.RaiseListChangedEvents = true;
                _files.ListChanged += OnFilesChanged;
                gridFiles.BindingSource.ResetBindings(false);
                BindingSource_CurrentChanged(gridFiles.BindingSource, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With a selected supplier, yields one entry built from the current editor texts, so the
        /// settings file and folder are used as typed, not as stored. Otherwise yields the rows
        /// from LoadInvoiceSuppliers. It is lazy, so the query runs only when the foreach in
        /// UpdateFilesGrid starts.
        /// </summary>
        private IEnumerable<InvoiceSupplier> GetSuppliers()
        {
            if (Supplier != null)
            {
                yield return new InvoiceSupplier
                {
                    IdContractor = Supplier.ID_CONTRACTOR,
                    ImportProvider = Supplier.IMPORT_PROVIDER,
                    SettingsFilePath = beInvoiceLoaderSettingsFile.Text,
                    Folder = txtFolder.Value,
                };
            }
            else
            {
                foreach (var invoiceSupplier in LoadInvoiceSuppliers())
                {
                    yield return invoiceSupplier;
                }
            }
        }

        /// <summary>
        /// Selects contractors that are not deleted and have a non-empty import provider and a
        /// non-empty import folder in OPTIONS_EXTERNAL_EXCHANGE_DATA. The generic loader maps the
        /// rows to InvoiceSupplier objects.
        /// </summary>
        private IEnumerable<InvoiceSupplier> LoadInvoiceSuppliers()
        {
            const string sql = @"
SELECT
    ID_CONTRACTOR = c.ID_CONTRACTOR,
    IMPORT_PROVIDER = c.IMPORT_PROVIDER,
    SETTINGS_FILE = c.INVOICE_LOADER_SETTINGS_FILE_NAME,
    FOLDER = d.FOLDER_INVOICE_IMPORT
FROM CONTRACTOR c
INNER JOIN OPTIONS_EXTERNAL_EXCHANGE_DATA d ON d.ID_CONTRACTOR = c.ID_CONTRACTOR
WHERE c.DATE_DELETED IS NULL
AND LEN(c.IMPORT_PROVIDER)>0
AND LEN(d.FOLDER_INVOICE_IMPORT)>0
";
            return CustomDataService.ExecText(sql).AsCustomDataServiceReader<GenericCollectionDataLoader<InvoiceSupplier>>().Collection;
        }

        /// <summary>
        /// Maps the radio buttons to a folder type. Base is the fallback when neither Deleted nor
        /// Archive is checked.
        /// </summary>
        private InvoiceLoaderFolderType GetFolderType()
        {
            if (rbCatDel.Checked) return InvoiceLoaderFolderType.Deleted;
            if (rbCatArchive.Checked) return InvoiceLoaderFolderType.Archive;
            return InvoiceLoaderFolderType.Base;
        }

        /// <summary>
        /// A null invoice leaves the preview as it is; both callers clear it first. The sum uses
        /// "#0.00", so 1234.5 shows as 1234.50 with the culture's decimal separator and no group
        /// separator.
        /// </summary>
        private void ShowPreview(IDigitalInvoice digitalInvoice)
        {
            if (digitalInvoice == null)
            {
                return;
            }

            txtPreviewInvoice.Text = digitalInvoice.DocumentNumber;
            txtPreviewDate.Text = digitalInvoice.Date.ToShortDateString();
            txtPreviewSum.Text = digitalInvoice.Sum.ToString("#0.00");
            txtPreviewPayer.Text = digitalInvoice.Payer;
            txtPreviewRecipient.Text = digitalInvoice.Recipient;
            txtPreviewSupplier.Text = digitalInvoice.Supplier;
            // Items are added one by one to the existing BindingList, so the preview grid's
            // binding picks up the change without being rebound.
            _previewedItems.Clear();
            foreach (var item in digitalInvoice.Items)
            {
                _previewedItems.Add(item);
            }
        }

        private void ClearPreview()
        {
            txtPreviewInvoice.Text = txtPreviewDate.Text = txtPreviewSum.Text = txtPreviewPayer.Text = txtPreviewRecipient.Text = txtPreviewSupplier.Text = string.Empty;
            _previewedItems.Clear();
        }

        /// <summary>
        /// Stores a non-empty folder for the selected supplier through
        /// OPTIONS_EXTERNAL_EXCHANGE_DATA_BL and copies it into Supplier.FOLDER_INVOICE_IMPORT.
        /// After that the editor matches the stored value, so SetControlsState disables the folder
        /// save button.
        /// </summary>
        private void UpdateSupplierImportFolder()
        {
            var folderName = txtFolder.Value;

            if (!string.IsNullOrEmpty(folderName)
                && Supplier != null)
            {
                var optionsBl = (OPTIONS_EXTERNAL_EXCHANGE_DATA_BL)BLProvider.Instance.GetBL(typeof(OPTIONS_EXTERNAL_EXCHANGE_DATA_BL));
                optionsBl.UpdateContractorImportFolder(Supplier.ID_CONTRACTOR, folderName);
                Supplier.FOLDER_INVOICE_IMPORT = folderName;

                SetControlsState();
            }
        }

        /// <summary>
        /// When called from a thread other than the form's, it queues itself on the UI thread with
        /// BeginInvoke and returns. On the UI thread it just sets whether the Import button is
        /// enabled.
        /// </summary>
        private void SetImportButtonState(bool readyToImport)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(SetImportButtonState), readyToImport);
                return;
            }

            btnImport.Enabled = readyToImport;
        }

        /// <summary>
        /// Recomputes the enabled state of the controls, the trust checkbox and the error icons
        /// from Supplier, the editor texts and the draft checkbox. The reader for the supplier's
        /// provider is created only to see whether it implements IDigitalInvoiceImportSecurity. If
        /// creating it throws, the exception is ignored and security stays null.
        /// </summary>
        private void SetControlsState()
        {

            IDigitalInvoiceImportSecurity security = null;
            try
            {
                var dy = Supplier == null
                    ? null
                    : DigitalInvoiceReadersFactory.GetDigitalInvoiceReader(Supplier.IMPORT_PROVIDER,
                        beInvoiceLoaderSettingsFile.Text);
                security = dy as IDigitalInvoiceImportSecurity;
                // For the RIGLAV2 provider the sum label gets the " без НДС" suffix; every other
                // provider gets the plain label.
                lblPreviewSum.Text = $@"на сумму{(Supplier != null && Supplier.IMPORT_PROVIDER=="RIGLAV2"?" без НДС" :"")}:";
            }
            catch
            {
                
            }

            // Order of precedence: a reader that forces its value wins. Otherwise, if the global
            // disable flag is off, a value saved for this supplier id is used. Otherwise the
            // reader's default applies, then the value saved under key 0, then false. Example: no
            // reader, flag off, saved {0: true} and no entry for supplier 15 gives checked.
            chkTrustSupplierGoodsInfo.Checked = security !=null && security.ForceUseSupplierGoodsInfo
                ? security.UseSupplierGoodsInfo
                : !InvoiceSecurity.DisableUseSupplierGoodsInfo &&
                  _settings != null && _settings.TrustSupplierGoodsInfo.ContainsKey(IdContractorSupplier)
                      ? _settings.TrustSupplierGoodsInfo[IdContractorSupplier]
                      : security != null
                            ? security.UseSupplierGoodsInfo
                            : _settings != null && _settings.TrustSupplierGoodsInfo.ContainsKey(0) &&
                              _settings.TrustSupplierGoodsInfo[0];
            // The checkbox is editable only when the reader does not force the value and the
            // global flag does not disable it.
            chkTrustSupplierGoodsInfo.Enabled = (security == null || !security.ForceUseSupplierGoodsInfo)
                                                && !InvoiceSecurity.DisableUseSupplierGoodsInfo;

            var enableInvoiceLoaderSettingsGroup = Supplier != null && !string.IsNullOrEmpty(Supplier.IMPORT_PROVIDER) && InvoiceLoaderSettingsEditor.IsSettingsFileRequired(Supplier.IMPORT_PROVIDER);
            var fileName = Supplier != null ? Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME : string.Empty;

            // Настройки формата накладных
            beInvoiceLoaderSettingsFile.Enabled = enableInvoiceLoaderSettingsGroup && !chkImportFromDraft.Checked;
            bInvoiceLoaderSetup.Enabled = enableInvoiceLoaderSettingsGroup && !chkImportFromDraft.Checked;
            // The save button is enabled only when a settings file is needed, the typed file
            // exists, it differs from the supplier's stored name, and draft import is off.
            cbSaveInvoiceLoaderSettings.Enabled = enableInvoiceLoaderSettingsGroup && fileName != beInvoiceLoaderSettingsFile.Text &&
                                                  File.Exists(beInvoiceLoaderSettingsFile.Text) && !chkImportFromDraft.Checked;

            // Настройки каталога с накладными
            var folder = Supplier != null ? Supplier.FOLDER_INVOICE_IMPORT : string.Empty;
            txtFolder.Enabled = Supplier != null && !chkImportFromDraft.Checked;
            cbtFolderSelect.Enabled = Supplier != null && !chkImportFromDraft.Checked;
            // Folder save is enabled when the typed folder exists and differs from the stored one.
            // Unlike the folder editor and the select button, it does not depend on draft mode.
            cbtFolderSave.Enabled = Supplier != null && folder != txtFolder.Value && Directory.Exists(txtFolder.Value);

            // Отображение ошибок ввода
            errProvider.SetError(beInvoiceLoaderSettingsFile, beInvoiceLoaderSettingsFile.Enabled && !File.Exists(beInvoiceLoaderSettingsFile.Text) ? @"Не найден файл настроек" : null);
            errProvider.SetError(txtFolder, txtFolder.Enabled && !Directory.Exists(txtFolder.Text) ? @"Не найден каталог" : null);
            errProvider.SetError(smSupplier, (Supplier != null && !chkImportFromDraft.Checked && string.IsNullOrEmpty(Supplier.IMPORT_PROVIDER) ? @"Не задан загрузчик накладных" : null));
        }

        private void OnSupplierFolderSelect(object sender, EventArgs e)
        {
            SupplierFolderSelect();
        }

        /// <summary>
        /// Opens the folder dialog at the current folder. The chosen path only goes into the
        /// editor; it is not saved and the list is not reloaded here.
        /// </summary>
        private void SupplierFolderSelect()
        {
            if (Supplier != null)
            {
                xtraFolderBrowserDialog.SelectedPath = txtFolder.Value;

                if (xtraFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtFolder.Value = xtraFolderBrowserDialog.SelectedPath;
                    SetControlsState();
                }
            }
        }

        /// <summary>
        /// Enter in the folder editor reloads the list from the typed folder.
        /// </summary>
        private void OnSupplierFolderKeyPreview(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                RunUpdateFiles();
            }
        }

        /// <summary>
        /// Checks exactly the files with New status and unchecks all the others.
        /// </summary>
        private void OnSelectNew(object sender, EventArgs e)
        {
            foreach (var invoiceFile in _files)
            {
                invoiceFile.CheckedForImport = invoiceFile.Status == InvoiceImportStatus.EStatus.New;
            }
        }

        private void OnDeselectAll(object sender, EventArgs e)
        {
            foreach (var invoiceFile in _files)
            {
                invoiceFile.CheckedForImport = false;
            }
        }

        /// <summary>
        /// Allows editing only in the CheckedForImport column and only for rows with no error text.
        /// Out-of-range cells are cancelled as well.
        /// </summary>
        private void gridFiles_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= gridFiles.DataGridView.RowCount)
            {
                e.Cancel = true;
                return;
            }

            if (e.ColumnIndex < 0 || e.ColumnIndex >= gridFiles.DataGridView.ColumnCount)
            {
                e.Cancel = true;
                return;
            }

            var row = (DigitalInvoiceFile)gridFiles.DataGridView.Rows[e.RowIndex].DataBoundItem;
            var column = gridFiles.DataGridView.Columns[e.ColumnIndex];

            e.Cancel = column.DataPropertyName != "CheckedForImport" || !string.IsNullOrEmpty(row.Error);
        }

        /// <summary>
        /// Fills the footer and preview for the current file in this order: the recipient check,
        /// the preview, the file's error, its warnings, and last a comparison of the document total
        /// with the sum of its items. The error branch and the total branches return early.
        /// UpdateFooterHeight runs on entry and again after the message for matching totals.
        /// </summary>
        private void BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            mErrorInfo.Clear();

            UpdateFooterHeight();

            // Outside draft mode, a missing recipient or store shows only this error and returns
            // before the preview is touched.
            if (IdContractorRecipient == 0 || IdStoreRecipient == 0)
            {
                if (!chkImportFromDraft.Checked)
                {
                    mErrorInfo.ShowErrorInfo("Не выбран получатель или склад получателя", DIErrorInfo.EErrorInfoType.Error);
                    return;
                }
            }

            ClearPreview();

            // Position is -1 when the list is empty, and then there is nothing to preview.
            var position = gridFiles.BindingSource.Position;
            if (position == -1)
                return;

            var digitalInvoiceFile = (DigitalInvoiceFile)gridFiles.BindingSource[position];
            ShowPreview(digitalInvoiceFile.DigitalInvoice);

            if (digitalInvoiceFile.HasErrors)
            {
                mErrorInfo.ShowErrorInfo(digitalInvoiceFile.Error, DIErrorInfo.EErrorInfoType.Error);
                return;
            }

            if (digitalInvoiceFile.HasWarnings)
            {
                mErrorInfo.AppendMessage(digitalInvoiceFile.Warnings, DIErrorInfo.EErrorInfoType.Exclamation);
            }

            // The totals are compared exactly. Example: Sum 100.00 and SumByItems 99.97 over 3
            // items give the mismatch message with a difference of 0.03, rounded to two places.
            if (digitalInvoiceFile.DigitalInvoice.Sum != digitalInvoiceFile.DigitalInvoice.SumByItems)
            {
                var message = @"ВНИМАНИЕ: Несовпадение итоговой суммы в документе из {2} позиций." + Environment.NewLine + @"Сумма в документе = {0:n2}; Сумма по элементам = {1:n2}; Разница = {3:n2}";
                mErrorInfo.AppendMessage(string.Format(message, digitalInvoiceFile.DigitalInvoice.Sum, digitalInvoiceFile.DigitalInvoice.SumByItems, digitalInvoiceFile.DigitalInvoice.Items.Count, Math.Round(Math.Abs(digitalInvoiceFile.DigitalInvoice.SumByItems - digitalInvoiceFile.DigitalInvoice.Sum), 2)), DIErrorInfo.EErrorInfoType.Error);
                return;
            }
            else if (digitalInvoiceFile.DigitalInvoice.Sum == 0 || digitalInvoiceFile.DigitalInvoice.SumByItems == 0)
            {
                var message = @"ВНИМАНИЕ: Нулевая итоговая сумма или нулевая сумма по позициям.";
                mErrorInfo.AppendMessage(message, DIErrorInfo.EErrorInfoType.Error);
                return;
            }
            else
            {
                // Here the difference is 0, because the branch runs only when the totals are
                // equal.
                var message = @"Итоговая сумма в документе из {2} позиций совпадает." + Environment.NewLine + @"Сумма в документе = {0:n2}; Сумма по элементам = {1:n2}; Разница = {3:n2}";
                mErrorInfo.AppendMessage(string.Format(message, digitalInvoiceFile.DigitalInvoice.Sum, digitalInvoiceFile.DigitalInvoice.SumByItems, digitalInvoiceFile.DigitalInvoice.Items.Count, Math.Abs(digitalInvoiceFile.DigitalInvoice.SumByItems - digitalInvoiceFile.DigitalInvoice.Sum)), DIErrorInfo.EErrorInfoType.Information);
            }

            UpdateFooterHeight();
        }

        /// <summary>
        /// On an item change it refreshes that row in the grid. It then enables Import if at least
        /// one file is checked and recomputes the totals label. Example: three files with only the
        /// second checked stops the loop at the second file and enables the button.
        /// </summary>
        private void OnFilesChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                gridFiles.BindingSource.ResetItem(e.NewIndex);
            }

            var readyToImport = false;

            foreach (var digitalInvoiceFile in _files)
            {
                if (digitalInvoiceFile.CheckedForImport)
                {
                    readyToImport = true;
                    break;
                }
            }

            SetImportButtonState(readyToImport);
            UpdateTotalInfo();
        }

        /// <summary>
        /// Imports the checked files through DigitalInvoiceImporterForm. It asks for confirmation
        /// when some files were imported before, unless the check action is Skip, and again when
        /// warnings exist. It then runs the import dialog, hands the files to ProcessImported,
        /// removes the files now marked Imported and unchecks the rest. Binding is suspended
        /// throughout and restored in finally, which also restores the row position and refreshes
        /// the preview and totals; exceptions are logged.
        /// </summary>
        private void OnImport(object sender, EventArgs e)
        {
            var position = gridFiles.BindingSource.Position;
            _files.ListChanged -= OnFilesChanged;
            gridFiles.BindingSource.RaiseListChangedEvents = false;
            gridFiles.BindingSource.SuspendBinding();

            try
            {
                var files = _files.Where(f => f.CheckedForImport).ToList();

                // The Skip action is read from the first previously imported file only, and it
                // governs the prompt for all of them.
                if (files.Any(f => f.Status == InvoiceImportStatus.EStatus.Imported))
                {
                    var file = files.Where(f => f.Status == InvoiceImportStatus.EStatus.Imported).First();
                    var fileEnvironment = new DigitalInvoiceFileEnvironment(file);
                    var action = _supplierDataValidator.GetSupplierDataCheckAction(fileEnvironment, TypeSupplierDataCheck.IsInvoiceLoaded);
                    if (action != SupplierDataCheckAction.Skip)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(@"Следующие документы были импортированы ранее:");

                        foreach (var filesFile in files.Where(f => f.Status == InvoiceImportStatus.EStatus.Imported))
                        {
                            sb.AppendLine(string.Format(@"№{0} от {1} (имя файла: {2})", filesFile.DocNumber, filesFile.Date.ToShortDateString(), filesFile.FileName));
                        }

                        sb.AppendLine(@"Желаете продолжить импорт?");

                        // Any answer other than Yes aborts. The finally block still restores
                        // binding and notifications.
                        if (MessageBox.Show(sb.ToString(), @"Предупреждение", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                            return;
                    }
                }

                var sbWarn = new StringBuilder();
                foreach (var digitalInvoiceFile in files)
                {
                    if (!string.IsNullOrEmpty(digitalInvoiceFile.Warnings))
                    {
                        sbWarn.AppendLine(digitalInvoiceFile.FileName);
                        sbWarn.AppendLine(digitalInvoiceFile.Warnings);
                        sbWarn.AppendLine();
                    }
                }

                // Warnings are listed under each file name. Cancel in the message form aborts; any
                // other result continues.
                if (!string.IsNullOrEmpty(sbWarn.ToString()))
                {
                    using (var frm = new MessageForm(sbWarn.ToString(), null))
                        if (frm.ShowDialog(this) == DialogResult.Cancel)
                            return;
                }
                // A separate copy of the list, walked after the import. Removing items from _files
                // inside that loop is allowed because the loop walks the copy, not _files.
                var invoiceFilesPrestyk = files.ToList();
                using (var form = new DigitalInvoiceImporterForm())
                {
                    // The alternate matching is on when chkCustomGoodsConcur.Flags has a value,
                    // and the formatted flags are passed with it. ShowInvoiceProtokol is passed as
                    // a delegate that takes an INVOICE.
                    var importer = new DigitalInvoiceImporter(
                        IdStoreRecipient,
                        chkTrustSupplierGoodsInfo.Checked,
                        chkCustomGoodsConcur.Flags.HasValue,
                        AlternateConcursionFlagDescription.Format(chkCustomGoodsConcur.Flags, string.Empty),
                        chkWatchRequest.Checked,
                        form.CustomGoodsConcurShowForm,
                        form.CorrectSupplierVat,
                        ShowInvoiceProtokol,
                        false,
                        false,
                        false);
                    form.Init(importer, files);
                    form.ShowDialog(this);
                    // Runs for every checked file, not only those whose status became Imported. It
                    // comes before the removal loop, so each file can still be found in _files.
                    ProcessImported(files);

                    foreach (var invoiceFile in invoiceFilesPrestyk)
                    {
                        if (invoiceFile.Status == InvoiceImportStatus.EStatus.Imported)
                        {
                            _files.Remove(invoiceFile);
                        }
                        invoiceFile.CheckedForImport = false;
                    }
                    UpdateTotalInfo();
                    SetImportButtonState(false);
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            finally
            {
                gridFiles.BindingSource.ResumeBinding();
                gridFiles.BindingSource.RaiseListChangedEvents = true;
                _files.ListChanged += OnFilesChanged;
                gridFiles.BindingSource.ResetBindings(false);

                // The old position is set back only if it was valid before the import.
                if (position >= 0)
                {
                    gridFiles.BindingSource.Position = position;
                }

                BindingSource_CurrentChanged(gridFiles.BindingSource, EventArgs.Empty);
                UpdateTotalInfo();
            }
        }

        /// <summary>
        /// When the checkbox is on, shows the pricing calculation trace for the invoice. The
        /// caption uses the incoming number unless it is empty, otherwise MNEMOCODE. It uses the
        /// incoming date unless it equals DateTime.MinValue, otherwise DOCUMENT_DATE.
        /// </summary>
        private void ShowInvoiceProtokol(INVOICE invoice)
        {
            if (chkShowInvoiceProtokol.Checked)
            {
                var caption = string.Format("Накладная номер {0} от {1}",
                    string.IsNullOrEmpty(invoice.INCOMING_NUMBER) ? invoice.MNEMOCODE : invoice.INCOMING_NUMBER,
                    invoice.INCOMING_DATE == DateTime.MinValue ? invoice.DOCUMENT_DATE : invoice.INCOMING_DATE);
                InfoScrollableForm.Show(caption, PricingCalculationTrace.GetTrace());
            }
        }

        /// <summary>
        /// Passes each file, with the current folder type, to the InvoiceFileInfo that _files pairs
        /// with it.
        /// </summary>
        private void ProcessImported(IList<DigitalInvoiceFile> pFiles)
        {
            var folderType = GetFolderType();
            foreach (var importedFile in pFiles)
            {
                var fileInfo = _files.GetValue(importedFile);
                fileInfo.ProcessImported(importedFile, folderType);
            }
        }

        /// <summary>
        /// When no supplier was given, takes the supplier id from the COTRACTOR_SUPPLIER_4_IMPORT
        /// system option. It then sets up the files grid, loads settings or creates defaults, and
        /// applies them to the checkboxes and window state. Last, it sets inited and performs the
        /// first file load.
        /// </summary>
        private void ImportDigitalInvoiceForm_Load(object sender, EventArgs e)
        {
            if (IdContractorSupplier == 0)
            {
                var option = ClientConfig.GetSysOption("COTRACTOR_SUPPLIER_4_IMPORT");

                if (option != null)
                {
                    // A value that yields 0 leaves the form without a supplier.
                    var id = Utils.GetInt(option.VALUE);

                    if (id != 0)
                    {
                        var bl = new CONTRACTOR_BL();
                        Supplier = (CONTRACTOR)bl.Load(id);

                        if (Supplier != null)
                        {
                            smSupplier.IdContractor = Supplier.ID_CONTRACTOR;
                        }
                    }
                }
            }

            errProvider.SetIconAlignment(beInvoiceLoaderSettingsFile, ErrorIconAlignment.MiddleLeft);
            errProvider.SetIconAlignment(txtFolder, ErrorIconAlignment.MiddleLeft);
            errProvider.SetIconAlignment(smSupplier, ErrorIconAlignment.MiddleLeft);

            gridFiles.ContextMenuGrid.Items.Clear();
            gridFiles.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridFiles.DataGridView.MultiSelect = true;
            gridFiles.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // _settings can come back null, and defaults are created just below in that case.
            _settingsManager.Load(out _settings, new MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons.RetryCancel));

            if (_settings == null)
            {
                _settings = new ImportDigitalInvoiceFormSettings();
            }

            chkShowInvoiceProtokol.Checked = _settings.ShowInvoidProtokol;
            chkHideImported.Checked = _settings.HideImported;
            chkCustomGoodsConcur.Flags = _settings.CustomConcurFlags;
            WindowState = _settings.WindowState;
            checkBoxUseCache.Checked = _settings.UseCache;
            // Runs after _settings is in place, so the trust checkbox can use the saved
            // per-supplier values.
            SetControlsState();
            // inited must be true before RunUpdateFiles, which returns at once while it is false.
            inited = true;
            // Грузим список файлов, после инициализации формы
            RunUpdateFiles();
        }

        /// <summary>
        /// Settings are saved only when the user closes the form. An Abort result from the save
        /// handler cancels the close.
        /// </summary>
        private void ImportDigitalInvoiceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // User wish close. Save settings
                var result = SaveSettings(new MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons.AbortRetryIgnore));

                if (result == DialogResult.Abort)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Copies the control state into _settings and saves it. It returns No without saving while
        /// _settings is null, which is the case before Load. The trust flag is stored under the
        /// supplier id, or under 0 when no supplier is selected.
        /// </summary>
        private DialogResult SaveSettings(IXmlSettingsManagerExceptionHandler exceptionHandler)
        {
            if (_settings == null)
            {
                return DialogResult.No;
            }


            _settings.ShowInvoidProtokol = chkShowInvoiceProtokol.Checked;
            _settings.HideImported = chkHideImported.Checked;
            _settings.CustomConcurFlags = chkCustomGoodsConcur.Flags;
            _settings.TrustSupplierGoodsInfo[IdContractorSupplier] = chkTrustSupplierGoodsInfo.Checked;
            _settings.SplitterDistance = splitContainerMain.SplitterDistance;
            _settings.WindowState = WindowState;
            _settings.UseCache = checkBoxUseCache.Checked;
            return _settingsManager.Save(_settings, exceptionHandler);
        }

        private void btnRefreshPeriod_Click(object sender, EventArgs e)
        {
            RunUpdateFiles();
        }

        /// <summary>
        /// Common entry point for reloading, and a no-op until Load has finished. Exceptions from
        /// loading or checking are logged instead of reaching the event that started the reload.
        /// </summary>
        private void RunUpdateFiles()
        {
            if (!inited)
                return;
            try
            {
                UpdateFilesGrid();
                UpdateTotalInfo();
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }

        private void OnSupplierFolderSave(object sender, EventArgs e)
        {
            UpdateSupplierImportFolder();
        }

        /// <summary>
        /// Each radio handler reloads only for the button that became checked. Switching buttons
        /// raises CheckedChanged on both, but only one reload happens.
        /// </summary>
        private void rbCatArchive_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCatArchive.Checked)
            {
                RunUpdateFiles();
            }
        }

        private void rbCatBase_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCatBase.Checked)
            {
                RunUpdateFiles();
            }
        }

        private void rbCatDel_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCatDel.Checked)
            {
                RunUpdateFiles();
            }
        }

        /// <summary>
        /// When one file is selected, the confirmation names it; for several it names the
        /// selection. No is the default answer. Each file's InvoiceFileInfo deletes it for the
        /// current folder type, then the list is rebuilt. With no selection nothing is asked and
        /// the list is only reloaded.
        /// </summary>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            var filesForDeletion = new List<DigitalInvoiceFile>();

            foreach (DataGridViewRow row in gridFiles.DataGridView.SelectedRows)
            {
                var digitalInvoiceFile = (DigitalInvoiceFile)row.DataBoundItem;
                filesForDeletion.Add(digitalInvoiceFile);
            }

            if (filesForDeletion.Count > 0)
            {
                if (MessageBox.Show(@"Вы действительно хотите удалить " + (filesForDeletion.Count == 1 ? filesForDeletion[0].FileName : @"выделенные файлы") + @"?", @"Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
            }

            var folderType = GetFolderType();

            foreach (var digitalInvoiceFile in filesForDeletion)
            {
                var fileInfo = _files.GetValue(digitalInvoiceFile);
                fileInfo.Delete(digitalInvoiceFile, folderType);
            }

            RunUpdateFiles();
        }

        private void txtFolder_TextChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Writes the typed settings file to the supplier record when the file exists. It then
        /// reuses the text-changed handler to update control state; once the name matches the
        /// stored one, the save button turns off.
        /// </summary>
        private void cbSaveInvoiceLoaderSettings_Click(object sender, EventArgs e)
        {
            var fileName = beInvoiceLoaderSettingsFile.Text;
            if (Supplier != null && File.Exists(fileName))
            {
                var bl = new CONTRACTOR_BL();
                Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME = fileName;
                bl.Save(Supplier);
            }

            beInvoiceLoaderSettingsFile_TextChanged(sender, e);
        }

        private void beInvoiceLoaderSettingsFile_TextChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// SetControlsState enables this button only when a supplier is selected, and the handler
        /// relies on that. On OK the chosen template goes into the editor and into the supplier
        /// object, and the list is reloaded.
        /// </summary>
        private void bInvoiceLoaderSetup_Click(object sender, EventArgs e)
        {
            var form = InvoiceLoaderSettingsEditor.GetForm(Supplier.IMPORT_PROVIDER);

            if (form != null)
            {
                var fileName = beInvoiceLoaderSettingsFile.Text;

                form.InitializeForm(fileName);

                if (form.ShowForm() == DialogResult.OK)
                {
                    beInvoiceLoaderSettingsFile.Text = form.TemplateFile;
                    Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME = form.TemplateFile;

                    RunUpdateFiles();
                }
            }
        }

        /// <summary>
        /// The file dialog starts in the folder of the current file when that file exists. On OK
        /// the file is assigned to the supplier and to the editor, and the list is reloaded. Like
        /// the setup button, this editor is enabled only when a supplier is selected.
        /// </summary>
        private void beInvoiceLoaderSettingsFile_CollectionButtonClick(object sender,
                                                                       CollectionButtonEventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = @"Xml файлы|*.xml";

                if (File.Exists(beInvoiceLoaderSettingsFile.Text))
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(beInvoiceLoaderSettingsFile.Text);
                    ofd.FileName = beInvoiceLoaderSettingsFile.Text;
                }

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME = ofd.FileName;
                    beInvoiceLoaderSettingsFile.Text = Supplier.INVOICE_LOADER_SETTINGS_FILE_NAME;
                    RunUpdateFiles();
                }
            }
        }

        private void bSearch_Click(object sender, EventArgs e)
        {
            DoSearchNumber(true);
        }

        /// <summary>
        /// Finds the next row after the current one whose number contains the search text, and
        /// wraps to the top when nothing matches below. Example: 5 rows, current row 3, only row 1
        /// matches. The search from row 4 fails, then the search from row 0 finds row 1. When the
        /// current row is the last one, the search starts at 0.
        /// </summary>
        private void DoSearchNumber(bool focusGrid)
        {
            var pos = gridFiles.BindingSource.Position;
            var beginRow = pos < 0 || pos + 1 >= gridFiles.DataGridView.RowCount ? 0 : pos + 1;

            int foundIndex;
            if (SearchNumber(beginRow, out foundIndex))
            {
                if (focusGrid)
                {
                    ActiveControl = gridFiles;
                    gridFiles.DataGridView.Focus();
                }
                gridFiles.BindingSource.Position = foundIndex;
            }
            else if (SearchNumber(0, out foundIndex))
            {
                if (focusGrid)
                {
                    ActiveControl = gridFiles;
                    gridFiles.DataGridView.Focus();
                }
                gridFiles.BindingSource.Position = foundIndex;
            }
        }

        /// <summary>
        /// A linear, case-sensitive substring search over the grid rows, starting at the given
        /// index. A null number is treated as empty. foundIndex stays -1 when nothing matches.
        /// </summary>
        private bool SearchNumber(int row, out int foundIndex)
        {
            foundIndex = -1;
            for (var i = row; i < gridFiles.DataGridView.RowCount; i++)
            {
                var dInvoice =
                    (DigitalInvoiceFile)
                    gridFiles.DataGridView.Rows[i].DataBoundItem;
                var number = dInvoice.DocNumber ?? string.Empty;
                if (number.Contains(tbNumberSearch.Text))
                {
                    foundIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enter runs the search without moving focus to the grid, so the user can keep pressing
        /// Enter to step through the matches.
        /// </summary>
        private void tbNumberSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;
                DoSearchNumber(false);
            }
        }

        /// <summary>
        /// Fetches invoice files for the selected supplier into the import folder. The
        /// ElectronicDocument provider goes through the EDM importer for the chosen period and the
        /// two listed document kinds. Any other provider needs a configured access point: files
        /// that match the reader's mask are received one at a time, with a prompt before each
        /// overwrite. The user may then delete them at the source, and the list is reloaded.
        /// </summary>
        private void bGetInvoice_Click(object sender, EventArgs e)
        {

            if (Supplier == null)
            {
                Logger.ShowMessage(@"Не задан поставщик", 0, MessageBoxIcon.Error);
                smSupplier.Focus();
                return;
            }

            var path = txtFolder.Value;
            if (!Directory.Exists(path))
            {
                Logger.ShowMessage(@"Не задан каталог с накладными", 0, MessageBoxIcon.Error);
                txtFolder.Focus();
                return;
            }
            if (Supplier.IMPORT_PROVIDER == "ElectronicDocument")
            {
                var importer = new EdmFactory().CreateEdmImporter(null);
                importer.ImportIncomingInvoice(path, Supplier.ID_CONTRACTOR_GLOBAL, datePeriod.DateFrom, datePeriod.DateTo, new[] { "ON_SCHFDOPPR", "DP_TOVTORGPR" });
                Logger.ShowInfo(@"Получение накладных из системы электронного документооборота завершено");
                RunUpdateFiles();
                return;
            }

            if (string.IsNullOrEmpty(Supplier.INVOICE_ACCESS_POINT))
            {
                Logger.ShowMessage(string.Format(@"Для поставщика [{0}] не задана точка доступа для получения накладных", Supplier.NAME), 0, MessageBoxIcon.Error);
                return;
            }

            var apBl = new ACCESS_POINT_BL();
            var accessPoint = apBl.Load(Supplier.INVOICE_ACCESS_POINT);

            if (accessPoint == null)
            {
                Logger.ShowMessage(string.Format(@"Не найдена точка доступа для получения накладных [{0}]", Supplier.INVOICE_ACCESS_POINT), 0, MessageBoxIcon.Error);
                return;
            }

            apmImport = new AccessPointManager(Supplier.INVOICE_ACCESS_POINT);

            var reader = DigitalInvoiceReadersFactory.GetDigitalInvoiceReader(Supplier.IMPORT_PROVIDER, beInvoiceLoaderSettingsFile.Text);
            var fileList = apmImport.GetFiles(reader.FileMask);

            if (fileList == null || fileList.Count == 0)
            {
                Logger.ShowMessage(string.Format(@"В источнике указанном в точке доступа с кодом [{0}]
накладные от поставщика [{1}] не найдены", Supplier.INVOICE_ACCESS_POINT, Supplier.NAME), 0, MessageBoxIcon.Error);
                return;
            }

            // Cancel stops the whole download, with no delete prompt and no reload. No skips only
            // the current file.
            foreach (var file in fileList)
            {
                if ((File.Exists(Path.Combine(path, Path.GetFileName(file)))))
                {
                    var result = Logger.Ask(@"Файл '{0}' уже существует в каталоге '{1}'
Заменить?", Path.GetFileName(file), path);

                    if (result == DialogResult.Cancel)
                        return;

                    if (result == DialogResult.No)
                        continue;
                }

                apmImport.Receive(Path.GetFileName(file), Path.Combine(path, Path.GetFileName(file)));
            }

            // Yes, handled by the default branch, deletes every file in the fetched list at the
            // access point. Cancel and No keep them.
            switch (Logger.Ask(@"Удалить накладные c точки доступа?"))
            {
                case DialogResult.Cancel:
                    break;
                case DialogResult.No:
                    break;
                default:
                    {
                        foreach (var file in fileList)
                        {
                            apmImport.Delete(Path.GetFileName(file));
                        }

                        break;
                    }
            }

            Logger.ShowInfo(@"Получение накладных завершено");

            RunUpdateFiles();
        }

        private void chkHideImported_CheckedChanged(object sender, EventArgs e)
        {
            RunUpdateFiles();
        }

        /// <summary>
        /// Draft mode changes which editors are enabled and how files are loaded, so both the
        /// control state and the list are refreshed.
        /// </summary>
        private void chkImportFromDraft_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
            RunUpdateFiles();
        }

        /// <summary>
        /// Counts and sums only checked files. Example: two checked files with totals 100.50 and 20
        /// show a count of 2 and a sum of 120.50 with the culture's separators.
        /// </summary>
        private void UpdateTotalInfo()
        {
            var selectedFilesCount = _files.Count(dif => dif.CheckedForImport);
            var selectedFilesSum = _files.Where(dif => dif.CheckedForImport).Sum(dif => dif.DigitalInvoice.Sum);
            labelTotalInfo.Text = string.Format(TEMPLATE_TOTAL_INFO, selectedFilesCount, selectedFilesSum);
        }

        /// <summary>
        /// The recipient feeds the loader and several checks, so a change rebuilds the list.
        /// </summary>
        private void storeContractorRecipient_ValueChanged(object sender, EventArgs e)
        {
            RunUpdateFiles();
        }

        /// <summary>
        /// Enter applies the typed recipient code to the checks. Handled and SuppressKeyPress keep
        /// the key from reaching the text box.
        /// </summary>
        private void tbRecipientCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                RunUpdateFiles();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }


        /// <summary>
        /// Load runs before Shown, so _settings is set here. A saved distance of 0 or less falls
        /// back to 300.
        /// </summary>
        private void ImportDigitalInvoiceForm_Shown(object sender, EventArgs e)
        {
            splitContainerMain.SplitterDistance = _settings.SplitterDistance;

            if (splitContainerMain.SplitterDistance <= 0)
                splitContainerMain.SplitterDistance = 300;
        }

        /// <summary>
        /// The footer is 38 high for up to two non-empty message lines and 54 for three or more.
        /// Example: text split into three non-empty lines gives 54.
        /// </summary>
        private void UpdateFooterHeight()
        {
            var _FooterHeight = 38;

            if (!string.IsNullOrWhiteSpace(teInfo.Text))
            {
                var lines = teInfo.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                if (lines.Length > 2)
                    _FooterHeight = 54;
            }

            pnlFooter.Height = _FooterHeight;
        }

        /// <summary>
        /// Disposes the component container that holds the tooltip, error provider, folder dialog
        /// and the other components, then the form itself.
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
        /// Creates every control, suspends layout, sets properties and wires the handlers for the
        /// supplier selector, folder and settings editors, radio buttons, checkboxes, buttons and
        /// the form's Load, Shown and FormClosing events, then resumes layout. rbCatBase starts
        /// checked, so the Base folder type is the default.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ImportDigitalInvoiceForm));
            grpSupplier = new GroupBox();
            beInvoiceLoaderSettingsFile = new ralraRexCollectionButtonEdit(components);
            ralraRexCollectionButton1 = new ralraRexCollectionButton(components);
            cbSaveInvoiceLoaderSettings = new ralraRexCollectionButton(components);
            bInvoiceLoaderSetup = new Button();
            label1 = new Label();
            lblSupplier = new Label();
            txtFolder = new ralraRexCollectionButtonEdit(components);
            cbtFolderSelect = new ralraRexCollectionButton(components);
            cbtFolderSave = new ralraRexCollectionButton(components);
            lblFolder = new Label();
            errProvider = new ErrorProvider(components);
            btnRefreshPeriod = new ralraRexButton(components);
            pnlFooter = new Panel();
            teInfo = new TextBox();
            btnImport = new ralraRexButton(components);
            pnlHeader = new Panel();
            groupBoxRecipient = new GroupBox();
            tbRecipientCode = new TextBox();
            label3 = new Label();
            pnlCatalog = new Panel();
            pnlDetail = new Panel();
            splDetail = new Splitter();
            splitContainerMain = new SplitContainer();
            pnlFiles = new Panel();
            panel4 = new Panel();
            panel1 = new Panel();
            panel2 = new Panel();
            chkImportFromDraft = new CheckBox();
            bSearch = new Button();
            tbNumberSearch = new TextBox();
            label2 = new Label();
            rbCatDel = new RadioButton();
            rbCatBase = new RadioButton();
            rbCatArchive = new RadioButton();
            pnlFilesTools = new Panel();
            chkWatchRequest = new CheckBox();
            checkBoxUseCache = new CheckBox();
            chkHideImported = new CheckBox();
            bGetInvoice = new Button();
            chkShowInvoiceProtokol = new CheckBox();
            chkTrustSupplierGoodsInfo = new CheckBox();
            btnDeleteSelected = new ralraRexButton(components);
            btnSelectNew = new ralraRexButton(components);
            btnDeselectAll = new ralraRexButton(components);
            labelTotalInfo = new Label();
            grpPreview = new ralraRexGroupControl(components);
            gridGoods = new ralraRexGridEditEx();
            pnlPreviewHeader = new ralraRexPanel(components);
            txtPreviewSum = new ralraRexLabel(components);
            txtPreviewPayer = new ralraRexLabel(components);
            lblPreviewSum = new Label();
            lblPreviewPayer = new Label();
            txtPreviewRecipient = new ralraRexLabel(components);
            txtPreviewInvoice = new ralraRexLabel(components);
            txtPreviewDate = new ralraRexLabel(components);
            txtPreviewSupplier = new ralraRexLabel(components);
            lblPreviewSupplier = new Label();
            lblPreviewDate = new Label();
            lblPreviewReceiver = new Label();
            lblPreviewInvoice = new Label();
            toolTipMain = new ToolTip(components);
            xtraFolderBrowserDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog(components);
            chkCustomGoodsConcur = new AlternateConcursionCheckBox();
            smSupplier = new ucContractorSelect();
            gridFiles = new TableEditorControl();
            datePeriod = new UCSmartPeriod();
            storeContractorRecipient = new StoreContractor();
            grpSupplier.SuspendLayout();
            beInvoiceLoaderSettingsFile.SuspendLayout();
            txtFolder.SuspendLayout();
            ((ISupportInitialize)errProvider).BeginInit();
            pnlFooter.SuspendLayout();
            pnlHeader.SuspendLayout();
            groupBoxRecipient.SuspendLayout();
            pnlCatalog.SuspendLayout();
            pnlDetail.SuspendLayout();
            ((ISupportInitialize)splitContainerMain).BeginInit();
            splitContainerMain.Panel1.SuspendLayout();
            splitContainerMain.Panel2.SuspendLayout();
            splitContainerMain.SuspendLayout();
            pnlFiles.SuspendLayout();
            panel4.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            pnlFilesTools.SuspendLayout();
            ((ISupportInitialize)grpPreview).BeginInit();
            grpPreview.SuspendLayout();
            pnlPreviewHeader.SuspendLayout();
            SuspendLayout();
            // 
            // grpSupplier
            // 
            grpSupplier.Controls.Add(beInvoiceLoaderSettingsFile);
            grpSupplier.Controls.Add(bInvoiceLoaderSetup);
            grpSupplier.Controls.Add(smSupplier);
            grpSupplier.Controls.Add(label1);
            grpSupplier.Controls.Add(lblSupplier);
            grpSupplier.Dock = DockStyle.Fill;
            grpSupplier.Location = new Point(472, 0);
            grpSupplier.Name = "grpSupplier";
            grpSupplier.Size = new Size(536, 66);
            grpSupplier.TabIndex = 1;
            grpSupplier.TabStop = false;
            grpSupplier.Text = "Контрагент-поставщик";
            // 
            // beInvoiceLoaderSettingsFile
            // 
            beInvoiceLoaderSettingsFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            beInvoiceLoaderSettingsFile.BackColor = SystemColors.Window;
            beInvoiceLoaderSettingsFile.Buttons.Add(ralraRexCollectionButton1);
            beInvoiceLoaderSettingsFile.Buttons.Add(cbSaveInvoiceLoaderSettings);
            beInvoiceLoaderSettingsFile.Controls.Add(ralraRexCollectionButton1);
            beInvoiceLoaderSettingsFile.Controls.Add(cbSaveInvoiceLoaderSettings);
            beInvoiceLoaderSettingsFile.DataMember = null;
            beInvoiceLoaderSettingsFile.DataMemberId = "";
            beInvoiceLoaderSettingsFile.Enabled = false;
            beInvoiceLoaderSettingsFile.EnterMoveNextControl = true;
            beInvoiceLoaderSettingsFile.Location = new Point(119, 39);
            beInvoiceLoaderSettingsFile.Name = "beInvoiceLoaderSettingsFile";
            beInvoiceLoaderSettingsFile.NumericOnly = false;
            beInvoiceLoaderSettingsFile.Size = new Size(336, 20);
            beInvoiceLoaderSettingsFile.TabIndex = 3;
            beInvoiceLoaderSettingsFile.Value = "";
            beInvoiceLoaderSettingsFile.ValueId = 0L;
            beInvoiceLoaderSettingsFile.CollectionButtonClick += new ralraRexCollectionButtonEdit.CollectionButtonClickEventHandler(beInvoiceLoaderSettingsFile_CollectionButtonClick);
            beInvoiceLoaderSettingsFile.TextChanged += new EventHandler(beInvoiceLoaderSettingsFile_TextChanged);
            // 
            // ralraRexCollectionButton1
            // 
            ralraRexCollectionButton1.ButtonStyle = ECollectionButtonStyle.Ellipsis;
            ralraRexCollectionButton1.Cursor = Cursors.Arrow;
            ralraRexCollectionButton1.DataMember = "";
            ralraRexCollectionButton1.DataMemberId = "";
            ralraRexCollectionButton1.Dock = DockStyle.Right;
            ralraRexCollectionButton1.FlatStyle = FlatStyle.System;
            ralraRexCollectionButton1.Location = new Point(292, 0);
            ralraRexCollectionButton1.Name = "ralraRexCollectionButton1";
            ralraRexCollectionButton1.ParentCtrl = beInvoiceLoaderSettingsFile;
            ralraRexCollectionButton1.Size = new Size(20, 16);
            ralraRexCollectionButton1.TabIndex = 0;
            ralraRexCollectionButton1.TabStop = false;
            ralraRexCollectionButton1.Text = "...";
            ralraRexCollectionButton1.UseCompatibleTextRendering = true;
            ralraRexCollectionButton1.UseVisualStyleBackColor = true;
            ralraRexCollectionButton1.Value = "";
            ralraRexCollectionButton1.ValueId = 0L;
            ralraRexCollectionButton1.ValueRequired = false;
            // 
            // cbSaveInvoiceLoaderSettings
            // 
            cbSaveInvoiceLoaderSettings.Cursor = Cursors.Arrow;
            cbSaveInvoiceLoaderSettings.DataMember = "";
            cbSaveInvoiceLoaderSettings.DataMemberId = "";
            cbSaveInvoiceLoaderSettings.Dock = DockStyle.Right;
            cbSaveInvoiceLoaderSettings.Enabled = false;
            cbSaveInvoiceLoaderSettings.FlatStyle = FlatStyle.System;
            cbSaveInvoiceLoaderSettings.Location = new Point(312, 0);
            cbSaveInvoiceLoaderSettings.Name = "cbSaveInvoiceLoaderSettings";
            cbSaveInvoiceLoaderSettings.ParentCtrl = beInvoiceLoaderSettingsFile;
            cbSaveInvoiceLoaderSettings.Size = new Size(20, 16);
            cbSaveInvoiceLoaderSettings.TabIndex = 1;
            cbSaveInvoiceLoaderSettings.TabStop = false;
            cbSaveInvoiceLoaderSettings.Text = "С";
            cbSaveInvoiceLoaderSettings.UseCompatibleTextRendering = true;
            cbSaveInvoiceLoaderSettings.UseVisualStyleBackColor = true;
            cbSaveInvoiceLoaderSettings.Value = "";
            cbSaveInvoiceLoaderSettings.ValueId = 0L;
            cbSaveInvoiceLoaderSettings.ValueRequired = false;
            cbSaveInvoiceLoaderSettings.Click += new EventHandler(cbSaveInvoiceLoaderSettings_Click);
            // 
            // bInvoiceLoaderSetup
            // 
            bInvoiceLoaderSetup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bInvoiceLoaderSetup.Enabled = false;
            bInvoiceLoaderSetup.Location = new Point(457, 38);
            bInvoiceLoaderSetup.Name = "bInvoiceLoaderSetup";
            bInvoiceLoaderSetup.Size = new Size(74, 22);
            bInvoiceLoaderSetup.TabIndex = 4;
            bInvoiceLoaderSetup.Text = "Настроить";
            bInvoiceLoaderSetup.UseVisualStyleBackColor = true;
            bInvoiceLoaderSetup.Click += new EventHandler(bInvoiceLoaderSetup_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 43);
            label1.Name = "label1";
            label1.Size = new Size(110, 13);
            label1.TabIndex = 2;
            label1.Text = "Формат накладных:";
            // 
            // lblSupplier
            // 
            lblSupplier.AutoSize = true;
            lblSupplier.Location = new Point(3, 17);
            lblSupplier.Name = "lblSupplier";
            lblSupplier.Size = new Size(68, 13);
            lblSupplier.TabIndex = 0;
            lblSupplier.Text = "Контрагент:";
            lblSupplier.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFolder
            // 
            txtFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
            txtFolder.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            txtFolder.BackColor = SystemColors.Window;
            txtFolder.Buttons.Add(cbtFolderSelect);
            txtFolder.Buttons.Add(cbtFolderSave);
            txtFolder.Controls.Add(cbtFolderSelect);
            txtFolder.Controls.Add(cbtFolderSave);
            txtFolder.DataMember = null;
            txtFolder.DataMemberId = "";
            txtFolder.EnterMoveNextControl = true;
            txtFolder.Location = new Point(126, 3);
            txtFolder.Name = "txtFolder";
            txtFolder.NumericOnly = false;
            txtFolder.Size = new Size(876, 20);
            txtFolder.TabIndex = 1;
            txtFolder.Value = "";
            txtFolder.ValueId = 0L;
            txtFolder.TextChanged += new EventHandler(txtFolder_TextChanged);
            txtFolder.PreviewKeyDown += new PreviewKeyDownEventHandler(OnSupplierFolderKeyPreview);
            // 
            // cbtFolderSelect
            // 
            cbtFolderSelect.ButtonStyle = ECollectionButtonStyle.Ellipsis;
            cbtFolderSelect.Cursor = Cursors.Arrow;
            cbtFolderSelect.DataMember = "";
            cbtFolderSelect.DataMemberId = "";
            cbtFolderSelect.Dock = DockStyle.Right;
            cbtFolderSelect.FlatStyle = FlatStyle.System;
            cbtFolderSelect.Location = new Point(832, 0);
            cbtFolderSelect.Name = "cbtFolderSelect";
            cbtFolderSelect.ParentCtrl = txtFolder;
            cbtFolderSelect.Size = new Size(20, 16);
            cbtFolderSelect.TabIndex = 0;
            cbtFolderSelect.TabStop = false;
            cbtFolderSelect.Text = "...";
            toolTipMain.SetToolTip(cbtFolderSelect, "Выбрать каталог для импорта");
            cbtFolderSelect.UseCompatibleTextRendering = true;
            cbtFolderSelect.UseVisualStyleBackColor = true;
            cbtFolderSelect.Value = "";
            cbtFolderSelect.ValueId = 0L;
            cbtFolderSelect.ValueRequired = false;
            cbtFolderSelect.Click += new EventHandler(OnSupplierFolderSelect);
            // 
            // cbtFolderSave
            // 
            cbtFolderSave.Cursor = Cursors.Arrow;
            cbtFolderSave.DataMember = "";
            cbtFolderSave.DataMemberId = "";
            cbtFolderSave.Dock = DockStyle.Right;
            cbtFolderSave.Enabled = false;
            cbtFolderSave.FlatStyle = FlatStyle.System;
            cbtFolderSave.Location = new Point(852, 0);
            cbtFolderSave.Name = "cbtFolderSave";
            cbtFolderSave.ParentCtrl = txtFolder;
            cbtFolderSave.Size = new Size(20, 16);
            cbtFolderSave.TabIndex = 1;
            cbtFolderSave.TabStop = false;
            cbtFolderSave.Text = "С";
            toolTipMain.SetToolTip(cbtFolderSave, "Сохранить каталог импорта для контрагента");
            cbtFolderSave.UseCompatibleTextRendering = true;
            cbtFolderSave.UseVisualStyleBackColor = true;
            cbtFolderSave.Value = "";
            cbtFolderSave.ValueId = 0L;
            cbtFolderSave.ValueRequired = false;
            cbtFolderSave.Click += new EventHandler(OnSupplierFolderSave);
            // 
            // lblFolder
            // 
            lblFolder.AutoSize = true;
            lblFolder.Location = new Point(2, 6);
            lblFolder.Name = "lblFolder";
            lblFolder.Size = new Size(127, 13);
            lblFolder.TabIndex = 0;
            lblFolder.Text = "Каталог с накладными:";
            // 
            // errProvider
            // 
            errProvider.ContainerControl = this;
            // 
            // btnRefreshPeriod
            // 
            errProvider.SetIconAlignment(btnRefreshPeriod, ErrorIconAlignment.TopLeft);
            btnRefreshPeriod.Location = new Point(227, 4);
            btnRefreshPeriod.Name = "btnRefreshPeriod";
            btnRefreshPeriod.Size = new Size(30, 22);
            btnRefreshPeriod.TabIndex = 1;
            btnRefreshPeriod.TabStop = false;
            btnRefreshPeriod.Text = "<>";
            btnRefreshPeriod.UseCompatibleTextRendering = true;
            btnRefreshPeriod.Click += new EventHandler(btnRefreshPeriod_Click);
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(teInfo);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 332);
            pnlFooter.MinimumSize = new Size(0, 38);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(1008, 38);
            pnlFooter.TabIndex = 1;
            // 
            // teInfo
            // 
            teInfo.BorderStyle = BorderStyle.FixedSingle;
            teInfo.Dock = DockStyle.Fill;
            teInfo.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            teInfo.Location = new Point(0, 0);
            teInfo.Multiline = true;
            teInfo.Name = "teInfo";
            teInfo.ReadOnly = true;
            teInfo.ScrollBars = ScrollBars.Vertical;
            teInfo.Size = new Size(1008, 38);
            teInfo.TabIndex = 0;
            teInfo.TabStop = false;
            teInfo.Text = "Строка 1\r\nСтрока 2";
            // 
            // btnImport
            // 
            btnImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnImport.Enabled = false;
            btnImport.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnImport.Location = new Point(896, 5);
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(104, 60);
            btnImport.TabIndex = 5;
            btnImport.Text = "Импорт";
            btnImport.UseCompatibleTextRendering = true;
            btnImport.Click += new EventHandler(OnImport);
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(grpSupplier);
            pnlHeader.Controls.Add(groupBoxRecipient);
            pnlHeader.Controls.Add(pnlCatalog);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(1008, 91);
            pnlHeader.TabIndex = 0;
            // 
            // groupBoxRecipient
            // 
            groupBoxRecipient.Controls.Add(tbRecipientCode);
            groupBoxRecipient.Controls.Add(storeContractorRecipient);
            groupBoxRecipient.Controls.Add(label3);
            groupBoxRecipient.Dock = DockStyle.Left;
            groupBoxRecipient.Location = new Point(0, 0);
            groupBoxRecipient.Name = "groupBoxRecipient";
            groupBoxRecipient.Size = new Size(472, 66);
            groupBoxRecipient.TabIndex = 5;
            groupBoxRecipient.TabStop = false;
            groupBoxRecipient.Text = "Контрагент-получатель";
            // 
            // tbRecipientCode
            // 
            tbRecipientCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            tbRecipientCode.Location = new Point(367, 42);
            tbRecipientCode.Name = "tbRecipientCode";
            tbRecipientCode.Size = new Size(100, 20);
            tbRecipientCode.TabIndex = 4;
            tbRecipientCode.KeyDown += new KeyEventHandler(tbRecipientCode_KeyDown);
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new Point(364, 26);
            label3.Name = "label3";
            label3.Size = new Size(89, 13);
            label3.TabIndex = 5;
            label3.Text = "Код получателя:";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlCatalog
            // 
            pnlCatalog.Controls.Add(txtFolder);
            pnlCatalog.Controls.Add(lblFolder);
            pnlCatalog.Dock = DockStyle.Bottom;
            pnlCatalog.Location = new Point(0, 66);
            pnlCatalog.Name = "pnlCatalog";
            pnlCatalog.Size = new Size(1008, 25);
            pnlCatalog.TabIndex = 2;
            // 
            // pnlDetail
            // 
            pnlDetail.Controls.Add(splDetail);
            pnlDetail.Controls.Add(splitContainerMain);
            pnlDetail.Controls.Add(pnlFooter);
            pnlDetail.Dock = DockStyle.Fill;
            pnlDetail.Location = new Point(0, 91);
            pnlDetail.Name = "pnlDetail";
            pnlDetail.Size = new Size(1008, 370);
            pnlDetail.TabIndex = 1;
            // 
            // splDetail
            // 
            splDetail.Dock = DockStyle.Bottom;
            splDetail.Location = new Point(0, 329);
            splDetail.Name = "splDetail";
            splDetail.Size = new Size(1008, 3);
            splDetail.TabIndex = 1;
            splDetail.TabStop = false;
            // 
            // splitContainerMain
            // 
            splitContainerMain.BorderStyle = BorderStyle.Fixed3D;
            splitContainerMain.Dock = DockStyle.Fill;
            splitContainerMain.Location = new Point(0, 0);
            splitContainerMain.Name = "splitContainerMain";
            splitContainerMain.Orientation = Orientation.Horizontal;
            splitContainerMain.Panel1.Controls.Add(pnlFiles);
            splitContainerMain.Panel1.Controls.Add(pnlFilesTools);
            splitContainerMain.Panel1MinSize = 0;
            splitContainerMain.Panel2.Controls.Add(grpPreview);
            splitContainerMain.Panel2MinSize = 0;
            splitContainerMain.Size = new Size(1008, 332);
            splitContainerMain.SplitterDistance = 166;
            splitContainerMain.TabIndex = 0;
            // 
            // pnlFiles
            // 
            pnlFiles.Controls.Add(panel4);
            pnlFiles.Controls.Add(panel1);
            pnlFiles.Dock = DockStyle.Fill;
            pnlFiles.Location = new Point(0, 0);
            pnlFiles.Name = "pnlFiles";
            pnlFiles.Size = new Size(1004, 92);
            pnlFiles.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(gridFiles);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 30);
            panel4.MinimumSize = new Size(0, 44);
            panel4.Name = "panel4";
            panel4.Size = new Size(1004, 62);
            panel4.TabIndex = 3;
            // 
            // panel1
            // 
            panel1.Controls.Add(panel2);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1004, 30);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(btnRefreshPeriod);
            panel2.Controls.Add(chkImportFromDraft);
            panel2.Controls.Add(datePeriod);
            panel2.Controls.Add(bSearch);
            panel2.Controls.Add(tbNumberSearch);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(rbCatDel);
            panel2.Controls.Add(rbCatBase);
            panel2.Controls.Add(rbCatArchive);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(1004, 30);
            panel2.TabIndex = 0;
            // 
            // chkImportFromDraft
            // 
            chkImportFromDraft.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            chkImportFromDraft.AutoSize = true;
            chkImportFromDraft.Location = new Point(261, 7);
            chkImportFromDraft.Name = "chkImportFromDraft";
            chkImportFromDraft.Size = new Size(142, 17);
            chkImportFromDraft.TabIndex = 4;
            chkImportFromDraft.Text = "Импорт из черновиков";
            chkImportFromDraft.UseVisualStyleBackColor = true;
            chkImportFromDraft.CheckedChanged += new EventHandler(chkImportFromDraft_CheckedChanged);
            // 
            // bSearch
            // 
            bSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bSearch.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            bSearch.Location = new Point(949, 4);
            bSearch.Name = "bSearch";
            bSearch.Size = new Size(51, 22);
            bSearch.TabIndex = 3;
            bSearch.TabStop = false;
            bSearch.Text = "Поиск";
            bSearch.UseVisualStyleBackColor = true;
            bSearch.Click += new EventHandler(bSearch_Click);
            // 
            // tbNumberSearch
            // 
            tbNumberSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            tbNumberSearch.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            tbNumberSearch.Location = new Point(829, 5);
            tbNumberSearch.Name = "tbNumberSearch";
            tbNumberSearch.Size = new Size(118, 20);
            tbNumberSearch.TabIndex = 2;
            tbNumberSearch.KeyDown += new KeyEventHandler(tbNumberSearch_KeyDown);
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            label2.Location = new Point(753, 9);
            label2.Name = "label2";
            label2.Size = new Size(78, 13);
            label2.TabIndex = 0;
            label2.Text = "№ накладной:";
            // 
            // rbCatDel
            // 
            rbCatDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            rbCatDel.AutoSize = true;
            rbCatDel.Location = new Point(664, 7);
            rbCatDel.Name = "rbCatDel";
            rbCatDel.Size = new Size(83, 17);
            rbCatDel.TabIndex = 3;
            rbCatDel.Text = "Удаленные";
            rbCatDel.UseVisualStyleBackColor = true;
            rbCatDel.CheckedChanged += new EventHandler(rbCatDel_CheckedChanged);
            // 
            // rbCatBase
            // 
            rbCatBase.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            rbCatBase.AutoSize = true;
            rbCatBase.Checked = true;
            rbCatBase.Location = new Point(479, 7);
            rbCatBase.Name = "rbCatBase";
            rbCatBase.Size = new Size(118, 17);
            rbCatBase.TabIndex = 1;
            rbCatBase.TabStop = true;
            rbCatBase.Text = "Основной каталог";
            rbCatBase.UseVisualStyleBackColor = true;
            rbCatBase.CheckedChanged += new EventHandler(rbCatBase_CheckedChanged);
            // 
            // rbCatArchive
            // 
            rbCatArchive.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            rbCatArchive.AutoSize = true;
            rbCatArchive.Location = new Point(603, 7);
            rbCatArchive.Name = "rbCatArchive";
            rbCatArchive.Size = new Size(55, 17);
            rbCatArchive.TabIndex = 2;
            rbCatArchive.Text = "Архив";
            rbCatArchive.UseVisualStyleBackColor = true;
            rbCatArchive.CheckedChanged += new EventHandler(rbCatArchive_CheckedChanged);
            // 
            // pnlFilesTools
            // 
            pnlFilesTools.Controls.Add(chkWatchRequest);
            pnlFilesTools.Controls.Add(checkBoxUseCache);
            pnlFilesTools.Controls.Add(chkHideImported);
            pnlFilesTools.Controls.Add(bGetInvoice);
            pnlFilesTools.Controls.Add(chkShowInvoiceProtokol);
            pnlFilesTools.Controls.Add(chkCustomGoodsConcur);
            pnlFilesTools.Controls.Add(chkTrustSupplierGoodsInfo);
            pnlFilesTools.Controls.Add(btnDeleteSelected);
            pnlFilesTools.Controls.Add(btnImport);
            pnlFilesTools.Controls.Add(btnSelectNew);
            pnlFilesTools.Controls.Add(btnDeselectAll);
            pnlFilesTools.Controls.Add(labelTotalInfo);
            pnlFilesTools.Dock = DockStyle.Bottom;
            pnlFilesTools.Location = new Point(0, 92);
            pnlFilesTools.Name = "pnlFilesTools";
            pnlFilesTools.Size = new Size(1004, 70);
            pnlFilesTools.TabIndex = 1;
            // 
            // chkWatchRequest
            // 
            chkWatchRequest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkWatchRequest.AutoSize = true;
            chkWatchRequest.Checked = true;
            chkWatchRequest.CheckState = CheckState.Checked;
            chkWatchRequest.Location = new Point(758, 50);
            chkWatchRequest.Name = "chkWatchRequest";
            chkWatchRequest.RightToLeft = RightToLeft.Yes;
            chkWatchRequest.Size = new Size(133, 17);
            chkWatchRequest.TabIndex = 9;
            chkWatchRequest.Text = "Отслеживать заявки";
            chkWatchRequest.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseCache
            // 
            checkBoxUseCache.AutoSize = true;
            checkBoxUseCache.Location = new Point(243, 50);
            checkBoxUseCache.Name = "checkBoxUseCache";
            checkBoxUseCache.Size = new Size(186, 17);
            checkBoxUseCache.TabIndex = 8;
            checkBoxUseCache.Text = "Включить кэширование данных";
            toolTipMain.SetToolTip(checkBoxUseCache, resources.GetString("checkBoxUseCache.ToolTip"));
            checkBoxUseCache.UseVisualStyleBackColor = true;
            // 
            // chkHideImported
            // 
            chkHideImported.AutoSize = true;
            chkHideImported.Location = new Point(4, 50);
            chkHideImported.Name = "chkHideImported";
            chkHideImported.Size = new Size(233, 17);
            chkHideImported.TabIndex = 8;
            chkHideImported.Text = "Не отображать загруженные накладные";
            chkHideImported.UseVisualStyleBackColor = true;
            chkHideImported.CheckedChanged += new EventHandler(chkHideImported_CheckedChanged);
            // 
            // bGetInvoice
            // 
            bGetInvoice.Location = new Point(426, 27);
            bGetInvoice.Name = "bGetInvoice";
            bGetInvoice.Size = new Size(135, 20);
            bGetInvoice.TabIndex = 7;
            bGetInvoice.Text = "Получить накладные";
            bGetInvoice.UseVisualStyleBackColor = true;
            bGetInvoice.Click += new EventHandler(bGetInvoice_Click);
            // 
            // chkShowInvoiceProtokol
            // 
            chkShowInvoiceProtokol.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkShowInvoiceProtokol.AutoSize = true;
            chkShowInvoiceProtokol.CheckAlign = ContentAlignment.MiddleRight;
            chkShowInvoiceProtokol.Location = new Point(659, 35);
            chkShowInvoiceProtokol.Name = "chkShowInvoiceProtokol";
            chkShowInvoiceProtokol.Size = new Size(232, 17);
            chkShowInvoiceProtokol.TabIndex = 6;
            chkShowInvoiceProtokol.Text = "Выводить протокол загрузки накладной";
            chkShowInvoiceProtokol.UseVisualStyleBackColor = true;
            // 
            // chkTrustSupplierGoodsInfo
            // 
            chkTrustSupplierGoodsInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkTrustSupplierGoodsInfo.AutoSize = true;
            chkTrustSupplierGoodsInfo.CheckAlign = ContentAlignment.MiddleRight;
            chkTrustSupplierGoodsInfo.Location = new Point(660, 5);
            chkTrustSupplierGoodsInfo.Name = "chkTrustSupplierGoodsInfo";
            chkTrustSupplierGoodsInfo.Size = new Size(231, 17);
            chkTrustSupplierGoodsInfo.TabIndex = 3;
            chkTrustSupplierGoodsInfo.Text = "Доверять данным поставщика о товаре";
            chkTrustSupplierGoodsInfo.UseVisualStyleBackColor = true;
            // 
            // btnDeleteSelected
            // 
            btnDeleteSelected.Location = new Point(285, 27);
            btnDeleteSelected.Name = "btnDeleteSelected";
            btnDeleteSelected.Size = new Size(135, 20);
            btnDeleteSelected.TabIndex = 2;
            btnDeleteSelected.Text = "Удалить";
            btnDeleteSelected.UseCompatibleTextRendering = true;
            btnDeleteSelected.Click += new EventHandler(btnDeleteSelected_Click);
            // 
            // btnSelectNew
            // 
            btnSelectNew.Location = new Point(3, 27);
            btnSelectNew.Name = "btnSelectNew";
            btnSelectNew.Size = new Size(135, 20);
            btnSelectNew.TabIndex = 0;
            btnSelectNew.Text = "Отметить новые";
            btnSelectNew.UseCompatibleTextRendering = true;
            btnSelectNew.Click += new EventHandler(OnSelectNew);
            // 
            // btnDeselectAll
            // 
            btnDeselectAll.Location = new Point(144, 27);
            btnDeselectAll.Name = "btnDeselectAll";
            btnDeselectAll.Size = new Size(135, 20);
            btnDeselectAll.TabIndex = 1;
            btnDeselectAll.Text = "Снять отметку";
            btnDeselectAll.UseCompatibleTextRendering = true;
            btnDeselectAll.Click += new EventHandler(OnDeselectAll);
            // 
            // labelTotalInfo
            // 
            labelTotalInfo.AutoSize = true;
            labelTotalInfo.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            labelTotalInfo.Location = new Point(1, 6);
            labelTotalInfo.Name = "labelTotalInfo";
            labelTotalInfo.Size = new Size(317, 16);
            labelTotalInfo.TabIndex = 10;
            labelTotalInfo.Text = "Накладных: xxx, итого на сумму: x xxx xxx, xx";
            // 
            // grpPreview
            // 
            grpPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            grpPreview.Controls.Add(gridGoods);
            grpPreview.Controls.Add(pnlPreviewHeader);
            grpPreview.Dock = DockStyle.Fill;
            grpPreview.Location = new Point(0, 0);
            grpPreview.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            grpPreview.LookAndFeel.UseDefaultLookAndFeel = false;
            grpPreview.LookAndFeel.UseWindowsXPTheme = true;
            grpPreview.Name = "grpPreview";
            grpPreview.Size = new Size(1004, 158);
            grpPreview.TabIndex = 0;
            grpPreview.Text = " Предварительный просмотр ";
            // 
            // gridGoods
            // 
            gridGoods.DataSource = null;
            gridGoods.Dock = DockStyle.Fill;
            gridGoods.Location = new Point(2, 43);
            gridGoods.Name = "gridGoods";
            gridGoods.Size = new Size(1000, 113);
            gridGoods.TabIndex = 1;
            gridGoods.TabStop = false;
            // 
            // pnlPreviewHeader
            // 
            pnlPreviewHeader.Controls.Add(txtPreviewSum);
            pnlPreviewHeader.Controls.Add(txtPreviewPayer);
            pnlPreviewHeader.Controls.Add(lblPreviewSum);
            pnlPreviewHeader.Controls.Add(lblPreviewPayer);
            pnlPreviewHeader.Controls.Add(txtPreviewRecipient);
            pnlPreviewHeader.Controls.Add(txtPreviewInvoice);
            pnlPreviewHeader.Controls.Add(txtPreviewDate);
            pnlPreviewHeader.Controls.Add(txtPreviewSupplier);
            pnlPreviewHeader.Controls.Add(lblPreviewSupplier);
            pnlPreviewHeader.Controls.Add(lblPreviewDate);
            pnlPreviewHeader.Controls.Add(lblPreviewReceiver);
            pnlPreviewHeader.Controls.Add(lblPreviewInvoice);
            pnlPreviewHeader.Dock = DockStyle.Top;
            pnlPreviewHeader.Location = new Point(2, 2);
            pnlPreviewHeader.Name = "pnlPreviewHeader";
            pnlPreviewHeader.Size = new Size(1000, 41);
            pnlPreviewHeader.TabIndex = 0;
            // 
            // txtPreviewSum
            // 
            txtPreviewSum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtPreviewSum.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewSum.FlatStyle = FlatStyle.System;
            txtPreviewSum.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            txtPreviewSum.ForeColor = Color.Black;
            txtPreviewSum.Location = new Point(899, 3);
            txtPreviewSum.Name = "txtPreviewSum";
            txtPreviewSum.Size = new Size(98, 17);
            txtPreviewSum.TabIndex = 9;
            txtPreviewSum.TextAlign = ContentAlignment.BottomCenter;
            // 
            // txtPreviewPayer
            // 
            txtPreviewPayer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPreviewPayer.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewPayer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            txtPreviewPayer.ForeColor = Color.Black;
            txtPreviewPayer.Location = new Point(90, 79);
            txtPreviewPayer.Name = "txtPreviewPayer";
            txtPreviewPayer.Size = new Size(899, 17);
            txtPreviewPayer.TabIndex = 11;
            txtPreviewPayer.TextAlign = ContentAlignment.BottomCenter;
            txtPreviewPayer.Visible = false;
            // 
            // lblPreviewSum
            // 
            lblPreviewSum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblPreviewSum.AutoSize = true;
            lblPreviewSum.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewSum.Location = new Point(783, 5);
            lblPreviewSum.Name = "lblPreviewSum";
            lblPreviewSum.Size = new Size(63, 13);
            lblPreviewSum.TabIndex = 8;
            lblPreviewSum.Text = "на сумму:";
            lblPreviewSum.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPreviewPayer
            // 
            lblPreviewPayer.AutoSize = true;
            lblPreviewPayer.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewPayer.Location = new Point(8, 81);
            lblPreviewPayer.Name = "lblPreviewPayer";
            lblPreviewPayer.Size = new Size(83, 13);
            lblPreviewPayer.TabIndex = 10;
            lblPreviewPayer.Text = "Плательщик:";
            lblPreviewPayer.TextAlign = ContentAlignment.MiddleLeft;
            lblPreviewPayer.Visible = false;
            // 
            // txtPreviewRecipient
            // 
            txtPreviewRecipient.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPreviewRecipient.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewRecipient.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            txtPreviewRecipient.ForeColor = Color.Black;
            txtPreviewRecipient.Location = new Point(84, 21);
            txtPreviewRecipient.Name = "txtPreviewRecipient";
            txtPreviewRecipient.Size = new Size(913, 17);
            txtPreviewRecipient.TabIndex = 3;
            txtPreviewRecipient.TextAlign = ContentAlignment.BottomCenter;
            // 
            // txtPreviewInvoice
            // 
            txtPreviewInvoice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtPreviewInvoice.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewInvoice.FlatStyle = FlatStyle.System;
            txtPreviewInvoice.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            txtPreviewInvoice.ForeColor = Color.Black;
            txtPreviewInvoice.Location = new Point(528, 3);
            txtPreviewInvoice.Name = "txtPreviewInvoice";
            txtPreviewInvoice.Size = new Size(152, 17);
            txtPreviewInvoice.TabIndex = 1;
            txtPreviewInvoice.TextAlign = ContentAlignment.BottomCenter;
            // 
            // txtPreviewDate
            // 
            txtPreviewDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtPreviewDate.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewDate.FlatStyle = FlatStyle.System;
            txtPreviewDate.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            txtPreviewDate.ForeColor = Color.Black;
            txtPreviewDate.Location = new Point(705, 3);
            txtPreviewDate.Name = "txtPreviewDate";
            txtPreviewDate.Size = new Size(76, 17);
            txtPreviewDate.TabIndex = 5;
            txtPreviewDate.TextAlign = ContentAlignment.BottomCenter;
            // 
            // txtPreviewSupplier
            // 
            txtPreviewSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPreviewSupplier.BorderStyle = BorderStyle.FixedSingle;
            txtPreviewSupplier.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            txtPreviewSupplier.ForeColor = Color.Black;
            txtPreviewSupplier.Location = new Point(84, 3);
            txtPreviewSupplier.Name = "txtPreviewSupplier";
            txtPreviewSupplier.Size = new Size(368, 17);
            txtPreviewSupplier.TabIndex = 7;
            txtPreviewSupplier.TextAlign = ContentAlignment.BottomCenter;
            // 
            // lblPreviewSupplier
            // 
            lblPreviewSupplier.AutoSize = true;
            lblPreviewSupplier.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewSupplier.Location = new Point(3, 5);
            lblPreviewSupplier.Name = "lblPreviewSupplier";
            lblPreviewSupplier.Size = new Size(75, 13);
            lblPreviewSupplier.TabIndex = 6;
            lblPreviewSupplier.Text = "Поставщик:";
            lblPreviewSupplier.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPreviewDate
            // 
            lblPreviewDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblPreviewDate.AutoSize = true;
            lblPreviewDate.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewDate.Location = new Point(682, 5);
            lblPreviewDate.Name = "lblPreviewDate";
            lblPreviewDate.Size = new Size(24, 13);
            lblPreviewDate.TabIndex = 4;
            lblPreviewDate.Text = "от:";
            lblPreviewDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPreviewReceiver
            // 
            lblPreviewReceiver.AutoSize = true;
            lblPreviewReceiver.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewReceiver.Location = new Point(3, 23);
            lblPreviewReceiver.Name = "lblPreviewReceiver";
            lblPreviewReceiver.Size = new Size(81, 13);
            lblPreviewReceiver.TabIndex = 2;
            lblPreviewReceiver.Text = "Получатель:";
            lblPreviewReceiver.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPreviewInvoice
            // 
            lblPreviewInvoice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblPreviewInvoice.AutoSize = true;
            lblPreviewInvoice.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblPreviewInvoice.Location = new Point(453, 5);
            lblPreviewInvoice.Name = "lblPreviewInvoice";
            lblPreviewInvoice.Size = new Size(76, 13);
            lblPreviewInvoice.TabIndex = 0;
            lblPreviewInvoice.Text = "Накладная:";
            lblPreviewInvoice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolTipMain
            // 
            toolTipMain.IsBalloon = true;
            toolTipMain.ToolTipIcon = ToolTipIcon.Info;
            toolTipMain.ToolTipTitle = "Описание";
            // 
            // xtraFolderBrowserDialog
            // 
            xtraFolderBrowserDialog.Description = "Выберите каталог с файлами электронных накладных.";
            xtraFolderBrowserDialog.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Compact;
            xtraFolderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            xtraFolderBrowserDialog.Title = "Выберите каталог с файлами электронных накладных.";
            // 
            // chkCustomGoodsConcur
            // 
            chkCustomGoodsConcur.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkCustomGoodsConcur.AutoSize = true;
            chkCustomGoodsConcur.CheckAlign = ContentAlignment.MiddleRight;
            chkCustomGoodsConcur.Flags = null;
            chkCustomGoodsConcur.Location = new Point(652, 20);
            chkCustomGoodsConcur.Name = "chkCustomGoodsConcur";
            chkCustomGoodsConcur.Size = new Size(239, 17);
            chkCustomGoodsConcur.TabIndex = 4;
            chkCustomGoodsConcur.Text = "Альтернативный способ подбора товаров";
            chkCustomGoodsConcur.UseVisualStyleBackColor = true;
            // 
            // smSupplier
            // 
            smSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            smSupplier.BackColor = SystemColors.Window;
            smSupplier.ContractDate = new DateTime(0L);
            smSupplier.ContractorName = "";
            smSupplier.ContractType = null;
            smSupplier.ELikeTextOption = ELikeTextOption.Contains;
            smSupplier.FocusAfterSelectEntity = true;
            smSupplier.IdContractor = 0L;
            smSupplier.IdContractorGroup = 0L;
            smSupplier.Location = new Point(119, 13);
            smSupplier.Name = "smSupplier";
            smSupplier.Size = new Size(411, 20);
            smSupplier.TabIndex = 1;
            smSupplier.UseEnterToOpenPlugin = true;
            smSupplier.UseSpaceToOpenPlugin = true;
            smSupplier.OnValueChanged += new EventHandler(OnSupplierValueChanged);
            // 
            // gridFiles
            // 
            gridFiles.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            gridFiles.DataSource = null;
            gridFiles.Dock = DockStyle.Fill;
            gridFiles.DoNotUseCustomRowHeader = false;
            gridFiles.Location = new Point(0, 0);
            gridFiles.Mnemocode = "DIGITAL_INVOICE_FILE";
            gridFiles.Name = "gridFiles";
            gridFiles.ObjectList = null;
            gridFiles.SearchingEnabled = true;
            gridFiles.Size = new Size(1004, 62);
            gridFiles.SupportsSorting = true;
            gridFiles.TabIndex = 1;
            // 
            // datePeriod
            // 
            datePeriod.Bold = false;
            datePeriod.Location = new Point(3, 5);
            datePeriod.Name = "datePeriod";
            datePeriod.SettingsDisabled = false;
            datePeriod.Size = new Size(222, 21);
            datePeriod.TabIndex = 0;
            // 
            // storeContractorRecipient
            // 
            storeContractorRecipient.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            storeContractorRecipient.ClosePlugin = false;
            storeContractorRecipient.ContractorId = null;
            storeContractorRecipient.DocumentTypeId = 2;
            storeContractorRecipient.Location = new Point(2, 14);
            storeContractorRecipient.Margin = new Padding(4);
            storeContractorRecipient.Name = "storeContractorRecipient";
            storeContractorRecipient.NotContractorId = null;
            storeContractorRecipient.Size = new Size(364, 49);
            storeContractorRecipient.StoreTypeCheckMode = 1;
            storeContractorRecipient.TabIndex = 3;
            storeContractorRecipient.TabStop = false;
            storeContractorRecipient.UsingOnlyMyStores = false;
            storeContractorRecipient.ValueChanged += new EventHandler(storeContractorRecipient_ValueChanged);
            // 
            // ImportDigitalInvoiceForm
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1008, 461);
            Controls.Add(pnlDetail);
            Controls.Add(pnlHeader);
            Name = "ImportDigitalInvoiceForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Импорт электронных накладных";
            FormClosing += new FormClosingEventHandler(ImportDigitalInvoiceForm_FormClosing);
            Load += new EventHandler(ImportDigitalInvoiceForm_Load);
            Shown += new EventHandler(ImportDigitalInvoiceForm_Shown);
            grpSupplier.ResumeLayout(false);
            grpSupplier.PerformLayout();
            beInvoiceLoaderSettingsFile.ResumeLayout(false);
            txtFolder.ResumeLayout(false);
            ((ISupportInitialize)errProvider).EndInit();
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            pnlHeader.ResumeLayout(false);
            groupBoxRecipient.ResumeLayout(false);
            groupBoxRecipient.PerformLayout();
            pnlCatalog.ResumeLayout(false);
            pnlCatalog.PerformLayout();
            pnlDetail.ResumeLayout(false);
            splitContainerMain.Panel1.ResumeLayout(false);
            splitContainerMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerMain).EndInit();
            splitContainerMain.ResumeLayout(false);
            pnlFiles.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            pnlFilesTools.ResumeLayout(false);
            pnlFilesTools.PerformLayout();
            ((ISupportInitialize)grpPreview).EndInit();
            grpPreview.ResumeLayout(false);
            pnlPreviewHeader.ResumeLayout(false);
            pnlPreviewHeader.PerformLayout();
            ResumeLayout(false);
        }
    }
}
