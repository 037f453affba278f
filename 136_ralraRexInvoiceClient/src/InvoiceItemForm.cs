/*
 * Edits one invoice line in a modal dialog. Init clones the given item, loads its fields into the
 * controls and builds the last-supply, contract and optional optimal-price tabs. Each numeric
 * box's Validated event goes to CalculateOnValidated, which asks the InvoiceItemCalculator to
 * recompute one pricing entry; Price2Control then pushes the item's values back into every box.
 * The shared _oldValue field lets a box whose value did not change since Enter skip recalculation,
 * and -999 forces the next validation to run. OK, Prev and Next all go through SaveItem, which
 * raises Save; Prev and Next then re-run Init on the navigation's current line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using ralraRex.Auction.Controls;
using ralraRex.Client.Core.Controls;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Client.StorePlace.New;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.Controls;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.TabOrder;
using ralraRex.MetaData.Client.Controls.CustomAutoComplete;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using TabOrder = ralraRex.MetaData.TabOrder;
using PRICING_PRICING_MODEL_BL = ralraRex.Pricing.Server.PRICING_PRICING_MODEL_BL;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Summary description for InvoiceItemForm.
	/// </summary>
	public class InvoiceItemForm : Form
	{
		/// <summary>
		/// Supplies the register-price select behaviour with the goods and date of the line being
		/// edited. It reads the form on every access, so it follows the item that Init last
		/// installed.
		/// </summary>
		private class RegisterPriceItemLocator : IRegisterPriceItemLocator
		{
			readonly InvoiceItemForm _form;

			public RegisterPriceItemLocator(InvoiceItemForm form)
			{
				this._form = form;
			}

			public long IdGoods
			{
				// The item is only set by Init, so this must not be read before Init has run.
				get { return this._form.Item.ID_GOODS; }
			}

			public DateTime Date
			{
				get
				{
					var i = this._form._invoice;

					// Passes the incoming-bill date, the incoming date and the document date, in
					// that order, to RegisterPriceCache.Coalesce, which picks the date used for
					// the register-price lookup.
					return RegisterPriceCache.Coalesce(i.INCOMING_BILL_DATE, i.INCOMING_DATE, i.DOCUMENT_DATE);
				}
			}

			public bool WithoutDeleted
			{
				// A constant true for every item.
				get { return true; }
			}
		}

		#region Fields (with properties)

		/// <summary>
		/// Set by Init. In SelectGoods, any mode other than EM_Edit makes ChangeGoods search for a
		/// price for the new goods.
		/// </summary>
		EEditMode _editMode;


		/// <summary>
		/// A working clone of _originalItem. All edits and calculator results land here, and the
		/// original stays as it was until a Save handler uses this copy.
		/// </summary>
		INVOICE_ITEM item;
		private readonly INVOICE _invoice;
		private readonly INVOICE_BL _invoiceBL = new INVOICE_BL();
		/// <summary>
		/// When this is null the form acts as a viewer: SetControlState disables editing, and
		/// CalculateOnValidated, SelectGoods and the tab-order handlers return at once.
		/// </summary>
		private readonly InvoiceItemCalculator _iic;
		/// <summary>
		/// May be null; bPrev and bNext are then kept disabled.
		/// </summary>
		private readonly InvoiceForm.InvoiceItemNavigation _navigation;
		private readonly INVOICE_ITEM_BL _itemBL = new INVOICE_ITEM_BL();
		private readonly bool _canModify;
		private readonly bool _disableVatChange;
		private readonly CONTRACTS_WITH_GOODS _contract;
		/// <summary>
		/// Backing store for the write-once property below; null means "not yet computed for this
		/// line".
		/// </summary>
		bool? m_abilityToOverrideIsKizValue;
		private bool isGardelia;
		private bool canChangeMarkingInfo;
		private readonly RegisterPriceSelectBehavior _registerPriceSelectBehavior;
        /// <summary>
        /// Ability to modify flag 'IS_KIZ' of invoice item
        /// </summary>
		private bool _abilityToOverrideIsKizValue
		{
			// Reads as false until a value has been stored.
			get => m_abilityToOverrideIsKizValue ?? false;
			// Only the first assignment sticks, so Init clears the backing field before computing
			// the value for each new line.
			set { if (!m_abilityToOverrideIsKizValue.HasValue) { m_abilityToOverrideIsKizValue = value; } }
		}
		/// <summary>
		/// Created lazily by Init the first time the optimal-price tab is needed; stays null
		/// otherwise.
		/// </summary>
		TextBox tbOptPrice;
		#endregion


		INVOICE_ITEM _originalItem;

		public EEditMode EditMode
		{
			get { return _editMode; }
		}
		public INVOICE_ITEM Item
		{
			get { return item; }
		}

		public INVOICE_ITEM OriginalItem
		{
			get { return _originalItem; }
		}


		/// <summary>
		/// Chains to the parameterless constructor so the controls and the register-price behaviour
		/// exist before the dependencies are stored. Init must still be called before the form is
		/// shown.
		/// </summary>
		public InvoiceItemForm(INVOICE invoice, InvoiceForm.InvoiceItemNavigation navigation, InvoiceItemCalculator iic, CONTRACTS_WITH_GOODS contract, bool canModify, bool disableVATChange, bool suppressModelPriceSalAdpriceChange, bool canChangeMarkingInfo)
			: this()//
		{
			_invoice = invoice;
			_navigation = navigation;
			_iic = iic;
			_contract = contract;
			_canModify = canModify;
			_disableVatChange = disableVATChange;
		    // When set, OnAssignLastPrice and teReestrPrice_Validated return early, the retail
		    // margin and retail price boxes are read-only, and the last-supply tabs are disabled.
		    _suppressModelPriceSalAdpriceChange = suppressModelPriceSalAdpriceChange;
            this.canChangeMarkingInfo = canChangeMarkingInfo;
		}

		/// <summary>
		/// Holds a box's value from Enter. CalculateOnValidated skips the work when the value on
		/// leaving is equal. Writing -999 drops the baseline so that the next validation always
		/// recalculates.
		/// </summary>
		private decimal _oldValue = -999m;

		public InvoiceItemForm()
		{
			InitializeComponent();

			// Built after InitializeComponent because it needs teReestrPrice.
			_registerPriceSelectBehavior = new RegisterPriceSelectBehavior(this.teReestrPrice, new RegisterPriceItemLocator(this));
			this._registerPriceSelectBehavior.Select += (sender, args) =>
			{
				// After a register price is picked, the cache reloads the prices for the current
				// goods.
				_registerPriceCache.ReloadPrices(Item.ID_GOODS);
			};
		}

		/// <summary>
		/// Detaches from the calculator events that Init subscribed. The calculator is passed in
		/// from outside, so without this it would keep referencing the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//NOTE: Unsubscribing from pricing calculator events
			if(_iic != null)
			{
				_iic.OptPriceProgress -= OnOptPriceProgress;
				_iic.OptPriceCalcStart -= OnOptPriceCalcStart;
			}

            _registerPriceSelectBehavior.Dispose();
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		

		RegisterPriceCache _registerPriceCache;
        bool _suppressModelPriceSalAdpriceChange; //если задана, то не будет работать пересчет зависимого поля EX_MAIN_SAL_PRICE_VAT, ADPRICE, чтобы сохранить исходное значение полей

		/// <summary>
		/// Can run many times on one form instance: on first show, after navigation, and after a
		/// goods change. Each run re-clones the item and rebuilds the state derived from it.
		/// </summary>
		public void Init(INVOICE_ITEM originalItem, EEditMode editMode, RegisterPriceCache registerPriceCache)
		{
			_registerPriceCache = registerPriceCache;
			_originalItem = originalItem;
			_editMode = editMode;

			item = (INVOICE_ITEM) ObjectCopier.Clone(_originalItem);
			//NOTE: ObjectCopier silently skips field and doesn't copy dictionary.
			item.CopySupplierMargins(_originalItem);
			if(_iic != null)
				_iic.PricingItem = item;

			lblGoods.Text = String.Format("{0}\r\n({1})", item.GOODS_NAME, item.PRODUCER_NAME);
			// Weighed goods get the weight number format for quantity; other goods use N0.
			neQty.Behavior.Settings = item.IS_WEIGHT ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;

			// The handler is detached while the id is set from the item, so loading does not
			// rewrite the item's ratio fields or trigger a recalculation.
			cbUnit.ValueChanged -= cbUnit_ValueChanged;

			cbUnit.Id = item.ID_SCALING_RATIO;
			cbUnit.ValueChanged += cbUnit_ValueChanged;

			// NOTE: заполняем cbVATRetail только тогда, когда задействуем входной VAT
			if (_invoice.PricingModel.USE_RETAIL_NDS)
			{
				cbVatRetail.ValueChanged -= cbVatRetail_ValueChanged;
				cbVatRetail.TaxRate = item.RETAIL_VAT;
				cbVatRetail.ValueChanged += cbVatRetail_ValueChanged;
			}
			else
			{
				// The selector shows 0 when the model ignores retail VAT. The handler is detached
				// so that showing 0 does not overwrite item.RETAIL_VAT.
				cbVatRetail.ValueChanged -= cbVatRetail_ValueChanged;
				cbVatRetail.TaxRate = 0;
				cbVatRetail.ValueChanged += cbVatRetail_ValueChanged;
			}

			cbVatSupplier.ValueChanged -= cbVatSupplier_ValueChanged;
			cbVatSupplier.TaxRate = item.SUPPLIER_VAT;
			cbVatSupplier.ValueChanged += cbVatSupplier_ValueChanged;

			bImportant.ImageIndex = item.IMPORTANT ? 1 : 0;

			// The maximum retail price row is shown only when the item has a positive value.
			lblMaxPriceSal.Visible = teMaxPriceSal.Visible = item.MAX_PRICE_SAL > 0;
			
			tbGTD.Text = item.GTD_NUMBER;
			tbOrderNumber.Value = item.ORDER_NUMBER;
			nbGoodsMinQty.Value = item.QUANTITY_MIN;
			lBarCodeResult.Text = string.Empty;

			chbAllowKizEntry.Checked = item.IS_KIZ;

			neRetailAdprice.ValueChanged -= neRetailAdprice_ValueChanged;
			neRetailAdprice.Value = item.RETAIL_ADPRICE;
			neRetailAdprice.ValueChanged += neRetailAdprice_ValueChanged;

			editAuctionOrder.Id = item.ID_AUCTION_ORDER;
			editAuctionOrder.SupplierId = _invoice.ID_CONTRACTOR_SUPPLIER;

			GOODS_BL2 goodsBL2 = new GOODS_BL2();
			// Loads the goods card on every Init, only to pass its substance id to the
			// auction-order selector.
			GOODS goods = goodsBL2.Load(item.ID_GOODS);
			editAuctionOrder.SubstanceId = goods.ID_SUBSTANCE;

            // ABILIRY OVERRIDE FLAG 'IS_KIZ' FOR INVOICE ITEM 
            m_abilityToOverrideIsKizValue = null;
            // The field was cleared just above, so this branch runs on every Init, and the
            // write-once setter accepts the value computed for this line.
            if (m_abilityToOverrideIsKizValue == null)
            {
                bool isAdmin = SecurityContextEx.IsLogin() && SecurityContextEx.Context.TryPermission("047109BA-43CD-431E-860E-9650110DB66A", "0", "0ae1008a-c8dc-487f-92ae-be57976854c4");
                bool isKizEntered = _originalItem.IS_KIZ;
                bool isKizOrdersPresent = _originalItem.Kiz.Count > 0;
                STORE invoiceStore = (STORE)new STORE_BL().Load(_invoice.ID_STORE);

                // Example: a line with IS_KIZ true and two Kiz records gets false whatever the
                // store or rights are. With IS_KIZ false, it gets true if the store is external,
                // the user holds the permission, or the system option is set.
                _abilityToOverrideIsKizValue =
                    // UNLESS KIZ IS ENTERED YET AND THERE ARE ANY INVOICE ITEM KIZ ORDERS
                    (!isKizEntered || !isKizOrdersPresent)
                    // ..AND INVOICE STORE IS EXTERNAL OR USER IS ADMIN OR USE SYSOP 'ABILITY_TO_OVERRIDE_IS_KIZ_VALUE_FOR_INVOICE_ITEM'
                    && (invoiceStore.IS_EXTERNAL_STORE || isAdmin || Utils.GetBool(SysOption.GetValue("ABILITY_TO_OVERRIDE_IS_KIZ_VALUE_FOR_INVOICE_ITEM")));
            }

            // This flag selects which store-place control is used and saved, whether the
            // optimal-price tab appears, and whether SelectGoods offers to keep marking data.
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Razgovor);
			if (isGardelia)
			{
				storePlaceSelect.Init(item.ID_GOODS, _invoice.ID_CONTRACTOR);
			}
			else
			{
				storePlaceSelectNew.Guid = item.ID_STORE_PLACE;
			}

			// Must run after the unit and VAT selectors are set, since the boxes show the item's
			// current numbers.
			Price2Control();

			// NOTE: Заполняем закладку с информацией из последней поставки
		    var suplies = new CachedPricingBl().GetLastSupply(item.ID_GOODS, _invoice.ID_STORE, _invoice.ID_CONTRACTOR);
		    tpLastSupply.Init(suplies);
			// Only pages whose Tag holds a UCLastSupply get the assign-price and history handlers.
			foreach (TabPage page in tpLastSupply.TabPages)
			{
				if (page.Tag != null)
				{
				    ((UCLastSupply) page.Tag).AssignLastPrice += OnAssignLastPrice;
                    ((UCLastSupply)page.Tag).ShowLastLotsHistory += OnShowLastLotsHistory;
				}
			}

			// NOTE: Дополним просмотрщиком контракта
			if (_contract != null && item.ID_CONTRACTS_GOODS_GLOBAL != Guid.Empty)
			{
				CONTRACTS_GOODS contractGoods = null;
				// A contract page is added only when the lookup reports FoundWithoutMnn and
				// returns a contract-goods row.
				var result = ContractsGoodsUtils.GetContractsGoods(_contract, item, out contractGoods);

				if (contractGoods != null && result == ContractGoodsSearchResult.FoundWithoutMnn)
				{
					LAST_LOT_INFO info = new LAST_LOT_INFO();
					// The name and contractor use the text overload (VALUE_TYPE 1); the price and
					// quantities use the money overload (VALUE_TYPE 3).
					info.LotInfo.Add(CreateLotInfo( -1, "Договор", _contract.NAME, 1 ));						
					info.LotInfo.Add(CreateLotInfo( -1, "Поставщик", _contract.CONTRACTOR, 1 ));
					info.LotInfo.Add(CreateLotInfo( -1, "Цена по договору", contractGoods.PRICE, 1 ));
					info.LotInfo.Add(CreateLotInfo( -1, "Количество по договору", contractGoods.QUANTITY, 1 ));
					info.LotInfo.Add(CreateLotInfo(-1, "Получено", contractGoods.QUANTITY_MOVE, 1));

					var grInfo = new LAST_LOT_GROUP();
					grInfo.GROUP_ID = -1;
					grInfo.GROUP_NAME = "Информация по договору";
					grInfo.PRIORITY = 100;

					info.Group = grInfo;

					TabPage page = new TabPage();
					var uc = new ucContractsLotInfo();
					uc.Init(page, info);

					tpLastSupply.TabPages.Add(page);
				}
			}

		    if (isGardelia && _iic != null)
		    {
		        // The page and the event subscriptions are created once per form, which matches
		        // the single unsubscribe in Dispose. Later Init calls only refresh the text.
		        if (tbOptPrice == null)
		        {
		            TabPage page = new TabPage();
		            page.Text = "Расчет оптимальной цены";

		            tbOptPrice = new TextBox();
		            tbOptPrice.ReadOnly = true;
		            tbOptPrice.Multiline = true;
		            tbOptPrice.Dock = DockStyle.Fill;
		            tbOptPrice.ScrollBars = ScrollBars.Both;
		            tbOptPrice.WordWrap = false;
		            page.Controls.Add(tbOptPrice);

		            tpLastSupply.TabPages.Add(page);

                   

		            _iic.OptPriceProgress += OnOptPriceProgress;
		            _iic.OptPriceCalcStart += OnOptPriceCalcStart;
		        }

		        // Shows the log stored on the line. SaveItem writes the box text back to
		        // item.OptPriceLog.
		        tbOptPrice.Text = item.OptPriceLog;

		    }


            UpdateSupplierMarginsButtonText();
            // Runs last because it depends on isGardelia and the KIZ override value computed
            // above.
            SetControlState(isGardelia);
		}

		private void OnOptPriceCalcStart(object sender, EventArgs e)
		{
		    // A new calculation starts with an empty log.
		    tbOptPrice.Text = string.Empty;
		}

		private void OnOptPriceProgress(object sender, OptPriceCalcProgressEventArgs e)
		{
		    // Each progress message is appended as its own line.
		    tbOptPrice.Text += e.Message;
		    tbOptPrice.Text += Environment.NewLine;
		}

		/// <summary>
		/// Builds a text-valued info row (VALUE_TYPE 1) for the contract page.
		/// </summary>
		private LOT_INFO CreateLotInfo( int groupId, string name, string valueChar, int priority )
		{
			return new LOT_INFO() 
			{
				GROUP_ID = groupId,
				NAME = name,
				VALUE_CHAR = valueChar,
				VALUE_TYPE = 1,
				PRIORITY = priority
			};
		}

		/// <summary>
		/// Builds a money-valued info row (VALUE_TYPE 3) for the contract page.
		/// </summary>
		private LOT_INFO CreateLotInfo(int groupId, string name, decimal valueMoney, int priority)
		{
			return new LOT_INFO()
			{
				GROUP_ID = groupId,
				NAME = name,
				VALUE_MONEY = valueMoney,
				VALUE_TYPE = 3,
				PRIORITY = priority
			};
		}


		private void OnShowLastLotsHistory( object sender, EventArgs e )
		{
			// Opens the LAST_LOTS view filtered by goods, contractor and the group of the sending
			// tab. The sender must be a UCLastSupply.
			PluginFormView v = AppManager.GetPluginView( "LAST_LOTS" );
			v.SelectMode = ESelectMode.SelectAll;
			v.Grid(0).SetParameterValue("@ID_GOODS", item.ID_GOODS);
			v.Grid(0).SetParameterValue("@ID_CONTRACTOR", _invoice.ID_CONTRACTOR);
			v.Grid(0).SetParameterValue("@GROUP_ID", ((UCLastSupply) sender).Group.GROUP_ID);
			v.ShowDialog();
		}

		/// <summary>
		/// Puts a last supply price into the retail price box, scaled to the line's unit, then
		/// recalculates. Example: last price 120 with NUMERATOR 1 and DENOMINATOR 10 gives 12.
		/// </summary>
		private void OnAssignLastPrice(object sender, AssignLastPriceEventArgs e)
		{
            if (_suppressModelPriceSalAdpriceChange)
                return;
		    // Clears the baseline so CalculateOnValidated cannot skip the value just assigned.
		    _oldValue = -999m;
		    neRetailPriceVat.Value = e.LastPrice*item.NUMERATOR/item.DENOMINATOR;
			CalculateOnValidated(neRetailPriceVat, EventArgs.Empty);
		}


		/// <summary>
		/// Copies the item's quantities, prices and sums into the boxes. It runs after every
		/// recalculation, so the boxes always show what the calculator left on the item.
		/// </summary>
		private void Price2Control()
		{
			neQty.Value = item.QUANTITY;

			neProducerPrice.Value = item.PRODUCER_PRICE;
			neSupplierAdprice.Value = item.SUPPLIER_ADPRICE;
			neRetailVatSum.Value = item.RETAIL_VAT_SUM;

			neSupplierPrice.Value = item.SUPPLIER_PRICE;
			neSupplierVatPerUnit.Value = item.SUPPLIER_VAT_PER_UNIT;
			neSupplierPriceVat.Value = item.SUPPLIER_PRICE_VAT;
			neSupplierVatSum.Value = item.SUPPLIER_VAT_SUM;
			neSupplierSumVat.Value = item.SUPPLIER_SUM_VAT;

			neFactAdprice.Value = item.FACT_ADPRICE;
			// The rounded retail margin box shows item.RETAIL_ADPRICE. The editable margin box is
			// set only in Init and CalculateOnValidated.
			neRetailRoundAdprice.Value = item.RETAIL_ADPRICE;
			neRetailPriceVat.Value = item.RETAIL_PRICE_VAT;

			// Detached so the programmatic set does not rewrite item.REGISTER_PRICE or clear
			// _oldValue through teReestrPrice_ValueChanged.
			teReestrPrice.ValueChanged -= teReestrPrice_ValueChanged;
			teReestrPrice.Value = item.REGISTER_PRICE;
			teReestrPrice.ValueChanged += teReestrPrice_ValueChanged;

			// For documents in state "PROC" the lot's maximum price is shown; otherwise the line's
			// own value is shown.
			teMaxPriceSal.Value = _invoice.DOCUMENT_STATE == "PROC" ? item.LOT_MAX_PRICE_SAL : item.MAX_PRICE_SAL;

			teSupplierSum.Value = item.SUPPLIER_SUM;
			teSupplierVatSum.Value = item.SUPPLIER_VAT_SUM;
			teSupplierSumVat.Value = item.SUPPLIER_SUM_VAT;
			teRetailSum.Value = item.RETAIL_SUM;
			teRetailVatSum.Value = item.RETAIL_VAT_SUM;
			teRetailSumVat.Value = item.RETAIL_SUM_VAT;

			nbBreakage.Value = item.BREAKAGE_QTY;
			nbShortfall.Value = item.SHORTFALL_QTY;
			nbWaste.Value = item.WASTE_QTY;
			nbOtherQty.Value = item.OTHER_QTY;
			nbFactQty.Value = item.FACT_QTY;
			
		}

		private void SetControlState(bool isGardelia)
		{
			// Editing needs both the caller's permission and a calculator.
			bool canEdit = _canModify && _iic != null;

			btnGoods.Enabled = canEdit;

			neQty.ReadOnly = !canEdit;
			tbOrderNumber.ReadOnly = !canEdit;
			cbUnit.Enabled = canEdit;
			tbBarCodeSelect.Enabled = canEdit;
			bImportant.Enabled = canEdit;
			teReestrPrice.Enabled = canEdit;

		    // The register price row is visible only for lines flagged IMPORTANT.
		    bool isReestrPriceVisible = item.IMPORTANT;
			teReestrPrice.Visible = lblReestrPrice.Visible = isReestrPriceVisible;

			neProducerPrice.ReadOnly = !canEdit;
			neSupplierAdprice.ReadOnly = !canEdit;
			neRetailVatSum.ReadOnly = !canEdit;

			// Retail VAT can be changed only when VAT changes are allowed and the pricing model
			// uses retail VAT.
			cbVatRetail.Enabled = (canEdit && !_disableVatChange && _invoice.PricingModel.USE_RETAIL_NDS);
			cbVatSupplier.Enabled = (canEdit && !_disableVatChange);


			neSupplierPrice.ReadOnly = !canEdit;
			neSupplierVatPerUnit.ReadOnly = !canEdit;
			neSupplierPriceVat.ReadOnly = !canEdit;
			neSupplierVatSum.ReadOnly = !canEdit;
			neSupplierSumVat.ReadOnly = !canEdit;

			neRetailAdprice.ReadOnly = !canEdit || _suppressModelPriceSalAdpriceChange;
			neRetailRoundAdprice.ReadOnly = true;
			neRetailPriceVat.ReadOnly = !canEdit || _suppressModelPriceSalAdpriceChange;
			neFactAdprice.ReadOnly = !canEdit;
			tpLastSupply.SetEnabled(canEdit && !_suppressModelPriceSalAdpriceChange);

			tbGTD.ReadOnly = canEdit;

			nbGoodsMinQty.Enabled = false;

			// The Ctrl+Left and Ctrl+Right shortcuts in ProcessCmdKey also check these Enabled
			// states.
			bPrev.Enabled = _navigation != null && _navigation.HasPrev;
			bNext.Enabled = _navigation != null && _navigation.HasNext;

			bSeries.Enabled = true;
			
			storePlaceSelect.Visible = isGardelia;
			storePlaceSelectNew.Visible = !isGardelia;
			storePlaceSelectNew.Enabled = canEdit;
			bOK.Enabled = canEdit;

            tbGTD.ReadOnly = !canEdit;
            nbBreakage.ReadOnly = !canEdit;
            nbWaste.ReadOnly = !canEdit;
            nbShortfall.ReadOnly = !canEdit;
            nbOtherQty.ReadOnly = !canEdit;

			editAuctionOrder.ReadOnly = !canEdit;

			// The KIZ checkbox also needs the override right computed for the current line.
			chbAllowKizEntry.Enabled = canEdit && _abilityToOverrideIsKizValue;
        }

		private void OnNumBoxEnter(object sender, EventArgs e)
		{
			// Records the value on focus, so CalculateOnValidated can tell whether the user
			// changed it.
			_oldValue = ((ralraRexNumericBox) sender).Value;
		}

		private void neRetailAdprice_ValueChanged(object sender, EventArgs e)
		{
			// Any change to the margin box while this handler is attached, including the refresh
			// at the end of CalculateOnValidated, forces the next validation to recalculate.
			_oldValue = -999m;
		}

		/// <summary>
		/// The central recalculation. It maps the sender to one calculator entry, feeds the new
		/// value in, and then redraws all the boxes. Unit and VAT selectors take the non-numeric
		/// branch.
		/// </summary>
		private void CalculateOnValidated(object sender, EventArgs e)
		{
			if (_iic == null) return;

		    // Retail price mode is used when the retail price box itself changed, or when the unit
		    // changed while a retail price is already set.
		    var isRetailPrice = sender == neRetailPriceVat || (sender == cbUnit && neRetailPriceVat.Value > 0);

            bool hasAdprice = neRetailAdprice.Value > 0;

            PricingEntry calculatedEntry = null;

		    if (sender is ralraRexNumericBox)
			{
				ralraRexNumericBox neb = (ralraRexNumericBox) sender;
				decimal v = neb.Value;
				// Example: Enter at 10 and leave at 10 means no recalculation and no redraw.
				if (_oldValue == v) return;

				// Each editable box is tied to exactly one calculator entry by its key string.
				// CalculateOnValidated passes the typed value to CalcEntry for that entry.
				if (neb == neQty) calculatedEntry = _iic.Entries.Find("КВ");
				if (neb == neProducerPrice) calculatedEntry = _iic.Entries.Find("ЦИ");
				if (neb == neSupplierAdprice) calculatedEntry = _iic.Entries.Find("ПРНацОпт");
				if (neb == neRetailVatSum) calculatedEntry = _iic.Entries.Find("НДСРозн");

				if (neb == neSupplierPrice) calculatedEntry = _iic.Entries.Find("ЦПбезНДС");
				if (neb == neSupplierVatPerUnit) calculatedEntry = _iic.Entries.Find("НДСОптЕд");
				if (neb == neSupplierPriceVat) calculatedEntry = _iic.Entries.Find("ЦПсНДС");
				if (neb == neSupplierVatSum) calculatedEntry = _iic.Entries.Find("НДСОпт");
				if (neb == neSupplierSumVat) calculatedEntry = _iic.Entries.Find("СПсНДС");
				//Наддавка Колонки Фактическая
				if (neb == neFactAdprice) calculatedEntry = _iic.Entries.Find("ФактПрНац");

				if (neb == neRetailAdprice) calculatedEntry = _iic.Entries.Find("ПРНац");
				if (neb == neRetailPriceVat) calculatedEntry = _iic.Entries.Find("ЦРсНДС");
		
                // The register price has no entry of its own, so every entry is recalculated
                // instead.
                if (neb == teReestrPrice)
				{
					_iic.CalcAllEntries();
				}

				if (calculatedEntry != null)
				{
					_iic.CalcEntry(calculatedEntry, v, hasAdprice , isRetailPrice);
				}

				//WARNING: знаю, что криво: суммы здесь рассчитываться не должны.
				if (neb == nbBreakage) item.BREAKAGE_QTY = v;
				if (neb == nbWaste) item.WASTE_QTY = v;
				if (neb == nbShortfall) item.SHORTFALL_QTY = v;
				if (neb == nbOtherQty) item.OTHER_QTY = v;

				// A non-zero margin is refreshed from the calculator's margin entry. This
				// assignment fires neRetailAdprice_ValueChanged, which clears _oldValue.
				if (neRetailAdprice.Value != 0)
				{
					neRetailAdprice.Value = _iic.Entries.Find("ПРНац").Value;
				}
			}
			else if (sender is MetaPluginDictionarySelectControl)
			{
				MetaPluginDictionarySelectControl dsc = sender as MetaPluginDictionarySelectControl;

				if (dsc == cbUnit)
				{
					// For a unit change, the retail price entry (or the quantity entry) is
					// recalculated with its own current value, so derived figures follow the new
					// NUMERATOR and DENOMINATOR.
					calculatedEntry = _iic.Entries.Find(isRetailPrice ? "ЦРсНДС" : "КВ");
					_iic.CalcEntry(calculatedEntry,calculatedEntry.Value , hasAdprice, isRetailPrice);
				}

				if (dsc == cbVatRetail || dsc == cbVatSupplier)
				{
					// Uses the rates that the VAT handlers wrote onto the item just before calling
					// here.
					_iic.CalcVats(item.RETAIL_VAT,item.SUPPLIER_VAT, hasAdprice, isRetailPrice);
				}
			}

			// Reached only when no early return happened, and refreshes the boxes for both numeric
			// and selector senders.
			Price2Control();
		}

		private void bSeries_Click(object sender, EventArgs e)
		{
			EditSeries();
            // When the button was triggered by a key, focus moves on to the next control after the
            // dialog.
            if (bSeries.ClickedByKey) this.SelectNextControl(ActiveControl, true, true, true, true);
			
		}

		private void EditSeries()
		{
			// The series editor opens read-only when the line cannot be modified.
			SeriesController creditController = new SeriesController(_invoice.ID_INVOICE_GLOBAL, !_canModify, item.ID_GOODS);
			creditController.EditDialog(item);
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void SaveItem()
		{
			// Validates the focused control first, so a value typed but not yet left is included
			// in what is saved.
			CalculateOnValidated(ActiveControl, EventArgs.Empty);

			item.ORDER_NUMBER = tbOrderNumber.Value;
			item.ID_SCALING_RATIO = cbUnit.Id;
			item.GTD_NUMBER = tbGTD.Text;

			if (isGardelia)
			{
				// In this mode only the store-place text is kept, and the id is cleared.
				item.ID_STORE_PLACE = Guid.Empty;
				item.STORE_PLACE_NAME = storePlaceSelect.Text;
			}
			else
			{
				item.ID_STORE_PLACE = storePlaceSelectNew.Guid;
				item.STORE_PLACE_NAME = storePlaceSelectNew.Value == null ? null : storePlaceSelectNew.Value.Text;
			}

		    // Stays null when the optimal-price tab was never created.
		    item.OptPriceLog = tbOptPrice != null ? tbOptPrice.Text : null;
		    item.ID_AUCTION_ORDER = editAuctionOrder.Id;

			item.IS_KIZ = chbAllowKizEntry.Checked;

			// Save handlers receive the form and are expected to read Item.
			OnSave(EventArgs.Empty);
		}

		public event EventHandler Save;

		private void OnSave(EventArgs e)
		{
			if (Save != null) Save(this, e);
		}

		private void bOK_Click(object sender, EventArgs e)
		{
                // Saves before closing, so Save handlers run even though the caller then sees OK.
                SaveItem();
				DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// KeyPreview is on, so these shortcuts are checked before the focused control. F4 without
		/// modifiers opens goods selection only when the line can be modified. Otherwise F4 drops
		/// to the F1–F4 block, which also needs _canModify, so it reaches the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// NOTE: Обработать горячие клавиши
			if ((keyData & Keys.Modifiers) == Keys.None)
			{
				if ((keyData & Keys.KeyCode) == Keys.F4 && _canModify)
				{
					SelectGoods();
					return true;
				}
				if ((keyData & Keys.KeyCode) == Keys.F11)
				{
					UCLastSupply uc = tpLastSupply.SelectedSupply();
					if (uc != null)
					{
						uc.DoShowLastLots();
					}
					// F11 is consumed even when no last-supply tab is selected.
					return true;
				}
				if ((keyData & Keys.KeyCode) == Keys.F9)
				{
					EditSeries();
					return true;
				}
			}
			// Ctrl+arrow keys navigate lines; the bare Ctrl key press itself is excluded.
			if ((keyData & Keys.Modifiers) == Keys.Control && (keyData & Keys.KeyCode) != Keys.ControlKey)
			{
				if ((keyData & Keys.KeyCode) == Keys.Right && bNext.Enabled)
				{
					bNext_Click(bNext, EventArgs.Empty);
					return true;
				}
				if ((keyData & Keys.KeyCode) == Keys.Left && bPrev.Enabled)
				{
					bPrev_Click(bNext, EventArgs.Empty);
					return true;
				}
			}
			if (keyData == Keys.Escape)
			{
				bCancel_Click(bCancel, EventArgs.Empty);
				return true;
			}

			// Ctrl+F5 and unmodified F1–F4 apply the selected tab's last price; they fall through
			// when the line cannot be modified.
			if (((keyData & Keys.KeyCode) == Keys.F5 && (keyData & Keys.Modifiers) == Keys.Control) || 
				(keyData == Keys.F1 || keyData == Keys.F2 || keyData == Keys.F3 || keyData == Keys.F4))
			{
				if (_canModify)
				{
					UCLastSupply uc = tpLastSupply.SelectedSupply();
					if (uc != null)
					{
						uc.DoAssignLastPrice();
					}
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void btnGoods_Click(object sender, EventArgs e)
		{
			SelectGoods();
		}

		/// <summary>
		/// Swaps the goods on the line. The picker is pre-filtered with the first
		/// whitespace-separated word of the current name; for example, "Aspirin Cardio 100mg" gives
		/// "Aspirin".
		/// </summary>
		private void SelectGoods()
		{
			if (_iic != null)
			{
				GOODS newGood;
				using (GoodsSelectWrapper w = new GoodsSelectWrapper())
				{
					string[] nameArray = item.GOODS_NAME.Split();
					w.Filter.FilterValues.Name = nameArray[0];
					w.Contract = _contract == null ? Guid.Empty : _contract.ID_CONTRACTS_GLOBAL;
					w.GosContract = _invoice.ID_GOS_CONTRACT;
					w.DocType = Dictionary.Client.Goods.DocTypeSelectGoods.InvoiceItem;
					w.IdContractorAp = _invoice.ID_CONTRACTOR;
					w.Plugin.Grid(0).SelectRowById(item.ID_GOODS);
					// Cancelling the picker leaves the line unchanged.
					if (w.Show() != EChooseResult.Ok) return;
					newGood = w.Goods;
				}

			    //Если уже указан GTIN и ввод КИЗ, то предложить автозаполнения реквизитов маркировки для нового продукта
			    bool autoFillKizWithPreviousValue = string.IsNullOrWhiteSpace(item.GTIN) == false
			                                        &&
			                                        canChangeMarkingInfo
			                                        && item.IS_KIZ
			                                        && isGardelia == false
			                                        && MessageBox.Show(this,
				                                        "Привязать ранее указанные GTIN и \"Ввод КИЗ\" к новому товару?",
				                                        "Привязать реквизиты маркировки?", MessageBoxButtons.YesNo,
				                                        MessageBoxIcon.Question) == DialogResult.Yes;


                bool searchPrice = _editMode != EEditMode.EM_Edit;
				item.ChangeGoods(newGood, searchPrice, autoFillKizWithPreviousValue);

				// Contract links and the unit belonged to the previous goods, so they are cleared.
				item.ID_CONTRACTS_GOODS_GLOBAL = Guid.Empty;
				item.ID_GOS_CONTRACT_GOODS = Guid.Empty;
				item.ID_SCALING_RATIO = 0;
				OnBind(EventArgs.Empty);
				SeriesController creditController = new SeriesController(_invoice.ID_INVOICE_GLOBAL, SeriesEditMode.SameGoods);
				// The line's series is copied for the new goods and synced back onto the item.
				SERIES ser = creditController.Copy(item.ID_SERIES, item.ID_GOODS);
				creditController.SyncSeries(item, ser);

				// Passes the working item as the new original, so Init clones it again and the
				// form edits a fresh copy.
				Init(item, _editMode, _registerPriceCache);
				_oldValue = -999m;
				// With the baseline cleared, the quantity recalculation always runs for the new
				// goods.
				CalculateOnValidated(neQty, EventArgs.Empty);
				ActiveControl = neQty;
			}
		}

		public event EventHandler Bind;

		private void OnBind(EventArgs e)
		{
			if (Bind != null) Bind(this, e);
		}

		private void bPrev_Click(object sender, EventArgs e)
		{
			// The current line is saved through Save before moving, and focus stays on the same
			// control after Init.
			SaveItem();
			_navigation.Prev();
			INVOICE_ITEM nextItem = _navigation.Current;

			Control c = ActiveControl;
			Init(nextItem, EEditMode.EM_Edit, _registerPriceCache);
			ActiveControl = c;
		}

		private void bNext_Click(object sender, EventArgs e)
		{
			SaveItem();
			_navigation.Next();
			INVOICE_ITEM nextItem = _navigation.Current;

			Control c = ActiveControl;
			Init(nextItem, EEditMode.EM_Edit, _registerPriceCache);
			ActiveControl = c;
		}

		private void bImportant_Click(object sender, EventArgs e)
		{
			// The IMPORTANT flag cannot be toggled here; the button only shows a message.
			MessageBox.Show("Изменение признака ЖНВЛП доступно только из карточки товара справочника номенклатуры", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Adds a typed or scanned barcode to the line's goods. If the lookup already returns the
		/// current goods, only a message is shown. Otherwise the barcode is saved, after
		/// confirmation when it fails validation, and the input is cleared.
		/// </summary>
		private void tbBarCodeSelect_OnGoodsChanged(object sender, GoodsChangedEventArgs e)
		{

			if (string.IsNullOrEmpty(tbBarCodeSelect.Text.Trim()))
			{
				//Если добавляем пустой шк, дальше не идем.
				return;
			}
			bool isOldBarcode = false;
			if (e.Goods != null)
			{
				foreach (DataRowItem goodsItem in e.Goods)
				{
					if (item.ID_GOODS == goodsItem.Id)
					{
						isOldBarcode = true;
					}
				}
			}
			if (isOldBarcode)
			{
				lBarCodeResult.ForeColor = Color.DarkRed;
				lBarCodeResult.Text = "Штрих код уже существует для товара";
			}
			else
			{
				BarcodeBelongType type;
				string goodsBarCode = tbBarCodeSelect.Text;
				if (ralraRexBarcodeTextBox.IsValidBarcode(goodsBarCode, BarcodeType.HumanReadable, out type))
				{
					_itemBL.SaveGoodsBarcode(item.ID_GOODS, goodsBarCode);
					lBarCodeResult.ForeColor = Color.DarkGreen;
					lBarCodeResult.Text = "Штрих код сохранен";
				}
				else if (MessageBox.Show("Введенный штрих код некорректен.\r\nВсе равно сохранить?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					_itemBL.SaveGoodsBarcode(item.ID_GOODS, goodsBarCode);
					lBarCodeResult.ForeColor = Color.DarkGreen;
					lBarCodeResult.Text = "Штрих код сохранен";
				}
				else
				{
					lBarCodeResult.ForeColor = Color.DarkRed;
					lBarCodeResult.Text = "Штрих код не сохранен";
				}
			    this.tbBarCodeSelect.Text = string.Empty;
			}

		}

		private void InvoiceItemForm_Load( object sender, EventArgs e )
		{
			// Tab order is loaded, saved and reset through the pricing model, so it is stored per
			// model.
			TabOrderManager tom = new TabOrderManager(this);
			tom.Save += OnTabOrderSave;
			tom.Load += OnTabOrderLoad;
			tom.Reset += OnTabOrderReset;
			tom.Apply();
		}

		private void OnTabOrderReset(object sender, EventArgs e)
		{
			if (_iic == null)
				return;

			// Reset is sent with an empty document; Load fills e.Doc from the server; Save sends
			// the manager's document.
			PRICING_PRICING_MODEL_BL to = (PRICING_PRICING_MODEL_BL) BLProvider.Instance.GetBL(typeof (PRICING_PRICING_MODEL_BL));
			XmlDocument doc = new XmlDocument();
			to.ManageTabOrder(_iic.Model.ID_PRICING_PRICING_MODEL, TabOrderOperationType.ResetOrder, ref doc);
		}

		private void OnTabOrderLoad(object sender, TabOrderManagerEventArgs e)
		{
			if (_iic == null)
				return;

			PRICING_PRICING_MODEL_BL to = (PRICING_PRICING_MODEL_BL) BLProvider.Instance.GetBL(typeof (PRICING_PRICING_MODEL_BL));
			XmlDocument doc = new XmlDocument();
			to.ManageTabOrder(_iic.Model.ID_PRICING_PRICING_MODEL, TabOrderOperationType.Load, ref doc);
			e.Doc = doc;
		}

		private void OnTabOrderSave(object sender, TabOrderManagerEventArgs e)
		{
			if (_iic == null)
				return;

			PRICING_PRICING_MODEL_BL to = (PRICING_PRICING_MODEL_BL) BLProvider.Instance.GetBL(typeof (PRICING_PRICING_MODEL_BL));
			XmlDocument doc = e.Doc;
			to.ManageTabOrder(_iic.Model.ID_PRICING_PRICING_MODEL, TabOrderOperationType.Save, ref doc);
		}

		private void bRegCert_Click(object sender, EventArgs e)
		{
			RegCertController controller = new RegCertController(!_canModify);
			controller.EditDialog(item);
		}

		IEnumerable<string> OnSearchCert(object sender, string key)
		{
			// Autocomplete suggestions for the customs declaration box are matched by key and
			// filtered to the current goods.
			return _invoiceBL.SuggestIssuedBy(key, item.ID_GOODS);
		}

		private void numericBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// When an earlier handler marked the key as handled, the baseline is dropped so the
			// next validation recalculates.
			if (e.Handled)
			{
				_oldValue = -999m;
			}
		}

		#region ucScalingRatioSelect
		void cbUnit_BeforePluginShow(object sender, ScalingRatioCancelEventArgs e)
		{
			// Limits the unit picker to the ratios of the current goods.
			e.IdGoods = item.ID_GOODS;
		}

		private void cbUnit_ValueChanged(object sender, EventArgs e)
		{
			item.ID_SCALING_RATIO = cbUnit.Id;
			// With no ratio selected the line falls back to 1/1 and an empty name, which keeps the
			// price scaling in OnAssignLastPrice neutral.
			item.NUMERATOR = cbUnit.ScalingRatio == null ? 1 : cbUnit.ScalingRatio.NUMERATOR;
			item.DENOMINATOR = cbUnit.ScalingRatio == null ? 1 : cbUnit.ScalingRatio.DENOMINATOR;
			item.SCALING_RATIO_NAME = cbUnit.ScalingRatio == null ? string.Empty : cbUnit.ScalingRatio.NAME;
			CalculateOnValidated(sender, e);
		}
		#endregion

		#region ucTaxTypeSelect
		private void cbVatRetail_ValueChanged(object sender, EventArgs e)
		{
			// An empty selection is stored as a zero rate.
			item.RETAIL_VAT = cbVatRetail.TaxRate ?? 0;
			CalculateOnValidated(sender, e);
		}

		private void cbVatSupplier_ValueChanged(object sender, EventArgs e)
		{
			item.SUPPLIER_VAT = cbVatSupplier.TaxRate ?? 0;
			CalculateOnValidated(sender, e);
		}
		#endregion

		private void teReestrPrice_ValueChanged(object sender, EventArgs e)
		{
            // The item is updated at once, and the cleared baseline makes the following Validated
            // recalculate.
            this.item.REGISTER_PRICE = this.teReestrPrice.Value;
            this._oldValue = -999m;
		}

	    private void buttonSupplierMargins_Click(object sender, EventArgs e)
	    {
	        // The dialog edits the item's supplier margins directly; the button caption is
	        // refreshed only when it closes with OK.
	        using (var supplierMarginsForm = new SupplierMarginsForm(item))
	        {
	            if (supplierMarginsForm.ShowDialog(this) == DialogResult.OK)
	            {
	                UpdateSupplierMarginsButtonText();
	            }
	        }
	    }

        private void UpdateSupplierMarginsButtonText()
        {
            var text = "Цены поставщиков";

            if(item.SupplierMargins != null && item.SupplierMargins.Any())
            {
                // Example: three margins give the caption "Цены поставщиков (3)".
                text = $"Цены поставщиков ({item.SupplierMargins.Count()})";
            }

            buttonSupplierMargins.Text = text;
    }

	    private void teReestrPrice_Validated(object sender, EventArgs e)
		{
            // Register price edits do not recalculate when model prices are frozen.
            if (_suppressModelPriceSalAdpriceChange)
                return;
		    CalculateOnValidated(sender, e);
		}

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		
		#region Form controls

		#region Labels
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
		[TabOrder.ControlName("Выбор 'Единицы измерения'")]
		private ralraRex.Dictionary.Client.ScalingRatio.ucScalingRatioSelect cbUnit;

		[TabOrder.ControlName("Текст 'Количество'")]
		private ralraRexNumericBox neQty;
		private ralraRex.Controls.NewControls.ralraRexLabel lblQty;

        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel5;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel7;
        private ralraRex.Controls.NewControls.ralraRexLabel lblReestrPrice;
		
        [TabOrder.ControlName("Текст 'Предельная цена производителя'")]
		private ralraRexNumericBox teReestrPrice;

        private ralraRex.Controls.NewControls.ralraRexLabel lblProducerPrice;
		[TabOrder.ControlName("Текст 'Цена производителя'")]
		private ralraRexNumericBox neProducerPrice;
        
        private ralraRex.Controls.NewControls.ralraRexLabel lblContractorAdprice;
		[TabOrder.ControlName("Текст 'Наценка поставщика'")]
		private ralraRexNumericBox neSupplierAdprice;
        
        private ralraRex.Controls.NewControls.ralraRexLabel lblContractorPrice;
		[TabOrder.ControlName("Текст 'Цена поставщика'")]
		private ralraRexNumericBox neSupplierPrice;

        private ralraRex.Controls.NewControls.ralraRexLabel lblContractorVatSum;
		[TabOrder.ControlName("Текст 'Сумма НДС поставщика'")]
		private ralraRexNumericBox neSupplierVatSum;

		[TabOrder.ControlName("Текст 'Наценка розничная'")]
		private ralraRexNumericBox neRetailAdprice;

        private ralraRex.Controls.NewControls.ralraRexLabel lblAdprice;
        [TabOrder.ControlName("Текст 'Цена розничная с НДС'")]
		private ralraRexNumericBox neRetailPriceVat;

        private ralraRex.Controls.NewControls.ralraRexLabel lblRetailPriceWithVat;
		[TabOrder.ControlName("Гр. панель 'Расчет розничной цены'")]
		private GroupBox groupBox2;

		private ralraRex.Controls.NewControls.ralraRexLabel lblVATSum;

		[TabOrder.ControlName("Кнопка 'Серии'")]
		private SeriesEditButton bSeries;
		[TabOrder.ControlName("Текст 'Ставка НДС'")]
		private ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect cbVatRetail;
		/// <summary>
		/// Shows the shortcut hints for the navigation and goods buttons.
		/// </summary>
		private ToolTip ttRealValue;
		[TabOrder.ControlName("Текст 'Наценка розн. окр.'", false)]
		private ralraRexNumericBox neRetailRoundAdprice;
		[TabOrder.ControlName("Кнопка 'Выбор товара'")]
		private Button btnGoods;
		private Label lblGoods;
		[TabOrder.ControlName("Кнопка 'Признак ЖНВЛП'")]
		private Button bImportant;
		/// <summary>
		/// Image 0 or 1 on bImportant follows item.IMPORTANT in Init.
		/// </summary>
		private ImageList imageList1;
		
		private Label lblRetailVatSum;
		private Label lblContractorVatPerUnit;
		[TabOrder.ControlName("Текст 'Цена поставщика с НДС'")]
		private ralraRexNumericBox neSupplierPriceVat;
		[TabOrder.ControlName("Текст 'Сумма поставщика с НДС'")]
		private ralraRexNumericBox neSupplierSumVat;
		private ralraRex.Controls.NewControls.ralraRexLabel lblContractorSumWithVat;
		private ralraRex.Controls.NewControls.ralraRexLabel lblContractorPriceWithVat;
		[TabOrder.ControlName("Текст 'НДС поставщика на единицу'")]
		private ralraRexNumericBox neSupplierVatPerUnit;
		[TabOrder.ControlName("Текст 'Сумма НДС розн.'")]
		private ralraRexNumericBox neRetailVatSum;
		[TabOrder.ControlName("Кнопка 'Предыдущий.'")]
		private Button bPrev;
		[TabOrder.ControlName("Кнопка 'Следующий'")]
		private Button bNext;
		[TabOrder.ControlName("Кнопка 'OK'")]
		private Button bOK;
		[TabOrder.ControlName("Кнопка 'Отмена'")]
		private Button bCancel;
        private ralraRex.Controls.NewControls.ralraRexLabel lblSum;
        private ralraRex.Controls.NewControls.ralraRexLabel lblContractorSum;
		[TabOrder.ControlName("Гр. панель", false)]
		private GroupBox groupBox3;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel6;

		[TabOrder.ControlName("Текст 'Сумма поставщика'", false)]
		private ralraRexNumericBox teSupplierSum;
		[TabOrder.ControlName("Текст 'Сумма НДС поставщика'", false)]
		private ralraRexNumericBox teSupplierVatSum;
		[TabOrder.ControlName("Текст 'Сумма поставщика с НДС'", false)]
		private ralraRexNumericBox teSupplierSumVat;




		[TabOrder.ControlName("Текст 'Сумма розн.'", false)]
		private ralraRexNumericBox teRetailSum;
		[TabOrder.ControlName("Текст 'Сумма НДС розн.'", false)]
		private ralraRexNumericBox teRetailVatSum;
		[TabOrder.ControlName("Текст 'Сумма розн. с НДС'", false)]
		private ralraRexNumericBox teRetailSumVat;
		private Label label5;
		[TabOrder.ControlName("Текст 'Присвоение ШК товару'")]
		private ralraRexBarCodeGoodsSelectTextBox tbBarCodeSelect;
		private Label lBarCodeResult;
		[TabOrder.ControlName("Текст 'Минимальное количество товара'")]
		private ralraRexNumericBox nbGoodsMinQty;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
		[TabOrder.ControlName("Выбор 'Место хранения'")]
		private ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView storePlaceSelect;
		private ralraRexLabel ralraRexLabel8;
        private ralraRex.Controls.NewControls.ralraRexButton bRegCert;
		/// <summary>
		/// Init fills this with last-supply pages and may add contract and optimal-price pages.
		/// </summary>
		private LastSupplyTabControl tpLastSupply;
		private TabPage tabPage1;
		private Label label1;
		[TabOrder.ControlName("Текст 'Факт. нац.,%'", false)]
		private ralraRexNumericBox neFactAdprice;
		private Label label2;
		private Label label3;
		private ralraRexNumericBox nbBreakage;
		private ralraRexLabel ralraRexLabel9;
		private ralraRexLabel ralraRexLabel10;
		private ralraRexNumericBox nbWaste;
		private ralraRexLabel ralraRexLabel11;
		private ralraRexNumericBox nbShortfall;
		private ralraRexLabel ralraRexLabel12;
		/// <summary>
		/// Only displays item.FACT_QTY; it is never read back into the item.
		/// </summary>
		private ralraRexNumericBox nbFactQty;
		private ralraRexNumericBox nbOtherQty;
		private ralraRexLabel ralraRexLabel13;
		private ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox tbGTD;
		private ralraRexLabel lblMaxPriceSal;
		/// <summary>
		/// Visible only when item.MAX_PRICE_SAL is positive.
		/// </summary>
		private ralraRexNumericBox teMaxPriceSal;
		[TabOrder.ControlName("Выбор 'Место хранения'")]
		private ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect storePlaceSelectNew;
		private ralraRexLabel lbOrderNum;
		private ralraRexTextEdit tbOrderNumber;
		private Button buttonSupplierMargins;
		private ralraRexLabel ralraRexLabel14;
		private UCAuctionOrderSelect editAuctionOrder;
		private ucTaxTypeSelect cbVatSupplier;
		private Label label4;
		/// <summary>
		/// Its state is written to item.IS_KIZ by SaveItem, and it is enabled only when the line
		/// can be edited and the KIZ override is allowed.
		/// </summary>
		private CheckBox chbAllowKizEntry;
		#endregion Labels		
		#endregion Form controls

		#region Windows Form Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( InvoiceItemForm ) );
            SKValusIndicatorEmpty sKValusIndicatorEmpty1 = new SKValusIndicatorEmpty();
			this.cbVatRetail = new ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.neSupplierPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierVatPerUnit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neRetailRoundAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neRetailPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorSumWithVat = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblContractorVatSum = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblContractorPriceWithVat = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblContractorVatPerUnit = new System.Windows.Forms.Label();
			this.lblContractorPrice = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblRetailPriceWithVat = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblAdprice = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ttRealValue = new System.Windows.Forms.ToolTip( this.components );
			this.bPrev = new System.Windows.Forms.Button();
			this.bNext = new System.Windows.Forms.Button();
			this.btnGoods = new System.Windows.Forms.Button();
			this.lblGoods = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList( this.components );
			this.lblRetailVatSum = new System.Windows.Forms.Label();
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.lBarCodeResult = new System.Windows.Forms.Label();
			this.storePlaceSelect = new ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView();
			this.ralraRexLabel8 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel6 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblContractorSum = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblSum = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblContractorAdprice = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblProducerPrice = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblQty = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblVATSum = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.lblReestrPrice = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel7 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel5 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.cbUnit = new ralraRex.Dictionary.Client.ScalingRatio.ucScalingRatioSelect();
			this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.bRegCert = new ralraRex.Controls.NewControls.ralraRexButton( this.components );
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.ralraRexLabel9 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel10 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel11 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel12 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.ralraRexLabel13 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.nbOtherQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbFactQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbShortfall = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbWaste = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbBreakage = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neFactAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbGoodsMinQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.tbBarCodeSelect = new ralraRex.Dictionary.Client.Controls.ralraRexBarCodeGoodsSelectTextBox();
			this.teRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teRetailSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neProducerPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teReestrPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.tbGTD = new ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox();
			this.lblMaxPriceSal = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.teMaxPriceSal = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.storePlaceSelectNew = new ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect();
			this.lbOrderNum = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.tbOrderNumber = new ralraRex.Controls.NewControls.ralraRexTextEdit( this.components );
			this.buttonSupplierMargins = new System.Windows.Forms.Button();
			this.bImportant = new System.Windows.Forms.Button();
			this.ralraRexLabel14 = new ralraRex.Controls.NewControls.ralraRexLabel( this.components );
			this.editAuctionOrder = new ralraRex.Auction.Controls.UCAuctionOrderSelect();
			this.cbVatSupplier = new ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect();
			this.label4 = new System.Windows.Forms.Label();
			this.tpLastSupply = new ralraRex.Invoice.Client.Controls.LastSupplyTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.bSeries = new ralraRex.Invoice.Client.SeriesEditButton();
			this.chbAllowKizEntry = new System.Windows.Forms.CheckBox();
			this.groupBox2.SuspendLayout();
			this.tpLastSupply.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbVatRetail
			// 
			this.cbVatRetail.ClearTextOnValidatingIfValueIsEmpty = true;
			this.cbVatRetail.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.ELikeSearch;
			this.cbVatRetail.FocusAfterSelectEntity = true;
			this.cbVatRetail.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic );
			this.cbVatRetail.Location = new System.Drawing.Point( 622, 191 );
			this.cbVatRetail.Name = "cbVatRetail";
			this.cbVatRetail.PluginMnemocode = "TAX_TYPE";
			this.cbVatRetail.SelectNextControlAfterSelectEntity = false;
			this.cbVatRetail.Size = new System.Drawing.Size( 109, 20 );
			this.cbVatRetail.TabIndex = 21;
			this.cbVatRetail.TabStop = false;
			this.cbVatRetail.UseEnterToOpenPlugin = true;
			this.cbVatRetail.UseSpaceToOpenPlugin = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.neSupplierPriceVat );
			this.groupBox2.Controls.Add( this.neSupplierSumVat );
			this.groupBox2.Controls.Add( this.neSupplierVatSum );
			this.groupBox2.Controls.Add( this.neSupplierVatPerUnit );
			this.groupBox2.Controls.Add( this.neRetailRoundAdprice );
			this.groupBox2.Controls.Add( this.neSupplierPrice );
			this.groupBox2.Controls.Add( this.neRetailAdprice );
			this.groupBox2.Controls.Add( this.neRetailPriceVat );
			this.groupBox2.Controls.Add( this.lblContractorSumWithVat );
			this.groupBox2.Controls.Add( this.lblContractorVatSum );
			this.groupBox2.Controls.Add( this.lblContractorPriceWithVat );
			this.groupBox2.Controls.Add( this.lblContractorVatPerUnit );
			this.groupBox2.Controls.Add( this.lblContractorPrice );
			this.groupBox2.Controls.Add( this.lblRetailPriceWithVat );
			this.groupBox2.Controls.Add( this.lblAdprice );
			this.groupBox2.Location = new System.Drawing.Point( 9, 212 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 722, 61 );
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Расчет отпускной цены";
			// 
			// neSupplierPriceVat
			// 
			this.neSupplierPriceVat.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierPriceVat.DecimalPlaces = 4;
			this.neSupplierPriceVat.DecimalSeparator = ',';
			this.neSupplierPriceVat.Location = new System.Drawing.Point( 198, 32 );
			this.neSupplierPriceVat.MaxLength = 18;
			this.neSupplierPriceVat.Name = "neSupplierPriceVat";
			this.neSupplierPriceVat.Nullable = false;
			this.neSupplierPriceVat.Positive = true;
			this.neSupplierPriceVat.Size = new System.Drawing.Size( 98, 20 );
			this.neSupplierPriceVat.TabIndex = 9;
			this.neSupplierPriceVat.Text = "0,0000";
			this.neSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierPriceVat.ThousandSeparator = ' ';
			this.neSupplierPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierPriceVat.Value = new decimal( new int[] {
            0,
            0,
            0,
            262144} );
			this.neSupplierPriceVat.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierPriceVat.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neSupplierSumVat
			// 
			this.neSupplierSumVat.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierSumVat.DecimalPlaces = 2;
			this.neSupplierSumVat.DecimalSeparator = ',';
			this.neSupplierSumVat.Location = new System.Drawing.Point( 384, 32 );
			this.neSupplierSumVat.MaxLength = 16;
			this.neSupplierSumVat.Name = "neSupplierSumVat";
			this.neSupplierSumVat.Nullable = false;
			this.neSupplierSumVat.Positive = true;
			this.neSupplierSumVat.Size = new System.Drawing.Size( 76, 20 );
			this.neSupplierSumVat.TabIndex = 11;
			this.neSupplierSumVat.TabStop = false;
			this.neSupplierSumVat.Text = "0,00";
			this.neSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierSumVat.ThousandSeparator = ' ';
			this.neSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierSumVat.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neSupplierSumVat.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierSumVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierSumVat.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neSupplierVatSum
			// 
			this.neSupplierVatSum.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierVatSum.DecimalPlaces = 2;
			this.neSupplierVatSum.DecimalSeparator = ',';
			this.neSupplierVatSum.Location = new System.Drawing.Point( 302, 32 );
			this.neSupplierVatSum.MaxLength = 16;
			this.neSupplierVatSum.Name = "neSupplierVatSum";
			this.neSupplierVatSum.Nullable = false;
			this.neSupplierVatSum.Positive = true;
			this.neSupplierVatSum.Size = new System.Drawing.Size( 76, 20 );
			this.neSupplierVatSum.TabIndex = 10;
			this.neSupplierVatSum.TabStop = false;
			this.neSupplierVatSum.Text = "0,00";
			this.neSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierVatSum.ThousandSeparator = ' ';
			this.neSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierVatSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neSupplierVatSum.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierVatSum.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neSupplierVatPerUnit
			// 
			this.neSupplierVatPerUnit.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierVatPerUnit.DecimalPlaces = 4;
			this.neSupplierVatPerUnit.DecimalSeparator = ',';
			this.neSupplierVatPerUnit.Location = new System.Drawing.Point( 113, 32 );
			this.neSupplierVatPerUnit.MaxLength = 18;
			this.neSupplierVatPerUnit.Name = "neSupplierVatPerUnit";
			this.neSupplierVatPerUnit.Nullable = false;
			this.neSupplierVatPerUnit.Positive = true;
			this.neSupplierVatPerUnit.Size = new System.Drawing.Size( 79, 20 );
			this.neSupplierVatPerUnit.TabIndex = 8;
			this.neSupplierVatPerUnit.TabStop = false;
			this.neSupplierVatPerUnit.Text = "0,0000";
			this.neSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierVatPerUnit.ThousandSeparator = ' ';
			this.neSupplierVatPerUnit.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierVatPerUnit.Value = new decimal( new int[] {
            0,
            0,
            0,
            262144} );
			this.neSupplierVatPerUnit.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierVatPerUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierVatPerUnit.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neRetailRoundAdprice
			// 
			this.neRetailRoundAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailRoundAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailRoundAdprice.DecimalPlaces = 2;
			this.neRetailRoundAdprice.DecimalSeparator = ',';
			this.neRetailRoundAdprice.Enabled = false;
			this.neRetailRoundAdprice.Location = new System.Drawing.Point( 554, 32 );
			this.neRetailRoundAdprice.MaxLength = 16;
			this.neRetailRoundAdprice.Name = "neRetailRoundAdprice";
			this.neRetailRoundAdprice.Nullable = false;
			this.neRetailRoundAdprice.Positive = true;
			this.neRetailRoundAdprice.Size = new System.Drawing.Size( 53, 20 );
			this.neRetailRoundAdprice.TabIndex = 13;
			this.neRetailRoundAdprice.TabStop = false;
			this.neRetailRoundAdprice.Text = "0,00";
			this.neRetailRoundAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailRoundAdprice.ThousandSeparator = ' ';
			this.neRetailRoundAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neRetailRoundAdprice.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neRetailRoundAdprice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			// 
			// neSupplierPrice
			// 
			this.neSupplierPrice.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierPrice.DecimalPlaces = 4;
			this.neSupplierPrice.DecimalSeparator = ',';
			this.neSupplierPrice.Location = new System.Drawing.Point( 8, 32 );
			this.neSupplierPrice.MaxLength = 18;
			this.neSupplierPrice.Name = "neSupplierPrice";
			this.neSupplierPrice.Nullable = false;
			this.neSupplierPrice.Positive = true;
			this.neSupplierPrice.Size = new System.Drawing.Size( 99, 20 );
			this.neSupplierPrice.TabIndex = 7;
			this.neSupplierPrice.Text = "0,0000";
			this.neSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierPrice.ThousandSeparator = ' ';
			this.neSupplierPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierPrice.Value = new decimal( new int[] {
            0,
            0,
            0,
            262144} );
			this.neSupplierPrice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierPrice.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neRetailAdprice
			// 
			this.neRetailAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailAdprice.DecimalPlaces = 2;
			this.neRetailAdprice.DecimalSeparator = ',';
			this.neRetailAdprice.Location = new System.Drawing.Point( 476, 32 );
			this.neRetailAdprice.MaxLength = 16;
			this.neRetailAdprice.Name = "neRetailAdprice";
			this.neRetailAdprice.Nullable = false;
			this.neRetailAdprice.Positive = true;
			this.neRetailAdprice.Size = new System.Drawing.Size( 72, 20 );
			this.neRetailAdprice.TabIndex = 12;
			this.neRetailAdprice.Text = "0,00";
			this.neRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailAdprice.ThousandSeparator = ' ';
			this.neRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neRetailAdprice.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neRetailAdprice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neRetailAdprice.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neRetailPriceVat
			// 
			this.neRetailPriceVat.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailPriceVat.DecimalPlaces = 2;
			this.neRetailPriceVat.DecimalSeparator = ',';
			this.neRetailPriceVat.Location = new System.Drawing.Point( 613, 32 );
			this.neRetailPriceVat.MaxLength = 16;
			this.neRetailPriceVat.Name = "neRetailPriceVat";
			this.neRetailPriceVat.Nullable = false;
			this.neRetailPriceVat.Positive = true;
			this.neRetailPriceVat.Size = new System.Drawing.Size( 102, 20 );
			this.neRetailPriceVat.TabIndex = 14;
			this.neRetailPriceVat.Text = "0,00";
			this.neRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailPriceVat.ThousandSeparator = ' ';
			this.neRetailPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neRetailPriceVat.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neRetailPriceVat.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neRetailPriceVat.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// lblContractorSumWithVat
			// 
			this.lblContractorSumWithVat.AutoSize = true;
			this.lblContractorSumWithVat.Location = new System.Drawing.Point( 384, 16 );
			this.lblContractorSumWithVat.Name = "lblContractorSumWithVat";
			this.lblContractorSumWithVat.Size = new System.Drawing.Size( 80, 13 );
			this.lblContractorSumWithVat.TabIndex = 4;
			this.lblContractorSumWithVat.Text = "Сумма с НДС:";
			// 
			// lblContractorVatSum
			// 
			this.lblContractorVatSum.AutoSize = true;
			this.lblContractorVatSum.Location = new System.Drawing.Point( 302, 16 );
			this.lblContractorVatSum.Name = "lblContractorVatSum";
			this.lblContractorVatSum.Size = new System.Drawing.Size( 71, 13 );
			this.lblContractorVatSum.TabIndex = 3;
			this.lblContractorVatSum.Text = "Сумма НДС:";
			// 
			// lblContractorPriceWithVat
			// 
			this.lblContractorPriceWithVat.AutoSize = true;
			this.lblContractorPriceWithVat.Location = new System.Drawing.Point( 198, 16 );
			this.lblContractorPriceWithVat.Name = "lblContractorPriceWithVat";
			this.lblContractorPriceWithVat.Size = new System.Drawing.Size( 101, 13 );
			this.lblContractorPriceWithVat.TabIndex = 2;
			this.lblContractorPriceWithVat.Text = "Цена пост. с НДС:";
			// 
			// lblContractorVatPerUnit
			// 
			this.lblContractorVatPerUnit.AutoSize = true;
			this.lblContractorVatPerUnit.Location = new System.Drawing.Point( 113, 16 );
			this.lblContractorVatPerUnit.Name = "lblContractorVatPerUnit";
			this.lblContractorVatPerUnit.Size = new System.Drawing.Size( 63, 13 );
			this.lblContractorVatPerUnit.TabIndex = 1;
			this.lblContractorVatPerUnit.Text = "НДС пост.:";
			this.lblContractorVatPerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblContractorPrice
			// 
			this.lblContractorPrice.AutoSize = true;
			this.lblContractorPrice.Location = new System.Drawing.Point( 8, 16 );
			this.lblContractorPrice.Name = "lblContractorPrice";
			this.lblContractorPrice.Size = new System.Drawing.Size( 101, 13 );
			this.lblContractorPrice.TabIndex = 0;
			this.lblContractorPrice.Text = "Цена поставщика:";
			// 
			// lblRetailPriceWithVat
			// 
			this.lblRetailPriceWithVat.AutoSize = true;
			this.lblRetailPriceWithVat.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )) );
			this.lblRetailPriceWithVat.Location = new System.Drawing.Point( 613, 16 );
			this.lblRetailPriceWithVat.Name = "lblRetailPriceWithVat";
			this.lblRetailPriceWithVat.Size = new System.Drawing.Size( 106, 13 );
			this.lblRetailPriceWithVat.TabIndex = 6;
			this.lblRetailPriceWithVat.Text = "Цена отпускная:";
			// 
			// lblAdprice
			// 
			this.lblAdprice.AutoSize = true;
			this.lblAdprice.Location = new System.Drawing.Point( 473, 16 );
			this.lblAdprice.Name = "lblAdprice";
			this.lblAdprice.Size = new System.Drawing.Size( 68, 13 );
			this.lblAdprice.TabIndex = 5;
			this.lblAdprice.Text = "Наценка, %:";
			// 
			// bPrev
			// 
			this.bPrev.Enabled = false;
			this.bPrev.Location = new System.Drawing.Point( 389, 455 );
			this.bPrev.Name = "bPrev";
			this.bPrev.Size = new System.Drawing.Size( 85, 23 );
			this.bPrev.TabIndex = 40;
			this.bPrev.TabStop = false;
			this.bPrev.Text = "Предыдущий";
			this.ttRealValue.SetToolTip( this.bPrev, "Ctrl+Влево" );
			this.bPrev.UseVisualStyleBackColor = true;
			this.bPrev.Click += new System.EventHandler( this.bPrev_Click );
			// 
			// bNext
			// 
			this.bNext.Enabled = false;
			this.bNext.Location = new System.Drawing.Point( 477, 455 );
			this.bNext.Name = "bNext";
			this.bNext.Size = new System.Drawing.Size( 87, 23 );
			this.bNext.TabIndex = 41;
			this.bNext.TabStop = false;
			this.bNext.Text = "Следующий";
			this.ttRealValue.SetToolTip( this.bNext, "Ctrl+Вправо" );
			this.bNext.UseVisualStyleBackColor = true;
			this.bNext.Click += new System.EventHandler( this.bNext_Click );
			// 
			// btnGoods
			// 
			this.btnGoods.Image = ( (System.Drawing.Image)( resources.GetObject( "btnGoods.Image" ) ) );
			this.btnGoods.Location = new System.Drawing.Point( 496, 2 );
			this.btnGoods.Name = "btnGoods";
			this.btnGoods.Size = new System.Drawing.Size( 29, 23 );
			this.btnGoods.TabIndex = 1;
			this.btnGoods.TabStop = false;
			this.ttRealValue.SetToolTip( this.btnGoods, "Выбрать товар(F4)" );
			this.btnGoods.UseVisualStyleBackColor = true;
			this.btnGoods.Click += new System.EventHandler( this.btnGoods_Click );
			// 
			// lblGoods
			// 
			this.lblGoods.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )) );
			this.lblGoods.Location = new System.Drawing.Point( 3, 4 );
			this.lblGoods.Name = "lblGoods";
			this.lblGoods.Size = new System.Drawing.Size( 488, 56 );
			this.lblGoods.TabIndex = 0;
			this.lblGoods.Text = "Анальгин фторурацил 50 мг №28 (Нижфарм)";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName( 0, "fi16-vital0.ico" );
			this.imageList1.Images.SetKeyName( 1, "fi16-vital.ico" );
			// 
			// lblRetailVatSum
			// 
			this.lblRetailVatSum.AutoSize = true;
			this.lblRetailVatSum.Location = new System.Drawing.Point( 562, 174 );
			this.lblRetailVatSum.Name = "lblRetailVatSum";
			this.lblRetailVatSum.Size = new System.Drawing.Size( 64, 13 );
			this.lblRetailVatSum.TabIndex = 15;
			this.lblRetailVatSum.Text = "НДС розн.:";
			this.lblRetailVatSum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point( 567, 455 );
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size( 87, 23 );
			this.bOK.TabIndex = 42;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler( this.bOK_Click );
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point( 657, 455 );
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size( 75, 23 );
			this.bCancel.TabIndex = 43;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler( this.bCancel_Click );
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point( 9, 163 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 722, 10 );
			this.groupBox3.TabIndex = 12;
			this.groupBox3.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point( 292, 434 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 32, 13 );
			this.label5.TabIndex = 38;
			this.label5.Text = "ГТД:";
			// 
			// lBarCodeResult
			// 
			this.lBarCodeResult.AutoSize = true;
			this.lBarCodeResult.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )) );
			this.lBarCodeResult.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
			this.lBarCodeResult.Location = new System.Drawing.Point( 581, 114 );
			this.lBarCodeResult.Name = "lBarCodeResult";
			this.lBarCodeResult.Size = new System.Drawing.Size( 29, 12 );
			this.lBarCodeResult.TabIndex = 45;
			this.lBarCodeResult.Text = "label7";
			// 
			// storePlaceSelect
			// 
			this.storePlaceSelect.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic );
			this.storePlaceSelect.Location = new System.Drawing.Point( 212, 191 );
			this.storePlaceSelect.Name = "storePlaceSelect";
			this.storePlaceSelect.ReadOnly = true;
			this.storePlaceSelect.Size = new System.Drawing.Size( 144, 20 );
			this.storePlaceSelect.TabIndex = 0;
			this.storePlaceSelect.TabStop = false;
			// 
			// ralraRexLabel8
			// 
			this.ralraRexLabel8.AutoSize = true;
			this.ralraRexLabel8.Location = new System.Drawing.Point( 223, 175 );
			this.ralraRexLabel8.Name = "ralraRexLabel8";
			this.ralraRexLabel8.Size = new System.Drawing.Size( 92, 13 );
			this.ralraRexLabel8.TabIndex = 48;
			this.ralraRexLabel8.Text = "Место хранения:";
			// 
			// ralraRexLabel4
			// 
			this.ralraRexLabel4.AutoSize = true;
			this.ralraRexLabel4.Location = new System.Drawing.Point( 369, 95 );
			this.ralraRexLabel4.Name = "ralraRexLabel4";
			this.ralraRexLabel4.Size = new System.Drawing.Size( 58, 13 );
			this.ralraRexLabel4.TabIndex = 47;
			this.ralraRexLabel4.Text = "Мин. к-во:";
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel1.Location = new System.Drawing.Point( 371, 276 );
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size( 112, 13 );
			this.ralraRexLabel1.TabIndex = 28;
			this.ralraRexLabel1.Text = "Сумма розн. б/НДС:";
			// 
			// ralraRexLabel2
			// 
			this.ralraRexLabel2.AutoSize = true;
			this.ralraRexLabel2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.ralraRexLabel2.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel2.Location = new System.Drawing.Point( 623, 276 );
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size( 105, 13 );
			this.ralraRexLabel2.TabIndex = 30;
			this.ralraRexLabel2.Text = "Всего на сумму:";
			// 
			// ralraRexLabel6
			// 
			this.ralraRexLabel6.AutoSize = true;
			this.ralraRexLabel6.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel6.Location = new System.Drawing.Point( 515, 276 );
			this.ralraRexLabel6.Name = "ralraRexLabel6";
			this.ralraRexLabel6.Size = new System.Drawing.Size( 71, 13 );
			this.ralraRexLabel6.TabIndex = 29;
			this.ralraRexLabel6.Text = "Сумма НДС:";
			// 
			// lblContractorSum
			// 
			this.lblContractorSum.AutoSize = true;
			this.lblContractorSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblContractorSum.Location = new System.Drawing.Point( 14, 276 );
			this.lblContractorSum.Name = "lblContractorSum";
			this.lblContractorSum.Size = new System.Drawing.Size( 111, 13 );
			this.lblContractorSum.TabIndex = 25;
			this.lblContractorSum.Text = "Сумма пост. б/НДС:";
			// 
			// lblSum
			// 
			this.lblSum.AutoSize = true;
			this.lblSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.lblSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblSum.Location = new System.Drawing.Point( 221, 276 );
			this.lblSum.Name = "lblSum";
			this.lblSum.Size = new System.Drawing.Size( 105, 13 );
			this.lblSum.TabIndex = 27;
			this.lblSum.Text = "Всего на сумму:";
			// 
			// lblContractorAdprice
			// 
			this.lblContractorAdprice.AutoSize = true;
			this.lblContractorAdprice.Location = new System.Drawing.Point( 113, 175 );
			this.lblContractorAdprice.Name = "lblContractorAdprice";
			this.lblContractorAdprice.Size = new System.Drawing.Size( 97, 13 );
			this.lblContractorAdprice.TabIndex = 14;
			this.lblContractorAdprice.Text = "Опт. надбавка, %:";
			// 
			// lblProducerPrice
			// 
			this.lblProducerPrice.AutoSize = true;
			this.lblProducerPrice.Location = new System.Drawing.Point( 15, 175 );
			this.lblProducerPrice.Name = "lblProducerPrice";
			this.lblProducerPrice.Size = new System.Drawing.Size( 84, 13 );
			this.lblProducerPrice.TabIndex = 13;
			this.lblProducerPrice.Text = "Цена произ-ля:";
			// 
			// lblQty
			// 
			this.lblQty.AutoSize = true;
			this.lblQty.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)( 204 )) );
			this.lblQty.Location = new System.Drawing.Point( 538, 7 );
			this.lblQty.Name = "lblQty";
			this.lblQty.Size = new System.Drawing.Size( 76, 13 );
			this.lblQty.TabIndex = 2;
			this.lblQty.Text = "Кол-во док:";
			// 
			// lblVATSum
			// 
			this.lblVATSum.AutoSize = true;
			this.lblVATSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblVATSum.Location = new System.Drawing.Point( 131, 276 );
			this.lblVATSum.Name = "lblVATSum";
			this.lblVATSum.Size = new System.Drawing.Size( 71, 13 );
			this.lblVATSum.TabIndex = 26;
			this.lblVATSum.Text = "Сумма НДС:";
			// 
			// lblReestrPrice
			// 
			this.lblReestrPrice.AutoSize = true;
			this.lblReestrPrice.Location = new System.Drawing.Point( 90, 95 );
			this.lblReestrPrice.Name = "lblReestrPrice";
			this.lblReestrPrice.Size = new System.Drawing.Size( 153, 13 );
			this.lblReestrPrice.TabIndex = 8;
			this.lblReestrPrice.Text = "Предельная цена произв-ля:";
			// 
			// ralraRexLabel7
			// 
			this.ralraRexLabel7.AutoSize = true;
			this.ralraRexLabel7.Location = new System.Drawing.Point( 485, 95 );
			this.ralraRexLabel7.Name = "ralraRexLabel7";
			this.ralraRexLabel7.Size = new System.Drawing.Size( 92, 13 );
			this.ralraRexLabel7.TabIndex = 10;
			this.ralraRexLabel7.Text = "Добавление ШК:";
			// 
			// ralraRexLabel5
			// 
			this.ralraRexLabel5.AutoSize = true;
			this.ralraRexLabel5.Location = new System.Drawing.Point( 4, 95 );
			this.ralraRexLabel5.Name = "ralraRexLabel5";
			this.ralraRexLabel5.Size = new System.Drawing.Size( 52, 13 );
			this.ralraRexLabel5.TabIndex = 6;
			this.ralraRexLabel5.Text = "ЖНВЛП:";
			// 
			// cbUnit
			// 
			this.cbUnit.ClearTextOnValidatingIfValueIsEmpty = true;
			this.cbUnit.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.ELikeSearch;
			this.cbUnit.FocusAfterSelectEntity = true;
			this.cbUnit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic );
			this.cbUnit.Location = new System.Drawing.Point( 583, 64 );
			this.cbUnit.Name = "cbUnit";
			this.cbUnit.PluginMnemocode = "SCALING_RATIO";
			this.cbUnit.SelectNextControlAfterSelectEntity = false;
			this.cbUnit.Size = new System.Drawing.Size( 133, 20 );
			this.cbUnit.TabIndex = 5;
			this.cbUnit.TabStop = false;
			this.cbUnit.UseEnterToOpenPlugin = true;
			this.cbUnit.UseSpaceToOpenPlugin = true;
			this.cbUnit.BeforePluginShow += new System.EventHandler<ralraRex.Dictionary.Client.ScalingRatio.ScalingRatioCancelEventArgs>( this.cbUnit_BeforePluginShow );
			this.cbUnit.ValueChanged += new System.EventHandler( this.cbUnit_ValueChanged );
			// 
			// ralraRexLabel3
			// 
			this.ralraRexLabel3.AutoSize = true;
			this.ralraRexLabel3.Location = new System.Drawing.Point( 531, 67 );
			this.ralraRexLabel3.Name = "ralraRexLabel3";
			this.ralraRexLabel3.Size = new System.Drawing.Size( 52, 13 );
			this.ralraRexLabel3.TabIndex = 4;
			this.ralraRexLabel3.Text = "Ед. изм.:";
			// 
			// bRegCert
			// 
			this.bRegCert.Location = new System.Drawing.Point( 161, 428 );
			this.bRegCert.Name = "bRegCert";
			this.bRegCert.Size = new System.Drawing.Size( 112, 24 );
			this.bRegCert.TabIndex = 49;
			this.bRegCert.TabStop = false;
			this.bRegCert.Text = "Рег. сертификаты";
			this.bRegCert.UseCompatibleTextRendering = true;
			this.bRegCert.Click += new System.EventHandler( this.bRegCert_Click );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 15, 313 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 95, 13 );
			this.label1.TabIndex = 51;
			this.label1.Text = "Последние цены:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 624, 174 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 114, 13 );
			this.label2.TabIndex = 53;
			this.label2.Text = "Ставка НДС розн.,%:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 482, 174 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 76, 13 );
			this.label3.TabIndex = 54;
			this.label3.Text = "Факт. нац, %:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ralraRexLabel9
			// 
			this.ralraRexLabel9.AutoSize = true;
			this.ralraRexLabel9.Location = new System.Drawing.Point( 4, 67 );
			this.ralraRexLabel9.Name = "ralraRexLabel9";
			this.ralraRexLabel9.Size = new System.Drawing.Size( 29, 13 );
			this.ralraRexLabel9.TabIndex = 56;
			this.ralraRexLabel9.Text = "Бой:";
			// 
			// ralraRexLabel10
			// 
			this.ralraRexLabel10.AutoSize = true;
			this.ralraRexLabel10.Location = new System.Drawing.Point( 88, 67 );
			this.ralraRexLabel10.Name = "ralraRexLabel10";
			this.ralraRexLabel10.Size = new System.Drawing.Size( 35, 13 );
			this.ralraRexLabel10.TabIndex = 58;
			this.ralraRexLabel10.Text = "Брак:";
			// 
			// ralraRexLabel11
			// 
			this.ralraRexLabel11.AutoSize = true;
			this.ralraRexLabel11.Location = new System.Drawing.Point( 176, 67 );
			this.ralraRexLabel11.Name = "ralraRexLabel11";
			this.ralraRexLabel11.Size = new System.Drawing.Size( 64, 13 );
			this.ralraRexLabel11.TabIndex = 60;
			this.ralraRexLabel11.Text = "Недостача:";
			// 
			// ralraRexLabel12
			// 
			this.ralraRexLabel12.AutoSize = true;
			this.ralraRexLabel12.Location = new System.Drawing.Point( 402, 67 );
			this.ralraRexLabel12.Name = "ralraRexLabel12";
			this.ralraRexLabel12.Size = new System.Drawing.Size( 72, 13 );
			this.ralraRexLabel12.TabIndex = 61;
			this.ralraRexLabel12.Text = "Кол-во факт:";
			// 
			// ralraRexLabel13
			// 
			this.ralraRexLabel13.AutoSize = true;
			this.ralraRexLabel13.Location = new System.Drawing.Point( 299, 67 );
			this.ralraRexLabel13.Name = "ralraRexLabel13";
			this.ralraRexLabel13.Size = new System.Drawing.Size( 47, 13 );
			this.ralraRexLabel13.TabIndex = 63;
			this.ralraRexLabel13.Text = "Прочее:";
			// 
			// nbOtherQty
			// 
			this.nbOtherQty.BackColor = System.Drawing.SystemColors.Window;
			this.nbOtherQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbOtherQty.DecimalPlaces = 0;
			this.nbOtherQty.DecimalSeparator = ',';
			this.nbOtherQty.Location = new System.Drawing.Point( 352, 65 );
			this.nbOtherQty.MaxLength = 11;
			this.nbOtherQty.Name = "nbOtherQty";
			this.nbOtherQty.Nullable = false;
			this.nbOtherQty.Positive = true;
			this.nbOtherQty.Size = new System.Drawing.Size( 47, 20 );
			this.nbOtherQty.TabIndex = 64;
			this.nbOtherQty.TabStop = false;
			this.nbOtherQty.Text = "0";
			this.nbOtherQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbOtherQty.ThousandSeparator = ' ';
			this.nbOtherQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbOtherQty.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.nbOtherQty.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.nbOtherQty.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// nbFactQty
			// 
			this.nbFactQty.BackColor = System.Drawing.SystemColors.Window;
			this.nbFactQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbFactQty.DecimalPlaces = 0;
			this.nbFactQty.DecimalSeparator = ',';
			this.nbFactQty.Enabled = false;
			this.nbFactQty.Location = new System.Drawing.Point( 478, 65 );
			this.nbFactQty.MaxLength = 11;
			this.nbFactQty.Name = "nbFactQty";
			this.nbFactQty.Nullable = false;
			this.nbFactQty.Positive = true;
			this.nbFactQty.Size = new System.Drawing.Size( 47, 20 );
			this.nbFactQty.TabIndex = 62;
			this.nbFactQty.TabStop = false;
			this.nbFactQty.Text = "0";
			this.nbFactQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbFactQty.ThousandSeparator = ' ';
			this.nbFactQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbFactQty.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// nbShortfall
			// 
			this.nbShortfall.BackColor = System.Drawing.SystemColors.Window;
			this.nbShortfall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbShortfall.DecimalPlaces = 0;
			this.nbShortfall.DecimalSeparator = ',';
			this.nbShortfall.Location = new System.Drawing.Point( 246, 65 );
			this.nbShortfall.MaxLength = 11;
			this.nbShortfall.Name = "nbShortfall";
			this.nbShortfall.Nullable = false;
			this.nbShortfall.Positive = true;
			this.nbShortfall.Size = new System.Drawing.Size( 47, 20 );
			this.nbShortfall.TabIndex = 59;
			this.nbShortfall.TabStop = false;
			this.nbShortfall.Text = "0";
			this.nbShortfall.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbShortfall.ThousandSeparator = ' ';
			this.nbShortfall.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbShortfall.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.nbShortfall.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.nbShortfall.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// nbWaste
			// 
			this.nbWaste.BackColor = System.Drawing.SystemColors.Window;
			this.nbWaste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbWaste.DecimalPlaces = 0;
			this.nbWaste.DecimalSeparator = ',';
			this.nbWaste.Location = new System.Drawing.Point( 123, 65 );
			this.nbWaste.MaxLength = 11;
			this.nbWaste.Name = "nbWaste";
			this.nbWaste.Nullable = false;
			this.nbWaste.Positive = true;
			this.nbWaste.Size = new System.Drawing.Size( 47, 20 );
			this.nbWaste.TabIndex = 57;
			this.nbWaste.TabStop = false;
			this.nbWaste.Text = "0";
			this.nbWaste.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbWaste.ThousandSeparator = ' ';
			this.nbWaste.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbWaste.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.nbWaste.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.nbWaste.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// nbBreakage
			// 
			this.nbBreakage.BackColor = System.Drawing.SystemColors.Window;
			this.nbBreakage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbBreakage.DecimalPlaces = 0;
			this.nbBreakage.DecimalSeparator = ',';
			this.nbBreakage.Location = new System.Drawing.Point( 39, 65 );
			this.nbBreakage.MaxLength = 11;
			this.nbBreakage.Name = "nbBreakage";
			this.nbBreakage.Nullable = false;
			this.nbBreakage.Positive = true;
			this.nbBreakage.Size = new System.Drawing.Size( 47, 20 );
			this.nbBreakage.TabIndex = 55;
			this.nbBreakage.TabStop = false;
			this.nbBreakage.Text = "0";
			this.nbBreakage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbBreakage.ThousandSeparator = ' ';
			this.nbBreakage.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbBreakage.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.nbBreakage.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.nbBreakage.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neFactAdprice
			// 
			this.neFactAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neFactAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neFactAdprice.DecimalPlaces = 2;
			this.neFactAdprice.DecimalSeparator = ',';
			this.neFactAdprice.Location = new System.Drawing.Point( 485, 191 );
			this.neFactAdprice.MaxLength = 16;
			this.neFactAdprice.Name = "neFactAdprice";
			this.neFactAdprice.Nullable = false;
			this.neFactAdprice.Positive = true;
			this.neFactAdprice.Size = new System.Drawing.Size( 72, 20 );
			this.neFactAdprice.TabIndex = 52;
			this.neFactAdprice.TabStop = false;
			this.neFactAdprice.Text = "0,00";
			this.neFactAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neFactAdprice.ThousandSeparator = ' ';
			this.neFactAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neFactAdprice.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neFactAdprice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neFactAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neFactAdprice.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// nbGoodsMinQty
			// 
			this.nbGoodsMinQty.BackColor = System.Drawing.SystemColors.Window;
			this.nbGoodsMinQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nbGoodsMinQty.DecimalPlaces = 0;
			this.nbGoodsMinQty.DecimalSeparator = ',';
			this.nbGoodsMinQty.Location = new System.Drawing.Point( 432, 93 );
			this.nbGoodsMinQty.MaxLength = 16;
			this.nbGoodsMinQty.Name = "nbGoodsMinQty";
			this.nbGoodsMinQty.Nullable = false;
			this.nbGoodsMinQty.Positive = true;
			this.nbGoodsMinQty.Size = new System.Drawing.Size( 47, 20 );
			this.nbGoodsMinQty.TabIndex = 46;
			this.nbGoodsMinQty.TabStop = false;
			this.nbGoodsMinQty.Text = "0";
			this.nbGoodsMinQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nbGoodsMinQty.ThousandSeparator = ' ';
			this.nbGoodsMinQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.nbGoodsMinQty.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// tbBarCodeSelect
			// 
			this.tbBarCodeSelect.AutoValidating = false;
			this.tbBarCodeSelect.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.ScanSK;
			this.tbBarCodeSelect.ExcludeGoodsNotForSale = false;
			this.tbBarCodeSelect.IsScanned = false;
			this.tbBarCodeSelect.KizSpecialValidation = false;
			this.tbBarCodeSelect.Location = new System.Drawing.Point( 583, 92 );
			this.tbBarCodeSelect.Name = "tbBarCodeSelect";
			this.tbBarCodeSelect.NoCheckLotRemains = false;
			this.tbBarCodeSelect.SendDataRecivedOnEnter = true;
			this.tbBarCodeSelect.Size = new System.Drawing.Size( 133, 20 );
			this.tbBarCodeSelect.SKValusIndicator = sKValusIndicatorEmpty1;
			this.tbBarCodeSelect.TabIndex = 44;
			this.tbBarCodeSelect.UseBarcodeValidation = false;
			this.tbBarCodeSelect.GoodsChanged += new System.EventHandler<ralraRex.Dictionary.Client.Controls.GoodsChangedEventArgs>( this.tbBarCodeSelect_OnGoodsChanged );
			// 
			// teRetailSumVat
			// 
			this.teRetailSumVat.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailSumVat.DecimalPlaces = 2;
			this.teRetailSumVat.DecimalSeparator = '-';
			this.teRetailSumVat.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teRetailSumVat.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailSumVat.Location = new System.Drawing.Point( 623, 292 );
			this.teRetailSumVat.MaxLength = 18;
			this.teRetailSumVat.Name = "teRetailSumVat";
			this.teRetailSumVat.Nullable = false;
			this.teRetailSumVat.Positive = true;
			this.teRetailSumVat.ReadOnly = true;
			this.teRetailSumVat.Size = new System.Drawing.Size( 98, 13 );
			this.teRetailSumVat.TabIndex = 36;
			this.teRetailSumVat.TabStop = false;
			this.teRetailSumVat.Text = "0-00";
			this.teRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailSumVat.ThousandSeparator = ' ';
			this.teRetailSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teRetailSumVat.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// teRetailVatSum
			// 
			this.teRetailVatSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailVatSum.DecimalPlaces = 2;
			this.teRetailVatSum.DecimalSeparator = '-';
			this.teRetailVatSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teRetailVatSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailVatSum.Location = new System.Drawing.Point( 522, 292 );
			this.teRetailVatSum.MaxLength = 18;
			this.teRetailVatSum.Name = "teRetailVatSum";
			this.teRetailVatSum.Nullable = false;
			this.teRetailVatSum.Positive = true;
			this.teRetailVatSum.ReadOnly = true;
			this.teRetailVatSum.Size = new System.Drawing.Size( 57, 13 );
			this.teRetailVatSum.TabIndex = 35;
			this.teRetailVatSum.TabStop = false;
			this.teRetailVatSum.Text = "0-00";
			this.teRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailVatSum.ThousandSeparator = ' ';
			this.teRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teRetailVatSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// teRetailSum
			// 
			this.teRetailSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailSum.DecimalPlaces = 2;
			this.teRetailSum.DecimalSeparator = '-';
			this.teRetailSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teRetailSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailSum.Location = new System.Drawing.Point( 371, 292 );
			this.teRetailSum.MaxLength = 18;
			this.teRetailSum.Name = "teRetailSum";
			this.teRetailSum.Nullable = false;
			this.teRetailSum.Positive = true;
			this.teRetailSum.ReadOnly = true;
			this.teRetailSum.Size = new System.Drawing.Size( 105, 13 );
			this.teRetailSum.TabIndex = 34;
			this.teRetailSum.TabStop = false;
			this.teRetailSum.Text = "0-00";
			this.teRetailSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailSum.ThousandSeparator = ' ';
			this.teRetailSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teRetailSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// teSupplierSumVat
			// 
			this.teSupplierSumVat.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierSumVat.DecimalPlaces = 2;
			this.teSupplierSumVat.DecimalSeparator = '-';
			this.teSupplierSumVat.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teSupplierSumVat.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierSumVat.Location = new System.Drawing.Point( 226, 292 );
			this.teSupplierSumVat.MaxLength = 18;
			this.teSupplierSumVat.Name = "teSupplierSumVat";
			this.teSupplierSumVat.Nullable = false;
			this.teSupplierSumVat.Positive = true;
			this.teSupplierSumVat.ReadOnly = true;
			this.teSupplierSumVat.Size = new System.Drawing.Size( 93, 13 );
			this.teSupplierSumVat.TabIndex = 33;
			this.teSupplierSumVat.TabStop = false;
			this.teSupplierSumVat.Text = "0-00";
			this.teSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierSumVat.ThousandSeparator = ' ';
			this.teSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teSupplierSumVat.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// teSupplierVatSum
			// 
			this.teSupplierVatSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierVatSum.DecimalPlaces = 2;
			this.teSupplierVatSum.DecimalSeparator = '-';
			this.teSupplierVatSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teSupplierVatSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierVatSum.Location = new System.Drawing.Point( 136, 292 );
			this.teSupplierVatSum.MaxLength = 18;
			this.teSupplierVatSum.Name = "teSupplierVatSum";
			this.teSupplierVatSum.Nullable = false;
			this.teSupplierVatSum.Positive = true;
			this.teSupplierVatSum.ReadOnly = true;
			this.teSupplierVatSum.Size = new System.Drawing.Size( 59, 13 );
			this.teSupplierVatSum.TabIndex = 32;
			this.teSupplierVatSum.TabStop = false;
			this.teSupplierVatSum.Text = "0-00";
			this.teSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierVatSum.ThousandSeparator = ' ';
			this.teSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teSupplierVatSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// teSupplierSum
			// 
			this.teSupplierSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierSum.DecimalPlaces = 2;
			this.teSupplierSum.DecimalSeparator = '-';
			this.teSupplierSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teSupplierSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierSum.Location = new System.Drawing.Point( 19, 292 );
			this.teSupplierSum.MaxLength = 18;
			this.teSupplierSum.Name = "teSupplierSum";
			this.teSupplierSum.Nullable = false;
			this.teSupplierSum.Positive = true;
			this.teSupplierSum.ReadOnly = true;
			this.teSupplierSum.Size = new System.Drawing.Size( 99, 13 );
			this.teSupplierSum.TabIndex = 31;
			this.teSupplierSum.TabStop = false;
			this.teSupplierSum.Text = "0-00";
			this.teSupplierSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierSum.ThousandSeparator = ' ';
			this.teSupplierSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teSupplierSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// neRetailVatSum
			// 
			this.neRetailVatSum.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailVatSum.DecimalPlaces = 2;
			this.neRetailVatSum.DecimalSeparator = ',';
			this.neRetailVatSum.Location = new System.Drawing.Point( 563, 191 );
			this.neRetailVatSum.MaxLength = 16;
			this.neRetailVatSum.Name = "neRetailVatSum";
			this.neRetailVatSum.Nullable = false;
			this.neRetailVatSum.Positive = true;
			this.neRetailVatSum.Size = new System.Drawing.Size( 54, 20 );
			this.neRetailVatSum.TabIndex = 20;
			this.neRetailVatSum.TabStop = false;
			this.neRetailVatSum.Text = "0,00";
			this.neRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailVatSum.ThousandSeparator = ' ';
			this.neRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neRetailVatSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neRetailVatSum.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neRetailVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neRetailVatSum.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neSupplierAdprice
			// 
			this.neSupplierAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierAdprice.DecimalPlaces = 2;
			this.neSupplierAdprice.DecimalSeparator = ',';
			this.neSupplierAdprice.Location = new System.Drawing.Point( 116, 191 );
			this.neSupplierAdprice.MaxLength = 16;
			this.neSupplierAdprice.Name = "neSupplierAdprice";
			this.neSupplierAdprice.Nullable = false;
			this.neSupplierAdprice.Positive = true;
			this.neSupplierAdprice.Size = new System.Drawing.Size( 90, 20 );
			this.neSupplierAdprice.TabIndex = 19;
			this.neSupplierAdprice.TabStop = false;
			this.neSupplierAdprice.Text = "0,00";
			this.neSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierAdprice.ThousandSeparator = ' ';
			this.neSupplierAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neSupplierAdprice.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.neSupplierAdprice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neSupplierAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neSupplierAdprice.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neProducerPrice
			// 
			this.neProducerPrice.BackColor = System.Drawing.SystemColors.Window;
			this.neProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neProducerPrice.DecimalPlaces = 4;
			this.neProducerPrice.DecimalSeparator = ',';
			this.neProducerPrice.Location = new System.Drawing.Point( 18, 191 );
			this.neProducerPrice.MaxLength = 16;
			this.neProducerPrice.Name = "neProducerPrice";
			this.neProducerPrice.Nullable = false;
			this.neProducerPrice.Positive = true;
			this.neProducerPrice.Size = new System.Drawing.Size( 96, 20 );
			this.neProducerPrice.TabIndex = 18;
			this.neProducerPrice.TabStop = false;
			this.neProducerPrice.Text = "0,0000";
			this.neProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neProducerPrice.ThousandSeparator = ' ';
			this.neProducerPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neProducerPrice.Value = new decimal( new int[] {
            0,
            0,
            0,
            262144} );
			this.neProducerPrice.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neProducerPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neProducerPrice.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// neQty
			// 
			this.neQty.BackColor = System.Drawing.SystemColors.Window;
			this.neQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neQty.DecimalPlaces = 0;
			this.neQty.DecimalSeparator = ',';
			this.neQty.Location = new System.Drawing.Point( 620, 5 );
			this.neQty.MaxLength = 11;
			this.neQty.Name = "neQty";
			this.neQty.Nullable = false;
			this.neQty.Positive = true;
			this.neQty.Size = new System.Drawing.Size( 96, 20 );
			this.neQty.TabIndex = 3;
			this.neQty.Text = "0";
			this.neQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neQty.ThousandSeparator = ' ';
			this.neQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.neQty.Value = new decimal( new int[] {
            0,
            0,
            0,
            0} );
			this.neQty.Enter += new System.EventHandler( this.OnNumBoxEnter );
			this.neQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.neQty.Validated += new System.EventHandler( this.CalculateOnValidated );
			// 
			// teReestrPrice
			// 
			this.teReestrPrice.DecimalPlaces = 2;
			this.teReestrPrice.DecimalSeparator = ',';
			this.teReestrPrice.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teReestrPrice.Location = new System.Drawing.Point( 249, 92 );
			this.teReestrPrice.MaxLength = 18;
			this.teReestrPrice.Name = "teReestrPrice";
			this.teReestrPrice.Nullable = false;
			this.teReestrPrice.Positive = true;
			this.teReestrPrice.Size = new System.Drawing.Size( 107, 20 );
			this.teReestrPrice.TabIndex = 9;
			this.teReestrPrice.Text = "0,00";
			this.teReestrPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teReestrPrice.ThousandSeparator = ' ';
			this.teReestrPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teReestrPrice.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			this.teReestrPrice.ValueChanged += new System.EventHandler( this.teReestrPrice_ValueChanged );
			this.teReestrPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.numericBox_KeyPress );
			this.teReestrPrice.Validated += new System.EventHandler( this.teReestrPrice_Validated );
			// 
			// tbGTD
			// 
			this.tbGTD.Location = new System.Drawing.Point( 324, 430 );
			this.tbGTD.Name = "tbGTD";
			this.tbGTD.Size = new System.Drawing.Size( 240, 20 );
			this.tbGTD.TabIndex = 144;
			this.tbGTD.Search += new ralraRex.MetaData.Client.Controls.CustomAutoComplete.SearchByKeyDelegate( this.OnSearchCert );
			// 
			// lblMaxPriceSal
			// 
			this.lblMaxPriceSal.AutoSize = true;
			this.lblMaxPriceSal.Location = new System.Drawing.Point( 90, 121 );
			this.lblMaxPriceSal.Name = "lblMaxPriceSal";
			this.lblMaxPriceSal.Size = new System.Drawing.Size( 155, 13 );
			this.lblMaxPriceSal.TabIndex = 145;
			this.lblMaxPriceSal.Text = "Предельная розничная цена:";
			// 
			// teMaxPriceSal
			// 
			this.teMaxPriceSal.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teMaxPriceSal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teMaxPriceSal.DecimalPlaces = 2;
			this.teMaxPriceSal.DecimalSeparator = '-';
			this.teMaxPriceSal.Enabled = false;
			this.teMaxPriceSal.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.teMaxPriceSal.Location = new System.Drawing.Point( 255, 121 );
			this.teMaxPriceSal.MaxLength = 18;
			this.teMaxPriceSal.Name = "teMaxPriceSal";
			this.teMaxPriceSal.Nullable = false;
			this.teMaxPriceSal.Positive = true;
			this.teMaxPriceSal.ReadOnly = true;
			this.teMaxPriceSal.Size = new System.Drawing.Size( 69, 13 );
			this.teMaxPriceSal.TabIndex = 146;
			this.teMaxPriceSal.TabStop = false;
			this.teMaxPriceSal.Text = "0-00";
			this.teMaxPriceSal.ThousandSeparator = ' ';
			this.teMaxPriceSal.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Simple;
			this.teMaxPriceSal.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
			// 
			// storePlaceSelectNew
			// 
			this.storePlaceSelectNew.ClearTextOnValidatingIfValueIsEmpty = true;
			this.storePlaceSelectNew.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.ELikeSearch;
			this.storePlaceSelectNew.FocusAfterSelectEntity = true;
			this.storePlaceSelectNew.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic );
			this.storePlaceSelectNew.Location = new System.Drawing.Point( 212, 191 );
			this.storePlaceSelectNew.Name = "storePlaceSelectNew";
			this.storePlaceSelectNew.PluginMnemocode = "STORE_PLACE_NEW";
			this.storePlaceSelectNew.SelectNextControlAfterSelectEntity = false;
			this.storePlaceSelectNew.Size = new System.Drawing.Size( 152, 20 );
			this.storePlaceSelectNew.TabIndex = 20;
			this.storePlaceSelectNew.TabStop = false;
			this.storePlaceSelectNew.UseEnterToOpenPlugin = true;
			this.storePlaceSelectNew.UseSpaceToOpenPlugin = true;
			// 
			// lbOrderNum
			// 
			this.lbOrderNum.AutoSize = true;
			this.lbOrderNum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.lbOrderNum.Location = new System.Drawing.Point( 494, 40 );
			this.lbOrderNum.Name = "lbOrderNum";
			this.lbOrderNum.Size = new System.Drawing.Size( 83, 13 );
			this.lbOrderNum.TabIndex = 147;
			this.lbOrderNum.Text = "Номер заказа:";
			// 
			// tbOrderNumber
			// 
			this.tbOrderNumber.BackColor = System.Drawing.SystemColors.Window;
			this.tbOrderNumber.DataMember = null;
			this.tbOrderNumber.EnterMoveNextControl = true;
			this.tbOrderNumber.Location = new System.Drawing.Point( 583, 37 );
			this.tbOrderNumber.Name = "tbOrderNumber";
			this.tbOrderNumber.NumericOnly = false;
			this.tbOrderNumber.Size = new System.Drawing.Size( 133, 20 );
			this.tbOrderNumber.TabIndex = 148;
			this.tbOrderNumber.Value = "";
			// 
			// buttonSupplierMargins
			// 
			this.buttonSupplierMargins.Location = new System.Drawing.Point( 6, 455 );
			this.buttonSupplierMargins.Name = "buttonSupplierMargins";
			this.buttonSupplierMargins.Size = new System.Drawing.Size( 152, 23 );
			this.buttonSupplierMargins.TabIndex = 149;
			this.buttonSupplierMargins.Text = "Цены поставщиков";
			this.buttonSupplierMargins.UseVisualStyleBackColor = true;
			this.buttonSupplierMargins.Click += new System.EventHandler( this.buttonSupplierMargins_Click );
			// 
			// bImportant
			// 
			this.bImportant.FlatAppearance.BorderSize = 0;
			this.bImportant.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bImportant.ImageIndex = 1;
			this.bImportant.ImageList = this.imageList1;
			this.bImportant.Location = new System.Drawing.Point( 61, 90 );
			this.bImportant.Name = "bImportant";
			this.bImportant.Size = new System.Drawing.Size( 23, 23 );
			this.bImportant.TabIndex = 7;
			this.bImportant.TabStop = false;
			this.bImportant.UseVisualStyleBackColor = true;
			this.bImportant.Click += new System.EventHandler( this.bImportant_Click );
			// 
			// ralraRexLabel14
			// 
			this.ralraRexLabel14.AutoSize = true;
			this.ralraRexLabel14.Location = new System.Drawing.Point( 10, 144 );
			this.ralraRexLabel14.Name = "ralraRexLabel14";
			this.ralraRexLabel14.Size = new System.Drawing.Size( 47, 13 );
			this.ralraRexLabel14.TabIndex = 151;
			this.ralraRexLabel14.Text = "Заявка:";
			// 
			// editAuctionOrder
			// 
			this.editAuctionOrder.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.ELikeSearch;
			this.editAuctionOrder.FocusAfterSelectEntity = true;
			this.editAuctionOrder.Id = ((long)(0));
			this.editAuctionOrder.Location = new System.Drawing.Point( 63, 141 );
			this.editAuctionOrder.Name = "editAuctionOrder";
			this.editAuctionOrder.Size = new System.Drawing.Size( 668, 20 );
			this.editAuctionOrder.SubstanceId = 0;
			this.editAuctionOrder.SupplierId = 0;
			this.editAuctionOrder.TabIndex = 154;
			this.editAuctionOrder.UseEnterToOpenPlugin = true;
			this.editAuctionOrder.UseSpaceToOpenPlugin = true;
			// 
			// cbVatSupplier
			// 
			this.cbVatSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
			this.cbVatSupplier.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.ELikeSearch;
			this.cbVatSupplier.FocusAfterSelectEntity = true;
			this.cbVatSupplier.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic );
			this.cbVatSupplier.Location = new System.Drawing.Point( 370, 191 );
			this.cbVatSupplier.Name = "cbVatSupplier";
			this.cbVatSupplier.PluginMnemocode = "TAX_TYPE";
			this.cbVatSupplier.SelectNextControlAfterSelectEntity = false;
			this.cbVatSupplier.Size = new System.Drawing.Size( 109, 20 );
			this.cbVatSupplier.TabIndex = 155;
			this.cbVatSupplier.TabStop = false;
			this.cbVatSupplier.UseEnterToOpenPlugin = true;
			this.cbVatSupplier.UseSpaceToOpenPlugin = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 372, 174 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 107, 13 );
			this.label4.TabIndex = 156;
			this.label4.Text = "Ставка НДС опт.,%:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tpLastSupply
			// 
			this.tpLastSupply.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tpLastSupply.Controls.Add( this.tabPage1 );
			this.tpLastSupply.Location = new System.Drawing.Point( 9, 328 );
			this.tpLastSupply.Name = "tpLastSupply";
			this.tpLastSupply.SelectedIndex = 0;
			this.tpLastSupply.Size = new System.Drawing.Size( 724, 92 );
			this.tpLastSupply.TabIndex = 50;
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point( 4, 4 );
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size( 716, 66 );
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// bSeries
			// 
			this.bSeries.Location = new System.Drawing.Point( 6, 428 );
			this.bSeries.Name = "bSeries";
			this.bSeries.Size = new System.Drawing.Size( 152, 24 );
			this.bSeries.TabIndex = 37;
			this.bSeries.TabStop = false;
			this.bSeries.Text = "Серии и сертификаты (F9)";
			this.bSeries.UseCompatibleTextRendering = true;
			this.bSeries.Click += new System.EventHandler( this.bSeries_Click );
			// 
			// chbAllowKizEntry
			// 
			this.chbAllowKizEntry.AutoSize = true;
			this.chbAllowKizEntry.Location = new System.Drawing.Point( 7, 120 );
			this.chbAllowKizEntry.Name = "chbAllowKizEntry";
			this.chbAllowKizEntry.Size = new System.Drawing.Size( 76, 17 );
			this.chbAllowKizEntry.TabIndex = 158;
			this.chbAllowKizEntry.Text = "Ввод КИЗ";
			this.chbAllowKizEntry.UseVisualStyleBackColor = true;
			// 
			// InvoiceItemForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 739, 481 );
			this.Controls.Add( this.chbAllowKizEntry );
			this.Controls.Add( this.cbVatSupplier );
			this.Controls.Add( this.label4 );
			this.Controls.Add( this.editAuctionOrder );
			this.Controls.Add( this.buttonSupplierMargins );
			this.Controls.Add( this.tbOrderNumber );
			this.Controls.Add( this.storePlaceSelectNew );
			this.Controls.Add( this.lblMaxPriceSal );
			this.Controls.Add( this.teMaxPriceSal );
			this.Controls.Add( this.tbGTD );
			this.Controls.Add( this.lblReestrPrice );
			this.Controls.Add( this.nbOtherQty );
			this.Controls.Add( this.ralraRexLabel13 );
			this.Controls.Add( this.nbFactQty );
			this.Controls.Add( this.ralraRexLabel12 );
			this.Controls.Add( this.ralraRexLabel11 );
			this.Controls.Add( this.nbShortfall );
			this.Controls.Add( this.ralraRexLabel10 );
			this.Controls.Add( this.nbWaste );
			this.Controls.Add( this.ralraRexLabel9 );
			this.Controls.Add( this.nbBreakage );
			this.Controls.Add( this.neFactAdprice );
			this.Controls.Add( this.tpLastSupply );
			this.Controls.Add( this.bRegCert );
			this.Controls.Add( this.storePlaceSelect );
			this.Controls.Add( this.ralraRexLabel4 );
			this.Controls.Add( this.nbGoodsMinQty );
			this.Controls.Add( this.lBarCodeResult );
			this.Controls.Add( this.tbBarCodeSelect );
			this.Controls.Add( this.label5 );
			this.Controls.Add( this.teRetailSumVat );
			this.Controls.Add( this.teRetailVatSum );
			this.Controls.Add( this.teRetailSum );
			this.Controls.Add( this.teSupplierSumVat );
			this.Controls.Add( this.teSupplierVatSum );
			this.Controls.Add( this.teSupplierSum );
			this.Controls.Add( this.ralraRexLabel1 );
			this.Controls.Add( this.ralraRexLabel2 );
			this.Controls.Add( this.ralraRexLabel6 );
			this.Controls.Add( this.groupBox3 );
			this.Controls.Add( this.bCancel );
			this.Controls.Add( this.lblContractorSum );
			this.Controls.Add( this.bOK );
			this.Controls.Add( this.lblSum );
			this.Controls.Add( this.bNext );
			this.Controls.Add( this.bPrev );
			this.Controls.Add( this.neRetailVatSum );
			this.Controls.Add( this.cbVatRetail );
			this.Controls.Add( this.bImportant );
			this.Controls.Add( this.lblGoods );
			this.Controls.Add( this.neSupplierAdprice );
			this.Controls.Add( this.neProducerPrice );
			this.Controls.Add( this.btnGoods );
			this.Controls.Add( this.lblQty );
			this.Controls.Add( this.lblVATSum );
			this.Controls.Add( this.neQty );
			this.Controls.Add( this.bSeries );
			this.Controls.Add( this.groupBox2 );
			this.Controls.Add( this.teReestrPrice );
			this.Controls.Add( this.ralraRexLabel5 );
			this.Controls.Add( this.cbUnit );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.lblRetailVatSum );
			this.Controls.Add( this.ralraRexLabel8 );
			this.Controls.Add( this.lblContractorAdprice );
			this.Controls.Add( this.lblProducerPrice );
			this.Controls.Add( this.ralraRexLabel14 );
			this.Controls.Add( this.lbOrderNum );
			this.Controls.Add( this.ralraRexLabel7 );
			this.Controls.Add( this.ralraRexLabel3 );
			this.Controls.Add( this.label1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "InvoiceItemForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Строка приходной накладной";
			this.Load += new System.EventHandler( this.InvoiceItemForm_Load );
			this.groupBox2.ResumeLayout( false );
			this.groupBox2.PerformLayout();
			this.tpLastSupply.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion
		#endregion
    }
}
