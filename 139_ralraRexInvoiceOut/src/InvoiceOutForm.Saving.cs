/*
 * Backs the sales invoice form's grid edits, totals, control enabling, discounts, base-document
 * filtering and saving. CalculateSummary recomputes every item and writes display text plus raw
 * decimals into each total box's Tag, and Control2Object later unboxes those Tags into the
 * document, so it runs CalculateSummary first. Save copies controls to the object, validates,
 * warns, stores through _invoiceOutBl and unlocks, optionally reloading the form. OK, Save, Next
 * and Prev all go through Save. Next and Prev re-initialise the form for the neighbouring grid row
 * only after a successful save. Quantity edits in the grid also redistribute the item's quantity
 * over its linked operational requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security;
using System.IO;
using System.Xml.Xsl;
using System.Data.SqlTypes;

using ralraRex.Client.Core;
using ralraRex.Controls;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Controls;
using ralraRex.ClaimType.BusinessObjects;
using ralraRex.Registrator.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Kiz.Presentations;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Request.BusinessObjects;
using ralraRex.RegistratorWrapper;
using ralraRex.Request.Server;
using ralraRex.StockRobot;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Transactions;
using ralraRex.Dictionary.Server;
using ralraRex.Pricing;
using DevExpress.XtraEditors;


namespace ralraRex.InvoiceOut
{
	/// <summary>
	/// Накладная на продажу
	/// </summary>
	public partial class InvoiceOutForm : Form, ralraRex.MetaData.Interfaces.IObject, IKizView<INVOICE_OUT_ITEM>
	{
		#region Grid
		/// <summary>
		/// Runs after a cell edit. It first refreshes the reserve and stores the remains it
		/// returns, then redraws the form. It compares the new quantity with _qtyBeforeEdit,
		/// captured in CellBeginEdit. A drop goes to the remove handler and a rise to the add
		/// handler; an unchanged quantity touches neither.
		/// </summary>
		private void GridGoods_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			INVOICE_OUT_ITEM item = (INVOICE_OUT_ITEM)gridGoods.BindingSource.Current;
			item.REMAINS = _reserve.UpdReserve(_invoiceOut, item);
			RefreshForm(DocumentChanged.ItemChanged);
			if (_qtyBeforeEdit > item.QUANTITY)
			{
				RequestOperationalRemoveByChangeQuantity(item);
			}
			else if (_qtyBeforeEdit < item.QUANTITY)
			{
				RequestOperationalAddByChangeQuantity(item);
			}
		}

		private void GridGoods_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			INVOICE_OUT_ITEM item = (INVOICE_OUT_ITEM) gridGoods.BindingSource.Current;
			if (!CanModifyDocument)
				e.Cancel = true;
			// The old quantity is captured even when the edit is cancelled, so the end-edit
			// comparison always has a fresh baseline.
			_qtyBeforeEdit = item.QUANTITY;
		}

		private void GridGoods_ActionButtonClick(object sender, ActionButtonEventArgs e)
		{
			//редактировать
			if (e.ActionType == EButtonActionType.Edit)
				OnEditItem(sender, EventArgs.Empty);
		}


		#endregion Grid

		#region OnProcessEvent

		#region CalculateSummary

		/// <summary>
		/// Recalculates each item with its own VAT_DISCOUNT before summing. Example: LOT_PRICE 100,
		/// discount 10, VAT_SAL 10, quantity 2 gives SUM_SAL 180, PSUM_SAL 16.3636 and a net sum of
		/// 163.6364. Every total is shown formatted, and its unrounded value is kept in the
		/// control's Tag.
		/// </summary>
		private void CalculateSummary()
		{
			decimal sumTotal = 0;
			decimal sumVatTotal = 0;
			decimal sumVatRetTotal = 0;
			decimal supSum = 0;
			decimal supVatSum = 0;
			decimal discountSum = 0;
			decimal totalSum = 0;
			Dictionary<decimal, decimal> mapVats = new Dictionary<decimal, decimal>();

			foreach (INVOICE_OUT_ITEM item in _invoiceOut.Items)
			{
				RecalcInvoiceOutItem(item, item.VAT_DISCOUNT);

				sumTotal += item.SUM_SAL - item.PSUM_SAL;
				sumVatRetTotal += item.PSUM_SAL;
				sumVatTotal += item.SUM_SAL;
				// supVatSum sums the supplier price with VAT. supSum sums only the supplier VAT
				// part, so the supplier sum without VAT shown below is their difference.
				supVatSum += item.PRICE_SUP * item.QUANTITY;
				supSum += item.PVAT_SUP * item.QUANTITY;
				discountSum += item.SUM_DISCOUNT;
				totalSum += item.SUM_SAL;
				// Groups the VAT amount by VAT rate so that each rate is listed once in the VAT
				// text.
				if (mapVats.ContainsKey(item.VAT_SAL))
					mapVats[item.VAT_SAL] += item.PSUM_SAL;
				else
					mapVats[item.VAT_SAL] = item.PSUM_SAL;
			}

			textRetSum.Text = sumTotal.ToString("c");
			textRetSum.Tag = sumTotal;
			textRetVatSum.Text = sumVatTotal.ToString("c");
			textRetVatSum.Tag = sumVatTotal;
			textSupVatSum.Text = supVatSum.ToString("c");
			textSupVatSum.Tag = supVatSum;
			textSupSum.Text = (supVatSum - supSum).ToString("c");
			textSupSum.Tag = supVatSum - supSum;
			string vatRetSum = string.Empty;
			// Non-zero rates print the rate and its formatted amount. A zero rate prints only the
			// rate label, without an amount.
			foreach (KeyValuePair<decimal, decimal> k in mapVats)
				if (k.Key != 0)
					vatRetSum += string.Format("НДС {0}% - {1:c} ", decimal.ToInt64(k.Key), k.Value);
				else
					vatRetSum += string.Format("НДС {0}%", decimal.ToInt64(k.Key));
			textVatRetSum.Text = vatRetSum;
			textVatRetSum.Tag = sumVatRetTotal;
			textDiscountSum.Text = discountSum.ToString("c");
			textDiscountSum.Tag = discountSum;
			// The discount percent is taken against the undiscounted total. For a discount of 20
			// on a total of 180 it is 100*20/200 = 10. When both are zero it is 0, which avoids a
			// division by zero.
			decimal discountProc = discountSum + totalSum > 0 ? 100 * discountSum / (discountSum + totalSum) : 0;
			textDiscountProc.Text = discountProc.ToString("F");
			textDiscountProc.Tag = discountProc;
			// Control2Object reads this Tag back as the document's SUM_DISCOUNT.
			textDiscount.Tag = discountSum;
		}

		#endregion CalculateSummary

		#region SetControlsState

		/// <summary>
		/// Prev and Next are enabled only in Edit mode, with a live parent grid, and not at the
		/// first or last row. They are set before the null-document return, so they update even
		/// without a loaded document.
		/// </summary>
		private void SetControlsState()
		{
			
			buttonPrev.Enabled = _editModeInit == EEditMode.Edit &&
				!GridController.IsNullOrPluginFormDisposed(_gridParent) &&
				!_gridParent.IsFirstItem;
            buttonNext.Enabled = _editModeInit == EEditMode.Edit &&
				!GridController.IsNullOrPluginFormDisposed(_gridParent) &&
				!_gridParent.IsLastItem;

			if (_invoiceOut == null)
				return;

			bool en;

			en = CanModifyDocument;
			ucRequest.Enabled = en;
			storeContractor.Enabled = en;
			textContractorTo.Enabled = en;
			dateInvoiceOut2.Enabled = en;
			textDiscount.Enabled = en;
			checkCash.Enabled = en;
			textNumber.Enabled = en;
			// The mnemocode box stays read-only in every state.
			textNumber.ReadOnly = true; 
			searchPanel.Enabled = en;
			searchPanel.KizEnabled = en;
			buttonSave.Enabled = en;

			bool allowEditDocNum = true;
			// In this mode, editing DOC_NUM needs permission for the grid action whose type name
			// ends with AllowEditDocNum. If no such action exists, editing stays allowed.
			if (isGardelia) {
				MetaActionPluginGrid act = _gridParent.MetaGrid.MetaActionGrid.Find(item =>
					!string.IsNullOrWhiteSpace(item.NetType.TypeName) && item.NetType.TypeName.EndsWith(typeof(AllowEditDocNum).Name));
				if (act != null)
					allowEditDocNum = SecurityContextEx.Context.TryPermissionActionExact(act.Id);
				this.textDocNum.ReadOnly = !allowEditDocNum;
			}

			textDocNum.Enabled = en;
			txtDocumentBase.Enabled = en;
			// The document date is locked when the bill date is duplicated from elsewhere. For
			// isGardelia this applies only to realization documents.
			dateDocNum.Enabled = en && !needDuplicateBillDate();
			textPayer.Enabled = en;
			textPayer.ReadOnly = en;
			// Кнопка не зависит от роли
			buttonPrint.Enabled = true;			
			buttonOK.Enabled = en;
			datePayer.Enabled = en;
			textComment.ReadOnly = !en;
			chkHLBestBefore3Month.Enabled = en;
			tisHLSettings.Enabled = en;
			bApplyDiscount.Enabled = en;
			добавитьИзТСДToolStripMenuItem.Enabled = en;
			gridGoods.DataGridView.ReadOnly = !en;
			priceListTypeSelect.Enabled = en;
			btnAction.Enabled = en;
			contractsSelect.Enabled = en;

			comboShipmentTypes.Enabled = CanModifyDocument;
			maskAuthNum.Enabled = CanModifyDocument;
			dateAuth.Enabled = CanModifyDocument;
			textAuthValidPeriod.Enabled = CanModifyDocument;
			
			dtDateShipment.Enabled = en;
			chIsSupplier.Enabled = en;
			tbOrderNumber.ReadOnly = !en;
		}
		
		/// <summary>
		/// True when the bill date is duplicated. In the isGardelia case it also requires a
		/// realization document.
		/// </summary>
		private bool needDuplicateBillDate() {
			if (!isGardelia)
				return _duplicateBillDate;
			else
				return _duplicateBillDate && IsRealization();
		}

		#endregion SetControlsState

		#region ButtonCancel_Click

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion ButtonCancel_Click

		#region ButtonOK_Click

		/// <summary>
		/// Save returns true without saving when the document cannot be modified, so OK still
		/// closes a read-only form with DialogResult.OK.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (!Save(EAfterSave.None, ECreateDocReserve.Create))
				return;

			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion ButtonOK_Click

		#region CancellableOperationThatMustCloseForm

		/// <summary>
		/// Runs op and, if it throws OperationCanceledException, closes the form with
		/// DialogResult.Cancel. Any other exception propagates to the caller.
		/// </summary>
		private void CancellableOperationThatMustCloseForm(MethodInvoker op)
		{
			try
			{
				op();
			} catch (OperationCanceledException)
			{
				// Текущим сюда попадать не должно, но на всякий случай ловим, вдруг какой-то код перехватил ранее.
				DialogResult = DialogResult.Cancel;
				base.Close();
			}
		}

		#endregion CancellableOperationThatMustCloseForm

		#region ButtonSave_Click

		/// <summary>
		/// Saving with EAfterSave.Load re-initialises the form from the stored id. The parent grid
		/// row is then refreshed, and for added or copied documents the new row is selected.
		/// </summary>
		private void ButtonSave_Click(object sender, EventArgs e)
		{
			if (!Save(EAfterSave.Load, ECreateDocReserve.Create))
				return;

			if (!GridController.IsNullOrPluginFormDisposed(_gridParent))
			{
				_gridParent.RefreshRow(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
				if (_editModeInit == EEditMode.Add || _editModeInit == EEditMode.Copy)
					_gridParent.SelectRowByGuid(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
			}

			buttonPrint.Enabled = true;
		}

		#endregion ButtonSave_Click

		#region ButtonNext_Click

		/// <summary>
		/// The parent grid must exist and the current document must save before the grid moves. The
		/// old row is refreshed first so that it shows the saved values.
		/// </summary>
		private void ButtonNext_Click(object sender, EventArgs e)
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridParent))
				return;

			if (!Save(EAfterSave.None, ECreateDocReserve.Create))
				return;
				
			_gridParent.RefreshRow(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
			_gridParent.NextItem();
			var guid = _gridParent.RowGuid();
			// InitForm may be cancelled while loading the next document. The wrapper then closes
			// the form instead of leaving it half loaded.
			CancellableOperationThatMustCloseForm(() => InitForm(guid, _gridParent, EEditMode.Edit, _xmlLoggerContext));
			SetControlsState();
		}

		#endregion ButtonNext_Click

		#region ButtonPrev_Click

		private void ButtonPrev_Click(object sender, EventArgs e)
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridParent))
				return;

			if (!Save(EAfterSave.None, ECreateDocReserve.Create))
				return;
			
			_gridParent.RefreshRow(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
			_gridParent.PrevItem();
			var guid = _gridParent.RowGuid();
			CancellableOperationThatMustCloseForm(() => InitForm(guid, _gridParent, EEditMode.Edit, _xmlLoggerContext));
			SetControlsState();
		}

		#endregion ButtonPrev_Click

		#endregion OnProcessEvent

		#region DataObjectExchange functions

		#region Save

		/// <summary>
		/// The business layer stores the object with the logger context and the reserve option, and
		/// then the lock on the current document id is released. Callers pass ref _invoiceOut, so
		/// editObject and _invoiceOut are the same reference here.
		/// </summary>
		private void Save(ref INVOICE_OUT editObject, EAfterSave aDoItAfterSave, ECreateDocReserve aCreateDocReserve)
		{
		    _invoiceOutBl.Save(editObject, _xmlLoggerContext, aCreateDocReserve);

			Unlock(_invoiceOut.ID_INVOICE_OUT_GLOBAL);
			if (aDoItAfterSave == EAfterSave.Load)
			    InitForm(editObject.ID_INVOICE_OUT_GLOBAL, _gridParent, EEditMode.Edit, _xmlLoggerContext);
		}

		private void BeforeValidate(INVOICE_OUT editObject)
		{
			_olf.BeforeValidate(editObject, _editModeInit);
		}

		/// <summary>
		/// The steps run in this order: controls to object, validation, unprinted barcode warning,
		/// store. A failed validation returns false and nothing is stored.
		/// </summary>
		private bool Save(EAfterSave aDoItAfterSave, ECreateDocReserve aCreateDocReserve)
		{
			if (!CanModifyDocument)
				return true;
			Control2Object();
			if (!ValidControl())
				return false;

			WarnNotPrintedBarCode(_invoiceOut);

			Save(ref _invoiceOut, aDoItAfterSave, aCreateDocReserve);

			return true;
		}

		#endregion Save

		#region Object2Control

		/// <summary>
		/// Fills the controls from _invoiceOut. A DOC_DATE or AUTH_DATE equal to DateTime.MinValue
		/// means no date and leaves the date picker unchecked.
		/// </summary>
		private void Object2Control()
		{
			SetRequest(_invoiceOut.ID_REQUEST);
			SetStore(_invoiceOut.ID_STORE);
			SetContractorTo(_invoiceOut.ID_CONTRACTOR_TO);
			textNumber.Text = _invoiceOut.MNEMOCODE;
			SetDocDate(_invoiceOut.DATE);
			SetBaseDoc(_invoiceOut.BASE_DOCUMENT_NAME);
			SetPayer(_invoiceOut.ID_PAYER);
			datePayer.Value = _invoiceOut.DATE_PAYMENT;
			checkCash.Checked = _invoiceOut.IS_CASH;
			textDiscount.Value = _invoiceOut.VAT_DISCOUNT;
			textDocNum.Text = _invoiceOut.DOC_NUM;
			tbOrderNumber.Value = _invoiceOut.ORDER_NUMBER;
			if (_invoiceOut.DOC_DATE != DateTime.MinValue)
			{
				dateDocNum.Value = _invoiceOut.DOC_DATE;
				dateDocNum.Checked = true;
			} else
				dateDocNum.Checked = false;
			textComment.Text = _invoiceOut.COMMENT;
			chIsSupplier.Checked = _invoiceOut.IS_SUPPLIER;
			comboShipmentTypes.SelectedItem = ShipmentTypesDescription.DbStringToDescription(_invoiceOut.SHIPMENT_TYPE);
			maskAuthNum.Text = Convert.ToString(_invoiceOut.AUTH_NUM);
			if (_invoiceOut.AUTH_DATE != DateTime.MinValue) {
				dateAuth.Value = _invoiceOut.AUTH_DATE;
				dateAuth.Checked = true;
			} else
				dateAuth.Checked = false;
			textAuthValidPeriod.Text = _invoiceOut.AUTH_VALID_PERIOD;
			textRecipeNumber.Text = _invoiceOut.RECIPE_NUMBER;
			textRecipeSeria.Text = _invoiceOut.RECIPE_SERIA;
			dtDateShipment.Value = _invoiceOut.DATE_SHIPMENT;

			// The grid is bound to the items list before prices are fetched and the totals
			// recomputed, so the summary reflects the loaded items.
			gridGoods.DataSource = _invoiceOut.Items;
			SetPriceListType(_invoiceOut.ID_PRICE_LIST_TYPE);
			SetContract(_invoiceOut.ID_CONTRACTS_GLOBAL);
			GetPrice(_invoiceOut.Items);

			CalculateSummary();
			ConfigClaimsInformationControls();
		}

		#endregion Object2Control

		#region Control2Object

		#region Control2Object0

		private void Control2Object() {
			Control2Object(_invoiceOut);
		}
		#endregion Control2Object0

		/// <summary>
		/// CalculateSummary must run first because the Tag casts below unbox values that it writes.
		/// </summary>
		private void Control2Object(INVOICE_OUT editObject)
		{
			CalculateSummary();

			editObject.ID_REQUEST = ucRequest.Guid;
			editObject.BASE_DOCUMENT_NAME = txtDocumentBase.Value == null ? string.Empty : txtDocumentBase.Value.Text;
			editObject.DATE = dateInvoiceOut2.Value;
			editObject.ID_STORE = storeContractor.Store.Id;
			editObject.ID_PAYER = textPayer.Id;
			editObject.ID_CONTRACTOR_TO = textContractorTo.Id;
			// When no consignee is chosen, the payer id is used instead.
			if (editObject.ID_CONTRACTOR_TO == 0)
				editObject.ID_CONTRACTOR_TO = editObject.ID_PAYER;
			editObject.DATE_PAYMENT = datePayer.Value;
			editObject.IS_CASH = checkCash.Checked;
			editObject.VAT_DISCOUNT = textDiscount.Value;
			editObject.SUM_DISCOUNT = (decimal) textDiscount.Tag;
			editObject.DOC_NUM = textDocNum.Text;
			// An unchecked document date is stored as DateTime.MinValue, matching how
			// Object2Control reads it.
			editObject.DOC_DATE = dateDocNum.Checked ? dateDocNum.Value.Value : DateTime.MinValue;
			editObject.COMMENT = textComment.Text;
			editObject.SUM_SAL = (decimal)textRetVatSum.Tag;
			editObject.SUM_SUP = (decimal)textSupVatSum.Tag;
			editObject.SVAT_SAL = (decimal)textVatRetSum.Tag;
			// This equals supVatSum minus (supVatSum minus supSum), which is the summed supplier
			// VAT.
			editObject.SVAT_SUP = (decimal)textSupVatSum.Tag - (decimal)textSupSum.Tag;
			editObject.ID_PRICE_LIST_TYPE = priceListTypeSelect.Guid;
			editObject.ID_CONTRACTS_GLOBAL = contractsSelect.Guid;
			editObject.IS_SUPPLIER = chIsSupplier.Checked;
			editObject.SHIPMENT_TYPE = ShipmentTypesDescription.DescriptionToShipmentTypes(comboShipmentTypes.Text).ToString();
			editObject.DATE_SHIPMENT = dtDateShipment.Value;
			// A non-numeric authorisation number is stored as 0.
			editObject.AUTH_NUM = int.TryParse(maskAuthNum.Text, out var authNum) ? authNum : 0;
			editObject.AUTH_DATE = dateAuth.Checked ? dateAuth.Value.Value : DateTime.MinValue;
			editObject.AUTH_VALID_PERIOD = textAuthValidPeriod.Text;
			editObject.ORDER_NUMBER = tbOrderNumber.Value;
			editObject.CLAIM_NUMBER = ClaimNumberBox.Text;
			CLAIM_TYPE claimType;
			// The claim type is written only when a type is selected and its MNEMOCODE parses as
			// an int. Otherwise the previous CLAIM_TYPE is kept.
			if (ClaimTypeBox.SelectedIndex >= 0)
			{
				claimType = _claimTypes[ClaimTypeBox.SelectedIndex];
				if (int.TryParse(claimType.MNEMOCODE, out int claimTypeInt))
					editObject.CLAIM_TYPE = claimTypeInt;
			}
			editObject.NOT_COLLECT = DoNotCollectCheckBox.Checked;
			editObject.NOT_PASS = DoNotPassCheckBox.Checked;
			editObject.TLP = TlpCheckBox.Checked;
			editObject.EXPRESS_DELIVERY = ExpressDdeliveryCheckBox.Checked;
			editObject.RECIPE_NUMBER = textRecipeNumber.Text;
			editObject.RECIPE_SERIA = textRecipeSeria.Text;
		}

		#endregion Control2Object

		#region Validate

		/// <summary>
		/// Lets _olf adjust the object for the current edit mode, then returns the result of
		/// _context.CheckInvoiceOut(false).
		/// </summary>
		private bool ValidateObject(INVOICE_OUT editObject)
		{
			BeforeValidate(editObject);
			return _context.CheckInvoiceOut(false);
		}

		private bool ValidControl()
		{
			return ValidateObject(_invoiceOut);
		}

		#endregion Validate

		#endregion DataObjectExchange functions

		#region FormClosing

		/// <summary>
		/// Both closing handlers receive the same event args and a flag that says whether the
		/// document is read-only.
		/// </summary>
		private void InvoiceOutForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			_mcf.EditingFormClosing(_invoiceOut, !CanModifyDocument, (Form)sender, e);
			_reserve.EditingFormClosing(_invoiceOut, !CanModifyDocument, (Form)sender, e);
		}

		#endregion FormClosing

		#region [Скидка]

		/// <summary>
		/// Marks that the discount field has focus, so only value changes made while it is focused
		/// count as user changes.
		/// </summary>
		private void textDiscount_Enter(object sender, EventArgs e)
		{
			_discountChanging = true;
		}

		private void textDiscount_ValueChanged(object sender, EventArgs e)
		{
			if (_discountChanging)
				_discountChanged = true;
		}

		/// <summary>
		/// After a user change, asks whether to apply the discount to every item. The field and
		/// both flags are then reset whatever the answer, so the box acts as a one-shot input.
		/// </summary>
		private void textDiscount_Validated(object sender, EventArgs e)
		{
			if (_discountChanged)
				if (Logger.Ask("Применить скидку для всех позиций") == DialogResult.Yes)
					bApplyDiscount_Click(bApplyDiscount, e);
			textDiscount.Value = 0;
			_discountChanging = false;
			_discountChanged = false;
		}

		/// <summary>
		/// Clamps the discount to the range 0 to 100 and applies it to every item, replacing each
		/// item's own discount. Then it resets the field and the flags.
		/// </summary>
		private void bApplyDiscount_Click(object sender, EventArgs e)
		{
			if (textDiscount.Value > 100)
				textDiscount.Value = 100;

			if (textDiscount.Value < 0)
				textDiscount.Value = 0;

			foreach (INVOICE_OUT_ITEM item in _invoiceOut.Items)
				RecalcInvoiceOutItem(item, textDiscount.Value);

			RefreshForm(DocumentChanged.ItemsChanged);

			textDiscount.Value = 0;
			_discountChanging = false;
			_discountChanged = false;
		}

		/// <summary>
		/// The sale price is the lot price less the discount, rounded to 2 places. The VAT per unit
		/// is taken out of that VAT-inclusive price and rounded to 4 places. Example: LOT_PRICE
		/// 100, discount 10 and VAT 10 give PRICE_SAL 90 and PVAT_SAL 8.1818, and with quantity 2
		/// SUM_DISCOUNT is 20.
		/// </summary>
		public void RecalcInvoiceOutItem(INVOICE_OUT_ITEM item, decimal newVatDiscount)
		{
			item.VAT_DISCOUNT = newVatDiscount;
			item.PRICE_SAL = SqlDecimal.Round((SqlDecimal)(item.LOT_PRICE * (100 - item.VAT_DISCOUNT) / 100), 2).Value;
			item.SUM_SAL = item.PRICE_SAL * item.QUANTITY;
			item.PVAT_SAL = Math.Round(item.PRICE_SAL * item.VAT_SAL / (100 + item.VAT_SAL), 4);
			item.PSUM_SAL = item.PVAT_SAL * item.QUANTITY;
			item.SUM_DISCOUNT = (item.LOT_PRICE - item.PRICE_SAL) * item.QUANTITY;
			item.SUM_SUP_NO_VAT = item.PRICE_SUP_NO_VAT * item.QUANTITY;
		}

		#endregion [Скидка]

		#region BaseDocumentSelect

		/// <summary>
		/// Cancels the picker for read-only documents. Otherwise it narrows the picker's choices to
		/// the current store, and for some document types adds further filters with AND.
		/// </summary>
		private void txtDocumentBase_BeforePluginShow(object sender, BaseDocumentSelectBeforePluginShowCancelEventArgs e)
		{
			if (!CanModifyDocument)
			{
				e.Cancel = true;
				return;
			}

			e.IdStore = _invoiceOut.ID_STORE;

			if (e.SelectedDocumentType == BaseDocumentType.InvoiceOut)
			{
				if (_invoiceOut.ID_PAYER != 0)
                {					
					// Each filter is added only when its field is set: payer, consignee (matching
					// or empty), price list type and contract.
					e.Filter += $@" AND B.ID_CONTRACTOR={_invoiceOut.ID_PAYER:#}";
				}
				if (_invoiceOut.ID_CONTRACTOR_TO != 0)
				{
					e.Filter += $" AND (B.ID_CONSIGNEE={_invoiceOut.ID_CONTRACTOR_TO:#} OR B.ID_CONSIGNEE IS NULL)";
				}
				if (_invoiceOut.ID_PRICE_LIST_TYPE != Guid.Empty)
				{
					e.Filter += $" AND B.ID_PRICE_LIST_TYPE='{_invoiceOut.ID_PRICE_LIST_TYPE}'";
				}
				if (_invoiceOut.ID_CONTRACTS_GLOBAL != Guid.Empty)
				{
					e.Filter += $" AND B.ID_CONTRACTS_GLOBAL='{_invoiceOut.ID_CONTRACTS_GLOBAL}'";
				}
			}
			if (e.SelectedDocumentType == BaseDocumentType.ProductionOut)
			{
				// The production picker is filtered through its component instead of e.Filter. If
				// that component is absent, an exception is thrown.
				IProductionFilterComponent c =
					txtDocumentBase.PluginForm.ComponentList.Find(c1 => c1 is IProductionFilterComponent) as
					IProductionFilterComponent;
				if (c == null)
				{
					throw new Exception("Не найден компонент [IProductionFilterComponent]");
				}

				c.FilterIdStoreTo = _invoiceOut.ID_STORE;
				c.FilterDate = _invoiceOut.DATE;
				c.FilterDocumentState = "PROC";
				c.FilterIdContractorRecipient = _invoiceOut.ID_CONTRACTOR_TO;
			}		
			if (e.SelectedDocumentType == BaseDocumentType.RequestOperational)
			{				
				e.Filter += " AND RO.DATE_DELETED IS NULL"; 	
				e.Filter += " AND RO.STATE IN ('PROC','PART_PERF')";					
			}
		}

		#endregion BaseDocumentSelect

		#region RequestOperationalAddByChangeQuantity
		/// <summary>
		/// Spreads the item quantity over its operational-request links in order of request NUMBER.
		/// Each link gets the smaller of the remaining quantity and the lot's Q_TAKE. Links without
		/// a request or lot are skipped.
		/// </summary>
		private void RequestOperationalAddByChangeQuantity(INVOICE_OUT_ITEM item)
		{
			IOrderedEnumerable<KeyValuePair<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM>> requestOperational_2_DocItemList =
			item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT
				.Where(di => di.Value.REQUEST_OPERATIONAL != null)
				.OrderBy(di => di.Value.REQUEST_OPERATIONAL.NUMBER);

			decimal qty = item.QUANTITY;
			foreach (KeyValuePair<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> r_2_itm in requestOperational_2_DocItemList)
			{
				REQUEST_OPERATIONAL r_o	= r_2_itm.Value.REQUEST_OPERATIONAL;
				REQUEST_OPERATIONAL_LOT r_o_l = r_2_itm.Value.REQUEST_OPERATIONAL_LOT;
				if (r_o != null && r_o_l != null)
				{
					decimal rOQty = r_o_l.Q_TAKE;
					if ((qty - rOQty) >= 0)
					{
						r_2_itm.Value.QUANTITY = rOQty;
					}
					else
					{
						r_2_itm.Value.QUANTITY = qty;
					}
					// Example: quantity 5 and Q_TAKE values 3 then 4 give the links 3 and 2, and
					// the loop stops when the remainder reaches -2. If the remainder is exactly 0,
					// the next link is set to 0 before the loop stops.
					qty -= rOQty;
					if (qty < 0)
					{
						break;
					}
				}
			}
		}
		#endregion RequestOperationalAddByChangeQuantity
	}
}
