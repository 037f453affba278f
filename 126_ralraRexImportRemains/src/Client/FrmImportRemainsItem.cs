/*
 * Edits one import-remains line in a modal dialog. Init stores a clone of the line in Item and
 * points the pricing calculator at that clone. Load copies Item into the controls and enables
 * them. Each price box records its value on Enter. On Validated, PriceCalculation maps the box to
 * a calculator entry, the calculator rewrites Item, and Price2Control copies the results back into
 * the boxes. OK runs the preferential-store checks and then copies every control into Item.
 * _oldValue is shared by all handlers: some handlers set it to a negative sentinel so the next
 * validation always recalculates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.ImportRemains.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck;

namespace ralraRex.ImportRemains.Client
{
	public partial class FrmImportRemainsItem : Form
	{
		/// <summary>
		/// Built in the constructor around teReestrPrice, with a locator that reads this form's
		/// Item; it is disposed first in Dispose.
		/// </summary>
		private readonly RegisterPriceSelectBehavior _registerPriceSelectBehavior;
		/// <summary>
		/// Set by SetControlsState; its negation is passed as the read-only flag to the series and
		/// regional certificate dialogs.
		/// </summary>
		private bool _canModify;
		private BaseObjectController _controller;
		/// <summary>
		/// Static, so it is shared by every instance of this form. Control2Object stores the
		/// supplier of the last line confirmed with OK, and Object2Control offers it to lines whose
		/// ID_SUPPLIER is 0.
		/// </summary>
		private static Int64 _idSupplier;
		/// <summary>
		/// Null when Init received no calculator. The form is then read-only and no tab order
		/// manager is created; the price handlers dereference it without a check.
		/// </summary>
		private ImportRemainsItemCalculator _iric;
		/// <summary>
		/// Box value captured on Enter. PriceCalculation skips work when the validated value still
		/// equals it. For example, entering neQty at 5 and leaving it at 5 does nothing, while
		/// changing it to 6 recalculates. The boxes are Positive, so the sentinels -999 and -10000
		/// never match and force a recalculation.
		/// </summary>
		private Decimal _oldValue;
		private FrmImportRemains _parent;

		/// <summary>
		/// The register price behavior needs teReestrPrice, so it must be created after
		/// InitializeComponent.
		/// </summary>
		public FrmImportRemainsItem()
		{
			InitializeComponent();
			_registerPriceSelectBehavior = new RegisterPriceSelectBehavior(teReestrPrice, new RegisterPriceItemLocator(this));
			cmbUnit.BeforePluginShow += OnBeforeScalingRationSelect;
		}

		public IMPORT_REMAINS_ITEM Item { get; private set; }

		/// <summary>
		/// Limits the unit-of-measure picker to the current goods; Item must already be set by
		/// Init.
		/// </summary>
		private void OnBeforeScalingRationSelect(object sender, Dictionary.Client.ScalingRatio.ScalingRatioCancelEventArgs e)
		{
			e.IdGoods = Item.ID_GOODS;
		}

		/// <summary>
		/// Must be called before the form is shown, because Load throws when Item is null. Setting
		/// PricingItem to the clone makes calculator results land in the same object the controls
		/// display.
		/// </summary>
		public void Init(IMPORT_REMAINS_ITEM item, ImportRemainsItemCalculator iric, FrmImportRemains parent, BaseObjectController controller)
		{
			_controller = controller;
			Item = (IMPORT_REMAINS_ITEM)ralraRex.MetaData.Server.ObjectCopier.Clone(item);
			if (iric != null)
			{
				_iric = iric;
				_iric.PricingItem = Item;
			}
			_parent = parent;
		}

		/// <summary>
		/// Runs only when the line's store is a preferential store; any other store passes with no
		/// checks. The checks run in order, and the first failure shows a message, focuses the
		/// related control and returns false. The supply contract must be chosen, flagged IS_LGOTA
		/// and list this goods item. If a service contract exists for that goods row, one must be
		/// selected. The series number and best-before date must also be filled in.
		/// </summary>
		private Boolean ValidateControls()
		{
			var b = new IMPORT_REMAINS_BL();
			if (b.IsLgotaStore(Item.ID_STORE))
			{
				if (ucGoscontractForSupply.Guid == Guid.Empty)
				{
					MessageBoxEx.ShowExc("Для льготного склада не заполнен ГК");
					ucGoscontractForSupply.Select();
					return false;
				}
				if (!ucGoscontractForSupply.Contract.IS_LGOTA)
				{
					MessageBoxEx.ShowExc("Выбранный ГК не является льготным");
					ucGoscontractForSupply.Select();
					return false;
				}
				var goscontractsGoods = ucGoscontractForSupply.Contract.Goods.FirstOrDefault(item => item.ID_GOODS == Item.ID_GOODS);
				if (goscontractsGoods == null)
				{
					MessageBoxEx.ShowExc("Выбранный ГК не имеет в спецификации указанного товара");
					ucGoscontractForSupply.Select();
					return false;
				}
				if (b.ExistGosContractForService(goscontractsGoods.ID_GOS_CONTRACT_GOODS))
				{
					if (ucGoscontractForService.Guid == Guid.Empty)
					{
						MessageBoxEx.ShowExc("Отсутствует ГК на услугу для указанного товара");
						ucGoscontractForService.Select();
						return false;
					}
				}
				if (string.IsNullOrEmpty(Item.SERIES_NUMBER))
				{
					MessageBoxEx.ShowExc("Не заполнена серия.");
					bSeries.Select();
					return false;
				}
				// DateTime.MinValue is this code's marker for an unset date, the same value
				// Control2Object stores for empty date pickers.
				if (Item.BEST_BEFORE == DateTime.MinValue)
				{
					MessageBoxEx.ShowExc("Не указан срок годности.");
					bSeries.Select();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Called only from Save on OK, so Item holds unsaved control edits only after this runs.
		/// </summary>
		private void Control2Object(IMPORT_REMAINS_ITEM item)
		{
			item.QUANTITY = neQty.Value;
			item.ID_SUPPLIER = ucContractorSelect1.IdContractor;
			item.ID_CONTRACTS_GLOBAL = ucContract.Guid;
			item.PRODUCER_PRICE = neProducerPrice.Value;
			item.SUPPLIER_ADPRICE = neSupplierAdprice.Value;
			item.SUPPLIER_PRICE = neSupplierPrice.Value;
			item.SUPPLIER_PRICE_VAT = neSupplierPriceVat.Value;
			item.SUPPLIER_VAT_SUM = neSupplierVatSum.Value;
			item.SUPPLIER_SUM_VAT = neSupplierSumVat.Value;
			item.RETAIL_ADPRICE = neRetailAdprice.Value;
			// Two controls write RETAIL_ADPRICE; the stored value is neRetailRoundAdprice's,
			// because it is assigned last.
			item.RETAIL_ADPRICE = neRetailRoundAdprice.Value;
			item.RETAIL_PRICE_VAT = neRetailPriceVat.Value;
			item.RETAIL_VAT_SUM = neRetailVatSum.Value;
			item.ID_SCALING_RATIO = cmbUnit.Id;
			// An unchecked (null) date picker is stored as DateTime.MinValue.
			item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value ?? DateTime.MinValue;
			item.INCOMING_BILL_NUMBER = tbIncomingBill.Text;
			item.INCOMING_DATE = dtpIncomingDocDate.Value ?? DateTime.MinValue;
			item.INCOMING_NUMBER = tbIncomingDocNumber.Text;
			item.ID_GOSCONTRACT_FOR_SUPPLY = ucGoscontractForSupply.Contract == null ? Guid.Empty : ucGoscontractForSupply.Contract.ID_GOS_CONTRACT;
			item.GOSCONTRACT_FOR_SUPPLY_DATE = ucGoscontractForSupply.Contract == null ? DateTime.MinValue : ucGoscontractForSupply.Contract.DATE;
			item.GOSCONTRACT_FOR_SUPPLY_NAME = ucGoscontractForSupply.Contract == null ? null : ucGoscontractForSupply.Contract.NAME;
			item.ID_GOSCONTRACT_FOR_SERVICE = ucGoscontractForService.Guid;
			item.GOSCONTRACT_FOR_SERVICE_NAME = ucGoscontractForService.Guid == Guid.Empty ? null : ucGoscontractForService.Text;
			item.GOSCONTRACT_FOR_SERVICE_DATE = ucGoscontractForService.Guid == Guid.Empty ? DateTime.MinValue : ralraRex.MetaData.Core.Utils.GetDate(ucGoscontractForService.Value.Row, "DATE_BEGIN");
			// The StorePlaceSelect license chooses the source. When licensed, the name comes from
			// the old view and the id is empty; otherwise both come from the new selector, with a
			// null name when nothing is chosen.
			item.STORE_PLACE_NAME = LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect) ? storePlaceSelect.Text : storePlaceSelectNew.Value == null ? null : storePlaceSelectNew.Value.Text;
			item.ID_STORE_PLACE = LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect) ? Guid.Empty : storePlaceSelectNew.Guid;
			item.BARCODE = tbBarCodeSelect.Text.Trim();
			item.GTD_NUMBER = tbGTD.Text;
			item.SCALING_RATIO_NAME = cmbUnit.Text;
			item.SUPPLIER_NAME = ucContractorSelect1.Text;
			if (item.ID_LOT_GLOBAL == Guid.Empty)
			{
				item.BARCODE = tbBarCodeSelect.Text;
			}
			// Remembers the supplier as the default for the next line opened in any instance of
			// this form.
			_idSupplier = item.ID_SUPPLIER;
			// A null tax rate is stored as 0.
			item.VAT = cmbSupplierVat.TaxRate ?? 0;
			item.IS_KIZ = chbAllowKizEntry.Checked;
			// Runs last, after all fields are copied, because it may recalculate the retail price
			// from the contract price.
			BindGosContract(item);
		}

		/// <summary>
		/// Fills every control from the item. Change handlers are detached around programmatic
		/// assignments so that loading does not recalculate prices, rebind contract goods or clear
		/// the service contract.
		/// </summary>
		private void Object2Control(IMPORT_REMAINS_ITEM item)
		{
			lblGoods.Text = $"{item.GOODS_NAME}\r\n({item.PRODUCER_NAME})";
			// Weight goods accept fractional quantities; all other goods use the N0 integer
			// settings.
			neQty.Behavior.Settings = item.IS_WEIGHT ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;
			neQty.Value = item.QUANTITY;

			ucContractorSelect1.OnValueChanged -= ucContractorSelect1_OnValueChanged;
			ucContractorSelect1.IdContractor = item.ID_SUPPLIER;
			ucContractorSelect1.OnValueChanged += ucContractorSelect1_OnValueChanged;

			ucContract.ValueChanged -= ucContract_ValueChanged;
			ucContract.Guid = item.ID_CONTRACTS_GLOBAL;
			ucContract.ValueChanged += ucContract_ValueChanged;

			neSupplierVatPerUnit.Value = item.SUPPLIER_VAT_PER_UNIT;
			neSupplierAdprice.Value = item.SUPPLIER_ADPRICE;
			neSupplierPrice.Value = item.SUPPLIER_PRICE;
			neProducerPrice.Value = item.PRODUCER_PRICE;
			neSupplierPriceVat.Value = item.SUPPLIER_PRICE_VAT;
			neSupplierVatSum.Value = item.SUPPLIER_VAT_SUM;
			neSupplierSumVat.Value = item.SUPPLIER_SUM_VAT;
			neRetailAdprice.Value = item.RETAIL_ADPRICE;
			neRetailRoundAdprice.Value = item.RETAIL_ADPRICE;
			neRetailPriceVat.Value = item.RETAIL_PRICE_VAT;
			neRetailVatSum.Value = item.RETAIL_VAT_SUM;

			tbIncomingDocNumber.Text = item.INCOMING_NUMBER;
			dtpIncomingDocDate.Value = item.INCOMING_DATE;

			tbIncomingBill.Text = item.INCOMING_BILL_NUMBER;
			dtpIncomingBillDate.ValueChanged -= dtpIncomingBillDate_ValueChanged;
			dtpIncomingBillDate.Value = item.INCOMING_BILL_DATE;
			dtpIncomingBillDate.ValueChanged += dtpIncomingBillDate_ValueChanged;

			// Only one store-place control is filled, matching the license-driven visibility in
			// SetControlsState.
			if (LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect))
			{
				storePlaceSelect.Init(item.ID_GOODS, ((IMPORT_REMAINS)_parent.EditObject).ID_CONTRACTOR);
			}
			if (!LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect))
			{
				storePlaceSelectNew.Guid = item.ID_STORE_PLACE;
			}

			cmbUnit.ValueChanged -= cmbUnit_ValueChanged;
			cmbUnit.Id = item.ID_SCALING_RATIO;
			cmbUnit.ValueChanged += cmbUnit_ValueChanged;

			cmbSupplierVat.ValueChanged -= SupplierVat_SelectedIndexChanged;
			cmbSupplierVat.TaxRate = item.VAT;
			cmbSupplierVat.ValueChanged += SupplierVat_SelectedIndexChanged;

			// A line without a supplier takes the last one used; when a calculator is present the
			// change handler is attached again by then, so it recalculates prices.
			if (item.ID_SUPPLIER == 0)
			{
				if (_iric == null) ucContractorSelect1.OnValueChanged -= ucContractorSelect1_OnValueChanged;
				ucContractorSelect1.IdContractor = _idSupplier;
				if (_iric == null) ucContractorSelect1.OnValueChanged += ucContractorSelect1_OnValueChanged;
			}

			teRetailSum.Value = item.RETAIL_SUM;
			teRetailSumVat.Value = item.RETAIL_SUM_VAT;
			teRetailVatSum.Value = item.RETAIL_VAT_SUM;
			teSupplierSum.Value = item.SUPPLIER_SUM;
			teSupplierSumVat.Value = item.SUPPLIER_SUM_VAT;
			teSupplierVatSum.Value = item.SUPPLIER_VAT_SUM;

			tbBarCodeSelect.Text = item.BARCODE;
			tbGTD.Text = item.GTD_NUMBER;
			tbBarCodeSelect.Text = item.BARCODE;
			// A line bound to an existing lot keeps its barcode read-only.
			if (item.ID_LOT_GLOBAL != Guid.Empty)
			{
				tbBarCodeSelect.ReadOnly = true;
			}

			teReestrPrice.ValueChanged -= teReestrPrice_ValueChanged;
			teReestrPrice.Value = item.REGISTER_PRICE;
			teReestrPrice.ValueChanged += teReestrPrice_ValueChanged;
			// The service contract is set before the supply contract, and the supply handler is
			// detached meanwhile; that handler would otherwise reset the service contract to
			// empty.
			ucGoscontractForService.Guid = Item.ID_GOSCONTRACT_FOR_SERVICE;
			ucGoscontractForSupply.ValueChanged -= ucGoscontractForSupply_ValueChanged;
			ucGoscontractForSupply.Guid = Item.ID_GOSCONTRACT_FOR_SUPPLY;
			ucGoscontractForSupply.ValueChanged += ucGoscontractForSupply_ValueChanged;

			chbAllowKizEntry.Checked = item.IS_KIZ;
		}

		/// <summary>
		/// Requires Init to have set Item first.
		/// </summary>
		private void FrmImportRemainsItem_Load(object sender, EventArgs e)
		{
			if (Item == null)
			{
				throw new Exception("Не проинициализирована позиция для редактирования");
			}

			Object2Control(Item);
			// Tab order customisation exists only with a calculator, because it is stored per
			// pricing model of _iric.Model.
			if (_iric != null)
			{
				var tabOrderManager = new TabOrderManager(this);
				tabOrderManager.Save += OnTabOrderSave;
				tabOrderManager.Load += OnTabOrderLoad;
				tabOrderManager.Reset += OnTabOrderReset;
				tabOrderManager.Apply();
			}
			SetControlsState();
		}

		/// <summary>
		/// Editing is allowed only when the parent allows it and a calculator exists. VAT is
		/// further locked by the controller's DisableVATChange flag. The service contract is
		/// enabled only once a supply contract is chosen. The register price is shown only for
		/// IMPORTANT goods.
		/// </summary>
		private void SetControlsState()
		{
			_canModify = _parent.CanModify && _iric != null;
			btnGoods.Enabled = _canModify;
			neQty.Enabled = _canModify;
			teReestrPrice.Enabled = _canModify;
			teReestrPrice.Visible = lblReestrPrice.Visible = Item.IMPORTANT;
			cmbUnit.Enabled = _canModify;
			ucContractorSelect1.Enabled = _canModify;
			ucContract.Enabled = _canModify;
			ucGoscontractForSupply.Enabled = _canModify;
			ucGoscontractForService.Enabled = _canModify && Item.ID_GOSCONTRACT_FOR_SUPPLY != Guid.Empty;
			tbBarCodeSelect.Enabled = _canModify;
			neProducerPrice.Enabled = _canModify;
			neSupplierAdprice.Enabled = _canModify;
			neRetailVatSum.Enabled = _canModify;
			cmbSupplierVat.Enabled = _canModify && !_parent.Controller.DisableVATChange;
			neSupplierPrice.Enabled = _canModify;
			neSupplierVatPerUnit.Enabled = _canModify;
			neSupplierPriceVat.Enabled = _canModify;
			neSupplierVatSum.Enabled = _canModify;
			neSupplierSumVat.Enabled = _canModify;
			neRetailAdprice.Enabled = _canModify;
			neRetailPriceVat.Enabled = _canModify;
			tbIncomingDocNumber.Enabled = _canModify;
			dtpIncomingDocDate.Enabled = _canModify;
			tbIncomingBill.Enabled = _canModify;
			dtpIncomingBillDate.Enabled = _canModify;
			storePlaceSelect.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect);
			storePlaceSelectNew.Visible = !LicenseChecker.TryModuleLicensed(LicensedModules.StorePlaceSelect);
			storePlaceSelectNew.Enabled = _canModify;
			tbGTD.Enabled = _canModify;
			bOK.Enabled = _canModify;
		}

		/// <summary>
		/// Stores the new rate in Item first, because CalcEntry passes Item.VAT to CalcVats.
		/// </summary>
		private void SupplierVat_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			Item.VAT = cmbSupplierVat.TaxRate ?? 0;
			PriceCalculation(cmbSupplierVat);
		}

		/// <summary>
		/// The Reset, Load and Save handlers all key the stored layout by the pricing model id.
		/// They are subscribed only when _iric is non-null.
		/// </summary>
		private void OnTabOrderReset(Object sender, EventArgs e)
		{
			var bl = (Pricing.Server.PRICING_PRICING_MODEL_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(Pricing.Server.PRICING_PRICING_MODEL_BL));
			var xml = new System.Xml.XmlDocument();
			bl.ManageTabOrder(_iric.Model.ID_PRICING_PRICING_MODEL, MetaData.TabOrder.TabOrderOperationType.Reset, ref xml);
		}

		/// <summary>
		/// Passes an empty document by ref to the BL and hands the resulting document to the
		/// manager.
		/// </summary>
		private void OnTabOrderLoad(Object sender, MetaData.TabOrder.TabOrderManagerEventArgs e)
		{
			var bl = (Pricing.Server.PRICING_PRICING_MODEL_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(Pricing.Server.PRICING_PRICING_MODEL_BL));
			var xml = new System.Xml.XmlDocument();
			bl.ManageTabOrder(_iric.Model.ID_PRICING_PRICING_MODEL, MetaData.TabOrder.TabOrderOperationType.Load, ref xml);
			e.Doc = xml;
		}

		private void OnTabOrderSave(Object sender, MetaData.TabOrder.TabOrderManagerEventArgs e)
		{
			var bl = (Pricing.Server.PRICING_PRICING_MODEL_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(Pricing.Server.PRICING_PRICING_MODEL_BL));
			var xml = e.Doc;
			bl.ManageTabOrder(_iric.Model.ID_PRICING_PRICING_MODEL, MetaData.TabOrder.TabOrderOperationType.Save, ref xml);
		}

		private void Save()
		{
			Control2Object(Item);
		}

		/// <summary>
		/// A failed validation or an exception leaves the dialog open. DialogResult is set before
		/// Close so the caller sees OK.
		/// </summary>
		private void bOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (!ValidateControls())
					return;
				Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка");
			}
		}

		private void btnGoods_Click(object sender, EventArgs e)
		{
			SelectGoods();
		}

		/// <summary>
		/// Pre-filters the goods picker by the first whitespace-separated word of the current name
		/// and preselects the current goods. Cancel leaves Item unchanged. After a new pick, unit
		/// fields are reset to the goods' base scaling ratio, or to 0/empty when none is found.
		/// Contract goods are rebound, the register price is reloaded, and prices are recalculated.
		/// </summary>
		private void SelectGoods()
		{
			using (var frm = new Dictionary.Client.GoodsSelectWrapper())
			{
				var arr = Item.GOODS_NAME.Split();
				frm.Filter.FilterValues.Name = arr[0];
				frm.Plugin.Grid().RefreshData();
				frm.Plugin.Grid().SelectRowById(Item.ID_GOODS);
				if (frm.Show() == Dictionary.Client.EChooseResult.Cancel)
					return;
				Item.ChangeGoods(frm.Goods);
			}
			var scalingRatioBL = new Dictionary.Server.SCALING_RATIO_BL();
			Int64 idBaseScalingRatio = 0;
			try
			{
				// Any exception from the lookup is treated as "no base ratio", leaving the id at
				// 0.
				idBaseScalingRatio = scalingRatioBL.FindBaseScalingRatio(Item.ID_GOODS);
			}
			catch
			{

			}
			var baseScalingRatio = idBaseScalingRatio > 0 ? scalingRatioBL.LoadScalingRatio(idBaseScalingRatio) : null;
			Item.ID_SCALING_RATIO = baseScalingRatio == null ? 0 : baseScalingRatio.ID_SCALING_RATIO;
			Item.NUMERATOR = baseScalingRatio == null ? 0 : baseScalingRatio.NUMERATOR;
			Item.DENOMINATOR = baseScalingRatio == null ? 0 : baseScalingRatio.DENOMINATOR;
			Item.SCALING_RATIO_NAME = baseScalingRatio == null ? string.Empty : baseScalingRatio.NAME;
			Item.ID_CONTRACTS_GOODS_GLOBAL = Guid.Empty;
			Contracts.Client.ContractsGoods.ContractsGoodsBind.Bind(ucContract.Contract, Item);
			Item.REGISTER_PRICE = ((ImportRemainsController)_controller).GetRegisterPrice(Item, (IMPORT_REMAINS)_parent.EditObject);
			Object2Control(Item);
			// Passing the VAT selector instead of a numeric box bypasses the _oldValue check, so
			// this always recalculates.
			PriceCalculation(cmbSupplierVat);
		}

		/// <summary>
		/// Supplies autocomplete suggestions for tbGTD from the controller, filtered by the typed
		/// key and the current goods.
		/// </summary>
		private IEnumerable<String> OnSearchCert(Object sender, String key)
		{
			return ((ImportRemainsController)_controller).SuggestIssuedBy(key, Item.ID_GOODS);
		}

		/// <summary>
		/// The series dialog receives the document's global id, a read-only flag when editing is
		/// not allowed, and the goods id, and works on Item.
		/// </summary>
		private void EditSeries()
		{
			var id = ((IMPORT_REMAINS)_parent.EditObject).ID_IMPORT_REMAINS_GLOBAL;
			var controller = new ralraRex.CommonEx.Series.New.Client.SeriesController(id, !_canModify, Item.ID_GOODS);
			controller.EditDialog(Item);
		}

		private void bRegCert_Click(Object sender, EventArgs e)
		{
			var controller = new ralraRex.CommonEx.Series.New.Client.RegCertController(!_canModify);
			controller.EditDialog(Item);
		}

		private void bSeries_Click(object sender, EventArgs e)
		{
			EditSeries();
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Shared Enter handler for all numeric boxes; see _oldValue.
		/// </summary>
		private void NumericBoxEnter(object sender, EventArgs e)
		{
			_oldValue = ((ralraRexNumericBox)sender).Value;
		}

		/// <summary>
		/// hasRetailAdpriceValue is true when the sender is the markup box or the markup is already
		/// positive. hasRetailPriceValue is true when the sender is the retail price box, or the
		/// unit changed while a retail price exists. For example, editing neSupplierPrice with a
		/// markup of 25 gives true and false.
		/// </summary>
		private void PriceCalculation(object sender)
		{
			if (sender is ralraRexNumericBox element)
			{
				if (_oldValue == element.Value)
					return;
			}
			var hasRetailAdpriceValue = sender == neRetailAdprice || neRetailAdprice.Value > 0;
			var hasRetailPriceValue = sender == neRetailPriceVat
			    || sender == cmbUnit && neRetailPriceVat.Value > 0;
			CalcEntry(sender, hasRetailAdpriceValue, hasRetailPriceValue);
			// neRetailAdprice is not refreshed by Price2Control; it is updated here only when
			// nonzero, so a zero markup stays zero.
			if (neRetailAdprice.Value != 0)
				neRetailAdprice.Value = _iric.Entries.Find("ПРНац").Value;
			Price2Control();
		}

		private void NumericBoxValidated(Object sender, EventArgs e)
		{
			PriceCalculation(sender);
		}

		/// <summary>
		/// Maps the sender to the calculator entry named by its code and recalculates from the
		/// control's value. The register price box recalculates every entry. Boxes not listed, such
		/// as neSupplierVatPerUnit and neRetailRoundAdprice, match no entry, so they change nothing
		/// but still get Price2Control. For dictionary controls, VAT goes through CalcVats. A unit
		/// change recalculates from the retail price entry when one exists, otherwise from the
		/// quantity entry, each with its current value.
		/// </summary>
		private void CalcEntry(object sender, Boolean hasAdpriceValue, Boolean hasRetailPrice)
		{
			var control = sender as ralraRexNumericBox;
			var object2 = sender as MetaPluginDictionarySelectControl;
			PricingEntry entry = null;
			if (control != null)
			{
				if (control == neQty) entry = _iric.Entries.Find("КВ");
				else if (control == neProducerPrice) entry = _iric.Entries.Find("ЦИ");
				else if (control == neSupplierAdprice) entry = _iric.Entries.Find("ПРНацОпт");
				else if (control == neSupplierPrice) entry = _iric.Entries.Find("ЦПбезНДС");
				else if (control == neSupplierPriceVat) entry = _iric.Entries.Find("ЦПсНДС");
				else if (control == neSupplierVatSum) entry = _iric.Entries.Find("НДСОпт");
				else if (control == neSupplierSumVat) entry = _iric.Entries.Find("СПсНДС");
				else if (control == neRetailAdprice) entry = _iric.Entries.Find("ПРНац");
				else if (control == neRetailPriceVat) entry = _iric.Entries.Find("ЦРсНДС");
				else if (control == neRetailVatSum) entry = _iric.Entries.Find("НДСРозн");
				else if (control == teReestrPrice) _iric.CalcAllEntries();
				if (entry != null) _iric.CalcEntry(entry, control.Value, hasAdpriceValue, hasRetailPrice);
			}
			else if (object2 != null)
			{
				if (object2 == cmbSupplierVat) _iric.CalcVats(Item.VAT, hasAdpriceValue, hasRetailPrice);
				if (object2 == cmbUnit)
				{
					entry = _iric.Entries.Find(hasRetailPrice ? "ЦРсНДС" : "КВ");
					_iric.CalcEntry(entry, entry.Value, hasAdpriceValue, hasRetailPrice);
				}
			}
		}

		/// <summary>
		/// Writes the calculator's results from Item back to the boxes. The register price handler
		/// is detached so that this write does not reset _oldValue.
		/// </summary>
		private void Price2Control()
		{
			teReestrPrice.ValueChanged -= teReestrPrice_ValueChanged;
			teReestrPrice.Value = Item.REGISTER_PRICE;
			teReestrPrice.ValueChanged += teReestrPrice_ValueChanged;
			neSupplierVatPerUnit.Value = Item.SUPPLIER_VAT_PER_UNIT;
			neSupplierAdprice.Value = Item.SUPPLIER_ADPRICE;
			neSupplierPrice.Value = Item.SUPPLIER_PRICE;
			neProducerPrice.Value = Item.PRODUCER_PRICE;
			neSupplierPriceVat.Value = Item.SUPPLIER_PRICE_VAT;
			neSupplierVatSum.Value = Item.SUPPLIER_VAT_SUM;
			neSupplierSumVat.Value = Item.SUPPLIER_SUM_VAT;
			neRetailRoundAdprice.Value = Item.RETAIL_ADPRICE;
			neRetailPriceVat.Value = Item.RETAIL_PRICE_VAT;
			neRetailVatSum.Value = Item.RETAIL_VAT_SUM;
			teRetailSum.Value = Item.RETAIL_SUM;
			teRetailSumVat.Value = Item.RETAIL_SUM_VAT;
			teRetailVatSum.Value = Item.RETAIL_VAT_SUM;
			teSupplierSum.Value = Item.SUPPLIER_SUM;
			teSupplierSumVat.Value = Item.SUPPLIER_SUM_VAT;
			teSupplierVatSum.Value = Item.SUPPLIER_VAT_SUM;
		}

		/// <summary>
		/// Setting _oldValue to the sentinel makes the next Validated recalculate even without a
		/// fresh Enter. A contract owned by a different contractor is cleared, which triggers the
		/// contract handler.
		/// </summary>
		private void ucContractorSelect1_OnValueChanged(object sender, EventArgs e)
		{
			Item.ID_SUPPLIER = ucContractorSelect1.IdContractor;
			_oldValue = -10000;
			if (ucContract.Contract != null && Item.ID_SUPPLIER != ucContract.Contract.ID_CONTRACTOR)
			{
				ucContract.Guid = Guid.Empty;
			}
			PriceCalculation(cmbSupplierVat);
		}

		/// <summary>
		/// The contract picker opens only once a supplier is chosen. It is filtered by incoming
		/// type, supplier, goods, and the parent document's date and store.
		/// </summary>
		private void ucContract_BeforePluginShow(object sender, Contracts.Client.ContractsBeforePluginShowCancelEventArgs e)
		{
			if (ucContractorSelect1.IdContractor == 0)
			{
				e.Cancel = true;
				return;
			}
			e.DocumentType = Contracts.Client.ContractsDocumentType.Incoming;
			e.IdSupplier = ucContractorSelect1.IdContractor;
			e.IdGoods = Item.ID_GOODS;
			e.DocDate = ((IMPORT_REMAINS)_parent.EditObject).DOCUMENT_DATE;
			e.IdStore = ((IMPORT_REMAINS)_parent.EditObject).ID_STORE;
		}

		/// <summary>
		/// After binding contract goods, the controls show Item's prices. The recalculation is then
		/// treated as a supplier-price-with-VAT edit, so it runs only when that value now differs
		/// from the last one captured on Enter.
		/// </summary>
		private void ucContract_ValueChanged(object sender, EventArgs e)
		{
			Item.ID_CONTRACTS_GLOBAL = ucContract.Guid;
			Item.CONTRACT = ucContract.Guid == Guid.Empty ? string.Empty : ucContract.Text;
			Contracts.Client.ContractsGoods.ContractsGoodsBind.Bind(ucContract.Contract, Item);
			Price2Control();
			PriceCalculation(neSupplierPriceVat);
		}

		/// <summary>
		/// A null scaling ratio stores 0 for both numerator and denominator.
		/// </summary>
		private void cmbUnit_ValueChanged(object sender, EventArgs e)
		{
			Item.ID_SCALING_RATIO = cmbUnit.Id;
			Item.SCALING_RATIO_NAME = cmbUnit.Text;
			Item.NUMERATOR = cmbUnit.ScalingRatio == null ? 0 : cmbUnit.ScalingRatio.NUMERATOR;
			Item.DENOMINATOR = cmbUnit.ScalingRatio == null ? 0 : cmbUnit.ScalingRatio.DENOMINATOR;
		}

		/// <summary>
		/// When an earlier handler has already marked the key handled, the sentinel forces the
		/// coming Validated to recalculate.
		/// </summary>
		private void numericBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.Handled)
			{
				_oldValue = -999;
			}
		}

		/// <summary>
		/// Moves focus to the next control once the barcode box resolves a goods item.
		/// </summary>
		private void tbBarCodeSelect_OnGoodsChanged(object sender, Dictionary.Client.Controls.GoodsChangedEventArgs e)
		{
			SelectNextControl((Control)sender, true, true, true, true);
		}

		/// <summary>
		/// Stores the register price and forces the next validation to recalculate, which for this
		/// box recalculates every entry.
		/// </summary>
		private void teReestrPrice_ValueChanged(object sender, EventArgs e)
		{
			Item.REGISTER_PRICE = teReestrPrice.Value;
			_oldValue = -999;
		}

		private void dtpIncomingBillDate_ValueChanged(object sender, EventArgs e)
		{
			Item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value ?? DateTime.MinValue;
		}

		private void ucGoscontractForSupply_BeforePluginShow(object sender, Contracts.Client.GosContract.Client.GosContractsBeforePluginShowCancelEventArgs e)
		{
			e.RequiredIdGoods = Item.ID_GOODS;
		}

		/// <summary>
		/// A new supply contract always clears the service contract and enables its picker only
		/// when the supply contract is non-empty.
		/// </summary>
		private void ucGoscontractForSupply_ValueChanged(object sender, EventArgs e)
		{
			ucGoscontractForService.Enabled = ucGoscontractForSupply.Guid != Guid.Empty;
			ucGoscontractForService.Guid = Guid.Empty;
		}

		/// <summary>
		/// The service contract picker is filtered by the goods and the selected supply contract.
		/// </summary>
		private void ucGosContractForService_BeforePluginShow(object sender, Contracts.Client.GosContract.Client.GosContractsServiceBeforePluginShowCancelEventArgs e)
		{
			e.IdGoods = Item.ID_GOODS;
			e.IdGosContract = ucGoscontractForSupply.Guid;
		}

		/// <summary>
		/// Stops on an Error bind state. For a Default bind with a contract that is not
		/// REFERENT_PRICE, the matching goods row's price becomes the retail price with VAT, scaled
		/// by NUMERATOR/DENOMINATOR. For example, a price of 100 with a ratio of 1/10 gives 10.
		/// </summary>
		private void BindGosContract(IMPORT_REMAINS_ITEM item)
		{
			var gosContract = ucGoscontractForSupply.Contract;
			var bindGosContractState = Contracts.Client.GosContract.Client.GosContractBind.Bind(gosContract, item);
			if (bindGosContractState == Contracts.Client.GosContract.Client.GosContractBindState.Error)
				return;
			
			if (bindGosContractState == Contracts.Client.GosContract.Client.GosContractBindState.Default
				&& gosContract != null && !gosContract.REFERENT_PRICE)
			{
				var gosContractGoods = gosContract.Goods.Find(x => x.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS);
				if (gosContractGoods != null)
				{
					var value = gosContractGoods.PRICE;
					_iric.CalcEntry(_iric.Entries.Find("ЦРсНДС"), value * _iric.PricingItem.NUMERATOR / _iric.PricingItem.DENOMINATOR, false, true);
				}
			}
		}

		/// <summary>
		/// Gives the register price behavior the current goods and the date to price on, both read
		/// live from the form's Item.
		/// </summary>
		private class RegisterPriceItemLocator : IRegisterPriceItemLocator
		{
			private readonly FrmImportRemainsItem _form;

			public RegisterPriceItemLocator(FrmImportRemainsItem form)
			{
				_form = form;
			}

			public Int64 IdGoods
			{
				get { return _form.Item.ID_GOODS; }
			}

			public DateTime Date
			{
				get
				{
					var item = _form.Item;
					var document = (IMPORT_REMAINS)_form._parent.EditObject;
					// Passes the bill date, the incoming document date and the document date, in
					// that order.
					return RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, document.DOCUMENT_DATE);
				}
			}

			public Boolean WithoutDeleted
			{
				get { return false; }
			}
		}
	}
}
