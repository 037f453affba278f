/*
 * Builds and loads the outgoing invoice editing form. The constructor wires grid and search-panel
 * events and reads system options. The Load handler builds the grid context menu and tab order.
 * InitForm loads the INVOICE_OUT document, links its items to operational requests, decides
 * through CanModifyDocument whether it may be edited, and pushes it into the controls. RefreshForm
 * turns a DocumentChanged value into either a grid rebind plus summary recalculation or a single
 * header-control update. Each Set* helper detaches its control's ValueChanged handler while
 * writing, so writes made from code do not fire that handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.TabOrder;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.InvoiceOut
{
  public partial class InvoiceOutForm : Form, IObject, IKizView<INVOICE_OUT_ITEM>
  {
    #region Конструкторы

    //конструктор
    public InvoiceOutForm()
    {
      InitializeComponent();

      // Read once per form instance. It controls panel1's visibility and whether InitForm asks
      // about supplier return for new documents.
      isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.GARDELIA);

      // The controller receives this form through its IKizView<INVOICE_OUT_ITEM> implementation.
      _kizController = new KizController<INVOICE_OUT_ITEM>(this);

      Load += InvoiceOutForm_Load;
      gridGoods.GridCellBeginEdit += GridGoods_CellBeginEdit;
      gridGoods.GridCellEndEdit += GridGoods_CellEndEdit;
      gridGoods.DataGridView.CellMouseDoubleClick += GridGoods_DoubleClick;

      LoadShipmentTypesComboItems();
      // The list starts with default(BaseDocumentType), followed by the request, sales invoice and
      // buyer order kinds that can be picked as the base document.
      txtDocumentBase.DocumentTypes = new[]
                                        {
                                          default(BaseDocumentType),
                                          BaseDocumentType.REQUEST,
                                          BaseDocumentType.SALES_INVOICE,
                                          BaseDocumentType.ORDER_BUYER_OUT,
                                          BaseDocumentType.ORDER_OUT_PROVISORY,
                                          BaseDocumentType.SALES_INVOICE_KIZ,
                                          BaseDocumentType.ORDER_BUYER_OUT_PROVISORY
                                        };

      buttonPrint.ActionsMnemocode = "PRINT";
      buttonPrint.Mnemocode = "INVOICE_OUT";

      searchPanel.ExcludeGoodsNotForSale = true;
      searchPanel.IdTable = (long)Tables.INVOICE_OUT;
      searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
      searchPanel.ValuesChanged += searchPanel_ValuesChanged;

      // Both values are read only at construction, so option changes made while the form is open
      // are not seen. USE_PAYMENT_DELAY is true only for the exact value "Да"; any other value,
      // including a missing one, gives false.
      _duplicateBillDate = _invoiceOutBl.DuplicateBillDate();
      _usePaymentDelay = SysOption.GetValue("USE_PAYMENT_DELAY") == "Да";

      panel1.Visible = isGardelia;
    }

    #endregion

    #region Поля и свойства

    /// <summary>
    /// Lazily cached: the first read queries the option and stores the result in the nullable
    /// field, and later reads return the cached value. The result is true only when the option
    /// equals "Да"; a missing option yields false.
    /// </summary>
    public bool ShowEditWindowOnBarcodeScan
    {
      get
      {
        if (!_showEditWindowOnBarcodeScan.HasValue)
        {
          string showEditWindowOnBarcodeScan = SysOption.GetValue("SHOW_EDIT_WINDOW_ON_BARCODE_SEARCH");
          _showEditWindowOnBarcodeScan = showEditWindowOnBarcodeScan != null && showEditWindowOnBarcodeScan == "Да";
        }
        return _showEditWindowOnBarcodeScan.Value;
      }
    }

    private readonly CONTRACTOR_BL _contractorBl = new CONTRACTOR_BL();

    private readonly Dictionary<string, TextItem> _highlightItems = new Dictionary<string, TextItem>();

    public INVOICE_OUT InvoiceOut { get { return _invoiceOut; } }

    private readonly INVOICE_OUT_BL _invoiceOutBl = new INVOICE_OUT_BL();

    private readonly INVOICE_OUT_ITEM_BL _invoiceOutItemBl = new INVOICE_OUT_ITEM_BL();

    private readonly InvoiceOutMonitorChangesFeature _mcf = new InvoiceOutMonitorChangesFeature();
    
    private readonly OptimisticLockDocumentFeatureInvoiceOut _olf = new OptimisticLockDocumentFeatureInvoiceOut();

    private readonly StoreReminderFeatureInvoiceOut _srf = new StoreReminderFeatureInvoiceOut();

    /// <summary>
    /// Filled only in EDIT mode by InitForm from the loaded items. In NEW and COPY modes it stays
    /// an empty dictionary.
    /// </summary>
    private Dictionary<Guid, INVOICE_OUT_ITEM> _dict = new Dictionary<Guid, INVOICE_OUT_ITEM>();

    /// <summary>
    /// Assigned in InitForm; it stays false until then. It gates cell highlighting, the Add and
    /// Delete menu items and item validation.
    /// </summary>
    private bool CanModifyDocument { get; set; }

    private TextItem _currentHighlightTextItem = TextItem.Empty;

    /// <summary>
    /// These placeholder instances are replaced in the Load handler. They ensure
    /// UpdateContextMenuEnabled never works on null items even if it runs earlier.
    /// </summary>
    private ToolStripMenuItem _tsmiAdd = new ToolStripMenuItem();
    private ToolStripMenuItem _tsmiDel = new ToolStripMenuItem();
    private ToolStripMenuItem _tsmiEdit = new ToolStripMenuItem();

    private List<DateTime> _holidaysAndWeekends = new List<DateTime>();

    /// <summary>
    /// Not cached: every access reads the client configuration again. A missing option counts as
    /// false.
    /// </summary>
    public static bool ShowWarnIfBarCodeNotPrinted
    {
      get
      {
        var opt = OptionsEx.ClientConfig.GetSysOption("LOT_PRINT_SHOW_WARNING");
        return opt != null && opt.VALUE == "Да";
      }
    }

    #endregion

    #region Вспомогательные методы

    /// <summary>
    /// The descriptions are copied into an array so they can be passed to AddRange. Combo items
    /// keep the collection's enumeration order.
    /// </summary>
    private void LoadShipmentTypesComboItems()
    {
      var items = new string[ShipmentTypesDescription.Descriptions.Count];
      ShipmentTypesDescription.Descriptions.CopyTo(items, 0);
      comboShipmentTypes.Items.AddRange(items);
    }

    /// <summary>
    /// Weight styling is applied to quantity and remains columns whatever the edit rights.
    /// Highlighting through ModifyCellStyle is applied only when the document is editable and the
    /// grid row count matches the item count. Example: with 5 items and 6 grid rows, row index 5
    /// returns at the first check, and every other row skips highlighting because 5 differs from 6.
    /// </summary>
    private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if (e.RowIndex >= _invoiceOut.Items.Count)
        return;

      INVOICE_OUT_ITEM item = _invoiceOut.Items[e.RowIndex];

      DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
      DataGridViewNumericCell2.SetWeightStyle("REMAINS", item.IS_WEIGHT, sender, e);
      DataGridViewNumericCell2.SetWeightStyle("REMAINS_RESERVE", item.IS_WEIGHT, sender, e);

      if (!CanModifyDocument)
        return;

      if (_invoiceOut.Items.Count != gridGoods.DataGridView.Rows.Count)
        return;

      ModifyCellStyle(item, e.CellStyle);
    }
    
    #endregion

    #region Обработчики

    private void InvoiceOutForm_Load(object sender, EventArgs e)
    {
      // Existing menu entries are removed first, so the menu holds only the three items built
      // below.
      gridGoods.ContextMenuGrid.Items.Clear();
      gridGoods.ContextMenuGrid.Opening += OnContextMenuOpening;
      gridGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
      gridGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

      // Shortcut keys are Insert for add, F2 for edit and Delete for delete.
      _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
      _tsmiEdit = new ToolStripMenuItem("Изменить", null, OnEditItem, Keys.F2);
      _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);
      gridGoods.ContextMenuGrid.Items.AddRange(new[] { _tsmiAdd, _tsmiEdit, _tsmiDel });
      gridGoods.ContextMenuGrid.Enabled = true;

      // Only popup columns expose ActionButtonClick, so other column types are skipped.
      foreach (DataGridViewColumn column in gridGoods.DataGridView.Columns)
      {
        if (!(column is DataGridViewPopupColumn))
          continue;

        var popupColumn = (DataGridViewPopupColumn)column;
        popupColumn.ActionButtonClick += GridGoods_ActionButtonClick;
      }

      // UpdateContextMenuEnabled runs after the new menu items are created, so their Enabled state
      // reflects the current document.
      LoadHighlighting();
      SetControlsState();
      UpdateContextMenuEnabled();

      // The tab order is applied after SetControlsState has set control states.
      var t = new TabOrderManager(this);
      t.Apply();

      gridGoods.DataGridView.MultiSelect = true;
      searchPanel.KizPresenter = new KizPresenter(gridGoods);
    }


    /// <summary>
    /// Returns the shipment type of an invoice carrying the latest DOC_DATE in the whole table. If
    /// several invoices share that date, the first returned row wins. If the table is empty, it
    /// returns ShipmentTypes.SELF as a string. A database null is converted by Convert.ToString to
    /// an empty string.
    /// </summary>
    private string GetPreviousShipmentTypeDbString()
    {
      var dataService = new DataService_BL();
      var ds = dataService.Execute(@"SELECT SHIPMENT_TYPE FROM INVOICE_OUT
          WHERE DOC_DATE IN
          (SELECT MAX(DOC_DATE) FROM INVOICE_OUT)");
      var dt = ds.Tables[0];
      if (dt.Rows.Count > 0)
        return Convert.ToString(dt.Rows[0]["SHIPMENT_TYPE"]);
      return ShipmentTypes.SELF.ToString();
    }

    /// <summary>
    /// Add requires an editable document, and Delete requires both an editable document and a
    /// current row. Edit depends only on a current row existing, not on CanModifyDocument.
    /// </summary>
    private void UpdateContextMenuEnabled()
    {

      _tsmiAdd.Enabled = CanModifyDocument;
      _tsmiEdit.Enabled = gridGoods.BindingSource.Current != null;
      _tsmiDel.Enabled = CanModifyDocument && (gridGoods.BindingSource.Current != null);

    }

    /// <summary>
    /// The states are recomputed on every opening because the current row or edit rights may have
    /// changed since the last update.
    /// </summary>
    private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      UpdateContextMenuEnabled();
    }

    /// <summary>
    /// Item-level changes rebind the grid and recalculate the summary. A single-item change resets
    /// only the current item; list changes reset all bindings with unchanged metadata. Header
    /// changes copy the document's value into its control. An unknown value throws
    /// ArgumentOutOfRangeException. After every handled change the grid is repainted and the print
    /// button is disabled.
    /// </summary>
    private void RefreshForm(DocumentChanged changed)
    {
      switch (changed)
      {
        case DocumentChanged.ItemChanged:
          gridGoods.BindingSource.ResetCurrentItem();
          UpdateContextMenuEnabled();
          CalculateSummary();
          break;
        case DocumentChanged.ItemsChanged:
          gridGoods.BindingSource.ResetBindings(false);
          UpdateContextMenuEnabled();
          CalculateSummary();
          break;
        case DocumentChanged.ItemsAdded:
          gridGoods.BindingSource.ResetBindings(false);
          UpdateContextMenuEnabled();
          CalculateSummary();
          break;
        case DocumentChanged.ItemsRemoved:
          gridGoods.BindingSource.ResetBindings(false);
          UpdateContextMenuEnabled();
          CalculateSummary();
          break;
        case DocumentChanged.BaseDocChanged:
          SetBaseDoc(_invoiceOut.BASE_DOCUMENT_NAME);
          break;
        case DocumentChanged.StoreChanged:
          SetStore(_invoiceOut.ID_STORE);
          break;
        case DocumentChanged.PriceListTypeChanged:
          SetPriceListType(_invoiceOut.ID_PRICE_LIST_TYPE);
          break;
        case DocumentChanged.DocDateChanged:
          SetDocDate(_invoiceOut.DATE);
          break;
        case DocumentChanged.ContractChanged:
          SetContract(_invoiceOut.ID_CONTRACTS_GLOBAL);
          break;
        case DocumentChanged.ContractorToChanged:
          SetContractorTo(_invoiceOut.ID_CONTRACTOR_TO);
          break;
        case DocumentChanged.PayerChanged:
          SetPayer(_invoiceOut.ID_PAYER);
          break;
        case DocumentChanged.RequestChanged:
          SetRequest(_invoiceOut.ID_REQUEST);
          break;
        default:
          throw new ArgumentOutOfRangeException("changed");
      }

      gridGoods.DataGridView.Refresh();
      buttonPrint.Enabled = false;

    }

    private void SetRequest(Guid idRequest)
    {
      ucRequest.ValueChanged -= ucRequest_ValueChanged;
      ucRequest.Guid = idRequest;
      ucRequest.ValueChanged += ucRequest_ValueChanged;
    }

    /// <summary>
    /// Besides setting the control, this copies the payer's medical, pharmacy and two further
    /// licence dates onto the document. When Load returns null or a non-CONTRACTOR object, the "as"
    /// cast gives null and all four dates become DateTime.MinValue.
    /// </summary>
    private void SetPayer(long idPayer)
    {
      textPayer.ValueChanged -= textPayer_ValueChanged;
      textPayer.Id = idPayer;

      CONTRACTOR_BL contractorBL = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
      var contractorRecord = contractorBL.Load(idPayer) as CONTRACTOR;
      _invoiceOut.MED_DATE = contractorRecord == null ? DateTime.MinValue : contractorRecord.MED_DATE;
      _invoiceOut.FARM_DATE = contractorRecord == null ? DateTime.MinValue : contractorRecord.FARM_DATE;
      _invoiceOut.LIC_DATE_2 = contractorRecord == null ? DateTime.MinValue : contractorRecord.LIC2_DATE;
      _invoiceOut.LIC_DATE_3 = contractorRecord == null ? DateTime.MinValue : contractorRecord.LIC3_DATE;

      textPayer.ValueChanged += textPayer_ValueChanged;
    }

    private void SetContractorTo(long idContractorTo)
    {
      textContractorTo.ValueChanged -= textContractorTo_OnValueChanged;
      textContractorTo.Id = idContractorTo;
      textContractorTo.ValueChanged += textContractorTo_OnValueChanged;
    }

    private void SetContract(Guid idContractsGlobal)
    {
      contractsSelect.ValueChanged -= contractsSelect_ValueChanged;
      contractsSelect.Guid = idContractsGlobal;
      contractsSelect.ValueChanged += contractsSelect_ValueChanged;
    }

    private void SetDocDate(DateTime date)
    {
      dateInvoiceOut2.ValueChanged -= dateInvoiceOut2_ValueChanged;
      dateInvoiceOut2.Value = date;
      dateInvoiceOut2.ValueChanged += dateInvoiceOut2_ValueChanged;
    }

    private void SetPriceListType(Guid idPriceListType)
    {
      priceListTypeSelect.ValueChanged -= priceListTypeSelect_ValueChanged;
      priceListTypeSelect.Guid = idPriceListType;
      priceListTypeSelect.ValueChanged += priceListTypeSelect_ValueChanged;
    }

    private void SetStore(long idStore)
    {
      storeContractor.ValueChanged -= storeContractor_ValueChanged;
      storeContractor.LoadByStoreId(idStore);
      storeContractor.ValueChanged += storeContractor_ValueChanged;
    }

    private void SetBaseDoc(string baseDocumentName)
    {
      txtDocumentBase.ValueChanged -= txtDocumentBase_ValueChanged;
      // Only the base document name is carried; the other DataRowItem arguments are left at zero
      // or empty values.
      txtDocumentBase.SetValue(new DataRowItem(0, Guid.Empty, string.Empty, baseDocumentName));
      txtDocumentBase.ValueChanged += txtDocumentBase_ValueChanged;
    }

    public void OnAddItem(object sender, EventArgs e)
    {
      // Opens the search plugin with no search type and no initial text. Adding items continues
      // through the search panel's events.
      searchPanel.ShowPlugin(SearchType.None, string.Empty);
    }

    /// <summary>
    /// Uses the binding source's current item rather than an event row index, so a double-click
    /// reaches the same path.
    /// </summary>
    public void OnEditItem(object sender, EventArgs e)
    {
      INVOICE_OUT_ITEM item = (INVOICE_OUT_ITEM)gridGoods.BindingSource.Current;

      if (item == null)
        return;

      // The quantity before and after editing decides the operational-request adjustment. Example:
      // 10 changed to 7 calls the remove variant, 10 changed to 12 calls the add variant, and an
      // unchanged quantity calls neither.
      decimal quantityBefore = item.QUANTITY;

      // A false result from EditItem returns here, leaving the grid and requests untouched.
      if (!EditItem(item, null, EEditMode.EDIT))
        return;

      decimal quantityAfter = item.QUANTITY;

      // The grid and summary are refreshed before the request adjustment runs.
      RefreshForm(DocumentChanged.ItemChanged);

      if (quantityAfter < quantityBefore)
      {
        RequestOperationalRemoveByChangeQuantity(item);
      }
      else if (quantityAfter > quantityBefore)
      {
        RequestOperationalAddByChangeQuantity(item);
      }
    }

    public void OnDelItem(object sender, EventArgs e)
    {
      DeleteItem();
    }

    #endregion

    #region IObject implementation

    public void InitForm(Guid itemGuid, GridController grid, EEditMode editMode, string xmlLoggerContext)
    {
      // The reserve feature is created before the document is loaded, so it exists for the
      // LoadComplete call at the end.
      _reserve = new DocumentReserveFeatureForInvoiceOut(_invoiceOutBl);
      _xmlLoggerContext = xmlLoggerContext;
      _editModeInit = editMode;
      _gridParent = grid;

      // NEW passes Guid.Empty instead of the caller's id. COPY passes true as the second argument,
      // and EDIT loads the given id as is.
      _invoiceOut = _invoiceOutBl.Load(editMode != EEditMode.NEW ? itemGuid : Guid.Empty, editMode == EEditMode.COPY);

      RequestOperational2DocumentItemLoad();

      _claimTypes = GetClaimTypeList();
      if (_invoiceOut == null)
        throw new Exception(string.Format("Не найден объект [{0}] для редактирования", itemGuid));

      // The mnemocode appears only in EDIT mode; NEW and COPY both show the new-document title.
      Text = editMode == EEditMode.EDIT
               ? string.Format("Расходная накладная № {0}", _invoiceOut.MNEMOCODE)
               : "Расходная накладная [Новый документ]";

      if (editMode == EEditMode.EDIT)
        _dict = INVOICE_OUT_BL.ToDictionary(_invoiceOut.Items);

      if (editMode == EEditMode.NEW)
      {
        dateInvoiceOut2.RefreshData();
        // A new document takes its shipment type from the invoice with the latest date, or SELF
        // when none exist.
        _invoiceOut.SHIPMENT_TYPE = GetPreviousShipmentTypeDbString();
        // + Поддержка Gardelia
        bool isSupplierInvoice = false;
        if (isGardelia)
        {
          isSupplierInvoice = MessageBox.Show(
            "Включить возврат обратной реализации ?",
            "Подтверждение",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question) == DialogResult.Yes;
        }
        // IS_SUPPLIER is set explicitly even without the Gardelia licence, so new documents always
        // start with false unless the user confirms.
        _invoiceOut.IS_SUPPLIER = isSupplierInvoice;
        // - Поддержка Gardelia
      }

      // The lock is attempted only for an editable document opened in EDIT mode. CanModifyDocument
      // equals canModifyObject and (not EDIT or lock acquired). Example: an editable document in
      // EDIT whose lock fails opens read-only, while the same document in COPY mode is editable
      // without locking.
      var tryLock = false;
      bool canModifyObject = CanModifyObject(_invoiceOut);
      var editModeEdit = editMode == EEditMode.EDIT;
      if (canModifyObject && editModeEdit)
      {
        tryLock = TryLock(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
      }

      CanModifyDocument = (canModifyObject && !editModeEdit) || (canModifyObject && tryLock);

      _context = new InvoiceOutProcContext(_invoiceOut);
      // Item validation is attached only when the document is editable.
      if (CanModifyDocument)
        _invoiceOut.ValidateItem = _context.CheckInvoiceOutItem;

      // The store reminder feature sees the document before Object2Control fills the controls.
      _srf.AfterLoad(_invoiceOut, editMode);

      Object2Control();

      SetControlsState();

      buttonPrint.Init(_gridParent, this);

      // Each feature receives the read-only flag as the negation of CanModifyDocument and the
      // original edit mode.
      _mcf.LoadComplete(_invoiceOut, !CanModifyDocument, editMode);
      _olf.LoadComplete(_invoiceOut, !CanModifyDocument, editMode);
      _reserve.LoadComplete(_invoiceOut, !CanModifyDocument, editMode);

      contractsSelect.DocumentType = ContractsDocumentType.SALE_UE;
      // The value is "SUPPLY" only when the option equals "1"; otherwise it is an empty string.
      _contractorType = SysOption.GetValue("LIMITING_CHOICE_OF_CONTRACTORS_IN_INVOICE_OUT") == "1" ? "SUPPLY" : "";
    }

    /// <summary> Загрузка связи с заявкой для позиций
    /// </summary>
    private void RequestOperational2DocumentItemLoad()
    {
      // Phase one attaches each stored link to the item whose global id matches the link's
      // document item id. It is keyed in the item's dictionary by request global id.
      var reqOper2Documents = new REQUEST_OPERATIONAL_BL().LoadRequestOperational2DocumentItem(_invoiceOut.ID_INVOICE_OUT_GLOBAL);

      if (reqOper2Documents != null && reqOper2Documents.Any())
      {
        _invoiceOut.Items.ForEach(i =>
          {
            IEnumerable<REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> ro2dList = 
              reqOper2Documents.Where(ro => ro.ID_DOCUMENT_ITEM_GLOBAL == i.ID_INVOICE_OUT_ITEM_GLOBAL);
            foreach (var ro2d in ro2dList)
            {
              i.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Add(ro2d.ID_REQUEST_OPERATIONAL_GLOBAL, ro2d);
            }
        });
      }

      var reqOperList = new List<REQUEST_OPERATIONAL>();
      var reqOperLots = new List<REQUEST_OPERATIONAL_LOT>();
      // Phase two gathers every item's links. It deduplicates request ids by grouping, then loads
      // those requests and their lots for this store and invoice. Example: two items linked to the
      // same request produce one id in idList.
      var dictList = _invoiceOut.Items.SelectMany(io => io.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT);
      if (dictList.Any())
      {
        var grupped = dictList.GroupBy(rog => rog.Key).Select(ro => ro.First());
        var idList = grupped.Select(ro => ro.Key).ToList();
        reqOperList = new REQUEST_OPERATIONAL_BL().Load(idList);
        reqOperLots = new REQUEST_OPERATIONAL_BL().LoadListLots(idList, _invoiceOut.ID_STORE, _invoiceOut.ID_INVOICE_OUT_GLOBAL);
      }

      // When no links exist, reqOperList stays an empty list and this block is skipped.
      if (reqOperList != null && reqOperList.Any())
      {
        _invoiceOut.Items.ForEach(io =>
          {
            io.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Foreach(di =>
              {
                REQUEST_OPERATIONAL ar = reqOperList.Find(ro => ro.ID_REQUEST_OPERATIONAL_GLOBAL == di.Key);
                // A lot matches on both the request id and the item's own lot. When no match
                // exists, Find returns null, so a link can end up with a null lot or request.
                REQUEST_OPERATIONAL_LOT bl = reqOperLots.Find(rol => 
                  rol.ID_REQUEST_OPERATIONAL_GLOBAL == di.Key && rol.ID_LOT_GLOBAL == io.ID_LOT_GLOBAL);

                di.Value.REQUEST_OPERATIONAL_LOT = bl;
                di.Value.REQUEST_OPERATIONAL = ar;
              });
          });
      }
    }

    /// <summary>
    /// Возможность изменять документ, если он сохранён и не залочен резервом
    /// </summary>
    /// <param name="invoiceOut"></param>
    private bool CanModifyObject(INVOICE_OUT invoiceOut)
    {
      // The state comparison is an exact, case-sensitive match against "SAVE".
      return (invoiceOut.STATE == "SAVE") && !invoiceOut.EXTERNAL_STORE_LOCK;
    }

    #endregion

    #region Обработчики

    /// <summary>
    /// The double-click goes through OnEditItem, so quantity changes made from a double-click also
    /// adjust operational requests.
    /// </summary>
    private void GridGoods_DoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      OnEditItem(sender, e);
    }

    #endregion
  }
}
