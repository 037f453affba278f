/*
 * Edits one interfirm moving document: a source store, a target store or contractor, a date, an
 * optional base document or movement request, authorization details and a grid of lot lines with
 * totals. Handlers first write a change into EditObject and then call RefreshForm with the kind of
 * change. RefreshForm pushes that value back into the controls, recalculates the totals and
 * updates the enabled state. The Set* helpers detach their own ValueChanged handler while they
 * load a value, so a programmatic load does not fire the user-change logic again. Lines come from
 * the search panel, a base document, a movement request or a PDA, and every route ends in
 * AddItems. Object2Control and Control2Object move the whole header between the object and the
 * controls, and the row-highlight settings are read from the registry on load and saved on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.Client.Core.Store;
using ralraRex.Client.Core.TCD;
using ralraRex.Client.Core.TCD_Gardelia;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.StockFilter;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.TabOrder;
using ralraRex.Server.Core.LgotaMovings;
using Point = System.Drawing.Point;

namespace ralraRex.InterfirmMoving.Client
{
    public partial class InterfirmMovingForm : BaseForm, IBaseFormMethods, IKizView<INTERFIRM_MOVING_ITEM>
    {
	    /// <summary>
	    /// Read once in the constructor from system options. StoreRequired picks the first or the
	    /// second of these, depending on whether the current source store is a lgota store.
	    /// </summary>
	    private readonly bool _retailStoreRequired;
	    private readonly bool _lgotaStoreRequired;
	    private readonly bool _lgotaAutoFillStore;
	    /// <summary>
	    /// Recomputed by SetStoreFrom from the source main store. Changing it switches
	    /// StoreRequired, and with it whether the target side is a store selector or a contractor
	    /// selector.
	    /// </summary>
	    private bool _isLgotaStore;
	    /// <summary>
	    /// Set at the end of Object2Control. When true, SetControlsState treats the document as
	    /// read-only and MovementRequestState keeps the item-adding controls disabled.
	    /// </summary>
	    private bool _isEshop;
	    /// <summary>
	    /// The style ModifyCellStyle applies to highlighted rows. It is TextItem.Empty while
	    /// highlighting by best-before is switched off.
	    /// </summary>
	    private TextItem _currentHighlightTextItem = TextItem.Empty;
	    /// <summary>
	    /// Highlight styles keyed by mnemocode. The code here only reads and writes the
	    /// "BestBefore3Month" key. The dictionary is filled by LoadHighlighting and written back by
	    /// SaveHighlighting.
	    /// </summary>
	    private readonly Dictionary<string, TextItem> _highlightItems = new Dictionary<string, TextItem>();
	    /// <summary>
	    /// These three menu items are created in InterfirmMovingForm_Load. UpdateContextMenuState
	    /// dereferences them, so it relies on Load having run first.
	    /// </summary>
	    private ToolStripMenuItem _tsmiAdd;
	    private ToolStripMenuItem _tsmiDel;
	    private ToolStripMenuItem _tsmiEdit;
	    /// <summary>
	    /// Works through this form's IKizView members. Its QuantityChanged event refreshes the
	    /// current row and the totals.
	    /// </summary>
	    private readonly KizController<INTERFIRM_MOVING_ITEM> _kizController;

	    /// <summary>
	    /// Order matters here. The system options are read before SetStoreVisible because
	    /// StoreRequired depends on them, and _isLgotaStore is still false at this point, so the
	    /// retail option alone decides the initial layout.
	    /// </summary>
	    public InterfirmMovingForm()
        {
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.LicensedPharmacyGardelia);
            InitializeComponent();
	        _kizController = new KizController<INTERFIRM_MOVING_ITEM>(this);
	        _kizController.QuantityChanged += _kizController_QuantityChanged;

            // Limits the base-document picker to these five document kinds. Only SupplyContract
            // gets special handling in GetItemsFromBaseDoc and in the stock filter.
            baseDocumentSelect.DocumentTypes = new[] { BaseDocumentType.Invoice, BaseDocumentType.InvoiceFact, BaseDocumentType.TorgProposal, BaseDocumentType.Production, BaseDocumentType.SupplyContract };

			_retailStoreRequired = ClientConfig.GetSysOption("INTERFIRM_MOVING_STORE_REQUIRED").VALUE == "1";
			_lgotaStoreRequired = ClientConfig.GetSysOption("LGOTA_INTERFIRM_MOVING_STORE_REQUIRED").VALUE == "1";
			_lgotaAutoFillStore = ClientConfig.GetSysOption("LGOTA_AUTO_FILL_INTERFIRM_MOVING_STORE").VALUE == "1";
            // With _isLgotaStore still false, this shows the target store selector only when
            // INTERFIRM_MOVING_STORE_REQUIRED is "1". SetStoreFrom repeats the call once the
            // source store is known.
            SetStoreVisible();

            transitStoreSelectorFrom.StoreContractorMain.ValueChanged += OnStoreFromChanged;
            transitStoreSelectorTo.StoreContractorMain.ValueChanged += OnStoreToChanged;

            transitStoreSelectorTo.StoreContractorMain.BeforePluginShow += ToStoreContractorMain_BeforePluginShow;

            tecItems.DataGridView.CellMouseDoubleClick += DataGridView_CellMouseDoubleClick;
            tecItems.DataGridView.CellFormatting += DataGridView_CellFormatting;

            transitStoreSelectorFrom.StoreContractorMain.BeforePluginShow += FromStoreContractorMain_BeforePluginShow;

            // Tells the search panel which document table it is adding lines to.
            searchPanel.IdTable = (long)DocType.InterfirmMovingItem;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
	    }

	    /// <summary>
	    /// Uses ItemChanged, so only the current binding row is reset before the totals are
	    /// recomputed.
	    /// </summary>
	    private void _kizController_QuantityChanged(object sender, EventArgs e)
	    {
		    RefreshForm(DocumentChangedType.ItemChanged);
	    }

        public string DocumentType { get { return "Перемещение между подразделениями"; } }

        /// <summary>
        /// Casts the base controller. Any other controller type would throw InvalidCastException on
        /// first use.
        /// </summary>
        private InterfirmMovingController Controller { get { return (InterfirmMovingController)_controller; } }

		/// <summary>
		/// For example, when the source store is a lgota store,
		/// LGOTA_INTERFIRM_MOVING_STORE_REQUIRED decides; otherwise INTERFIRM_MOVING_STORE_REQUIRED
		/// decides.
		/// </summary>
		private bool StoreRequired
		{
			get	{ return _isLgotaStore ? _lgotaStoreRequired : _retailStoreRequired; }
		}

		/// <summary>
		/// Exactly one of the two target inputs is visible: the transit store selector when a store
		/// is required, otherwise the contractor label and selector.
		/// </summary>
		private void SetStoreVisible()
		{
			transitStoreSelectorTo.Visible = StoreRequired;
			lblContractorTo.Visible = !StoreRequired;
			ContractorSelector.Visible = !StoreRequired;
		}

        /// <summary>
        /// Each value selects one branch of RefreshForm. Any value without a branch makes
        /// RefreshForm throw.
        /// </summary>
        private enum DocumentChangedType
        {
            StoreFromChanged,
            BaseDocChanged,
            ItemsAdded,
            ItemsDeleted,
            ItemChanged,
            DateChanged,
	        MovementRequestChanged,
		}

        #region Form Members

        readonly bool isGardelia = false;

        #endregion

        #region Private Methods

        /// <summary>
        /// The caller must already have written the new value into EditObject. RefreshForm only
        /// mirrors it into the controls and recalculates totals. ItemsAdded and ItemsDeleted reset
        /// the whole binding, while ItemChanged resets only the current row. Every branch ends with
        /// a grid repaint, so CellFormatting reapplies the weight styles and the best-before
        /// highlighting.
        /// </summary>
        private void RefreshForm(DocumentChangedType changed)
        {
            var im = (INTERFIRM_MOVING)EditObject;
            switch (changed)
            {
                case DocumentChangedType.StoreFromChanged:
                    SetStoreFrom(im.ID_STORE_FROM_MAIN, im.ID_STORE_FROM_TRANSIT);
                    break;
                case DocumentChangedType.BaseDocChanged:
                    SetBaseDoc(im.ID_BASE_DOC, im.BASE_DOC_TEXT);
                    break;
                case DocumentChangedType.ItemsAdded:
                    tecItems.BindingSource.ResetBindings(false);
                    CalculateSummary();
                    SetControlsState();
                    UpdateContextMenuState();
                    break;
                case DocumentChangedType.ItemsDeleted:
                    tecItems.BindingSource.ResetBindings(false);
                    CalculateSummary();
                    SetControlsState();
                    UpdateContextMenuState();
                    break;
                case DocumentChangedType.ItemChanged:
                    tecItems.BindingSource.ResetCurrentItem();
                    CalculateSummary();
                    break;
                case DocumentChangedType.DateChanged:
                    SetDate(im.DATE);
                    break;
				case DocumentChangedType.MovementRequestChanged:
					SetMovementRequest(im.ID_MOVEMENT_REQUEST_GLOBAL);
					MovementRequestState();
					break;
                default:
                    throw new ArgumentOutOfRangeException("changed");
            }
            tecItems.DataGridView.Refresh();
        }

	    /// <summary>
	    /// Detaching first keeps this load from triggering MovementRequestChanged, which would
	    /// clear and reload all lines. The handler is attached here rather than in the designer, so
	    /// it only becomes live after the first Object2Control. Removing a handler that is not
	    /// attached does nothing.
	    /// </summary>
	    private void SetMovementRequest(Guid idMovementRequestGlobal)
	    {
		    mpsMovementRequest.ValueChanged -= MovementRequestChanged;
		    mpsMovementRequest.Guid = idMovementRequestGlobal;
		    mpsMovementRequest.ValueChanged += MovementRequestChanged;
	    }

	    private void SetBaseDoc(Guid idBaseDoc, string baseDocText)
	    {
		    baseDocumentSelect.ValueChanged -= baseDocumentSelect_ValueChanged;
		    // The value is wrapped with id 0 and an empty code, carrying only the Guid and display
		    // text. With the handler detached, no items are loaded from it.
		    baseDocumentSelect.SetValue(new DataRowItem(0, idBaseDoc, string.Empty, baseDocText));
		    baseDocumentSelect.ValueChanged += baseDocumentSelect_ValueChanged;
	    }

	    /// <summary>
	    /// Same detach-set-reattach pattern as above, so setting the value does not write it back
	    /// to the object and refresh again.
	    /// </summary>
	    private void SetDate(DateTime date)
	    {
		    dateControlDocDate.ValueChanged -= dateControlDocDate_ValueChanged;
		    dateControlDocDate.Value = date;
		    dateControlDocDate.ValueChanged += dateControlDocDate_ValueChanged;
	    }

	    /// <summary>
	    /// _isLgotaStore and the target layout are recomputed first, because the new source store
	    /// may switch which system option governs StoreRequired. The transit selector is only
	    /// loaded for an id above zero. When 0 is passed, ID_STORE_FROM_TRANSIT takes whatever
	    /// store the transit selector then shows, or 0 if it shows none.
	    /// </summary>
	    private void SetStoreFrom(long idStoreFromMain, long idStoreFromTransit)
	    {
		    _isLgotaStore = Controller.IsLgotaStore(idStoreFromMain);
		    SetStoreVisible();
		    var im = (INTERFIRM_MOVING) EditObject;
		    transitStoreSelectorFrom.StoreContractorMain.ValueChanged -= OnStoreFromChanged;
		    transitStoreSelectorFrom.StoreContractorMain.LoadByStoreId(idStoreFromMain);
		    if (idStoreFromTransit > 0)
		    {
			    transitStoreSelectorFrom.StoreContractorTransit.LoadByStoreId(idStoreFromTransit);
		    }
		    im.ID_STORE_FROM_TRANSIT = transitStoreSelectorFrom.StoreContractorTransit.Store == null
				    ? 0
				    : transitStoreSelectorFrom.StoreContractorTransit.Store.Id;
		    transitStoreSelectorFrom.StoreContractorMain.ValueChanged += OnStoreFromChanged;
	    }

	    /// <summary>
	    /// Writes 0 for any side that has no store selected. The RefreshForm call reloads the
	    /// selector through SetStoreFrom with this handler detached, so it does not recurse. The
	    /// target side is then re-run because its relation name and the lgota auto-fill both depend
	    /// on the source store.
	    /// </summary>
	    private void OnStoreFromChanged(object sender, EventArgs e)
        {
            INTERFIRM_MOVING im = (INTERFIRM_MOVING)EditObject;
            im.ID_STORE_FROM_MAIN = transitStoreSelectorFrom.StoreContractorMain.Store == null ? 0 : transitStoreSelectorFrom.StoreContractorMain.Store.Id;
            im.ID_STORE_FROM_TRANSIT = transitStoreSelectorFrom.StoreContractorTransit.Store == null ? 0 : transitStoreSelectorFrom.StoreContractorTransit.Store.Id;
            RefreshForm(DocumentChangedType.StoreFromChanged);

	        OnStoreToChanged(this, e);
        }

	    /// <summary>
	    /// Copies the target ids into the document (0 when empty) and refreshes the relation name.
	    /// Store auto-fill only runs for a lgota source with both lgota options on and a non-zero
	    /// transit contractor; for example, a null or 0 contractor skips it.
	    /// </summary>
	    private void OnStoreToChanged(object sender, EventArgs e)
		{
			var im = (INTERFIRM_MOVING) EditObject;
			im.ID_STORE_TO_MAIN = transitStoreSelectorTo.StoreContractorMain.Store == null ? 0 : transitStoreSelectorTo.StoreContractorMain.Store.Id;
			im.ID_STORE_TO_TRANSIT = transitStoreSelectorTo.StoreContractorTransit.Store == null ? 0 : transitStoreSelectorTo.StoreContractorTransit.Store.Id;
			SetTransitStoreToRelationName2CO();

			var contractorId = transitStoreSelectorTo.StoreContractorTransit.ContractorId;
			if (StoreRequired && _isLgotaStore && _lgotaAutoFillStore && contractorId.HasValue && contractorId.Value != 0)
	        {
		        // Candidate target stores come from the controller for the document's lots and the
		        // chosen contractor. The first one whose lgota movement warning is empty or
		        // whitespace is taken. FirstOrDefault gives 0 when none qualifies, and that is the
		        // error branch below.
		        var storeIds = Controller.GetStoresToByLots(im.Items, contractorId.Value, im.ID_STORE_FROM_MAIN);
		        var id = storeIds.FirstOrDefault(storeId => string.IsNullOrWhiteSpace(new LgotaMovingsValidationFactory().CreateWarning(im.ID_STORE_FROM_MAIN, storeId).Message));
		        // Detached so that Clear and LoadByStoreId do not re-enter this method. As a
		        // result, the object's target ids are not updated by the auto-filled store;
		        // Control2Object reads them from the selector later, which it does because this
		        // path requires StoreRequired.
		        transitStoreSelectorTo.StoreContractorMain.ValueChanged -= OnStoreToChanged;
		        if (id == 0)
		        {
			       MessageBox.Show("Для выбранного контрагента не удалось подобрать льготный склад, привязанный к целевой программе госконтракта партии и удовлетворяющий условиям системной константы \"Льгота: Контроль перемещений\"",
				                       "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
					   transitStoreSelectorTo.Clear();
		        }
				else
				{
					transitStoreSelectorTo.StoreContractorMain.LoadByStoreId(id);
				}
				transitStoreSelectorTo.StoreContractorMain.ValueChanged += OnStoreToChanged;
			}

			
		}

	    /// <summary>
	    /// Loads the source main store's contractor and copies its RELATION_NAME_2_CO onto the
	    /// target selector. If Load yields nothing castable to CONTRACTOR, the target keeps its
	    /// previous value.
	    /// </summary>
	    private void SetTransitStoreToRelationName2CO()
        {
            CONTRACTOR c = new CONTRACTOR_BL().Load(transitStoreSelectorFrom.StoreContractorMain.Contractor.Id) as CONTRACTOR;
            if (c != null)
            {
                transitStoreSelectorTo.StoreContractorMain.RelationName2CO = c.RELATION_NAME_2_CO;
            }
        }

        #endregion

        #region Grid Methods

        /// <summary>
        /// Goes through the same path as the F2 menu item. EditItem opens in browse mode, so this
        /// also works on a read-only document.
        /// </summary>
        private void DataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            OnEditItem(_tsmiEdit, EventArgs.Empty);
        }

        void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var im = (INTERFIRM_MOVING)EditObject;
            // While the binding is being rebuilt, the grid row count can differ from the item
            // list, and e.RowIndex would then point at the wrong item or out of range. Formatting
            // is skipped until the two agree.
            if (im.Items.Count != tecItems.DataGridView.Rows.Count)
            {
                return;
            }

            var item = im.Items[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("MAX_ALLOWED_QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_RES", item.IS_WEIGHT, sender, e);

	        // Weight formatting always applies, but best-before highlighting is only drawn on
	        // editable documents.
	        if (!CanModify)
	        {
		        return;
	        }

			ModifyCellStyle(item, e.CellStyle);
		}

        /// <summary>
        /// Each line is recalculated before it is summed, so the totals never use stale line sums.
        /// For example, quantity 2, supplier price 50 and supplier VAT 5 per unit give SUM_SUPPLIER
        /// 100 and SVAT 10, and the "without VAT" box shows 100 - 10 = 90. The totals are also
        /// written into the document header.
        /// </summary>
        void CalculateSummary()
        {
            var im = EditObject as INTERFIRM_MOVING;
            if (im == null) return;
            decimal sumSup = 0;
            decimal sumSupVat = 0;
            decimal sumSal = 0;
            decimal sumSalVat = 0;
            foreach (var item in im.Items)
            {
                RecalcItemSum(item);
                sumSup += item.SUM_SUPPLIER;
                sumSupVat += item.SVAT_SUPPLIER;
                sumSal += item.SUM_RETAIL;
                sumSalVat += item.VAT_RETAIL;
            }
            im.SUM_SUPPLIER = sumSup;
            im.SVAT_SUPPLIER = sumSupVat;
            im.SUM_RETAIL = sumSal;
            im.SVAT_RETAIL = sumSalVat;
            tbSumSupWoVat.Text = (sumSup - sumSupVat).ToString("c");
            tbSumVatSup.Text = sumSupVat.ToString("c");
            tbSumSupVat.Text = sumSup.ToString("c");
            tbSumVatSal.Text = sumSalVat.ToString("c");
            tbSumSalVat.Text = sumSal.ToString("c");
        }

        #endregion

        #region ralraRexSearchPanel Methods

        /// <summary>
        /// Ignored on read-only documents. noItemsInDoc is captured before adding: when the
        /// document was empty and lines were added, the source store is taken from the first new
        /// line, with the transit store reset to 0.
        /// </summary>
        void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            List<INTERFIRM_MOVING_ITEM> items = GetItems(e.Lots);
            if (items == null)
                return;

            var im = (INTERFIRM_MOVING)EditObject;
            var noItemsInDoc = im.Items.Count == 0;
            var addItemsResult = AddItems(items, e);
            if (addItemsResult && noItemsInDoc)
            {
                im.ID_STORE_FROM_MAIN = items[0].ID_STORE_FROM;
                im.ID_STORE_FROM_TRANSIT = 0;
                RefreshForm(DocumentChangedType.StoreFromChanged);
            }
            // Lines picked by hand no longer come from the base document, so its text is cleared.
            if (addItemsResult)
            {
                ClearBaseDoc();
            }

			// The KIZ quantity is increased whatever AddItems returned.
			_kizController.IncreaseInQuantity(e.Kiz);
		}

        /// <summary>
        /// Loads one moving line per selected lot through the business layer, with sums already
        /// computed. Order follows the input, and an empty input gives an empty list.
        /// </summary>
        List<INTERFIRM_MOVING_ITEM> GetItems(List<DataRowItem> lots)
        {
            List<INTERFIRM_MOVING_ITEM> res = new List<INTERFIRM_MOVING_ITEM>();
            var biz = new INTERFIRM_MOVING_BL();
            foreach (var lot in lots)
            {
                var itm = biz.LoadItem(lot.Id);
                RecalcItemSum(itm);
                res.Add(itm);
            }
            return res;
        }

        /// <summary>
        /// Linear search by source lot id. Returns the first match and its position, or null with
        /// index -1.
        /// </summary>
        private INTERFIRM_MOVING_ITEM FindItem(long lotId, out int index)
        {
            int i = 0;
            var im = (INTERFIRM_MOVING)EditObject;
            index = -1;
            foreach (var itm in im.Items)
            {
                if (itm.ID_LOT_FROM == lotId)
                {
                    index = i;
                    return itm;
                }
                i++;
            }
            return null;
        }

	    /// <summary>
	    /// Only the display text is cleared; ID_BASE_DOC and BASE_DOC_TYPE keep their values, and
	    /// RefreshForm reloads the selector with that Guid.
	    /// </summary>
	    private void ClearBaseDoc()
	    {
		    var im = (INTERFIRM_MOVING)EditObject;
		    im.BASE_DOC_TEXT = string.Empty;
		    RefreshForm(DocumentChangedType.BaseDocChanged);
	    }

		/// <summary>
		/// An empty list returns false without refreshing. A barcode scan whose KIZ lot is already
		/// in the document is rejected as a whole. Otherwise the helper merges the new lines into
		/// im.Items, treating lines with the same ID_LOT_FROM as duplicates. The grid is then
		/// refreshed and moved to the affected lines.
		/// </summary>
		private bool AddItems(List<INTERFIRM_MOVING_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0) return false;

            var im = (INTERFIRM_MOVING)EditObject;
			var isScanned = e != null && e.BarcodeSource == GoodsFoundSource.Barcode;
			var haveItemWithLot = e == null || e.Kiz == null ? null : im.Items.FirstOrDefault(i => i.ID_LOT_GLOBAL == e.Kiz.ID_LOT_GLOBAL);
			if (isScanned && haveItemWithLot != null)
		    {
			    return false;
		    }

		    AddItemsHelperInterfirmMoving helper = new AddItemsHelperInterfirmMoving(this, e);

			List<INTERFIRM_MOVING_ITEM> affectedItems;
			var result = helper.AddItems(im.Items, items, out affectedItems);
			RefreshForm(DocumentChangedType.ItemsAdded);
			ralraRexSearchPanel.RefreshGrid(tecItems, affectedItems);
			return result;
		}

		/// <summary>
		/// Each sum is a per-unit value times QUANTITY, and PVAT_RETAIL is copied unchanged. For
		/// example, quantity 3 with retail price 12 and retail VAT 2 per unit gives SUM_RETAIL 36
		/// and VAT_RETAIL 6.
		/// </summary>
		public void RecalcItemSum(INTERFIRM_MOVING_ITEM item)
		{
			item.SUM_SUPPLIER = item.QUANTITY * item.PRICE_SUPPLIER;
			item.SVAT_SUPPLIER = item.QUANTITY * item.VAT_SUPPLIER_PER_UNIT;
			item.PVAT_RETAIL = item.PVAT_RETAIL_PER_UNIT;
			item.SUM_RETAIL = item.QUANTITY * item.PVAT_RETAIL_PER_UNIT;
			item.VAT_RETAIL = item.QUANTITY * item.VAT_RETAIL_PER_UNIT;
		}

        /// <summary>
        /// The picker is cancelled on read-only documents, when EditObject is not a moving, or when
        /// lines exist but no source store is set. Store and contractor stay editable in the filter
        /// only while the document is empty, so later picks come from the same store. The contract
        /// filter applies only when the base document is a supply contract.
        /// </summary>
        void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
	        if (!CanModify)
	        {
		        e.Cancel = true;
		        return;
	        }

            var im = EditObject as INTERFIRM_MOVING;
            if (im == null)
            {
                e.Cancel = true;
                return;
            }

            if (transitStoreSelectorFrom.StoreMain.Id == 0 && im.Items.Count > 0)
            {
                e.Cancel = true;
                return;
            }

            var wrapper = (StockSelectWrapper)e.PluginWrapper;
            wrapper.StockFilter.StockFilterDocumentType = StockFilterDocumentType.InterfirmMoving;
            wrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;
            wrapper.StockFilter.DocDate = im.DATE;
            wrapper.StockFilter.IdDocumentGlobal = im.ID_INTERFIRM_MOVING_GLOBAL;
            wrapper.StockFilter.ContractorEnabled = wrapper.StockFilter.StoreEnabled = im.Items.Count == 0;
            wrapper.StockFilter.DocumentType = !transitStoreSelectorFrom.DocumentTypeId.HasValue ? 0 : transitStoreSelectorFrom.DocumentTypeId.Value;
            wrapper.StockFilter.StoreTypeCheckMode = transitStoreSelectorFrom.StoreContractorMain.StoreTypeCheckMode;
            wrapper.StockFilter.StoreId = transitStoreSelectorFrom.StoreMain.Id;
            wrapper.StockFilter.Contract = im.BASE_DOC_TYPE == (int)BaseDocumentType.SupplyContract ? im.ID_BASE_DOC : Guid.Empty;
            wrapper.MultiSelect = true;
            // Remains are switched on only on the first opening, so a user's later change to that
            // filter is kept.
            if(e.Init)
		    {
			    wrapper.StockFilter.Remains = true;
		    }
        }

        /// <summary>
        /// Reports the quantity already on the document for the lot, taken from the first matching
        /// line. Nothing is set when the lot is not in the document.
        /// </summary>
        void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            var im = (INTERFIRM_MOVING)EditObject;
            var item = im.Items.Find(item_ => item_.ID_LOT_FROM == e.Lot.Id);
            if (item != null)
            {
                e.SetQuantity(item.QUANTITY);
            }
        }

        #endregion

        /// <summary>
        /// Edit only needs a current row, because editing opens in browse mode. Add and Delete also
        /// require an editable document.
        /// </summary>
        private void UpdateContextMenuState()
        {
            _tsmiAdd.Enabled = CanModify;
            _tsmiEdit.Enabled = tecItems.BindingSource.Current != null;
            _tsmiDel.Enabled = CanModify && tecItems.BindingSource.Current != null;
        }

        /// <summary>
        /// Replaces the grid's context menu with three items and their shortcut keys. MultiSelect
        /// is switched on here so OnDelItem can remove several rows at once. Highlighting is loaded
        /// after the menu and control state are set up.
        /// </summary>
        private void InterfirmMovingForm_Load(object sender, EventArgs e)
        {
            tecItems.ContextMenuGrid.Items.Clear();
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, Keys.Insert);
            _tsmiEdit = new ToolStripMenuItem("Изменить", null, OnEditItem, Keys.F2);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiEdit, _tsmiDel });

            TabOrderManager mng = new TabOrderManager(this);
            mng.Apply();
            SetControlsState();
            UpdateContextMenuState();

            LoadHighlighting();

	        tecItems.DataGridView.MultiSelect = true;
	        searchPanel.KizPresenter = new KizPresenter(tecItems);
        }

        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanModify) return;
            // Reopens the last used search plugin. searchPanel_BeforePluginShow then configures or
            // cancels it.
            searchPanel.ShowPlugin(SearchType.LastUsedPlugin, string.Empty);
        }

        private void OnEditItem(object sender, EventArgs e)
        {
            var item = (INTERFIRM_MOVING_ITEM)tecItems.BindingSource.Current;
            if (item != null)
            {
                bool edited = EditItem(item, null, EEditMode.BrowseMode);
                if (edited)
                {
                    RefreshForm(DocumentChangedType.ItemChanged);
                }
            }
        }

        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify) return;

			// The KIZ selection step can stop the deletion before anything is removed.
			if (!GTINUtilsEx.TrySelectKiz(ralraRex.Kiz.Extensions.Bases.Kz.UI, tecItems))
			{
				return;
			}

			var im = (INTERFIRM_MOVING)EditObject;
            List<INTERFIRM_MOVING_ITEM> deletedItems = new List<INTERFIRM_MOVING_ITEM>();
            foreach (DataGridViewRow dr in tecItems.DataGridView.SelectedRows)
            {
                deletedItems.Add((INTERFIRM_MOVING_ITEM)dr.DataBoundItem);
            }
            if (deletedItems.Count == 0) return;
            // Удаляем список резервов
			Controller.Reserve.DelReserve(im, deletedItems.ConvertAll(x => (IReserveDocItem)x));
			GTINUtilsEx.DeleteSelected(ralraRex.Kiz.Extensions.Bases.Kz.UI, tecItems, im.Items, null);
            RefreshForm(DocumentChangedType.ItemsDeleted);

			// Once the last line is gone, the base document text is cleared as well.
			if (im.Items.Count == 0)
			{
				im.BASE_DOC_TEXT = string.Empty;
				RefreshForm(DocumentChangedType.BaseDocChanged);
			}
        }

        /// <summary>
        /// The reserve is refreshed before the dialog opens, so MAX_ALLOWED_QUANTITY is current.
        /// The dialog edits its own copy, frm.Item; only on OK is that copy's reserve recalculated
        /// and copied back into item. On cancel the method returns false, and item keeps the values
        /// from the pre-dialog reserve refresh.
        /// </summary>
        bool EditItem(INTERFIRM_MOVING_ITEM item, INTERFIRM_MOVING_ITEM newItem, EEditMode editMode)
        {
			using (InterfirmMovingItemEditForm frm = new InterfirmMovingItemEditForm())
            {
				item.MAX_ALLOWED_QUANTITY = Controller.Reserve.UpdReserve((INTERFIRM_MOVING)EditObject, item);
				RecalcItemSum(item);
                frm.InitForm(item, newItem, editMode, this);
                if (frm.ShowDialog(this) != DialogResult.OK) return false;
				frm.Item.MAX_ALLOWED_QUANTITY = Controller.Reserve.UpdReserve((INTERFIRM_MOVING)EditObject, frm.Item);
				RecalcItemSum(frm.Item);
                frm.Item.CopyTo(item);
            }
            return true;
        }

        void InterfirmMovingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveHighlighting();
        }

        void FromStoreContractorMain_BeforePluginShow(PluginFormView pluginForm)
        {
            SetLegalPerson(transitStoreSelectorTo, transitStoreSelectorFrom);
        }

        void ToStoreContractorMain_BeforePluginShow(PluginFormView pluginForm)
        {
            SetLegalPerson(transitStoreSelectorFrom, transitStoreSelectorTo);
        }

        /// <summary>
        /// When the other side has a contractor (id not 0), the picker is restricted to that
        /// contractor's legal person; otherwise the restriction is removed.
        /// </summary>
        void SetLegalPerson(TransitStoreSelector from, TransitStoreSelector to)
        {
            if (from.StoreContractorMain.Contractor.Id != 0)
            {
                to.StoreContractorMain.SetLegalPersonFilter(from.StoreContractorMain.LegalPerson);
            }
            else
            {
                to.StoreContractorMain.SetLegalPersonFilter(null);
            }
        }

        /// <summary>
        /// After storing the request Guid, RefreshForm also locks the item-adding controls through
        /// MovementRequestState. Clearing the request stops here and leaves the current lines in
        /// place. A chosen request needs at least one entry in Stores, because both stores are
        /// taken from Stores[0].
        /// </summary>
        private void MovementRequestChanged(object sender, EventArgs e)
        {
	        var im = (INTERFIRM_MOVING) EditObject;
	        im.ID_MOVEMENT_REQUEST_GLOBAL = mpsMovementRequest.Guid;
            RefreshForm(DocumentChangedType.MovementRequestChanged);
	        MOVEMENT_REQUEST request = mpsMovementRequest.MOVEMENT_REQUEST;
			if (request == null)
	        {
		        return;
	        }

	        // Lines are loaded for the request before the existing lines are cleared. The
	        // document's lines, base document text and source store are then all replaced from the
	        // request.
	        List<INTERFIRM_MOVING_ITEM> items = new INTERFIRM_MOVING_BL().ReLoadItems(im.ID_INTERFIRM_MOVING_GLOBAL, request);

	        im.ID_STORE_FROM_MAIN = request.Stores[0].ID_STORE_FROM_MAIN;
	        im.ID_STORE_FROM_TRANSIT = request.Stores[0].ID_STORE_FROM_TRANSIT;
            RefreshForm(DocumentChangedType.StoreFromChanged);

	        // The target store is taken from the request only when the form shows the store
	        // selector; otherwise the contractor selector is left unchanged.
	        if (StoreRequired)
	        {
		        transitStoreSelectorTo.StoreContractorMain.LoadByStoreId(request.Stores[0].ID_STORE_TO_MAIN);
		        transitStoreSelectorTo.StoreContractorTransit.LoadByStoreId(request.Stores[0].ID_STORE_TO_TRANSIT);
	        }

	        im.Items.Clear();
            RefreshForm(DocumentChangedType.ItemsDeleted);

			im.BASE_DOC_TEXT = string.Empty;
			RefreshForm(DocumentChangedType.BaseDocChanged);

			AddItems(items, null);
        }

		/// <summary>
		/// set is true only with no movement request and a non-eshop document. For example, once a
		/// request is chosen, search, source store, base document and the action button are all
		/// disabled. The target store is only touched when it is the visible target input.
		/// </summary>
		private void MovementRequestState()
        {
	        var im = (INTERFIRM_MOVING)EditObject;
	        var set = im.ID_MOVEMENT_REQUEST_GLOBAL == Guid.Empty && !_isEshop;

            searchPanel.Enabled = set;
			transitStoreSelectorFrom.Enabled = set;
	        if (StoreRequired)
	        {
		        transitStoreSelectorTo.Enabled = set;
	        }
	        baseDocumentSelect.Enabled = set;
            buttonActions.Enabled = set;
        }

        /// <summary>
        /// Narrows the first MovementRequestFilter found to processed requests from the source
        /// contractor, and to the target contractor when a target store is used. If no such filter
        /// component is present, the picker opens unfiltered by this code.
        /// </summary>
        private void mpsMovementRequest_BeforePluginShow(object sender, CancelEventArgs e)
        {
			foreach (var component in mpsMovementRequest.PluginForm.ComponentList)
			{
				if (component is MovementRequestFilter)
				{
					var filter = ((MovementRequestFilter)component).Filter;
					filter.DocState = "PROC";
					filter.IdContractorFrom = transitStoreSelectorFrom.StoreContractorMain.Contractor.Id;

					if (StoreRequired)
					{
						filter.IdContractorTo = transitStoreSelectorTo.StoreContractorMain.Contractor.Id;
					}

					break;
				}
			}
        }

        private void OnAddFromPDA(object sender, EventArgs e)
        {
			var store = transitStoreSelectorFrom.StoreMain;
			// Reads PDA lots for the source main store, using 0 when no store is selected.
			var list = TCDProgressReader<TCD_LOT_DATA>.Init(((InterfirmMovingController) _controller).GetMovementLots, store == null ? 0 : store.Id, Guid.Empty);
            AddDataFromPDA(list);
        }

        /// <summary>
        /// The lot dialog must be confirmed with OK before the add-or-replace question is asked.
        /// </summary>
        private void AddDataFromPDA(List<TCD_LOT_DATA> list)
        {
	        if (!CanModify)
	        {
		        return;
	        }

	        using (FrmSetLots frm = new FrmSetLots())
            {
                frm.DataList = list;
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            DialogResult res;
            using (FrmTCDQuestion frm = new FrmTCDQuestion())
            {
                res = frm.ShowDialog();
            }
            // None and Cancel stop here. Abort replaces the existing lines, so delegateCancel
            // below is true only for it.
            if (res == DialogResult.None || res == DialogResult.Cancel)
            {
                return;
            }
            bool delegateCancel = res == DialogResult.Abort;
            var inter = (INTERFIRM_MOVING)EditObject;

            // Lines are built by the controller before any clearing, so when replacing, the
            // existing lines are removed only after the new set is ready.
            var added = ((InterfirmMovingController)_controller).LoadStoreAndTCDItems(inter, transitStoreSelectorFrom.StoreMain.Id, list);
            if (delegateCancel)
            {
                inter.Items.Clear();
                RefreshForm(DocumentChangedType.ItemsDeleted);
            }
            bool noItemsInDoc = inter.Items.Count == 0;
            var addItemsResult = AddItems(added, null);
            // The same first-line rule as the search path sets the source store when the document
            // was empty. The base document is cleared when lines were added or the old lines were
            // replaced.
            if (addItemsResult && noItemsInDoc)
            {
                inter.ID_STORE_FROM_MAIN = added[0].ID_STORE_FROM;
                inter.ID_STORE_FROM_TRANSIT = 0;
                RefreshForm(DocumentChangedType.StoreFromChanged);
            }

            if (addItemsResult || delegateCancel)
            {
                ClearBaseDoc();
            }
        }

        /// <summary>
        /// The error log from reading the PDA file is written and shown before the null check, so
        /// errors are reported even when nothing can be loaded. Each document in the file is turned
        /// into lots through the controller and SqlLoader, and all lots go through AddDataFromPDA
        /// together.
        /// </summary>
        private void OnAddFromPDAFile(object sender, EventArgs e)
        {
            var tcdFile = new FileWrapper { IdStore = transitStoreSelectorFrom.StoreMain.Id };
            XmlDocument resDocument;
            var listDocuments = tcdFile.GetXmlData(out resDocument);
            TCDErrorLogger.WriteAndShowErrorLog(resDocument);
            if (listDocuments == null) return;

            var wrapper = new SqlLoader<TCD_LOT_DATA>();
            List<TCD_LOT_DATA> list= new List<TCD_LOT_DATA>();
            foreach (var document in listDocuments)
            {
	            var initResult = ((InterfirmMovingController) _controller).GetMovementLots(document,
		            transitStoreSelectorFrom.StoreMain.Id, Guid.Empty);
				var resultData = wrapper.GetList(initResult);
				list.AddRange(resultData);
            }
            AddDataFromPDA(list);
        }

        private void buttonActions_Click(object sender, EventArgs e)
		{
			// Opens the action menu at the mouse pointer, unfolding up and to the right, since the
			// button sits in the bottom panel.
			actionStrip.Show(Cursor.Position, ToolStripDropDownDirection.AboveRight);
		}

		/// <summary>
		/// Writes the new date into the document. RefreshForm then sets it back into the control
		/// with this handler detached, so there is no loop.
		/// </summary>
		private void dateControlDocDate_ValueChanged(object sender, EventArgs e)
		{
			var im = (INTERFIRM_MOVING)EditObject;
			im.DATE = dateControlDocDate.Value;
			RefreshForm(DocumentChangedType.DateChanged);
		}

        /// <summary>
        /// Attached only when the contractor selector is the target input. Picking another
        /// contractor resets both target store ids to 0.
        /// </summary>
        private void ContractorSelector_OnValueChanged(object sender, EventArgs e)
        {
            var im = (INTERFIRM_MOVING)EditObject;
            im.ID_STORE_TO_MAIN = 0;
            im.ID_STORE_TO_TRANSIT = 0;
        }

		#region IBaseFormMethods Members

        /// <summary>
        /// Missing selectors write 0. The target ids and contractor come from the store selector
        /// when a store is required, otherwise only the contractor is taken from
        /// ContractorSelector. Authorization number text that does not parse as Int32 is stored as
        /// 0, and an unchecked date becomes DateTime.MinValue, the value Object2Control reads as
        /// "no date".
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            INTERFIRM_MOVING im = (INTERFIRM_MOVING)editObject;
            if (im == null) return;
            if (transitStoreSelectorFrom.StoreMain == null)
            {
                im.ID_STORE_FROM_MAIN = 0;
            }
            else
            {
                im.ID_STORE_FROM_MAIN = transitStoreSelectorFrom.StoreMain.Id;
            }
            if (transitStoreSelectorFrom.StoreTransit == null)
            {
                im.ID_STORE_FROM_TRANSIT = 0;
            }
            else
            {
                im.ID_STORE_FROM_TRANSIT = transitStoreSelectorFrom.StoreTransit.Id;
            }
	        if (StoreRequired)
	        {
		        im.ID_STORE_TO_MAIN = transitStoreSelectorTo.StoreMain == null ? 0 : transitStoreSelectorTo.StoreMain.Id;
				im.ID_STORE_TO_TRANSIT = transitStoreSelectorTo.StoreTransit == null ? 0 : transitStoreSelectorTo.StoreTransit.Id;
		        im.ID_CONTRACTOR_TO = transitStoreSelectorTo.IdContractor;
			}
			else
			{
				im.ID_CONTRACTOR_TO = ContractorSelector.IdContractor;
			}

			im.DATE = dateControlDocDate.Value;
            im.COMMENT = textBoxComment.Text;
            im.BASE_DOC_TEXT = baseDocumentSelect.Text;
            int authNum;
            if (Int32.TryParse(maskAuthNum.Text, out authNum))
            {
                im.AUTH_NUM = authNum;
            }
            else
            {
                im.AUTH_NUM = 0;
            }
            im.AUTH_DATE = dateAuth.Checked ? dateAuth.Value.Value : DateTime.MinValue;
            im.AUTH_VALID_PERIOD = textAuthValidPeriod.Text;
			im.ID_MOVEMENT_REQUEST_GLOBAL = mpsMovementRequest.Guid;
			im.IdUser2 = UserSelector.Guid;
        }

        /// <summary>
        /// The contractor handler is detached for the whole load so setting IdContractor does not
        /// reset the target stores. SetStoreFrom runs before the target-side code because it sets
        /// _isLgotaStore, which decides StoreRequired. A null object throws with the message below.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
			ContractorSelector.OnValueChanged -= ContractorSelector_OnValueChanged;

			INTERFIRM_MOVING im = (INTERFIRM_MOVING)editObject;
            if (im == null)
            {
                throw new Exception("Неверный тип объекта");
            }

            textBoxNumber.Text = im.MNEMOCODE;
            SetStoreFrom(im.ID_STORE_FROM_MAIN, im.ID_STORE_FROM_TRANSIT);

            SetDate(im.DATE);

			if (StoreRequired)
			{
				// The main target store is loaded with its handler detached, so loading a saved
				// document does not run lgota auto-fill or overwrite the stored ids.
				transitStoreSelectorTo.StoreContractorMain.ValueChanged -= OnStoreToChanged;
				transitStoreSelectorTo.StoreContractorMain.LoadByStoreId(im.ID_STORE_TO_MAIN);
				transitStoreSelectorTo.StoreContractorMain.ValueChanged += OnStoreToChanged;
				transitStoreSelectorTo.StoreContractorTransit.LoadByStoreId(im.ID_STORE_TO_TRANSIT);
				SetTransitStoreToRelationName2CO();
			}

            checkBoxGoodsSent.Checked = im.GOODS_SENT;
            textBoxComment.Text = im.COMMENT;
            maskAuthNum.Text = Convert.ToString(im.AUTH_NUM);
            // MinValue means no authorization date. In that case dateAuth keeps whatever state it
            // already had.
            if (im.AUTH_DATE != DateTime.MinValue)
            {
                dateAuth.Value = im.AUTH_DATE;
                dateAuth.Checked = true;
            }
            textAuthValidPeriod.Text = im.AUTH_VALID_PERIOD;

            SetBaseDoc(im.ID_BASE_DOC, im.BASE_DOC_TEXT);
	        SetMovementRequest(im.ID_MOVEMENT_REQUEST_GLOBAL);
			// Binds the grid directly to the document's item list, so the item edits elsewhere in
			// this form show up after a binding reset.
			tecItems.DataSource = im.Items;
            UserSelector.Guid = im.IdUser2 ?? Guid.Empty;
	        ContractorSelector.IdContractor = im.ID_CONTRACTOR_TO;

			CalculateSummary();

			if (!StoreRequired)
			{
				ContractorSelector.OnValueChanged += ContractorSelector_OnValueChanged;
			}

	        // A document counts as an eshop order only when its base document type is Eshop and
	        // its comment contains the order phrase. This flag is set last in the method.
	        _isEshop = im.BASE_DOC_TYPE == (int) BaseDocumentType.Eshop && im.COMMENT.Contains("Заказ интернет-магазина №");
        }

        /// <summary>
        /// An eshop document is forced read-only. The grid stays enabled on other read-only
        /// documents so rows can be browsed, and is disabled only for eshop documents.
        /// MovementRequestState runs last and can disable controls this method just enabled; for
        /// example, with a request chosen the search panel ends up disabled even when canModify is
        /// true.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
	        if (_isEshop)
	        {
		        canModify = false;
	        }

			groupBoxSender.Enabled = groupBoxReceiver.Enabled = canModify;

            textBoxNumber.Enabled = dateControlDocDate.Enabled = canModify;

            textBoxComment.Enabled = canModify && !_isEshop;
            maskAuthNum.Enabled = canModify;
            dateAuth.Enabled = canModify;
            textAuthValidPeriod.Enabled = canModify;

	        searchPanel.Enabled = canModify;

	        bSave.Enabled = bOK.Enabled = canModify;
	        mpsMovementRequest.Enabled = canModify;
            actionStrip.Enabled = canModify;
			ContractorSelector.Enabled = canModify;

	        tecItems.Enabled = !_isEshop;
	        searchPanel.KizEnabled = canModify;

	        MovementRequestState();
		}

        public bool ValidateObject(IBusinessObject editObject)
		{
			// Validation is done entirely by the controller.
			return ((InterfirmMovingController)_controller).ValidateEditedObject(editObject);
        }

        #endregion

        #region //highlight
        /// <summary>
        /// Turning highlighting on restores the saved "BestBefore3Month" style, or Empty if none
        /// was saved. Turning it off clears the current style and disables the style editor. The
        /// editor is only enabled on editable documents.
        /// </summary>
        void OnHLCheckedChanged(object sender, EventArgs e)
        {
            tisHLSettings.Enabled = CanModify;
            if (checkBoxHighlightByBestBefore.Checked)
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
        /// Highlights lines whose best-before date falls on or before today plus the chosen number
        /// of months, which includes already expired lots. For example, with 3 months set, a lot
        /// expiring in two months is highlighted and one expiring in four is not. MinValue means no
        /// date and is never highlighted.
        /// </summary>
        void ModifyCellStyle(INTERFIRM_MOVING_ITEM item, DataGridViewCellStyle style)
        {
            if (checkBoxHighlightByBestBefore.Checked)
            {
                DateTime dt = DateTime.Now;
                dt = dt.Date;
                if (dt.AddMonths((int)numericUpDownHighlightByBestBeforePeriod.Value) >= item.BEST_BEFORE.Date && item.BEST_BEFORE != DateTime.MinValue)
                {

                    style.Font = _currentHighlightTextItem.Font;
                    style.ForeColor = _currentHighlightTextItem.ForeColor;
                    style.BackColor = _currentHighlightTextItem.BackColor;
                }
            }
        }

        /// <summary>
        /// The current style always follows the editor, but it is stored under "BestBefore3Month"
        /// only while highlighting is switched on.
        /// </summary>
        void tisHLSettings_SettingsChanged(object sender, EventArgs e)
        {
            _currentHighlightTextItem = tisHLSettings.Item;
            if (checkBoxHighlightByBestBefore.Checked)
            {
                if (!_highlightItems.ContainsKey("BestBefore3Month"))
                {
                    _highlightItems.Add("BestBefore3Month", TextItem.Empty);
                }

                _highlightItems["BestBefore3Month"] = _currentHighlightTextItem;
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// XmlResolver is null, so no external resources are resolved while parsing. Styles are
        /// added to the dictionary before the check box is set, because setting it fires
        /// OnHLCheckedChanged, which reads the dictionary. Any failure is swallowed and the form
        /// keeps whatever was loaded before it; such failures include missing XML, a repeated
        /// mnemocode, or a month count outside the 0 to 120 range.
        /// </summary>
        void LoadHighlighting()
        {
            string xml = Utils.RegistryLoad("InterfirmMovingEdit$Highlight", null);
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            try
            {
                xd.LoadXml(xml);
                XmlNodeList xnl = xd.SelectNodes("/Xml/Highlight");
                foreach (XmlNode x in xnl)
                {
                    string mnemocode = Utils.GetString(x, "Mnemocode");
                    XmlNode xns = x.SelectSingleNode("TextItemSettings");
                    TextItem ti = TextItem.Deserialize(xns);
                    _highlightItems.Add(mnemocode, ti);
                }
                XmlNode root = xd.SelectSingleNode("/Xml");
                bool enabled = Utils.GetBool(root, "Enabled");
                decimal months = Utils.GetDecimal(root, "Months");
                checkBoxHighlightByBestBefore.Checked = enabled;
                numericUpDownHighlightByBestBeforePeriod.Value = months;
            }
            catch
            {
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Nothing is saved from a read-only document. Enabled and Months are written only while
        /// highlighting is on, and the stored styles are always written.
        /// </summary>
        void SaveHighlighting()
        {
	        if (!CanModify)
	        {
		        return;
	        }

			XmlDocument xd = new XmlDocument();
            XmlNode root = xd.AddNode("Xml");
            if (checkBoxHighlightByBestBefore.Checked)
            {
                root.AddNode("Enabled", true);
                root.AddNode("Months", numericUpDownHighlightByBestBeforePeriod.Value);
            }
            foreach (var pair in _highlightItems)
            {
                XmlNode item = root.AddNode("Highlight");
                item.AddNode("Mnemocode", pair.Key);
                XmlNode textItemSettings = item.AddNode("TextItemSettings");
                pair.Value.Serialize(textItemSettings);
            }
            Utils.RegistrySave("InterfirmMovingEdit$Highlight", xd.InnerXml);
        }

        /// <summary>
        /// The period only affects drawing, so a repaint is enough.
        /// </summary>
        void numericUpDownHighlightByBestBeforePeriod_ValueChanged(object sender, EventArgs e)
        {
            tecItems.DataGridView.Refresh();
        }

        #endregion

		/// <summary>
		/// Base documents are looked up for the source main store. For productions, the filter
		/// component must exist, otherwise this throws. It is set to processed productions on the
		/// document date whose target store is this document's source store.
		/// </summary>
		private void baseDocumentSelect_BeforePluginShow(object sender, BaseDocumentSelectBeforePluginShowCancelEventArgs e)
		{
			var im = (INTERFIRM_MOVING)EditObject;
            e.IdStore = im.ID_STORE_FROM_MAIN;
			if (e.SelectedDocumentType == BaseDocumentType.Production)
			{
				var filter = (IProductionFilterComponent)baseDocumentSelect.PluginForm.ComponentList.Find(c => c is IProductionFilterComponent);
				if (filter == null)
				{
					throw new Exception("Не найден компонент [IProductionFilterComponent]");
				}
				filter.FilterDate = im.DATE;
				filter.FilterDocumentState = "PROC";
				filter.FilterIdStoreTo = im.ID_STORE_FROM_MAIN;
			}
		}

		/// <summary>
		/// Lines are loaded before the header fields change. CalculateEffectiveBaseDocumentValue is
		/// told whether the document is still empty, and its result supplies the stored text and
		/// Guid, both blank when it returns null. Adding then follows the same first-line source
		/// store rule as the other add paths.
		/// </summary>
		void baseDocumentSelect_ValueChanged(object sender, BaseDocumentSelectValuesChangedEventArgs e)
		{
			InterfirmMovingForm form = this;
			var im = (INTERFIRM_MOVING)form.EditObject;
			var items = form.GetItemsFromBaseDoc(e);
			var baseDocValue = e.CalculateEffectiveBaseDocumentValue(im.Items.Count == 0);
            im.BASE_DOC_TEXT = baseDocValue == null ? string.Empty : baseDocValue.Text;
            im.BASE_DOC_TYPE = e.SelectedDocumentType == null ? 0 : (int)e.SelectedDocumentType.Type;
            im.ID_BASE_DOC = baseDocValue == null ? Guid.Empty : baseDocValue.Guid;
            form.RefreshForm(DocumentChangedType.BaseDocChanged);

			var noItemsInDoc = im.Items.Count == 0;
			var addItemsResult = form.AddItems(items, null);
			if (addItemsResult && noItemsInDoc)
			{
				im.ID_STORE_FROM_MAIN = items[0].ID_STORE_FROM;
				im.ID_STORE_FROM_TRANSIT = 0;
				form.RefreshForm(DocumentChangedType.StoreFromChanged);
			}
		}

		/// <summary>
		/// Rows the document type cannot parse are skipped. For a supply contract the controller
		/// returns two lists: the lines to add, and the contract's own items, which replace
		/// ContractItems. With several contracts selected, the last one's contract items remain.
		/// Other document types simply load their lines.
		/// </summary>
		private List<INTERFIRM_MOVING_ITEM> GetItemsFromBaseDoc(BaseDocumentSelectValuesChangedEventArgs e)
		{
			var items = new List<INTERFIRM_MOVING_ITEM>();

			foreach (var dataRow in e.SelectedDocuments)
			{
				DataRowItem documentItem;
				if (!e.SelectedDocumentType.ParseRow(dataRow, out documentItem))
				{
					continue;
				}

				if (e.SelectedDocumentType.Type == BaseDocumentType.SupplyContract)
				{
					var interfirmMovingParent = (INTERFIRM_MOVING) EditObject;
					var idStore = transitStoreSelectorFrom.StoreMain == null ? 0 : transitStoreSelectorFrom.StoreMain.Id;
					List<INTERFIRM_MOVING_ITEM> contractDocItems;
					var ownContractItems = ((InterfirmMovingController)_controller)
						.LoadItemsBySupplyContract(documentItem.Guid, idStore, out contractDocItems, interfirmMovingParent.ID_INTERFIRM_MOVING_GLOBAL);
					items.AddRange(contractDocItems);
					interfirmMovingParent.ContractItems.Clear();
					interfirmMovingParent.ContractItems.AddRange(ownContractItems);
				}
				else
				{
					items.AddRange(((InterfirmMovingController)_controller).LoadDocItems(documentItem.Guid));
				}
			}

			return items;
		}

		/// <summary>
		/// These three members let KizController read the barcode input, the document's lines and
		/// the grid.
		/// </summary>
		System.Windows.Forms.Control IKizView<INTERFIRM_MOVING_ITEM>.BarcodeView
		{
			get { return searchPanel.BarcodeControl; }
		}

		IList<INTERFIRM_MOVING_ITEM> IKizView<INTERFIRM_MOVING_ITEM>.Items
		{
			get { return ((INTERFIRM_MOVING)EditObject).Items; }
		}

		TableEditorControl IKizView<INTERFIRM_MOVING_ITEM>.ItemsView
		{
			get { return tecItems; }
		}

		/// <summary>
		/// While the search panel is taking a scan, keys are not handled as form shortcuts. Masking
		/// with KeyCode ignores modifiers, so Shift+F6 or Ctrl+F6 also open the KIZ window.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (searchPanel.IsScanned)
			{
				return false;
			}

			if ((keyData & Keys.KeyCode) == Keys.F6)
			{
				searchPanel.ShowKiz();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Supplies the generic add logic with this document's rules. Two lines count as duplicates
		/// when they share ID_LOT_FROM, quantity maps to QUANTITY, and each affected line gets its
		/// reserve and sums recomputed through the form.
		/// </summary>
		private class AddItemsHelperInterfirmMoving : AddItemsHelper<INTERFIRM_MOVING_ITEM>
		{
			private readonly InterfirmMovingForm _interfirmMovingForm;
			private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

			public AddItemsHelperInterfirmMoving(InterfirmMovingForm interfirmMovingForm, ValuesChangedEventArgs valuesChangedEventArgs)
			{
				_interfirmMovingForm = interfirmMovingForm;
				_valuesChangedEventArgs = valuesChangedEventArgs;
			}

			protected override ValuesChangedEventArgs ValuesChangedArgs
			{
				get { return _valuesChangedEventArgs; }
			}

			protected override bool IsDuplicate(INTERFIRM_MOVING_ITEM sourceItem, INTERFIRM_MOVING_ITEM newItem)
			{
				return sourceItem.ID_LOT_FROM == newItem.ID_LOT_FROM;
			}

			protected override decimal GetItemQuantity(INTERFIRM_MOVING_ITEM item)
			{
				return item.QUANTITY;
			}

			protected override void SetItemQuantity(INTERFIRM_MOVING_ITEM item, decimal quantity)
			{
				item.QUANTITY = quantity;
			}

			protected override void CalculateItem(INTERFIRM_MOVING_ITEM editingItem, INTERFIRM_MOVING_ITEM newItem, EEditMode itemEditMode)
			{
				InterfirmMovingController controller = (InterfirmMovingController) _interfirmMovingForm._controller;
				INTERFIRM_MOVING im = (INTERFIRM_MOVING) _interfirmMovingForm.EditObject;
				editingItem.MAX_ALLOWED_QUANTITY = controller.Reserve.UpdReserve(im, editingItem);
				_interfirmMovingForm.RecalcItemSum(editingItem);
			}

			public override bool EditSingleItem(INTERFIRM_MOVING_ITEM editingItem, INTERFIRM_MOVING_ITEM newItem, EEditMode itemEditMode)
			{
				InterfirmMovingController controller = (InterfirmMovingController) _interfirmMovingForm._controller;
				INTERFIRM_MOVING im = (INTERFIRM_MOVING) _interfirmMovingForm.EditObject;
				bool editResult = _interfirmMovingForm.EditItem(editingItem, newItem, itemEditMode);
				// Only a cancelled new line releases the reserve taken for it; an existing line
				// that was cancelled keeps its reserve.
				if (!editResult && itemEditMode == EEditMode.NewItem)
				{
					// Удаляем последний резерв для применения изменения количества
					controller.Reserve.DelReserve(im, new List<IReserveDocItem> { editingItem });
				}
				return editResult;
			}
		}
	}
}
