/*
 * Edits one goods-movement document in a WinForms dialog. The header controls (sending and
 * receiving stores, date, base document, request, government contract, contract and movement
 * reason) are mirrored into the MOVEMENT edit object, and the item grid is bound directly to that
 * object's Items list. Goods reach the grid by several routes: the search panel, a base document,
 * a request, all remains of a store, the defect journal, and PDA data read live or from files.
 * Each route ends in AddItems or AddItemsFromPDA, which drop items from a different supplier
 * invoice before merging the rest. Every change is reported through RefreshForm, which re-syncs
 * one control or rebinds the grid and recomputes the totals. Each control setter detaches its own
 * ValueChanged handler while writing, so loading a value never re-enters the change logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using ralraRex.ClaimType.Controls;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Client.Core.Store;
using ralraRex.Client.Core.TCD;
using ralraRex.Client.Core.TCD_Gardelia;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.ContractsGoods;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Controls;
using ralraRex.Controls.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Client.MovementReason;
using ralraRex.Dictionary.Client.Store;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server;
using ralraRex.Movement.Client.ManufacturingDate;
using ralraRex.Request.Client;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Registrator.Server;
using ralraRex.RegistratorWrapper;
using DataGridViewNumericEditingControl2 = ralraRex.MetaData.MetaGe.DataGridViewNumericEditingControl2;
using DataGridViewNumericCell2 = ralraRex.MetaData.MetaGe.DataGridViewNumericCell2;

namespace ralraRex.Movement.Client.Forms
{
    /// <summary>
    /// Implements IKizView so that the KizController built in the constructor can reach the barcode
    /// control, the item list and the grid. Server work goes through Controller, which is
    /// _controller cast to MovementController.
    /// </summary>
    public class MovementForm : BaseForm, IBaseFormMethods, IObject, IKizView<MOVEMENT_ITEM>
    {
        /// <summary>
        /// Row-highlight styles keyed by mnemocode. LoadHighlighting fills this from XML kept in
        /// the registry and SaveHighlighting writes it back. Only the "BestBefore3Month" key is
        /// ever written by this form.
        /// </summary>
        readonly Dictionary<string, TextItem> _highlightItems = new Dictionary<string, TextItem>();
        /// <summary>
        /// Created in the constructor with this form as its view. Its QuantityChanged event only
        /// triggers a recalculation of the totals.
        /// </summary>
        readonly KizController<MOVEMENT_ITEM> _kizController;
        /// <summary>
        /// Global ids of receiving-store types for which every item must come from one supplier
        /// invoice. LoadStoreTypesForControlByInvoice appends to this list on each Object2Control
        /// call. Repeated ids do not change the result of Contains.
        /// </summary>
        readonly List<Guid> _storeTypesForControlByInvoice = new List<Guid>();
        /// <summary>
        /// These grid context-menu items are built in code rather than in the designer.
        /// MovementForm_Load puts them into tecItems.ContextMenuGrid, and SetControlsState enables
        /// or disables them together.
        /// </summary>
        readonly ToolStripMenuItem _tsmiAdd;
        readonly ToolStripMenuItem _tsmiAddDefect;
        readonly ToolStripMenuItem _tsmiDel;
        readonly ToolStripMenuItem _tsmiEdit;
        readonly ToolStripMenuItem _tsmiUnKiz;
        /// <summary>
        /// The INVOICE_SOURCE that the document's items are tied to. It is seeded from the first
        /// item in Object2Control or from the first accepted pick, and it is reset when the item
        /// list becomes empty. The list overload of ValidateMovementItemsByInvoice treats both null
        /// and empty as unset.
        /// </summary>
        string _invoiceNumber;
        /// <summary>
        /// The replication type of the chosen base document. ucBaseDoc_ValueChanged derives it from
        /// the plugin mnemocode, or sets it to 0 when no type is chosen. Control2Object stores it
        /// as ID_TABLE_DATA_DOCUMENT_BASE.
        /// </summary>
        public ReplicationDocumentType.Values _replicationDocumentType;
        /// <summary>
        /// The store type of the receiving store, refreshed by SetStoreTo. While it is null, the
        /// invoice control is skipped.
        /// </summary>
        private StoreType _storeTypeTo;
        /// <summary>
        /// The style that ModifyCellStyle applies to rows near their best-before date. It is
        /// TextItem.Empty whenever the highlight checkbox is off.
        /// </summary>
        private TextItem _currentHighlightTextItem = TextItem.Empty;
        /// <summary>
        /// Used only to look up the external order behind a single invoice chosen as the base
        /// document.
        /// </summary>
        private MOVEMENT_BL _movementBl;

        private IContainer components;
        private ralraRexTabControl ralraRexTabControl1;
        private TabPage tabPage1;
        private TextBox txtDocumentNumber;
        private RequestSelect ucRequest;
        private GroupBox groupBoxContractorTo;
        private CheckBox chkNewBarcode;
        private StoreContractor smartContractorStoreSelectTo;
        private GroupBox groupBox1;
        private StoreContractor smartContractorStoreSelectFrom;
        private DateControl dateCreated;
        private Label ralraRexLabel5;
        private Label ralraRexLabel1;
        private Label ralraRexLabel4;
        private TabPage tabPage2;
        private ucContractorSelect ucPayer;
        private Label label2;
        private Label label1;
        private ralraRexTextEdit memComment;
        private TabPage tabPage3;
        private GroupBox groupBox3;
        private CheckBox chkHLBestBefore3Month;
        private TextItemSettings tisHLSettings;
        private ralraRexSearchPanel searchPanel;
        private Panel panelBottom;
        private ralraRexGroupControl ralraRexGroupControl4;
        private Label label4;
        private BaseDocumentSelect ucBaseDoc;
        private ActionsButton buttonPrint;
        private ContextMenuStrip actionStrip;
        private ToolStripMenuItem получитьToolStripMenuItem;
        private ToolStripMenuItem tsmiRemainsByStore;
        private ToolStripMenuItem добавитьФальсификатыToolStripMenuItem;
        private ToolStripMenuItem добавитьИзТСДфайлаToolStripMenuItem;
        private Label label8;
        private TextBox tbSumVatSal;
        private Label label9;
        private Label labelTotal;
        private Label label6;
        private TextBox txtSumSupplier;
        private TextBox txtSumSale;
        private TextBox tbSumSal;
        private TextBox txtSumVat;
        private Label label7;
        private Label label5;
        private TextBox tbSumVatSup;
        private CheckBox chkWatchRequest;
        private Label lGK;
        private ucGosContract mpsGosContract;
        private ClaimTypeSelector claimTypeSelector;
        private Label label3;
        private MetaPluginDictionarySelectControl UserSelector;
        private MovementReasonSelector movementReasonSelector;
        private Label label10;
        private TableEditorControl tecItems;
        private TabPage tabPage4;
        private ralraRexTextEdit tbBuyerPhone;
        private ralraRexTextEdit tbBuyerFio;
        private ralraRexTextEdit tbOrderNumber;
        private Label label15;
        private Label label14;
        private Label label13;
        private CheckBox checkBoxReappraise;
        private ToolTipController toolTipController;
        private Button buttonActions;
        private ucContract contractsSelector;
        private Label label11;

        /// <summary>
        /// Tells RefreshForm what has changed, so it can pick the matching re-sync step. An
        /// unlisted value makes RefreshForm throw.
        /// </summary>
        enum DocumentChangedType
        {
            StoreFromChanged,
            StoreToChanged,
            BaseDocChanged,
            DateChanged,
            ItemsAdded,
            ItemChanged,
            ItemsChanged,
            ItemsDeleted,
            RequestChanged,
            GosContractChanged,
            ContractChanged
        }

        /// <summary>
        /// Handle of the numeric editing control currently shown in the grid. It is set in
        /// DataGridView_EditingControlShowing and cleared in OnCellEndEdit. While it is non-zero,
        /// ProcessCmdKey turns the Delete key into a zero value instead of a row delete.
        /// </summary>
        private IntPtr editHandle = IntPtr.Zero;
        /// <summary>
        /// The license check result, taken once at construction and handed to the controller in
        /// MovementForm_Load.
        /// </summary>
        bool isGardelia;
        public MovementForm()
        {
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);
            // InitializeComponent must run first, because it creates every control that the
            // following lines configure and subscribe to.
            InitializeComponent();
            // The KizController needs this form as its IKizView. A KIZ quantity change only
            // recalculates the totals.
            _kizController = new KizController<MOVEMENT_ITEM>(this);
            _kizController.QuantityChanged += _kizController_QuantityChanged;
            // Insert and Delete are bound as shortcuts for adding and deleting rows. ProcessCmdKey
            // intercepts Delete while a numeric cell is being edited.
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDeleteItems, Keys.Delete);
            _tsmiAddDefect = new ToolStripMenuItem("Добавить фальсификаты", null, OnAddDefect);
            _tsmiEdit = new ToolStripMenuItem("Привязать заявку", null, OnEditItem);
            _tsmiUnKiz = new ToolStripMenuItem("Снять маркировку", null, OnUnKiz);
            // These are the base-document kinds the selector offers. ucBaseDoc_ValueChanged loads
            // items from whichever kind the user picks.
            ucBaseDoc.DocumentTypes = new[] { BaseDocumentType.Invoice, BaseDocumentType.RevaluationSale, BaseDocumentType.MovementIn, BaseDocumentType.CreationDocumentAsignment, BaseDocumentType.AcceptanceProduction };
            buttonPrint.ActionsMnemocode = "PRINT";
            buttonPrint.Mnemocode = "Movement";
            searchPanel.IdTable = 8;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            movementReasonSelector.ValueChanged += MovementReasonSelector_ValueChanged;
            _movementBl = new MOVEMENT_BL();
            contractsSelector.DocumentType = ContractsDocumentType.Movement;
        }

        /// <summary>
        /// A changed KIZ quantity alters only the sums, so the grid binding is not reset.
        /// </summary>
        void _kizController_QuantityChanged(object sender, EventArgs e)
        {
            RefreshForm(DocumentChangedType.ItemChanged);
        }

        /// <summary>
        /// Every access casts EditObject, so the edit object must be a MOVEMENT whenever any member
        /// below runs.
        /// </summary>
        MOVEMENT Movement
        {
            get { return (MOVEMENT)EditObject; }
        }

        /// <summary>
        /// True only when both store selectors hold a contractor with Id greater than 0.
        /// </summary>
        private bool ExistsContractors
        {
            get
            {
                return smartContractorStoreSelectTo.Contractor != null && smartContractorStoreSelectTo.Contractor.Id > 0 && smartContractorStoreSelectFrom.Contractor != null && smartContractorStoreSelectFrom.Contractor.Id > 0;
            }
        }

        /// <summary>
        /// True when both contractors are present and have the same Id. It is false whenever either
        /// contractor is missing.
        /// </summary>
        private bool IsEqualContractors
        {
            get
            {
                return ExistsContractors && smartContractorStoreSelectFrom.Contractor.Id == smartContractorStoreSelectTo.Contractor.Id;
            }
        }

        public string DocumentType
        {
            get
            {
                return "Перемещение товара";
            }
        }

        public MovementController Controller
        {
            get { return (MovementController)_controller; }
        }

        /// <summary>
        /// Reads the system option "MOVEMENT_BY_INVOICE_CONTROL" and turns it into store-type ids.
        /// If that fails, an error is shown and the list is left as it was, so no new store types
        /// come under invoice control.
        /// </summary>
        private void LoadStoreTypesForControlByInvoice()
        {
            try
            {
                var sysOptionValue = SysOption.GetValue("MOVEMENT_BY_INVOICE_CONTROL");
                _storeTypesForControlByInvoice.AddRange(UCSysOptionMovementOnStoryTypeByInvoiceControl.GetStoreTypeIdsBySysOptionValue(sysOptionValue));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось получить значение системной константы \"MOVEMENT_BY_INVOICE_CONTROL\"" + Environment.NewLine + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Re-checks the items already in the document after the receiving store changes. It does
        /// nothing when no store type is loaded or the type is not under invoice control. If any
        /// item's INVOICE_SOURCE differs from _invoiceNumber, a warning is shown and every item is
        /// removed, not just the mismatched ones. For example, with anchor "A" and items from A and
        /// B, the grid ends up empty.
        /// </summary>
        private void ValidateMovementItemsByInvoice()
        {
            if (_storeTypeTo == null)
                return;
            if (!_storeTypesForControlByInvoice.Contains(_storeTypeTo.IdStoreTypeGlobal))
                return;
            var hasAnotherInvoice = false;
            foreach (var item in Movement.Items)
            {
                if (item.INVOICE_SOURCE != _invoiceNumber)
                {
                    hasAnotherInvoice = true;
                    break;
                }
            }
            if (hasAnotherInvoice)
            {
                MessageBox.Show("Подобранные товары принадлежат разным накладным поставщика!!!", "Добавление товара в документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // ToList passes a separate list, so that OnDeleteItems can remove entries from
                // Movement.Items while looping over its own copy. OnDeleteItems also releases the
                // reserves and resets the invoice anchor.
                OnDeleteItems(Movement.Items.ToList());
            }
        }

        /// <summary>
        /// Filters incoming items by supplier invoice on an all-or-nothing basis. The anchor is set
        /// from items[0] when it is unset, even if the receiving store type is not controlled. For
        /// a controlled type, any mismatch empties the result. With anchor "A", [A, A] returns both
        /// items, [A, B] shows the multi-item message and returns an empty list, and a single [B]
        /// shows the "pick another item" message and returns an empty list.
        /// </summary>
        private List<MOVEMENT_ITEM> ValidateMovementItemsByInvoice(List<MOVEMENT_ITEM> items)
        {
            if (items.Count == 0)
                return items;
            if (string.IsNullOrEmpty(_invoiceNumber))
                _invoiceNumber = items[0].INVOICE_SOURCE;
            if (_storeTypeTo == null || !_storeTypesForControlByInvoice.Contains(_storeTypeTo.IdStoreTypeGlobal))
                return items;
            var resultItems = new List<MOVEMENT_ITEM>();
            foreach (var item in items)
            {
                if (item.INVOICE_SOURCE == _invoiceNumber)
                {
                    resultItems.Add(item);
                }
                else if (items.Count > 1)
                {
                    MessageBox.Show("Подбираемые товары принадлежат разным накладным поставщика!!!", "Добавление товара в документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    resultItems.Clear();
                    break;
                }
                else
                {
                    MessageBox.Show("Подбираемые товары принадлежат разным накладным поставщика! Подберите, пожалуйста, другой товар!!!", "Добавление товара в документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    resultItems.Clear();
                    break;
                }
            }
            // If nothing was accepted and the document is still empty, the anchor from this failed
            // pick is dropped, so the next pick can set a new one.
            if (resultItems.Count == 0 && Movement.Items.Count == 0)
                _invoiceNumber = string.Empty;
            return resultItems;
        }

        /// <summary>
        /// Applies only when the goods came from a barcode source other than KIZ, and is skipped
        /// when e is null. Items flagged IS_KIZ are removed from the passed list in place, and a
        /// message lists the goods names gathered before the removal.
        /// </summary>
        private void ValidateMovementItemsWereAddedByKiz(List<MOVEMENT_ITEM> items, ValuesChangedEventArgs e)
        {
            if (e != null && e.BarcodeSource != GoodsFoundSource.KIZ)
            {
                if (items.Any(o => o.IS_KIZ))
                {
                    var itemsString = string.Join(Environment.NewLine, items.ConvertAll(o => o.GOODS_NAME + ','));
                    items.RemoveAll(o => o.IS_KIZ);
                    MessageBox.Show("Следующие товары должны добавляться только по КИЗу! " + Environment.NewLine + "Они будут удалены из документа." +
                        Environment.NewLine + Environment.NewLine + itemsString, "Добавление товара в документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Checks only picks that come from a KIZ, and looks only at the first item. If the reserve
        /// reports that this document already holds that KIZ, it returns false silently, because
        /// there is nothing to add. If another document holds it, a message is shown and it returns
        /// false. A null reserve owner, a non-KIZ source or a null e all return true.
        /// </summary>
        private bool ValidateMovementItemsAreReservedInAnotherDocByKiz(List<MOVEMENT_ITEM> items, ValuesChangedEventArgs e)
        {
            if (e != null && e.BarcodeSource == GoodsFoundSource.KIZ)
            {
                var cki = Controller.Reserve.CheckKizInReserve(items[0]);
                if (cki != null && cki == Movement.ID_MOVEMENT_GLOBAL)
                    return false;
                if (cki != null)
                {
                    MessageBox.Show("Товар по данному КИЗу уже подобран в другом документе.", "Добавление товара в документ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The common entry for manual, store, request, defect and base-document additions. The
        /// steps run in order: the KIZ reserve check, the invoice filter, a merge into
        /// Movement.Items by AddItemsHelperMovement, barcode links for every passed item, a grid
        /// rebind with the totals, and finally selecting the newly added rows. It returns false
        /// when the item list was filtered down to nothing; otherwise it returns the helper's
        /// result.
        /// </summary>
        private bool AddItems(List<MOVEMENT_ITEM> items, ValuesChangedEventArgs e)
        {
            if (!ValidateMovementItemsAreReservedInAnotherDocByKiz(items, e))
                return false;

            items = ValidateMovementItemsByInvoice(items);

            if (items.Count == 0)
                return false;
            var helper = new AddItemsHelperMovement(this, e);
            List<MOVEMENT_ITEM> addedItems;
            var result = helper.AddItems(Movement.Items, items, out addedItems);
            var barcodeCachFeature = Controller.BarcodeCachFeature;
            items.ForEach(barcodeCachFeature.AddLinkedbarcode);
            RefreshForm(DocumentChangedType.ItemsAdded);
            ralraRexSearchPanel.SelectItems(tecItems, addedItems);
            return result;
        }

        /// <summary>
        /// Merges PDA data by lot. An item whose ID_LOT_FROM matches a row already in the grid adds
        /// its QUANTITY to that row. For example, a row for lot 7 holding 2 plus a PDA item for lot
        /// 7 holding 3 gives one row of 5. Unmatched lots go through BaseAddItemsHelperMovement.
        /// Items with ID_LOT_FROM equal to 0 are skipped. After the invoice filter lets any item
        /// through, the method returns true.
        /// </summary>
        private bool AddItemsFromPDA(List<MOVEMENT_ITEM> items, ValuesChangedEventArgs e)
        {
            items = ValidateMovementItemsByInvoice(items);

            if (items.Count == 0)
                return false;
            var helper = new BaseAddItemsHelperMovement(this, e);
            List<MOVEMENT_ITEM> toLot = new List<MOVEMENT_ITEM>();
            List<MOVEMENT_ITEM> toAdd = new List<MOVEMENT_ITEM>();
            // These are the rows currently bound to the grid, so increasing a row's QUANTITY here
            // changes the document's item in place.
            IList movLots = tecItems.BindingSource.DataSource as IList;
            bool found;
            foreach (MOVEMENT_ITEM item in items)
            {
                if (item.ID_LOT_FROM != 0)
                {
                    found = false;
                    foreach (MOVEMENT_ITEM movLot in movLots)
                    {
                        if (item.ID_LOT_FROM == movLot.ID_LOT_FROM)
                        {
                            movLot.QUANTITY += item.QUANTITY;
                            found = true;
                            toLot.Add(movLot);
                            break;
                        }
                    }
                    if (!found)
                    {
                        toAdd.Add(item);
                    }
                }
            }
            List<MOVEMENT_ITEM> addedItems;
            helper.AddItems(Movement.Items, toAdd, out addedItems);
            // Barcode links are made only for rows the helper actually created. Rows that were
            // only increased already have their links.
            if (addedItems != null)
            {
                toLot.AddRange(addedItems);
                var barcodeCachFeature = Controller.BarcodeCachFeature;
                addedItems.ForEach(barcodeCachFeature.AddLinkedbarcode);
            }

            // The grid is redrawn for both the increased rows and the new ones before the totals
            // are recalculated.
            ralraRexSearchPanel.RefreshGrid(tecItems, toLot);
            RefreshForm(DocumentChangedType.ItemsAdded);
            return true;
        }

        /// <summary>
        /// Sums the totals over all items and shows each VAT amount as a difference between two
        /// sums. With SUM_SUPPLIER 100 and SUM_SUPPLIER_VAT 110, the supplier VAT box shows 10. The
        /// sale total is QUANTITY times PRICE_SALE (2 × 60 = 120), and with SUM_RETAIL 100 the
        /// retail VAT box shows 20. Values use the current culture's currency format.
        /// </summary>
        private void RecalcSum()
        {
            tecItems.DataGridView.Refresh();

            decimal sumSupplier = 0;
            decimal sumSupplierVat = 0;
            decimal sumSale = 0;
            decimal sumRetail = 0;
            foreach (var item in Movement.Items)
            {
                sumSupplier += item.SUM_SUPPLIER;
                sumSupplierVat += item.SUM_SUPPLIER_VAT;
                sumSale += item.QUANTITY * item.PRICE_SALE;
                sumRetail += item.SUM_RETAIL;
            }

            txtSumSupplier.Text = sumSupplier.ToString("c");
            tbSumVatSup.Text = (sumSupplierVat - sumSupplier).ToString("c");
            txtSumVat.Text = sumSupplierVat.ToString("c");
            txtSumSale.Text = sumSale.ToString("c");
            tbSumSal.Text = sumRetail.ToString("c");
            tbSumVatSal.Text = (sumSale - sumRetail).ToString("c");
        }

        /// <summary>
        /// Runs only in edit mode. The new-barcode option is enabled only when two different
        /// contractors are chosen, and it is forced off when both sides are set to the same
        /// contractor. When a side is missing, the box is disabled but keeps its value.
        /// </summary>
        private void SetNewBarcode()
        {
            if (!CanModify)
                return;

            chkNewBarcode.Enabled = ExistsContractors && !IsEqualContractors;

            if (ExistsContractors && IsEqualContractors)
                chkNewBarcode.Checked = false;
        }

        /// <summary>
        /// The single dispatcher for re-syncing after a change. Header changes re-load one control
        /// with its handler detached. Adding or deleting items rebinds the grid, recalculates the
        /// totals and refreshes the control states. ItemChanged only recalculates, and ItemsDeleted
        /// also clears the invoice anchor once the list is empty. The grid is redrawn in every
        /// case.
        /// </summary>
        private void RefreshForm(DocumentChangedType changed)
        {
            switch (changed)
            {
                case DocumentChangedType.StoreFromChanged:
                    SetStoreFrom();
                    break;
                case DocumentChangedType.StoreToChanged:
                    SetStoreTo();
                    break;
                case DocumentChangedType.BaseDocChanged:
                    SetBaseDoc(ucBaseDoc.Id, ucBaseDoc.Guid, ucBaseDoc.Text);
                    break;
                case DocumentChangedType.DateChanged:
                    SetDate();
                    break;
                case DocumentChangedType.ItemsAdded:
                    tecItems.BindingSource.ResetBindings(false);
                    RecalcSum();
                    SetControlsState();
                    break;
                case DocumentChangedType.ItemChanged:
                    RecalcSum();
                    break;
                case DocumentChangedType.ItemsChanged:
                    tecItems.BindingSource.ResetBindings(false);
                    RecalcSum();
                    break;
                case DocumentChangedType.ItemsDeleted:
                    tecItems.BindingSource.ResetBindings(false);
                    RecalcSum();
                    SetControlsState();
                    AfterItemsDeleted();
                    break;
                case DocumentChangedType.RequestChanged:
                    SetRequest();
                    break;
                case DocumentChangedType.GosContractChanged:
                    SetGosContract();
                    break;
                case DocumentChangedType.ContractChanged:
                    SetContract(Movement.ID_CONTRACTS_GLOBAL);
                    break;
                default:
                    // Any new DocumentChangedType member needs its own case here, or RefreshForm
                    // will throw.
                    throw new ArgumentOutOfRangeException("changed");
            }
            tecItems.DataGridView.Refresh();
        }

        private void AfterItemsDeleted()
        {
            if (Movement.Items.Count == 0)
                _invoiceNumber = string.Empty;
        }

        /// <summary>
        /// Each Set* method detaches its own ValueChanged handler while it writes the control, so
        /// pushing a document value into the UI does not run the user-change logic again.
        /// </summary>
        private void SetRequest()
        {
            ucRequest.ValueChanged -= ucRequest_ValueChanged;
            ucRequest.Guid = Movement.ID_REQUEST;
            ucRequest.ValueChanged += ucRequest_ValueChanged;
        }

        private void SetDate()
        {
            dateCreated.ValueChanged -= dateCreated_ValueChanged;
            dateCreated.Value = Movement.DATE;
            dateCreated.ValueChanged += dateCreated_ValueChanged;
        }

        private void SetBaseDoc(long idBaseDoc, Guid idBaseDocGlobal, string baseDocText)
        {
            ucBaseDoc.ValueChanged -= ucBaseDoc_ValueChanged;
            ucBaseDoc.SetValue(new DataRowItem(idBaseDoc, idBaseDocGlobal, string.Empty, baseDocText));
            ucBaseDoc.ValueChanged += ucBaseDoc_ValueChanged;
        }

        /// <summary>
        /// Loads the receiving store, caches its type and writes the type mnemocode, or null, into
        /// STORE_TO_TYPE. Object2Control passes isLoading = true so that opening a document never
        /// deletes items through the invoice re-check.
        /// </summary>
        private void SetStoreTo(bool isLoading = false)
        {
            smartContractorStoreSelectTo.ValueChanged -= smartContractorStoreSelectTo_ValueChanged;
            smartContractorStoreSelectTo.LoadByStoreId(Movement.ID_STORE_TO);
            _storeTypeTo = smartContractorStoreSelectTo.StoreType;
            Movement.STORE_TO_TYPE = _storeTypeTo == null ? (string)null : _storeTypeTo.Mnemocode;
            smartContractorStoreSelectTo.ValueChanged += smartContractorStoreSelectTo_ValueChanged;
            if (!isLoading)
                ValidateMovementItemsByInvoice();
        }

        private void SetGosContract()
        {
            mpsGosContract.ValueChanged -= mpsGosContract_ValueChanged;
            mpsGosContract.Guid = Movement.IdGosContract;
            mpsGosContract.ValueChanged += mpsGosContract_ValueChanged;
        }

        private void SetContract(Guid idContractsGlobal)
        {
            contractsSelector.ValueChanged -= contractsSelect_ValueChanged;
            contractsSelector.Guid = idContractsGlobal;
            contractsSelector.ValueChanged += contractsSelect_ValueChanged;
        }

        /// <summary>
        /// Items already bound to a government-contract goods line are skipped. Every other item is
        /// bound against the contract named by Movement.IdGosContract, which is fetched once per
        /// item. mpsGosContract_ValueChanged calls this for each item.
        /// </summary>
        public void BindGosContractToItem(MOVEMENT_ITEM item)
        {
            if (item.LotIdGosContractGoods != Guid.Empty)
                return;
            var gosContract = Controller.GetGosContract(Movement.IdGosContract);
            var bindResult = GosContractBind.Bind(gosContract, item);
        }

        private void SetStoreFrom()
        {
            smartContractorStoreSelectFrom.ValueChanged -= smartContractorStoreSelectFrom_ValueChanged;
            smartContractorStoreSelectFrom.LoadByStoreId(Movement.ID_STORE_FROM);
            smartContractorStoreSelectFrom.ValueChanged += smartContractorStoreSelectFrom_ValueChanged;
        }

        /// <summary>
        /// Limits the `to` selector to the legal person of `from` when `from` has a non-zero
        /// contractor, and clears the limit with null otherwise. The callers pass the opposite
        /// selector as `from`.
        /// </summary>
        private void SetLegalPerson(StoreContractor from, StoreContractor to)
        {
            to.SetLegalPersonFilter(from.Contractor != null && from.Contractor.Id != 0 ? from.LegalPerson : null);
        }

        /// <summary>
        /// Returns the first UCStoreFilter2 among the plugin form's components, or null if there is
        /// none.
        /// </summary>
        private UCStoreFilter2 GetStoreFilter(IPluginForm pluginForm)
        {
            var filter = (UCStoreFilter2)null;
            foreach (IPluginComponent component in pluginForm.ComponentList)
            {
                if (component is UCStoreFilter2)
                {
                    filter = component as UCStoreFilter2;
                    break;
                }
            }
            return filter;
        }

        /// <summary>
        /// Reads the XML saved by SaveHighlighting: /Xml/Highlight nodes, each with a Mnemocode and
        /// TextItemSettings, plus an optional "Checked" value naming a checkbox. Any failure, such
        /// as no stored value, malformed XML or a repeated mnemocode, is swallowed. Entries added
        /// before the failure are kept.
        /// </summary>
        private void LoadHighlighting()
        {
            var xml = Utils.RegistryLoad("MovementEdit$Highlight", null);
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
                var list = doc.SelectNodes("/Xml/Highlight");
                foreach (XmlNode node in list)
                {
                    var mnemocode = Utils.GetString(node, "Mnemocode");
                    var tisnode = node.SelectSingleNode("TextItemSettings");
                    var ti = TextItem.Deserialize(tisnode);
                    _highlightItems.Add(mnemocode, ti);
                }
                var xmlnode = doc.SelectSingleNode("/Xml");
                var name = Utils.GetString(xmlnode, "Checked");
                if (!string.IsNullOrEmpty(name))
                {
                    var ctrls = Controls.Find(name, true);
                    // The named checkbox is ticked only if it exists and is enabled. Ticking it
                    // fires chkHLBestBefore3Month_CheckedChanged, which reads _highlightItems, so
                    // the loop above must finish first.
                    if (ctrls.Length > 0 && ctrls[0] is CheckBox && ctrls[0].Enabled)
                        ((CheckBox)ctrls[0]).Checked = true;
                }
            }
            catch 
            {
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Skipped in read-only mode. It writes the same layout that LoadHighlighting reads, and
        /// the "Checked" entry appears only while the best-before checkbox is ticked.
        /// </summary>
        private void SaveHighlighting()
        {
            if (!CanModify)
                return;
            var doc = new XmlDocument();
            var root = Utils.AddNode(doc, "Xml");
            if (chkHLBestBefore3Month.Checked)
                Utils.AddNode(root, "Checked", "chkHLBestBefore3Month");
            foreach (var kvp in _highlightItems)
            {
                var node = Utils.AddNode(root, "Highlight");
                Utils.AddNode(node, "Mnemocode", kvp.Key);
                var tisnode = Utils.AddNode(node, "TextItemSettings");
                kvp.Value.Serialize(tisnode);
            }
            Utils.RegistrySave("MovementEdit$Highlight", doc.InnerXml);
        }

        /// <summary>
        /// Ignores an empty reason or a reason without a procedure. If the user agrees, the items
        /// are cleared here. The reason guid is stored, and OnAddFromStore then reloads the rows by
        /// that reason. If the user declines here, OnAddFromStore asks its own question before
        /// replacing the rows.
        /// </summary>
        private void MovementReasonSelector_ValueChanged(object sender, EventArgs e)
        {
            if (movementReasonSelector.Id == 0 || string.IsNullOrEmpty(movementReasonSelector.ReasonProcedure))
                return;
            var movement = (MOVEMENT)EditObject;
            if (movement.Items.Count > 0 &&
                MessageBox.Show("Табличная часть будет очищена и заполнена товарами, соответствующими выбранной причине перемещения. Продолжить?",
                    "Предупреждение", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                movement.Items.Clear();
            }
            movement.ID_MOVEMENT_REASON_GLOBAL = movementReasonSelector.Guid;
            RefreshForm(DocumentChangedType.ItemsDeleted);
            OnAddFromStore(null, null);
        }

        /// <summary>
        /// Sets up the stock picker for this document. It fixes the document date, the request,
        /// this document's id and the sending store. Store and contractor can be changed in the
        /// picker only while the document has no items, so all rows come from one store. Remains
        /// filtering is switched on only for the first showing.
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            var movement = (MOVEMENT)EditObject;
            var wrapper = (StockSelectWrapper)e.PluginWrapper;
            wrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.Movement;
            wrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;
            wrapper.StockFilter.DocDate = Movement.DATE;
            wrapper.MultiSelect = true;
            wrapper.StockFilter.Request = Movement.ID_REQUEST;
            wrapper.StockFilter.IdDocumentGlobal = movement.ID_MOVEMENT_GLOBAL;
            wrapper.StockFilter.ContractorEnabled = wrapper.StockFilter.StoreEnabled = movement.Items.Count == 0;
            wrapper.StockFilter.StoreId = Movement.ID_STORE_FROM;
            wrapper.StockFilter.GoodsFromGosContractWithId = Movement.IdGosContract;
            wrapper.StockFilter.Contract = Movement.ID_CONTRACTS_GLOBAL;
            if (e.Init)
                wrapper.StockFilter.Remains = true;
        }

        /// <summary>
        /// Tells the picker how much of a lot this document already holds. Lots that are not in the
        /// document leave the event args unchanged.
        /// </summary>
        private void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            var movement = (MOVEMENT)EditObject;
            var item = movement.Items.Find(x => x.ID_LOT_FROM == e.Lot.Id);
            if (item != null)
                e.SetQuantity(item.QUANTITY);
        }

        /// <summary>
        /// Handles goods picked in the search panel. The rows are loaded for the chosen lots, and
        /// for a KIZ from a split pack the first row is added with the KIZ remainder before its own
        /// values are put back. If the document was empty, the sending store is then taken from the
        /// first item, and any successful add detaches the document from its base document.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            var lotsList = e.Lots.Select(dr => dr.Id).ToList();
            var items = LoadItems(lotsList);

            var itemsSourceIsEmptyYet = Movement.Items.Count == 0;
            decimal quantity, accessible;
            RememberQuantity(e, items, out quantity, out accessible);
            var result = AddItems(items, e);
            RestoreQuantity(e, items, quantity, accessible);

            if (result)
            {
                if (itemsSourceIsEmptyYet)
                {
                    Movement.ID_STORE_FROM = items[0].ID_STORE_FROM;
                    RefreshForm(DocumentChangedType.StoreFromChanged);
                }
            }
            if (result)
                ClearBaseDoc();

            // The KIZ is registered whether or not rows were added. When a matching row exists,
            // its quantity becomes the sum of its KIZ quantities, so two KIZ of 0.5 each give 1.
            var pair = _kizController.AddKiz(e.Kiz);
            if (pair.Entity == null)
                return;
            pair.Kiz.QUANTITY = e.Kiz.QUANTITY;
            pair.Entity.QUANTITY = pair.Entity.Kiz.Sum(x => x.QUANTITY);
        }

        /// <summary>
        /// Saves the first item's QUANTITY and ACCESSIBLE. When the KIZ DENOMINATOR is above 1,
        /// both are set to the KIZ REMAIN for the add. For example, QUANTITY 1 and REMAIN 0.3 are
        /// added as 0.3, and RestoreQuantity puts back 1.
        /// </summary>
        private void RememberQuantity(ValuesChangedEventArgs e, List<MOVEMENT_ITEM> items, out decimal quantity, out decimal accessible)
        {
            quantity = items != null && items.Count > 0 ? items[0].QUANTITY : 0;
            accessible = items != null && items.Count > 0 ? items[0].ACCESSIBLE : 0;
            if (e.Kiz != null && e.Kiz.DENOMINATOR > 1 && items != null && items.Count > 0)
                items[0].ACCESSIBLE = items[0].QUANTITY = e.Kiz.REMAIN;
        }

        /// <summary>
        /// Writes back the values saved by RememberQuantity unless there is no KIZ, the denominator
        /// is 1, or there are no items. Values that RememberQuantity left alone are written back
        /// unchanged.
        /// </summary>
        private void RestoreQuantity(ValuesChangedEventArgs e, List<MOVEMENT_ITEM> items, decimal quantity, decimal accessible)
        {
            if (e.Kiz == null || e.Kiz.DENOMINATOR == 1 || items == null || items.Count == 0)
                return;
            items[0].ACCESSIBLE = accessible;
            items[0].QUANTITY = quantity;
        }

        /// <summary>
        /// Loads the items for the given lot ids, then binds each one to the goods of the currently
        /// chosen contract before it is added.
        /// </summary>
        private List<MOVEMENT_ITEM> LoadItems(List<long> lotsList)
        {
            List<MOVEMENT_ITEM> result = Controller.LoadItems(Movement, lotsList);
            foreach (var item in result)
            {
                BindContractGoods(item);
            }
            return result;
        }

        /// <summary>
        /// Writes the sending store id, or 0, into the document. If both sides have contractors
        /// with different legal persons, the user is told and the sending selector is reset to
        /// store 0. Otherwise the new-barcode option is re-evaluated.
        /// </summary>
        private void smartContractorStoreSelectFrom_ValueChanged(object sender, EventArgs e)
        {
            var store = smartContractorStoreSelectFrom.Store;
            Movement.ID_STORE_FROM = store == null ? 0 : store.Id;
            RefreshForm(DocumentChangedType.StoreFromChanged);
            if (ExistsContractors && smartContractorStoreSelectTo.LegalPerson != smartContractorStoreSelectFrom.LegalPerson)
            {
                MessageBox.Show("Юридические лица у контрагентов отличаются.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Information);
                smartContractorStoreSelectFrom.LoadByStoreId(0);
            }
            else
                SetNewBarcode();
        }

        /// <summary>
        /// Writes the receiving store and updates whether the revaluation act is allowed. The store
        /// is rejected and reset to 0 when the legal persons differ, or when
        /// Controller.CreationControlValidate refuses the pair of contractor ids, with 0 passed for
        /// a missing contractor. Otherwise the new-barcode option is re-evaluated.
        /// </summary>
        private void smartContractorStoreSelectTo_ValueChanged(object sender, EventArgs e)
        {
            var store = smartContractorStoreSelectTo.Store;
            if (store != null)
            {
                Movement.ID_STORE_TO = store.Id;
                UpdateReappraiseStateByStoreId(store.Id);
            }
            else
            {
                Movement.ID_STORE_TO = 0;
                checkBoxReappraise.Tag = null;
                checkBoxReappraise.Enabled = true;
            }
            RefreshForm(DocumentChangedType.StoreToChanged);
            if (ExistsContractors && smartContractorStoreSelectTo.LegalPerson != smartContractorStoreSelectFrom.LegalPerson)
            {
                MessageBox.Show("Юридические лица у контрагентов отличаются.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Information);
                smartContractorStoreSelectTo.LoadByStoreId(0);
            }
            else if (!Controller.CreationControlValidate(
                smartContractorStoreSelectFrom.Contractor == null ? 0 : smartContractorStoreSelectFrom.Contractor.Id,
                smartContractorStoreSelectTo.Contractor == null ? 0 : smartContractorStoreSelectTo.Contractor.Id))
            {
                MessageBox.Show("Разрешено выбирать аптеку-получателя, только если аптека-получатель совпадает с аптекой-отправителем или в карточке аптеки-получателя в поле \"Родительский контрагент\" указана аптека-отправитель.",
                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                smartContractorStoreSelectTo.LoadByStoreId(0);
            }
            else
                SetNewBarcode();
        }

        /// <summary>
        /// Without admin rights under Gardelia, the own-stores filter is fixed on.
        /// </summary>
        private void smartContractorStoreSelectFrom_BeforePluginShow(PluginFormView pluginForm)
        {
            var store = smartContractorStoreSelectFrom.Store;
            if (store != null && store.Id > 0)
                SetLegalPerson(smartContractorStoreSelectTo, smartContractorStoreSelectFrom);
            var storeFilter = GetStoreFilter(pluginForm);
            if (storeFilter != null)
            {
                // The own-stores filter is switched on. For non-admins under the licensed module,
                // the user is also prevented from switching it off.
                storeFilter.IsSelf = true;
                if (LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia) && !SecurityContextEx.Context.User.Is_admin)
                    storeFilter.IsSelfEnabled = false;
            }
            // Narrows the sending selector to the receiving side's legal person, or removes the
            // limit when no receiving contractor is set.
            SetLegalPerson(smartContractorStoreSelectTo, smartContractorStoreSelectFrom);
        }

        private void smartContractorStoreSelectTo_BeforePluginShow(PluginFormView pluginForm)
        {
            // Limits the receiving picker to the user's own stores. The legal-person limit then
            // follows the sending side.
            smartContractorStoreSelectTo.UsingOnlyMyStores = true;
            var store = smartContractorStoreSelectTo.Store;
            if (store != null && store.Id > 0)
                SetLegalPerson(smartContractorStoreSelectFrom, smartContractorStoreSelectTo);
            var storeFilter = GetStoreFilter(pluginForm);
            if (storeFilter != null)
            {
                storeFilter.IsSelf = true;
                if (LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia) && !SecurityContextEx.Context.User.Is_admin)
                    storeFilter.IsSelfEnabled = false;
            }
            SetLegalPerson(smartContractorStoreSelectFrom, smartContractorStoreSelectTo);
        }

        /// <summary>
        /// Replaces the grid's default context menu with the form's five items, makes the grid
        /// select whole rows and hooks the cell handlers. It then restores the highlight settings,
        /// sets up printing and the KIZ presenter. When Controller.ProcessLoadToRobot returns true
        /// for this document, the form becomes read-only.
        /// </summary>
        private void MovementForm_Load(object sender, EventArgs e)
        {
            groupBoxContractorTo.MouseMove += groupBoxContractorTo_MouseMove;
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            tecItems.DataGridView.CellBeginEdit += OnCellBeginEdit;
            tecItems.DataGridView.CellEndEdit += OnCellEndEdit;
            tecItems.DataGridView.EditingControlShowing += DataGridView_EditingControlShowing;
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] {_tsmiAdd, _tsmiDel, _tsmiAddDefect, _tsmiEdit, _tsmiUnKiz});
            LoadHighlighting();
            var controller = Controller.GetGridController() as GridController;
            buttonPrint.Init(controller, this);
            searchPanel.KizPresenter = new MovementKizPresenter(tecItems);
            if (Controller.ProcessLoadToRobot(EditObject as MOVEMENT))
            {
                CanModify = false;
                SetControlsState();
            }
            Controller.isGardelia = isGardelia;
        }

        /// <summary>
        /// Saves the highlight settings and empties the controller's linked goods and barcode
        /// caches, so they do not carry over to the next document.
        /// </summary>
        private void MovementForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveHighlighting();
            Controller.LinkedGoods.Clear();
            Controller.LinkedBarcodes.Clear();
            groupBoxContractorTo.MouseMove -= groupBoxContractorTo_MouseMove;
        }

        /// <summary>
        /// Ends numeric-edit tracking and pushes the edited row back through the binding. If the
        /// current item passes the controller's edit validation, its reserve is updated and the
        /// returned amount becomes ACCESSIBLE. The totals are then recalculated.
        /// </summary>
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            editHandle = IntPtr.Zero;
            tecItems.BindingSource.ResetItem(e.RowIndex);
            var item = tecItems.BindingSource.Current as MOVEMENT_ITEM;
            if (item != null)
            {
                var vArgs = new ValidationArgs(item);
                if (Controller.ValidateItemOnEdit(Movement, vArgs))
                    item.ACCESSIBLE = Controller.Reserve.UpdReserve(Movement, item);
            }
            RefreshForm(DocumentChangedType.ItemChanged);
        }

        /// <summary>
        /// Formatting is skipped while the row count and the item count differ, because the row
        /// index would not point at the matching item. Weight styling applies even in read-only
        /// mode. The other styling needs edit mode and a real column (a negative index is the row
        /// header). Editable columns get a light yellow background, and the current cell keeps a
        /// white selection so its text stays readable.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (Movement.Items.Count != tecItems.DataGridView.Rows.Count)
                return;
            var item = Movement.Items[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("ACCESSIBLE", item.IS_WEIGHT, sender, e);
            if (!CanModify)
                return;
            if (e.ColumnIndex < 0)
                return;
            ModifyCellStyle(item, e.CellStyle);
            if (!((DataGridView)sender).Columns[e.ColumnIndex].ReadOnly)
            {
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = Color.FromArgb(255, 255, 255, 225);
                e.CellStyle.SelectionForeColor = Color.Black;
            }
            var currentCell = tecItems.DataGridView.CurrentCell;
            var formattedCell = tecItems.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (currentCell == formattedCell)
            {
                e.CellStyle.SelectionBackColor = Color.White;
                e.CellStyle.SelectionForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Highlights a row when its best-before date falls on or before today plus three months,
        /// which includes goods already expired. For example, an item expiring in 80 days is
        /// highlighted and one expiring in 100 days is not. DateTime.MinValue means no date and is
        /// never highlighted.
        /// </summary>
        private void ModifyCellStyle(MOVEMENT_ITEM item, DataGridViewCellStyle style)
        {
            if (chkHLBestBefore3Month.Checked)
            {
                var currDate = DateTime.Now;
                var boundDate = currDate.Date;
                if (boundDate.AddMonths(3) >= item.BEST_BEFORE.Date && item.BEST_BEFORE != DateTime.MinValue)
                    _currentHighlightTextItem.Apply(style);
            }
        }

        /// <summary>
        /// Cancels any cell edit in read-only mode.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var item = (MOVEMENT_ITEM)tecItems.BindingSource.Current;
            if (!CanModify)
                e.Cancel = true;
        }

        /// <summary>
        /// Opens the stock search by text with an empty query.
        /// </summary>
        public void OnAddItem(object sender, EventArgs e)
        {
            searchPanel.ShowPlugin(SearchType.ByText, string.Empty);
        }

        /// <summary>
        /// Needs at least one selected row. GTINUtilsEx.TrySelectKiz can stop the delete. The
        /// removed rows are the data-bound items of the selected rows.
        /// </summary>
        private void OnDeleteItems(object sender, EventArgs e)
        {
            if (tecItems.DataGridView.SelectedRows.Count == 0)
                return;
            if (!GTINUtilsEx.TrySelectKiz(Kz.UI, tecItems))
                return;
            var list = new List<MOVEMENT_ITEM>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                list.Add(row.DataBoundItem as MOVEMENT_ITEM);
            OnDeleteItems(list);
        }

        /// <summary>
        /// Releases the reserves for all the given items first, then removes each item and its
        /// barcode link. When the document becomes empty, the base document and the invoice anchor
        /// are cleared too, so the next pick can set them again.
        /// </summary>
        private void OnDeleteItems(List<MOVEMENT_ITEM> items)
        {
            if (items.Count == 0)
                return;
            Controller.Reserve.DelReserve(Movement, items.ConvertAll(x => (IReserveDocItem)x));
            var barcodeCachFeature = Controller.BarcodeCachFeature;
            foreach (var item in items)
            {
                Movement.Items.Remove(item);
                barcodeCachFeature.RemoveLinkedBarcode(item);
            }
            RefreshForm(DocumentChangedType.ItemsDeleted);
            if (Movement.Items.Count == 0)
            {
                ClearBaseDoc();
                _invoiceNumber = null;
            }
        }

        /// <summary>
        /// Edits the current row in MovementItemEditForm. The edited values are copied back into
        /// the item only when the user confirms with OK.
        /// </summary>
        public void OnEditItem(object sender, EventArgs e)
        {
            var item = tecItems.BindingSource.Current as MOVEMENT_ITEM;
            using (var dlg = new MovementItemEditForm())
            {
                dlg.Object2Control(item);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    dlg.Control2Object(item);
                }
            }
        }

        /// <summary>
        /// Removes the marking flag from the current row. The user must be logged in and hold the
        /// permission checked below. A missing current row throws. The row's lot must be a KIZ lot,
        /// or the row must already carry UNKIZ.
        /// </summary>
        public void OnUnKiz(object sender, EventArgs e)
        {
            if (!SecurityContextEx.IsLogin())
            {
                MessageBox.Show("Пользователь не авторизован.", "Ошибка снятия признака маркировки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!SecurityContextEx.Context.TryPermission("a1cfa283-8fd1-4867-8b19-ea276eb26a8b", "0", "f195b91e-ab9d-4747-ad3c-eac193a6edc9"))
            {
                MessageBox.Show("Нет прав на снятие признака маркировки.", "Ошибка снятия признака маркировки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var item = tecItems.BindingSource.Current as MOVEMENT_ITEM;
            if (item == null)
                throw new Exception("Элемент из списка не выбран.");
            if (!item.LOT_FROM_IS_KIZ && !item.UNKIZ)
            {
                MessageBox.Show("Товар по данной позиции не является маркированным.", "Ошибка снятия признака маркировки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            using (var dlg = new FillManufacturingDateForm())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                var manufacturingDate = dlg.ManufacturingDate;
                var expirationDate = dlg.ExpirationDate;
                var shelfLife = dlg.ShelfLife;
                var shelfLifeMode = dlg.ShelfLifeMode;
                // In shelf-life mode the manufacturing date is derived from the expiration date
                // and the shelf life. Otherwise the date entered by the user is used directly.
                var info = shelfLifeMode ? new GoodsManufacturingDateInfo(expirationDate, shelfLife) : new GoodsManufacturingDateInfo(manufacturingDate);
                var result = info.GetCalculatedManufacturingDate();
                if (!result.HasValue)
                {
                    MessageBox.Show("Не удалось вычислить дату изготовления товара.", "Ошибка снятия признака маркировки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Goods made before this cutoff can always be unmarked. For later dates, a
                // GOODS_UNKIZ_AGREED record for the goods must have a range that contains the
                // computed date.
                var dateOfBeginResolutionAgreedUnKiz = new DateTime(2020, 7, 1);

                var canUnKiz = result < dateOfBeginResolutionAgreedUnKiz;
                if (!canUnKiz)
                {
                    long idGoods = item.ID_GOODS;
                    var BLGoodsUnKizAgreed = new GOODS_UNKIZ_AGREED_BL();
                    var goodsUnKizAgreed = BLGoodsUnKizAgreed.LoadGoodsUnKizAgreed(idGoods);
                    canUnKiz = goodsUnKizAgreed != null && goodsUnKizAgreed.DateInRange(result);
                    // The looked-up agreement, which may be null, is stored on the item even when
                    // the check then refuses the request.
                    item.GoodsUnKizAgreed = goodsUnKizAgreed;
                }

                if (!canUnKiz)
                {
                    MessageBox.Show("Для товара по данной позиции нельзя снять признак маркировки.", "Ошибка снятия признака маркировки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The item is updated with the date info and recorded with the controller, and the
                // totals are refreshed.
                item.SetUnKizAndUpdate(info);
                Controller.AddUnKizMovementItem(item);
                RefreshForm(DocumentChangedType.ItemChanged);
            }
        }
        
        /// <summary>
        /// Opens the defect journal for a single selection. It is filtered by the sending store
        /// when one is set, and unfiltered otherwise. The choice is handled in OnDefectSelected.
        /// </summary>
        public void OnAddDefect(object sender, EventArgs e)
        {
            var pluginView = AppManager.GetPluginView("DEFECT_JOURNAL");
            pluginView.Pinnable = true;
            pluginView.WindowState = FormWindowState.Normal;
            pluginView.StartPosition = FormStartPosition.CenterParent;
            pluginView.Owner = ParentForm;
            pluginView.Selected += OnDefectSelected;
            pluginView.Grid(0).SetParameterValue("@F_ID_STORE", string.Format("{0}",
                Movement.ID_STORE_FROM > 0 ? string.Format("dj.ID_STORE={0}", Movement.ID_STORE_FROM) : string.Empty));
            pluginView.Show(ESelectMode.Single);
        }

        /// <summary>
        /// Replaces all rows with every remaining item of the sending store. It needs edit mode and
        /// a sending store, and asks first when rows exist. Barcode links are dropped before the
        /// list is cleared, and the base document is detached.
        /// </summary>
        private void OnAddFromStore(object sender, EventArgs e)
        {
            if (!CanModify)
                return;
            if (Movement.ID_STORE_FROM == 0)
                return;
            if (Movement.Items.Count > 0 && Logger.Ask("Следующая операция удалит все текущие строки документа.\r\nПродолжить?") != DialogResult.Yes)
                return;

            var barcodeCachFeature = Controller.BarcodeCachFeature;
            Movement.Items.ForEach(barcodeCachFeature.RemoveLinkedBarcode);
            Movement.Items.Clear();

            RefreshForm(DocumentChangedType.ItemsDeleted);
            ClearBaseDoc();

            // Without a reason procedure, remains are loaded for the store pair. With one, they
            // are loaded through that procedure for the chosen reason and this document.
            List<MOVEMENT_ITEM> items = string.IsNullOrEmpty(movementReasonSelector.ReasonProcedure)
                ? Controller.LoadStoreItems(Movement.ID_STORE_FROM, Movement.ID_STORE_TO)
                : Controller.LoadStoreItems(Movement.ID_STORE_FROM, Movement.ID_MOVEMENT_REASON_GLOBAL, movementReasonSelector.ReasonProcedure, Movement.ID_MOVEMENT_GLOBAL);
            AddItems(items, null);
        }

        /// <summary>
        /// With no sending store selected, 0 is passed as the store Id.
        /// </summary>
        private void OnAddFromPDA(object sender, EventArgs e)
        {
            // Reads lot data through Controller.GetMovementLots with a progress display.
            var store = smartContractorStoreSelectFrom.Store;
            var list = TCDProgressReader<TCD_LOT_DATA>.Init(Controller.GetMovementLots, store == null ? 0 : store.Id, Guid.Empty);
            AddDataFromPDA(list);
        }

        /// <summary>
        /// The user first reviews the lots in FrmSetLots, and cancelling stops there. If rows
        /// already exist, FrmTCDQuestion decides what happens: None or Cancel stop, Abort replaces
        /// the rows, and any other answer merges. The first item sets the sending store of an empty
        /// document. The base document is cleared after a merge or a replace.
        /// </summary>
        private void AddDataFromPDA(List<TCD_LOT_DATA> list)
        {
            using (var frmSetup = new FrmSetLots())
            {
                frmSetup.DataList = list;
                if (frmSetup.ShowDialog() != DialogResult.OK)
                    return;
            }

            var dr = DialogResult.OK;
            if (Movement.Items.Count != 0)
            {
                using (var frm = new FrmTCDQuestion())
                    dr = frm.ShowDialog();
            }

            if (dr == DialogResult.None || dr == DialogResult.Cancel)
                return;

            var itemsRet = Controller.LoadStoreAndTCDItems(Movement.ID_STORE_FROM, Movement.ID_STORE_TO, list);
            // Abort from the question form is the "replace" answer: the existing rows and their
            // barcode links are dropped before the merge.
            var proceed = dr == DialogResult.Abort;
            if (proceed)
            {
                var barcodeCachFeature = Controller.BarcodeCachFeature;
                Movement.Items.ForEach(barcodeCachFeature.RemoveLinkedBarcode);
                Movement.Items.Clear();
                RefreshForm(DocumentChangedType.ItemsDeleted);
            }
            var firstTime = Movement.Items.Count == 0;
            var result = AddItemsFromPDA(itemsRet, null);
            if (result)
            {
                if (firstTime)
                {
                    Movement.ID_STORE_FROM = itemsRet[0].ID_STORE_FROM;
                    RefreshForm(DocumentChangedType.StoreFromChanged);
                }
            }
            if (result || proceed)
                ClearBaseDoc();
        }

        /// <summary>
        /// Clears the base document in both the document and the selector, with the selector's
        /// handler detached so that no items get loaded.
        /// </summary>
        private void ClearBaseDoc()
        {
            Movement.ID_DOC_BASE_GLOBAL = Guid.Empty;
            Movement.BASE_DOCUMENT_NAME = string.Empty;
            SetBaseDoc(0, Guid.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the PDA XML files for the sending store, and shows any error log. No documents
        /// means nothing happens. Each file is turned into lot rows through the controller, and all
        /// files go into one combined review in AddDataFromPDA.
        /// </summary>
        private void OnAddFromPDAFile(object sender, EventArgs e)
        {
            var fw = new FileWrapper { IdStore = Movement.ID_STORE_FROM };
            var xmlError = (XmlDocument)null;
            var docs = fw.GetXmlData(out xmlError);
            TCDErrorLogger.WriteAndShowErrorLog(xmlError);
            if (docs == null)
                return;

            var loader = new SqlLoader<TCD_LOT_DATA>();
            var datas = new List<TCD_LOT_DATA>();
            foreach (XmlDocument xml in docs)
            {
                var dt = Controller.GetMovementLots(xml, Movement.ID_STORE_FROM, Guid.Empty);
                var tempData = loader.GetList(dt);
                datas.AddRange(tempData);
            }

            AddDataFromPDA(datas);
        }

        /// <summary>
        /// Takes ID_LOT from the selected rows of the journal's second grid. The first added item
        /// sets the sending store of an empty document.
        /// </summary>
        private void OnDefectSelected(object sender, EventArgs e)
        {
            var ids = new List<long>();
            foreach (DataRow row in ((PluginFormView)sender).Grid(1).SelectedRows())
                ids.Add(Utils.GetLong(row["ID_LOT"]));
            var items = LoadItems(ids);
            var itemsSourceIsEmptyYet = Movement.Items.Count == 0;
            var result = AddItems(items, null);
            if (result)
            {
                if (itemsSourceIsEmptyYet)
                {
                    Movement.ID_STORE_FROM = items[0].ID_STORE_FROM;
                    RefreshForm(DocumentChangedType.StoreFromChanged);
                }
            }
            if (result)
                ClearBaseDoc();
        }

        /// <summary>
        /// Limits the base-document picker to the sending store. For production acceptances, it
        /// also shows only processed documents of the document date whose receiving store is this
        /// document's sending store. A missing filter component throws.
        /// </summary>
        private void ucBaseDoc_BeforePluginShow(object sender, BaseDocumentSelectBeforePluginShowCancelEventArgs e)
        {
            e.IdStore = Movement.ID_STORE_FROM;
            if (e.SelectedDocumentType == BaseDocumentType.AcceptanceProduction)
            {
                var filter =
                (IProductionFilterComponent)ucBaseDoc.PluginForm.ComponentList.Find(c => c is IProductionFilterComponent);
                if (filter == null)
                    throw new Exception("Не найден компонент [IProductionFilterComponent]");
                filter.FilterDate = Movement.DATE;
                filter.FilterDocumentState = "PROC";
                filter.FilterIdStoreTo = Movement.ID_STORE_FROM;
            }
            // With the Gardelia module only one base document can be chosen.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia))
                ((GridController)ucBaseDoc.PluginForm.Grid(0)).MultiSelect = false;
        }

        /// <summary>
        /// Loads items from the chosen base documents, or none when no type is chosen, and records
        /// the replication type and the name to show. CalculateEffectiveBaseDocumentValue is told
        /// whether the document is still empty. The first item sets the sending store of an empty
        /// document. For exactly one invoice, the linked external order fills the order number, the
        /// buyer fields and the reserve date.
        /// </summary>
        private void ucBaseDoc_ValueChanged(object sender, BaseDocumentSelectValuesChangedEventArgs e)
        {
            var docIds = GetDocuments(e);
            List<MOVEMENT_ITEM> items;
            if (e.SelectedDocumentType == null)
                items = new List<MOVEMENT_ITEM>();
            else
                items = Controller.LoadDocItems(
                    docIds, e.SelectedDocumentType.PluginMnemocode, Movement.ID_STORE_FROM, Movement.ID_STORE_TO);
            _replicationDocumentType = e.SelectedDocumentType == null ? 0 : ReplicationDocumentType.GetReplicationDocumentType(e.SelectedDocumentType.PluginMnemocode);
            var baseDocValue = e.CalculateEffectiveBaseDocumentValue(Movement.Items.Count == 0);
            Movement.BASE_DOCUMENT_NAME = baseDocValue == null ? string.Empty : baseDocValue.Text;
            RefreshForm(DocumentChangedType.BaseDocChanged);
            var itemsIsEmptyYetOnAdd = Movement.Items.Count == 0;
            var result = AddItems(items, null);
            if (result)
            {
                if (itemsIsEmptyYetOnAdd)
                {
                    Movement.ID_STORE_FROM = items[0].ID_STORE_FROM;
                    RefreshForm(DocumentChangedType.StoreFromChanged);
                }
            }

            if (e.SelectedDocumentType != null && e.SelectedDocumentType.Type == BaseDocumentType.Invoice && docIds != null && docIds.Count == 1)
            {
                EXTERNAL_ORDER invoice = _movementBl.GetExternalOrderByInvoice(docIds[0]);
                if (invoice != null)
                {
                    Movement.ORDER_NUMBER = invoice.ORDER_NUMBER;
                    Movement.BUYER_FIO = invoice.BUYER_FIO;
                    Movement.BUYER_PHONE = invoice.BUYER_PHONE;
                    if (invoice.RESERV_BEFORE.HasValue)
                        Movement.RESERV_BEFORE = invoice.RESERV_BEFORE.Value;
                    tbOrderNumber.Text = Movement.ORDER_NUMBER;
                    tbBuyerFio.Text = Movement.BUYER_FIO;
                    tbBuyerPhone.Text = Movement.BUYER_PHONE;
                }
            }
        }

        /// <summary>
        /// Collects the guids of the selected rows. Rows the document type cannot parse are
        /// skipped.
        /// </summary>
        private List<Guid> GetDocuments(BaseDocumentSelectValuesChangedEventArgs e)
        {
            var result = new List<Guid>();
            DataRowItem drItem;
            foreach (DataRow row in e.SelectedDocuments)
            {
                if (e.SelectedDocumentType.ParseRow(row, out drItem))
                    result.Add(drItem.Guid);
            }
            return result;
        }

        /// <summary>
        /// Offers requests for the receiving store and excludes the sending store.
        /// </summary>
        private void ucRequest_RequestFilterNeeded(object sender, RequestFilterNeededEventArgs e)
        {
            e.Filter = new RequestFilter { IdStore = Movement.ID_STORE_TO, ExcludeStore = Movement.ID_STORE_FROM };
        }

        /// <summary>
        /// Stores the chosen request. When a request is loaded, the receiving store is taken from
        /// it. Rows are filled in automatically only if the document is empty and a sending store
        /// is set, using the request's lots that the sending store can supply.
        /// </summary>
        private void ucRequest_ValueChanged(object sender, EventArgs e)
        {
            Movement.ID_REQUEST = ucRequest.Guid;
            RefreshForm(DocumentChangedType.RequestChanged);
            if (ucRequest.Request == null)
                return;
            Movement.ID_STORE_TO = ucRequest.Request.ID_STORE;
            RefreshForm(DocumentChangedType.StoreToChanged);
            if (Movement.Items.Count > 0 || Movement.ID_STORE_FROM == 0)
                return;
            var concurLot = ucRequest.ConcurLotsFromStore(Movement.ID_STORE_FROM);
            var items = Controller.LoadConcurItems(
                concurLot, Movement.ID_STORE_FROM, Movement.ID_STORE_TO);
            var result = AddItems(items, null);
            if (result)
                ClearBaseDoc();
        }

        /// <summary>
        /// The style editor is enabled only in edit mode with the box ticked. Ticking restores the
        /// saved "BestBefore3Month" style, or an empty style if none is saved. Unticking applies
        /// the empty style.
        /// </summary>
        private void chkHLBestBefore3Month_CheckedChanged(object sender, EventArgs e)
        {
            tisHLSettings.Enabled = CanModify;
            if (chkHLBestBefore3Month.Checked)
            {
                _currentHighlightTextItem = _highlightItems.ContainsKey("BestBefore3Month") ? _highlightItems["BestBefore3Month"] : TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
            }
            else
            {
                _currentHighlightTextItem = TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
                tisHLSettings.Enabled = false;
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// The edited style applies immediately. It is kept for saving only while the best-before
        /// highlight is on.
        /// </summary>
        private void tisHLSettings_SettingsChanged(object sender, EventArgs e)
        {
            _currentHighlightTextItem = tisHLSettings.Item;
            if (chkHLBestBefore3Month.Checked)
            {
                if (!_highlightItems.ContainsKey("BestBefore3Month"))
                    _highlightItems.Add("BestBefore3Month", TextItem.Empty);
                _highlightItems["BestBefore3Month"] = _currentHighlightTextItem;
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Opens the Actions menu at the cursor, unfolding up and to the right.
        /// </summary>
        private void buttonActions_Click(object sender, EventArgs e)
        {
            actionStrip.Show(Cursor.Position, ToolStripDropDownDirection.AboveRight);
        }

        private void dateCreated_ValueChanged(object sender, EventArgs e)
        {
            Movement.DATE = dateCreated.Value;
            RefreshForm(DocumentChangedType.DateChanged);
        }

        /// <summary>
        /// Limits the government-contract picker to contracts with IsLgota that are valid on the
        /// document date. A missing filter throws.
        /// </summary>
        private void mpsGosContract_BeforePluginShow(object sender, GosContractsBeforePluginShowCancelEventArgs e)
        {
            var filter = (ucGosContractFilter)mpsGosContract.PluginForm.FindControl(typeof(ucGosContractFilter));
            if (filter == null)
                throw new Exception("Could not find ucGosContractFilter");
            filter.Filter.IsLgota = true;
            filter.Filter.DocDate = Movement.DATE;
        }

        /// <summary>
        /// After a government contract is chosen, each item without a binding is bound to it, and
        /// the totals are refreshed.
        /// </summary>
        private void mpsGosContract_ValueChanged(object sender, EventArgs e)
        {
            Movement.IdGosContract = mpsGosContract.Guid;
            RefreshForm(DocumentChangedType.GosContractChanged);
            Movement.Items.ForEach(BindGosContractToItem);
            RefreshForm(DocumentChangedType.ItemChanged);
        }

        #region IObject Members

        /// <summary>
        /// Copies the header controls into the document. The items need no copying, because the
        /// grid edits movement.Items directly. Both store selectors must hold a store here, since
        /// Store.Id is read from each of them.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            var movement = (MOVEMENT)editObject;
            movement.DATE = dateCreated.Value;
            movement.ID_STORE_FROM = smartContractorStoreSelectFrom.Store.Id;
            movement.ID_STORE_TO = smartContractorStoreSelectTo.Store.Id;
            movement.IdGosContract = mpsGosContract.Guid;
            movement.ID_PAYER = ucPayer.IdContractor;
            movement.ID_REQUEST = ucRequest.Guid;
            movement.ID_TABLE_DATA_DOCUMENT_BASE = (long)_replicationDocumentType;
            movement.ID_DOCUMENT_BASE = ucBaseDoc.Id;
            movement.ID_DOC_BASE_GLOBAL = ucBaseDoc.Guid;
            movement.BASE_DOCUMENT_NAME = ucBaseDoc.Value == null ? string.Empty : ucBaseDoc.Value.Text;
            movement.COMMENT = memComment.Text;
            movement.NEW_BARCODE = chkNewBarcode.Checked;
            movement.GEN_ACT_REVALUATION = checkBoxReappraise.Checked;
            movement.ID_CLAIM_TYPE_GLOBAL = claimTypeSelector.Guid;
            movement.WATCH_REQUEST = chkWatchRequest.Checked;
            movement.IdUser = UserSelector.Guid;
            movement.ID_MOVEMENT_REASON_GLOBAL = movementReasonSelector.Guid;

            movement.ORDER_NUMBER = tbOrderNumber.Text;
            movement.BUYER_FIO = tbBuyerFio.Text;
            movement.BUYER_PHONE = tbBuyerPhone.Text;
            //NOTE: items are already in memory
        }

        /// <summary>
        /// Loads a document into the form. The invoice anchor and the controlled store types are
        /// set first. SetStoreTo(true) skips the invoice re-check, so opening a document never
        /// deletes items. The reason selector is set with its handler detached, so loading does not
        /// trigger the store reload. The totals are computed after the grid is bound.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            var movement = editObject as MOVEMENT;
            if (movement != null && movement.Items.Count > 0)
                _invoiceNumber = movement.Items.First().INVOICE_SOURCE;

            LoadStoreTypesForControlByInvoice();

            txtDocumentNumber.Text = movement.MNEMOCODE;
            SetDate();
            SetStoreFrom();
            SetStoreTo(true);
            SetGosContract();
            SetContract(movement.ID_CONTRACTS_GLOBAL);
            ucPayer.IdContractor = movement.ID_PAYER;
            SetRequest();
            _replicationDocumentType = (ReplicationDocumentType.Values)movement.ID_TABLE_DATA_DOCUMENT_BASE;
            SetBaseDoc(movement.ID_DOCUMENT_BASE, movement.ID_DOC_BASE_GLOBAL, movement.BASE_DOCUMENT_NAME);
            memComment.Text = movement.COMMENT;
            chkNewBarcode.Checked = movement.NEW_BARCODE;
            checkBoxReappraise.Checked = movement.GEN_ACT_REVALUATION;
            chkWatchRequest.Checked = movement.WATCH_REQUEST;

            // The grid is bound to the document's own list, so grid edits and list changes share
            // the same item objects. The binding is reset after each list change.
            tecItems.DataSource = movement.Items;
            ((DataGridViewEx)tecItems.DataGridView).KizLabeling = movement;
            claimTypeSelector.Guid = movement.ID_CLAIM_TYPE_GLOBAL;
            UserSelector.Guid = movement.IdUser ?? Guid.Empty;

            movementReasonSelector.ValueChanged -= MovementReasonSelector_ValueChanged;
            movementReasonSelector.Guid = movement.ID_MOVEMENT_REASON_GLOBAL;
            movementReasonSelector.ValueChanged += MovementReasonSelector_ValueChanged;

            RecalcSum();

            tbOrderNumber.Text = movement.ORDER_NUMBER;
            tbBuyerFio.Text = movement.BUYER_FIO;
            tbBuyerPhone.Text = movement.BUYER_PHONE;
        }

        /// <summary>Устанавливает состояние элементов формы в зависимости от true/false</summary>
        /// <param name="canModify">True - состояние элементов для редактирования данных</param>
        public void SetControlsState(bool canModify)
        {
            txtDocumentNumber.Enabled = canModify;
            dateCreated.Enabled = canModify;
            smartContractorStoreSelectFrom.Enabled = canModify;
            smartContractorStoreSelectTo.Enabled = canModify;
            mpsGosContract.Enabled = canModify;
            ucPayer.Enabled = canModify;
            ucRequest.Enabled = canModify;
            ucBaseDoc.Enabled = canModify;
            memComment.Enabled = canModify;
            // Follows the same rule as SetNewBarcode: the option is editable only when two
            // different contractors are chosen.
            chkNewBarcode.Enabled = canModify && ExistsContractors && !IsEqualContractors;
            checkBoxReappraise.Enabled = canModify;
            chkWatchRequest.Enabled = canModify;
            searchPanel.Enabled = canModify;
            movementReasonSelector.Enabled = canModify;
            _tsmiAdd.Enabled = canModify;
            _tsmiDel.Enabled = canModify;
            _tsmiAddDefect.Enabled = canModify;
            _tsmiEdit.Enabled = canModify;
            _tsmiUnKiz.Enabled = canModify;
            actionStrip.Enabled = canModify;
            contractsSelector.Enabled = canModify;
        }

        #endregion IObject Members

        #region IObject Members

        /// <summary>
        /// Validation is left entirely to the controller.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            return Controller.Validate(editObject);
        }

        public object GetObject()
        {
            return EditObject;
        }

        #endregion IObject Members

        #region IKizView<MOVEMENT_ITEM> Members

        /// <summary>
        /// Lets KizController reach the form's barcode control, item list and grid.
        /// </summary>
        Control IKizView<MOVEMENT_ITEM>.BarcodeView
        {
            get
            {
                return searchPanel.BarcodeControl;
            }
        }

        IList<MOVEMENT_ITEM> IKizView<MOVEMENT_ITEM>.Items
        {
            get
            {
                return ((MOVEMENT) EditObject).Items;
            }
        }

        TableEditorControl IKizView<MOVEMENT_ITEM>.ItemsView
        {
            get
            {
                return tecItems;
            }
        }
        #endregion IKizView<MOVEMENT_ITEM> Members

        /// <summary>
        /// While the search panel is scanning, every key is left unhandled here, so no form
        /// shortcut fires. F6 opens KIZ input. Delete inside a numeric cell editor sets the value
        /// to 0.0 (a decimal with scale 1) and swallows the key, so the row-delete shortcut does
        /// not fire.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (searchPanel.IsScanned)
                return false;

            if ((keyData & Keys.KeyCode) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            if ((keyData & keyData) == Keys.Delete && editHandle != IntPtr.Zero)
            {
                var grid = tecItems.DataGridView;
                var current = grid.CurrentCell;
                if (current != null && current.IsInEditMode)
                {
                    var cntrl = Control.FromHandle(editHandle);
                    if (cntrl != null)
                    {
                        if (cntrl is DataGridViewNumericEditingControl)
                        {
                            var editControl = cntrl as DataGridViewNumericEditingControl;
                            if (editControl != null)
                                editControl.SetValue(new decimal(0, 0, 0, false, 1));//0.0
                            return true; // stop processing
                        }
                        if (cntrl is DataGridViewNumericEditingControl2)
                        {
                            var editControl = cntrl as DataGridViewNumericEditingControl2;
                            if (editControl != null)
                                editControl.SetValue(new decimal(0, 0, 0, false, 1));//0.0
                            return true; // stop processing
                        }
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Records the handle of a numeric editor so that ProcessCmdKey can find it.
        /// </summary>
        private void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewNumericEditingControl || e.Control is DataGridViewNumericEditingControl2)
            {
                editHandle = e.Control.Handle;
            }
        }

        /// <summary>
        /// Asks the controller whether a revaluation act can be made for the store; Item1 is the
        /// answer and Item2 the reason. If not, the box is disabled and unticked, and a tooltip
        /// explaining why is stored in its Tag. Disabled controls do not raise mouse events, so
        /// groupBoxContractorTo_MouseMove shows that tooltip instead.
        /// </summary>
        void UpdateReappraiseStateByStoreId(long storeId)
        {
            var checkResult = Controller.CheckStoreForActRevaluation(storeId);
            if (checkResult.Item1)
            {
                checkBoxReappraise.Enabled = true;
                checkBoxReappraise.Tag = null;
                return;
            }
            checkBoxReappraise.Enabled = false;
            checkBoxReappraise.Checked = false;

            var toolTipArgs = new ToolTipControllerShowEventArgs(checkBoxReappraise, this)
            {
                ToolTip = checkResult.Item2,
                Title = "Акт переоценки не может быть создан!",
                IconType = ToolTipIconType.Question
            };
            checkBoxReappraise.Tag = toolTipArgs;
        }

        /// <summary>
        /// Shows the stored tooltip when the mouse is over a visible, disabled child whose Tag
        /// holds tooltip args, and hides the tooltip over empty space.
        /// </summary>
        void groupBoxContractorTo_MouseMove(object sender, MouseEventArgs e)
        {
            var container = sender as Control;
            if (container == null)
                return;
            var child = container.GetChildAtPoint(e.Location);
            if (child != null)
            {
                if (child.Visible && !child.Enabled && child.Tag != null && child.Tag is ToolTipControllerShowEventArgs)
                    toolTipController.ShowHint((ToolTipControllerShowEventArgs)child.Tag);
            }
            else
            {
                toolTipController.HideHint();
            }
        }

        /// <summary>
        /// Once a contract is chosen, all items are rebound to its goods and the grid is rebound.
        /// </summary>
        private void contractsSelect_ValueChanged(object sender, EventArgs e)
        {
            Movement.ID_CONTRACTS_GLOBAL = contractsSelector.Guid;
            RefreshForm(DocumentChangedType.ContractChanged);
            BindContractGoods();
            RefreshForm(DocumentChangedType.ItemsChanged);
        }

        /// <summary>
        /// Binds the item only when the contract search does not already find it. It always returns
        /// true.
        /// </summary>
        private bool BindContractGoods(MOVEMENT_ITEM item)
        {
            var searchResult = ContractsGoodsBind.IsBind(contractsSelector.Contract, item);
            if (searchResult != ContractGoodsSearchResult.Found)
                ContractsGoodsBind.Bind(contractsSelector.Contract, item);
            return true;
        }

        private void BindContractGoods()
        {
            foreach (var item in Movement.Items)
                BindContractGoods(item);
        }

        /// <summary>
        /// Offers contracts valid on the document date for the receiving store.
        /// </summary>
        private void contractsSelector_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            e.DocDate = Movement.DATE;
            e.DocumentType = ContractsDocumentType.Movement;
            e.IdStore = Movement.ID_STORE_TO;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides placing the controls, it wires most event handlers: base
        /// document, request, both store selectors, date, government contract, highlight settings,
        /// the four Actions items, Load and FormClosed. The contract selector's ValueChanged is
        /// attached in SetContract. The inherited bottom-panel buttons are repositioned here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ralraRexTabControl1 = new ralraRexTabControl();
            tabPage1 = new TabPage();
            movementReasonSelector = new MovementReasonSelector();
            chkWatchRequest = new CheckBox();
            ucBaseDoc = new BaseDocumentSelect();
            txtDocumentNumber = new TextBox();
            ucRequest = new RequestSelect();
            groupBoxContractorTo = new GroupBox();
            contractsSelector = new ucContract();
            label11 = new Label();
            checkBoxReappraise = new CheckBox();
            smartContractorStoreSelectTo = new StoreContractor();
            chkNewBarcode = new CheckBox();
            mpsGosContract = new ucGosContract();
            lGK = new Label();
            groupBox1 = new GroupBox();
            smartContractorStoreSelectFrom = new StoreContractor();
            dateCreated = new DateControl();
            ralraRexLabel5 = new Label();
            ralraRexLabel1 = new Label();
            ralraRexLabel4 = new Label();
            label10 = new Label();
            tabPage2 = new TabPage();
            UserSelector = new MetaPluginDictionarySelectControl();
            label3 = new Label();
            claimTypeSelector = new ClaimTypeSelector();
            label4 = new Label();
            ucPayer = new ucContractorSelect();
            label2 = new Label();
            label1 = new Label();
            memComment = new ralraRexTextEdit(components);
            tabPage3 = new TabPage();
            groupBox3 = new GroupBox();
            chkHLBestBefore3Month = new CheckBox();
            tisHLSettings = new TextItemSettings();
            tabPage4 = new TabPage();
            tbBuyerPhone = new ralraRexTextEdit(components);
            tbBuyerFio = new ralraRexTextEdit(components);
            tbOrderNumber = new ralraRexTextEdit(components);
            label15 = new Label();
            label14 = new Label();
            label13 = new Label();
            searchPanel = new ralraRexSearchPanel();
            panelBottom = new Panel();
            ralraRexGroupControl4 = new ralraRexGroupControl(components);
            txtSumSale = new TextBox();
            txtSumVat = new TextBox();
            tbSumVatSal = new TextBox();
            tbSumVatSup = new TextBox();
            tbSumSal = new TextBox();
            txtSumSupplier = new TextBox();
            label8 = new Label();
            label9 = new Label();
            labelTotal = new Label();
            label6 = new Label();
            label7 = new Label();
            label5 = new Label();
            buttonPrint = new ActionsButton();
            actionStrip = new ContextMenuStrip(components);
            получитьToolStripMenuItem = new ToolStripMenuItem();
            добавитьИзТСДфайлаToolStripMenuItem = new ToolStripMenuItem();
            tsmiRemainsByStore = new ToolStripMenuItem();
            добавитьФальсификатыToolStripMenuItem = new ToolStripMenuItem();
            tecItems = new TableEditorControl();
            toolTipController = new ToolTipController(components);
            buttonActions = new Button();
            pBottom.SuspendLayout();
            ralraRexTabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBoxContractorTo.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            groupBox3.SuspendLayout();
            tabPage4.SuspendLayout();
            panelBottom.SuspendLayout();
            ((ISupportInitialize)ralraRexGroupControl4).BeginInit();
            ralraRexGroupControl4.SuspendLayout();
            actionStrip.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new Point(854, 4);
            bOK.Margin = new System.Windows.Forms.Padding(4);
            bOK.Size = new Size(75, 21);
            bOK.TabIndex = 5;
            // 
            // bCancel
            // 
            bCancel.Location = new Point(929, 4);
            bCancel.Margin = new System.Windows.Forms.Padding(4);
            bCancel.Size = new Size(75, 21);
            bCancel.TabIndex = 6;
            // 
            // bSave
            // 
            bSave.Location = new Point(779, 4);
            bSave.Margin = new System.Windows.Forms.Padding(4);
            bSave.Size = new Size(75, 21);
            bSave.TabIndex = 4;
            // 
            // pBottom
            // 
            pBottom.Controls.Add(buttonActions);
            pBottom.Controls.Add(buttonPrint);
            pBottom.Location = new Point(0, 438);
            pBottom.Margin = new System.Windows.Forms.Padding(4);
            pBottom.Padding = new System.Windows.Forms.Padding(4);
            pBottom.Size = new Size(1008, 29);
            pBottom.TabIndex = 4;
            pBottom.Controls.SetChildIndex(buttonPrint, 0);
            pBottom.Controls.SetChildIndex(buttonActions, 0);
            pBottom.Controls.SetChildIndex(bCancel, 0);
            pBottom.Controls.SetChildIndex(bOK, 0);
            pBottom.Controls.SetChildIndex(bSave, 0);
            pBottom.Controls.SetChildIndex(bNext, 0);
            pBottom.Controls.SetChildIndex(bPrev, 0);
            // 
            // bPrev
            // 
            bPrev.Location = new Point(611, 4);
            bPrev.Margin = new System.Windows.Forms.Padding(4);
            bPrev.Size = new Size(84, 21);
            bPrev.TabIndex = 2;
            // 
            // bNext
            // 
            bNext.Location = new Point(695, 4);
            bNext.Margin = new System.Windows.Forms.Padding(4);
            bNext.Size = new Size(84, 21);
            bNext.TabIndex = 3;
            // 
            // ralraRexTabControl1
            // 
            ralraRexTabControl1.Controls.Add(tabPage1);
            ralraRexTabControl1.Controls.Add(tabPage2);
            ralraRexTabControl1.Controls.Add(tabPage3);
            ralraRexTabControl1.Controls.Add(tabPage4);
            ralraRexTabControl1.Dock = DockStyle.Top;
            ralraRexTabControl1.Location = new Point(0, 0);
            ralraRexTabControl1.Name = "ralraRexTabControl1";
            ralraRexTabControl1.SelectedIndex = 0;
            ralraRexTabControl1.Size = new Size(1008, 216);
            ralraRexTabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = Color.Transparent;
            tabPage1.Controls.Add(movementReasonSelector);
            tabPage1.Controls.Add(chkWatchRequest);
            tabPage1.Controls.Add(ucBaseDoc);
            tabPage1.Controls.Add(txtDocumentNumber);
            tabPage1.Controls.Add(ucRequest);
            tabPage1.Controls.Add(groupBoxContractorTo);
            tabPage1.Controls.Add(groupBox1);
            tabPage1.Controls.Add(dateCreated);
            tabPage1.Controls.Add(ralraRexLabel5);
            tabPage1.Controls.Add(ralraRexLabel1);
            tabPage1.Controls.Add(ralraRexLabel4);
            tabPage1.Controls.Add(label10);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new Size(1000, 190);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Документ";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // movementReasonSelector
            // 
            movementReasonSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            movementReasonSelector.ELikeTextOption = ELikeTextOption.None;
            movementReasonSelector.FocusAfterSelectEntity = true;
            movementReasonSelector.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            movementReasonSelector.Location = new Point(134, 130);
            movementReasonSelector.Name = "movementReasonSelector";
            movementReasonSelector.PluginMnemocode = "MOVEMENT_REASON";
            movementReasonSelector.ReadOnly = true;
            movementReasonSelector.SelectNextControlAfterSelectEntity = false;
            movementReasonSelector.Size = new Size(360, 20);
            movementReasonSelector.TabIndex = 5;
            movementReasonSelector.UseEnterToOpenPlugin = true;
            movementReasonSelector.UseSpaceToOpenPlugin = true;
            // 
            // chkWatchRequest
            // 
            chkWatchRequest.AutoSize = true;
            chkWatchRequest.CheckAlign = ContentAlignment.MiddleRight;
            chkWatchRequest.Location = new Point(6, 7);
            chkWatchRequest.Name = "chkWatchRequest";
            chkWatchRequest.Size = new Size(133, 17);
            chkWatchRequest.TabIndex = 0;
            chkWatchRequest.TabStop = false;
            chkWatchRequest.Text = "Отслеживать заявки";
            chkWatchRequest.UseVisualStyleBackColor = true;
            // 
            // ucBaseDoc
            // 
            ucBaseDoc.BackColor = SystemColors.Window;
            ucBaseDoc.ClearTextOnValidatingIfValueIsEmpty = true;
            ucBaseDoc.DocumentTypes = null;
            ucBaseDoc.ELikeTextOption = ELikeTextOption.None;
            ucBaseDoc.FocusAfterSelectEntity = true;
            ucBaseDoc.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            ucBaseDoc.Location = new Point(126, 104);
            ucBaseDoc.Name = "ucBaseDoc";
            ucBaseDoc.PluginMnemocode = null;
            ucBaseDoc.SelectNextControlAfterSelectEntity = false;
            ucBaseDoc.Size = new Size(368, 20);
            ucBaseDoc.TabIndex = 4;
            ucBaseDoc.UseEnterToOpenPlugin = true;
            ucBaseDoc.UseSpaceToOpenPlugin = true;
            ucBaseDoc.BeforePluginShow += ucBaseDoc_BeforePluginShow;
            ucBaseDoc.ValueChanged += ucBaseDoc_ValueChanged;
            // 
            // txtDocumentNumber
            // 
            txtDocumentNumber.BackColor = SystemColors.Window;
            txtDocumentNumber.Location = new Point(653, 5);
            txtDocumentNumber.Name = "txtDocumentNumber";
            txtDocumentNumber.ReadOnly = true;
            txtDocumentNumber.Size = new Size(193, 20);
            txtDocumentNumber.TabIndex = 2;
            // 
            // ucRequest
            // 
            ucRequest.BackColor = Color.Yellow;
            ucRequest.ClearTextOnValidatingIfValueIsEmpty = true;
            ucRequest.DocumentType = RequestDocumentType.Movement;
            ucRequest.ELikeTextOption = ELikeTextOption.None;
            ucRequest.FocusAfterSelectEntity = true;
            ucRequest.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            ucRequest.Location = new Point(145, 5);
            ucRequest.Name = "ucRequest";
            ucRequest.PluginMnemocode = "REQUEST";
            ucRequest.SelectNextControlAfterSelectEntity = false;
            ucRequest.Size = new Size(456, 20);
            ucRequest.TabIndex = 1;
            ucRequest.UseEnterToOpenPlugin = true;
            ucRequest.UseSpaceToOpenPlugin = true;
            ucRequest.RequestFilterNeeded += ucRequest_RequestFilterNeeded;
            ucRequest.ValueChanged += ucRequest_ValueChanged;
            // 
            // groupBoxContractorTo
            // 
            groupBoxContractorTo.Controls.Add(contractsSelector);
            groupBoxContractorTo.Controls.Add(label11);
            groupBoxContractorTo.Controls.Add(checkBoxReappraise);
            groupBoxContractorTo.Controls.Add(smartContractorStoreSelectTo);
            groupBoxContractorTo.Controls.Add(chkNewBarcode);
            groupBoxContractorTo.Controls.Add(mpsGosContract);
            groupBoxContractorTo.Controls.Add(lGK);
            groupBoxContractorTo.Location = new Point(504, 28);
            groupBoxContractorTo.Name = "groupBoxContractorTo";
            groupBoxContractorTo.Size = new Size(487, 159);
            groupBoxContractorTo.TabIndex = 7;
            groupBoxContractorTo.TabStop = false;
            groupBoxContractorTo.Text = "Кому";
            // 
            // contractsSelector
            // 
            contractsSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            contractsSelector.DocumentType = ContractsDocumentType.None;
            contractsSelector.ELikeTextOption = ELikeTextOption.None;
            contractsSelector.FocusAfterSelectEntity = true;
            contractsSelector.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            contractsSelector.Location = new Point(113, 95);
            contractsSelector.Margin = new System.Windows.Forms.Padding(4);
            contractsSelector.Name = "contractsSelector";
            contractsSelector.PluginMnemocode = "CONTRACTS";
            contractsSelector.SelectNextControlAfterSelectEntity = false;
            contractsSelector.Size = new Size(371, 20);
            contractsSelector.TabIndex = 13;
            contractsSelector.UseEnterToOpenPlugin = true;
            contractsSelector.UseSpaceToOpenPlugin = true;
            contractsSelector.BeforePluginShow += contractsSelector_BeforePluginShow;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(5, 98);
            label11.Name = "label11";
            label11.Size = new Size(106, 13);
            label11.TabIndex = 12;
            label11.Text = "Договор/Контракт:";
            // 
            // checkBoxReappraise
            // 
            checkBoxReappraise.CheckAlign = ContentAlignment.MiddleRight;
            checkBoxReappraise.Location = new Point(31, 138);
            checkBoxReappraise.Name = "checkBoxReappraise";
            checkBoxReappraise.Size = new Size(449, 16);
            checkBoxReappraise.TabIndex = 3;
            checkBoxReappraise.Text = "Переоценивать на складе приемки по установленной модели ценообразования";
            checkBoxReappraise.UseVisualStyleBackColor = true;
            // 
            // smartContractorStoreSelectTo
            // 
            smartContractorStoreSelectTo.ClosePlugin = false;
            smartContractorStoreSelectTo.ContractorId = null;
            smartContractorStoreSelectTo.Dock = DockStyle.Top;
            smartContractorStoreSelectTo.DocumentTypeId = 8;
            smartContractorStoreSelectTo.Location = new Point(3, 16);
            smartContractorStoreSelectTo.Margin = new System.Windows.Forms.Padding(0);
            smartContractorStoreSelectTo.Name = "smartContractorStoreSelectTo";
            smartContractorStoreSelectTo.NotContractorId = null;
            smartContractorStoreSelectTo.RelationName2CO = null;
            smartContractorStoreSelectTo.Size = new Size(481, 51);
            smartContractorStoreSelectTo.StoreTypeCheckMode = 2;
            smartContractorStoreSelectTo.TabIndex = 0;
            smartContractorStoreSelectTo.TabStop = false;
            smartContractorStoreSelectTo.UsingOnlyMyStores = false;
            smartContractorStoreSelectTo.BeforePluginShow += smartContractorStoreSelectTo_BeforePluginShow;
            smartContractorStoreSelectTo.ValueChanged += smartContractorStoreSelectTo_ValueChanged;
            // 
            // chkNewBarcode
            // 
            chkNewBarcode.CheckAlign = ContentAlignment.MiddleRight;
            chkNewBarcode.Checked = true;
            chkNewBarcode.CheckState = CheckState.Checked;
            chkNewBarcode.Location = new Point(293, 119);
            chkNewBarcode.Name = "chkNewBarcode";
            chkNewBarcode.Size = new Size(187, 17);
            chkNewBarcode.TabIndex = 2;
            chkNewBarcode.Text = "Формировать новый штрих код";
            chkNewBarcode.UseVisualStyleBackColor = true;
            // 
            // mpsGosContract
            // 
            mpsGosContract.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            mpsGosContract.BackColor = SystemColors.Window;
            mpsGosContract.ClearTextOnValidatingIfValueIsEmpty = true;
            mpsGosContract.ELikeTextOption = ELikeTextOption.None;
            mpsGosContract.FocusAfterSelectEntity = true;
            mpsGosContract.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            mpsGosContract.Location = new Point(48, 70);
            mpsGosContract.Name = "mpsGosContract";
            mpsGosContract.PluginMnemocode = "GOS_CONTRACT";
            mpsGosContract.SelectNextControlAfterSelectEntity = false;
            mpsGosContract.Size = new Size(436, 20);
            mpsGosContract.TabIndex = 1;
            mpsGosContract.UseEnterToOpenPlugin = true;
            mpsGosContract.UseSpaceToOpenPlugin = true;
            mpsGosContract.BeforePluginShow += mpsGosContract_BeforePluginShow;
            mpsGosContract.ValueChanged += mpsGosContract_ValueChanged;
            // 
            // lGK
            // 
            lGK.AutoSize = true;
            lGK.Location = new Point(23, 73);
            lGK.Name = "lGK";
            lGK.Size = new Size(23, 13);
            lGK.TabIndex = 11;
            lGK.Text = "ГК:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(smartContractorStoreSelectFrom);
            groupBox1.Location = new Point(9, 28);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(487, 72);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = "От кого";
            // 
            // smartContractorStoreSelectFrom
            // 
            smartContractorStoreSelectFrom.ClosePlugin = false;
            smartContractorStoreSelectFrom.ContractorId = null;
            smartContractorStoreSelectFrom.Dock = DockStyle.Fill;
            smartContractorStoreSelectFrom.DocumentTypeId = 8;
            smartContractorStoreSelectFrom.Location = new Point(3, 16);
            smartContractorStoreSelectFrom.Margin = new System.Windows.Forms.Padding(4);
            smartContractorStoreSelectFrom.Name = "smartContractorStoreSelectFrom";
            smartContractorStoreSelectFrom.NotContractorId = null;
            smartContractorStoreSelectFrom.RelationName2CO = null;
            smartContractorStoreSelectFrom.Size = new Size(481, 53);
            smartContractorStoreSelectFrom.StoreTypeCheckMode = 1;
            smartContractorStoreSelectFrom.TabIndex = 0;
            smartContractorStoreSelectFrom.TabStop = false;
            smartContractorStoreSelectFrom.UsingOnlyMyStores = false;
            smartContractorStoreSelectFrom.BeforePluginShow += smartContractorStoreSelectFrom_BeforePluginShow;
            smartContractorStoreSelectFrom.ValueChanged += smartContractorStoreSelectFrom_ValueChanged;
            // 
            // dateCreated
            // 
            dateCreated.BackColor = SystemColors.Window;
            dateCreated.Checked = true;
            dateCreated.DefaultDay = 31;
            dateCreated.DefaultMonth = 1;
            dateCreated.DefaultYear = 2008;
            dateCreated.ErrorColor = Color.Red;
            dateCreated.InsertKeyMode = InsertKeyMode.Overwrite;
            dateCreated.Location = new Point(889, 5);
            dateCreated.Mask = "00/00/0000";
            dateCreated.MaxDate = new DateTime(0L);
            dateCreated.MinDate = new DateTime(0L);
            dateCreated.Name = "dateCreated";
            dateCreated.NormalColor = SystemColors.Window;
            dateCreated.Size = new Size(96, 20);
            dateCreated.TabIndex = 3;
            dateCreated.TabStop = false;
            dateCreated.Text = "05072007";
            dateCreated.Value = new DateTime(2007, 7, 5, 0, 0, 0, 0);
            dateCreated.ValueChanged += dateCreated_ValueChanged;
            // 
            // ralraRexLabel5
            // 
            ralraRexLabel5.AutoSize = true;
            ralraRexLabel5.Location = new Point(852, 8);
            ralraRexLabel5.Name = "ralraRexLabel5";
            ralraRexLabel5.Size = new Size(36, 13);
            ralraRexLabel5.TabIndex = 4;
            ralraRexLabel5.Text = "Дата:";
            // 
            // ralraRexLabel1
            // 
            ralraRexLabel1.AutoSize = true;
            ralraRexLabel1.Location = new Point(607, 8);
            ralraRexLabel1.Name = "ralraRexLabel1";
            ralraRexLabel1.Size = new Size(44, 13);
            ralraRexLabel1.TabIndex = 2;
            ralraRexLabel1.Text = "Номер:";
            // 
            // ralraRexLabel4
            // 
            ralraRexLabel4.Location = new Point(8, 106);
            ralraRexLabel4.Name = "ralraRexLabel4";
            ralraRexLabel4.Size = new Size(120, 16);
            ralraRexLabel4.TabIndex = 8;
            ralraRexLabel4.Text = "Документ-основание:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(8, 133);
            label10.Name = "label10";
            label10.Size = new Size(127, 13);
            label10.TabIndex = 29;
            label10.Text = "Причина перемещения:";
            // 
            // tabPage2
            // 
            tabPage2.BackColor = Color.Transparent;
            tabPage2.Controls.Add(UserSelector);
            tabPage2.Controls.Add(label3);
            tabPage2.Controls.Add(claimTypeSelector);
            tabPage2.Controls.Add(label4);
            tabPage2.Controls.Add(ucPayer);
            tabPage2.Controls.Add(label2);
            tabPage2.Controls.Add(label1);
            tabPage2.Controls.Add(memComment);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new Size(1000, 190);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Дополнительно";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // UserSelector
            // 
            UserSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            UserSelector.ELikeTextOption = ELikeTextOption.None;
            UserSelector.FocusAfterSelectEntity = true;
            UserSelector.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            UserSelector.Location = new Point(97, 58);
            UserSelector.Name = "UserSelector";
            UserSelector.PluginMnemocode = "META_USER";
            UserSelector.SelectNextControlAfterSelectEntity = false;
            UserSelector.Size = new Size(322, 20);
            UserSelector.TabIndex = 5;
            UserSelector.UseEnterToOpenPlugin = true;
            UserSelector.UseSpaceToOpenPlugin = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(8, 61);
            label3.Name = "label3";
            label3.Size = new Size(89, 13);
            label3.TabIndex = 4;
            label3.Text = "Ответственный:";
            // 
            // claimTypeSelector
            // 
            claimTypeSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            claimTypeSelector.ELikeTextOption = ELikeTextOption.None;
            claimTypeSelector.FocusAfterSelectEntity = true;
            claimTypeSelector.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            claimTypeSelector.Location = new Point(97, 32);
            claimTypeSelector.Name = "claimTypeSelector";
            claimTypeSelector.PluginMnemocode = "CLAIM_TYPE";
            claimTypeSelector.ReadOnly = true;
            claimTypeSelector.SelectNextControlAfterSelectEntity = false;
            claimTypeSelector.Size = new Size(322, 20);
            claimTypeSelector.TabIndex = 3;
            claimTypeSelector.UseEnterToOpenPlugin = true;
            claimTypeSelector.UseSpaceToOpenPlugin = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(8, 35);
            label4.Name = "label4";
            label4.Size = new Size(85, 13);
            label4.TabIndex = 2;
            label4.Text = "Тип претензии:";
            // 
            // ucPayer
            // 
            ucPayer.BackColor = Color.Yellow;
            ucPayer.ContractDate = new DateTime(0L);
            ucPayer.ContractorName = "";
            ucPayer.ContractType = null;
            ucPayer.ELikeTextOption = ELikeTextOption.None;
            ucPayer.FocusAfterSelectEntity = true;
            ucPayer.IdContractor = 0L;
            ucPayer.IdContractorGroup = 0L;
            ucPayer.Location = new Point(97, 6);
            ucPayer.Name = "ucPayer";
            ucPayer.ReadOnly = true;
            ucPayer.Size = new Size(322, 20);
            ucPayer.TabIndex = 1;
            ucPayer.UseEnterToOpenPlugin = true;
            ucPayer.UseSpaceToOpenPlugin = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(8, 9);
            label2.Name = "label2";
            label2.Size = new Size(74, 13);
            label2.TabIndex = 0;
            label2.Text = "Плательщик:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(438, 9);
            label1.Name = "label1";
            label1.Size = new Size(73, 13);
            label1.TabIndex = 6;
            label1.Text = "Примечание:";
            // 
            // memComment
            // 
            memComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            memComment.BackColor = Color.White;
            memComment.DataMember = null;
            memComment.EnterMoveNextControl = false;
            memComment.Location = new Point(517, 6);
            memComment.Multiline = true;
            memComment.Name = "memComment";
            memComment.NumericOnly = false;
            memComment.Size = new Size(477, 117);
            memComment.TabIndex = 7;
            memComment.Value = "";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(groupBox3);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new System.Windows.Forms.Padding(3);
            tabPage3.Size = new Size(1000, 190);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Параметры";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(chkHLBestBefore3Month);
            groupBox3.Controls.Add(tisHLSettings);
            groupBox3.Location = new Point(8, 6);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(561, 58);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Подсветка строк";
            // 
            // chkHLBestBefore3Month
            // 
            chkHLBestBefore3Month.AutoSize = true;
            chkHLBestBefore3Month.Location = new Point(6, 19);
            chkHLBestBefore3Month.Name = "chkHLBestBefore3Month";
            chkHLBestBefore3Month.Size = new Size(319, 17);
            chkHLBestBefore3Month.TabIndex = 0;
            chkHLBestBefore3Month.Text = "Срок годности товара истечет менее чем через 3 месяца";
            chkHLBestBefore3Month.UseVisualStyleBackColor = true;
            chkHLBestBefore3Month.CheckedChanged += chkHLBestBefore3Month_CheckedChanged;
            // 
            // tisHLSettings
            // 
            tisHLSettings.BorderStyle = BorderStyle.FixedSingle;
            tisHLSettings.Location = new Point(391, 14);
            tisHLSettings.Name = "tisHLSettings";
            tisHLSettings.Size = new Size(164, 31);
            tisHLSettings.TabIndex = 1;
            tisHLSettings.SettingsChanged += tisHLSettings_SettingsChanged;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(tbBuyerPhone);
            tabPage4.Controls.Add(tbBuyerFio);
            tabPage4.Controls.Add(tbOrderNumber);
            tabPage4.Controls.Add(label15);
            tabPage4.Controls.Add(label14);
            tabPage4.Controls.Add(label13);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(1000, 190);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Внешний заказ";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // tbBuyerPhone
            // 
            tbBuyerPhone.BackColor = Color.Yellow;
            tbBuyerPhone.DataMember = null;
            tbBuyerPhone.EnterMoveNextControl = true;
            tbBuyerPhone.Location = new Point(165, 70);
            tbBuyerPhone.MaxLength = 40;
            tbBuyerPhone.Name = "tbBuyerPhone";
            tbBuyerPhone.NumericOnly = false;
            tbBuyerPhone.Size = new Size(186, 20);
            tbBuyerPhone.TabIndex = 8;
            tbBuyerPhone.Value = "";
            // 
            // tbBuyerFio
            // 
            tbBuyerFio.BackColor = SystemColors.Window;
            tbBuyerFio.DataMember = null;
            tbBuyerFio.EnterMoveNextControl = true;
            tbBuyerFio.Location = new Point(165, 41);
            tbBuyerFio.MaxLength = 40;
            tbBuyerFio.Name = "tbBuyerFio";
            tbBuyerFio.NumericOnly = false;
            tbBuyerFio.Size = new Size(401, 20);
            tbBuyerFio.TabIndex = 9;
            tbBuyerFio.Value = "";
            // 
            // tbOrderNumber
            // 
            tbOrderNumber.BackColor = SystemColors.Window;
            tbOrderNumber.DataMember = null;
            tbOrderNumber.EnterMoveNextControl = true;
            tbOrderNumber.Location = new Point(165, 12);
            tbOrderNumber.MaxLength = 40;
            tbOrderNumber.Name = "tbOrderNumber";
            tbOrderNumber.NumericOnly = false;
            tbOrderNumber.Size = new Size(186, 20);
            tbOrderNumber.TabIndex = 10;
            tbOrderNumber.Value = "";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(43, 73);
            label15.Name = "label15";
            label15.Size = new Size(116, 13);
            label15.TabIndex = 5;
            label15.Text = "Телефон покупателя:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(65, 44);
            label14.Name = "label14";
            label14.Size = new Size(94, 13);
            label14.TabIndex = 6;
            label14.Text = "Фио покупателя:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(76, 15);
            label13.Name = "label13";
            label13.Size = new Size(83, 13);
            label13.TabIndex = 7;
            label13.Text = "Номер заказа:";
            // 
            // searchPanel
            // 
            searchPanel.Dock = DockStyle.Top;
            searchPanel.DocumentId = null;
            searchPanel.ExcludeGoodsNotForSale = false;
            searchPanel.IdTable = null;
            searchPanel.IsScanned = false;
            searchPanel.KizEnabled = true;
            searchPanel.KizPresenter = null;
            searchPanel.KizSpecialValidation = false;
            searchPanel.Location = new Point(0, 216);
            searchPanel.Margin = new System.Windows.Forms.Padding(4);
            searchPanel.MaximumSize = new Size(0, 26);
            searchPanel.MinimumSize = new Size(400, 26);
            searchPanel.Name = "searchPanel";
            searchPanel.NoCheckLotRemains = false;
            searchPanel.SearchPlugin = SearchPlugin.Stock;
            searchPanel.ShowNotFound = true;
            searchPanel.Size = new Size(1008, 26);
            searchPanel.TabIndex = 1;
            // 
            // panelBottom
            // 
            panelBottom.Controls.Add(ralraRexGroupControl4);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(0, 467);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(1008, 73);
            panelBottom.TabIndex = 3;
            // 
            // ralraRexGroupControl4
            // 
            ralraRexGroupControl4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ralraRexGroupControl4.Appearance.BackColor = SystemColors.Control;
            ralraRexGroupControl4.Appearance.Options.UseBackColor = true;
            ralraRexGroupControl4.Controls.Add(txtSumSale);
            ralraRexGroupControl4.Controls.Add(txtSumVat);
            ralraRexGroupControl4.Controls.Add(tbSumVatSal);
            ralraRexGroupControl4.Controls.Add(tbSumVatSup);
            ralraRexGroupControl4.Controls.Add(tbSumSal);
            ralraRexGroupControl4.Controls.Add(txtSumSupplier);
            ralraRexGroupControl4.Controls.Add(label8);
            ralraRexGroupControl4.Controls.Add(label9);
            ralraRexGroupControl4.Controls.Add(labelTotal);
            ralraRexGroupControl4.Controls.Add(label6);
            ralraRexGroupControl4.Controls.Add(label7);
            ralraRexGroupControl4.Controls.Add(label5);
            ralraRexGroupControl4.Location = new Point(219, 0);
            ralraRexGroupControl4.LookAndFeel.Style = LookAndFeelStyle.Style3D;
            ralraRexGroupControl4.LookAndFeel.UseDefaultLookAndFeel = false;
            ralraRexGroupControl4.LookAndFeel.UseWindowsXPTheme = true;
            ralraRexGroupControl4.Name = "ralraRexGroupControl4";
            ralraRexGroupControl4.Size = new Size(690, 73);
            ralraRexGroupControl4.TabIndex = 0;
            ralraRexGroupControl4.Text = "Суммы по документу";
            // 
            // txtSumSale
            // 
            txtSumSale.BorderStyle = BorderStyle.FixedSingle;
            txtSumSale.Location = new Point(568, 46);
            txtSumSale.Name = "txtSumSale";
            txtSumSale.ReadOnly = true;
            txtSumSale.Size = new Size(111, 21);
            txtSumSale.TabIndex = 11;
            txtSumSale.TabStop = false;
            // 
            // txtSumVat
            // 
            txtSumVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtSumVat.BorderStyle = BorderStyle.FixedSingle;
            txtSumVat.Location = new Point(568, 19);
            txtSumVat.Name = "txtSumVat";
            txtSumVat.ReadOnly = true;
            txtSumVat.Size = new Size(111, 21);
            txtSumVat.TabIndex = 5;
            txtSumVat.TabStop = false;
            // 
            // tbSumVatSal
            // 
            tbSumVatSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumVatSal.BorderStyle = BorderStyle.FixedSingle;
            tbSumVatSal.Location = new Point(361, 46);
            tbSumVatSal.Name = "tbSumVatSal";
            tbSumVatSal.ReadOnly = true;
            tbSumVatSal.Size = new Size(111, 21);
            tbSumVatSal.TabIndex = 9;
            tbSumVatSal.TabStop = false;
            // 
            // tbSumVatSup
            // 
            tbSumVatSup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumVatSup.BorderStyle = BorderStyle.FixedSingle;
            tbSumVatSup.Location = new Point(361, 19);
            tbSumVatSup.Name = "tbSumVatSup";
            tbSumVatSup.ReadOnly = true;
            tbSumVatSup.Size = new Size(111, 21);
            tbSumVatSup.TabIndex = 3;
            tbSumVatSup.TabStop = false;
            // 
            // tbSumSal
            // 
            tbSumSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumSal.BorderStyle = BorderStyle.FixedSingle;
            tbSumSal.Location = new Point(130, 46);
            tbSumSal.Name = "tbSumSal";
            tbSumSal.ReadOnly = true;
            tbSumSal.Size = new Size(111, 21);
            tbSumSal.TabIndex = 7;
            tbSumSal.TabStop = false;
            // 
            // txtSumSupplier
            // 
            txtSumSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtSumSupplier.BorderStyle = BorderStyle.FixedSingle;
            txtSumSupplier.Location = new Point(130, 19);
            txtSumSupplier.Name = "txtSumSupplier";
            txtSumSupplier.ReadOnly = true;
            txtSumSupplier.Size = new Size(111, 21);
            txtSumSupplier.TabIndex = 1;
            txtSumSupplier.TabStop = false;
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label8.AutoSize = true;
            label8.FlatStyle = FlatStyle.System;
            label8.Location = new Point(20, 23);
            label8.Name = "label8";
            label8.Size = new Size(107, 13);
            label8.TabIndex = 0;
            label8.Text = "Сумма пост. б/НДС:";
            // 
            // label9
            // 
            label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label9.AutoSize = true;
            label9.FlatStyle = FlatStyle.System;
            label9.Location = new Point(496, 48);
            label9.Name = "label9";
            label9.Size = new Size(72, 13);
            label9.TabIndex = 10;
            label9.Text = "Сумма розн.:";
            // 
            // labelTotal
            // 
            labelTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelTotal.AutoSize = true;
            labelTotal.FlatStyle = FlatStyle.System;
            labelTotal.Location = new Point(496, 23);
            labelTotal.Name = "labelTotal";
            labelTotal.Size = new Size(72, 13);
            labelTotal.TabIndex = 4;
            labelTotal.Text = "Сумма пост.:";
            // 
            // label6
            // 
            label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label6.AutoSize = true;
            label6.FlatStyle = FlatStyle.System;
            label6.Location = new Point(264, 48);
            label6.Name = "label6";
            label6.Size = new Size(97, 13);
            label6.TabIndex = 8;
            label6.Text = "Сумма НДС розн.:";
            // 
            // label7
            // 
            label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label7.AutoSize = true;
            label7.FlatStyle = FlatStyle.System;
            label7.Location = new Point(264, 23);
            label7.Name = "label7";
            label7.Size = new Size(97, 13);
            label7.TabIndex = 2;
            label7.Text = "Сумма НДС пост.:";
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label5.AutoSize = true;
            label5.FlatStyle = FlatStyle.System;
            label5.Location = new Point(20, 48);
            label5.Name = "label5";
            label5.Size = new Size(107, 13);
            label5.TabIndex = 6;
            label5.Text = "Сумма розн. б/НДС:";
            // 
            // buttonPrint
            // 
            buttonPrint.ActionsMnemocode = "PRINT";
            buttonPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonPrint.BackColor = SystemColors.Control;
            buttonPrint.Cursor = Cursors.Default;
            buttonPrint.ForeColor = SystemColors.ControlText;
            buttonPrint.Location = new Point(527, 4);
            buttonPrint.Mnemocode = "Movement";
            buttonPrint.Name = "buttonPrint";
            buttonPrint.Size = new Size(84, 21);
            buttonPrint.TabIndex = 1;
            buttonPrint.TabStop = false;
            buttonPrint.Text = "Печать";
            buttonPrint.UseVisualStyleBackColor = true;
            // 
            // actionStrip
            // 
            actionStrip.Items.AddRange(new ToolStripItem[] { получитьToolStripMenuItem, добавитьИзТСДфайлаToolStripMenuItem, tsmiRemainsByStore, добавитьФальсификатыToolStripMenuItem });
            actionStrip.Name = "actionStrip";
            actionStrip.Size = new Size(213, 92);
            // 
            // получитьToolStripMenuItem
            // 
            получитьToolStripMenuItem.Name = "получитьToolStripMenuItem";
            получитьToolStripMenuItem.Size = new Size(212, 22);
            получитьToolStripMenuItem.Text = "Добавить из ТСД";
            получитьToolStripMenuItem.Click += OnAddFromPDA;
            // 
            // добавитьИзТСДфайлаToolStripMenuItem
            // 
            добавитьИзТСДфайлаToolStripMenuItem.Name = "добавитьИзТСДфайлаToolStripMenuItem";
            добавитьИзТСДфайлаToolStripMenuItem.Size = new Size(212, 22);
            добавитьИзТСДфайлаToolStripMenuItem.Text = "Добавить из ТСД(файла)";
            добавитьИзТСДфайлаToolStripMenuItem.Click += OnAddFromPDAFile;
            // 
            // tsmiRemainsByStore
            // 
            tsmiRemainsByStore.Name = "tsmiRemainsByStore";
            tsmiRemainsByStore.Size = new Size(212, 22);
            tsmiRemainsByStore.Text = "Все остатки со склада";
            tsmiRemainsByStore.Click += OnAddFromStore;
            // 
            // добавитьФальсификатыToolStripMenuItem
            // 
            добавитьФальсификатыToolStripMenuItem.Name = "добавитьФальсификатыToolStripMenuItem";
            добавитьФальсификатыToolStripMenuItem.Size = new Size(212, 22);
            добавитьФальсификатыToolStripMenuItem.Text = "Добавить фальсификаты";
            добавитьФальсификатыToolStripMenuItem.Click += OnAddDefect;
            // 
            // tecItems
            // 
            tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.DoNotUseCustomRowHeader = false;
            tecItems.Location = new Point(0, 242);
            tecItems.Margin = new System.Windows.Forms.Padding(4);
            tecItems.Mnemocode = "MOVEMENT_ITEM";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new Size(1008, 196);
            tecItems.SupportsSorting = true;
            tecItems.TabIndex = 2;
            // 
            // buttonActions
            // 
            buttonActions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonActions.Location = new Point(443, 4);
            buttonActions.Name = "buttonActions";
            buttonActions.Size = new Size(84, 21);
            buttonActions.TabIndex = 0;
            buttonActions.Text = "Действия";
            buttonActions.UseVisualStyleBackColor = true;
            buttonActions.Click += buttonActions_Click;
            // 
            // MovementForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1008, 540);
            Controls.Add(tecItems);
            Controls.Add(panelBottom);
            Controls.Add(searchPanel);
            Controls.Add(ralraRexTabControl1);
            Margin = new System.Windows.Forms.Padding(4);
            MinimumSize = new Size(1024, 420);
            Name = "MovementForm";
            Text = "MovementForm";
            FormClosed += MovementForm_FormClosed;
            Load += MovementForm_Load;
            Controls.SetChildIndex(ralraRexTabControl1, 0);
            Controls.SetChildIndex(searchPanel, 0);
            Controls.SetChildIndex(panelBottom, 0);
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(tecItems, 0);
            pBottom.ResumeLayout(false);
            ralraRexTabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            groupBoxContractorTo.ResumeLayout(false);
            groupBoxContractorTo.PerformLayout();
            groupBox1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            tabPage3.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            panelBottom.ResumeLayout(false);
            ((ISupportInitialize)ralraRexGroupControl4).EndInit();
            ralraRexGroupControl4.ResumeLayout(false);
            ralraRexGroupControl4.PerformLayout();
            actionStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
