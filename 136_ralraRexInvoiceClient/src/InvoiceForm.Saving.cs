/*
 * Copies the editor controls onto the invoice, decides whether the invoice may be saved, saves it,
 * and moves the form between grid rows. IsCanBeSaved checks the reconciliation totals and then
 * calls Control2Object. It runs the BeforeValidate hook and full validation only for a copy or a
 * changed document. Its three-valued answer is read by PerformOk, bSave_Click and NextOrPrevItem:
 * True means save, Default means close or move without saving, and False means stay. Save runs
 * InvoiceRecalc, adds a GTIN/KIZ change comment to the logger context, persists through _invoiceBl
 * and unlocks the document. The file also adds items from the search panel and applies last-supply
 * prices through the _iic calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.BusinessObjects;
using ralraRex.ChangeLog.Viewer;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.Barcode;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Server;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.Actions;
using ralraRex.Invoice.Client.Validation;
using ralraRex.Invoice.Server;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Client;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;
using PRICING_PRICING_MODEL_BL = ralraRex.Pricing.Server.PRICING_PRICING_MODEL_BL;
namespace ralraRex.Invoice.Client
{
    #region Описание класса

    /// <summary>
    /// Класс, позволяющий редактировать документ
    /// </summary>

    #endregion

    public partial class InvoiceForm : Form, IObject
    {
		/// <summary>
		/// Returns false with a null message when the store selector has no store type. Otherwise
		/// it asks InvalidHubAgentValidator about the store type mnemocode, the selector's
		/// contractor (the receiver) and beContractorFrom (the sender). The result is true only
		/// when the validator produced no message.
		/// </summary>
		private bool ConditionIsHubAgentFulfilled(out string message)
		{
			if (storeContractor.StoreType == null)
			{
				message = null;
				return false;
			}
			var storeType = storeContractor.StoreType.Mnemocode;
			var idContractorTo = storeContractor.Contractor.Id;
			var idContractorFrom = beContractorFrom.IdContractor;
			InvalidHubAgentValidator.GetMessage(storeType, idContractorTo, idContractorFrom, true, null, out message);
			return message == null;
		}

		/// <summary>
		/// Before the store selector plugin opens, StoreChangeValidation is checked for the current
		/// ID_STORE. If it fails, ClosePlugin is set so the store cannot be changed.
		/// </summary>
		private void storeContractor_BeforePluginShow(PluginFormView pluginForm)
		{
			bool canCommit = StoreChangeAction.StoreChangeValidation(EditObject.ID_STORE);

			if (canCommit == false)
			{
				storeContractor.ClosePlugin = true;
				return;
			}
		}

        /// <summary>
        /// Writes the selected store and contractor straight onto EditObject. A missing store type
        /// is stored here as an empty string, whereas Control2Object stores null in that case.
        /// </summary>
        private void OnCurrentStoreChanged(object sender, EventArgs e)
        {
            EditObject.ID_STORE = storeContractor.Store.Id;
            EditObject.STORE_TYPE = storeContractor.StoreType == null ? string.Empty : storeContractor.StoreType.Mnemocode;
            EditObject.ID_CONTRACTOR = storeContractor.Contractor.Id;
            EditObject.CONTRACTOR_TO_NAME = storeContractor.Contractor.Text;

            // A store id of 0 means nothing is selected, so the pricing-model lookup, the
            // store-place refresh and InitStoreContractor are all skipped.
            if (EditObject.ID_STORE == 0)
            {
                return;
            }

            long idPricingModel = this._invoiceBl.GetPricingModelByStoreId(EditObject.ID_STORE);

            // A zero result means the store has no pricing model of its own, so the current
            // pricing model selection is kept.
            if (idPricingModel != 0)
            {
                this.pricingModelSelect.Id = idPricingModel;
            }

            // Store places are resolved against the contractor id just written, so all existing
            // items are refreshed after a store change.
            RefreshItemsStorePlaces(EditObject.Items);

            InitStoreContractor();
        }

        private void EditItem()
        {
            // The grid may have no current row, or a current row that is not an INVOICE_ITEM;
            // either way the edit is a no-op.
            INVOICE_ITEM editingItem = tecItems.BindingSource.Current as INVOICE_ITEM;

            if (editingItem == null)
            {
                return;
            }

            AddEditItem(editingItem, EEditMode.Edit);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Cleared before Close; PerformOk sets this flag to true when it closes the form after
            // deciding the save question itself.
            ignoreFormClosing = false;
            Close();
        }

        private void Control2Object()
        {
            Control2Object(EditObject);
        }

        /// <summary>
        /// Copies every editable header field from the controls onto the given invoice. Text that
        /// is blank or whitespace-only is stored as null. An empty date picker is stored as
        /// DateTime.MinValue.
        /// </summary>
        private void Control2Object(INVOICE invoice)
        {
            invoice.WATCH_REQUEST = this.chkWatchRequest.Checked;
            invoice.ON_THE_WAY = this.chkOnTheWay.Checked;
            invoice.PAPER_SUM_SUPPLIER = this.nePaperSumSupplier.Value;

            if (string.IsNullOrWhiteSpace(teComment.Text))
            {
                invoice.COMMENT = null;
            }
            else
            {
                invoice.COMMENT = teComment.Text;
            }

            invoice.DOCUMENT_DATE = this.dtpDate.Value;

            if (string.IsNullOrWhiteSpace(this.beNumber.Text))
            {
                invoice.MNEMOCODE = null;
            }
            else
            {
                invoice.MNEMOCODE = this.beNumber.Text;
            }

            invoice.DATE_PAYMENT = this.dtpDatePayment.Value ?? DateTime.MinValue;
            invoice.DATE_PAYMENT_FACT = this.dtpDatePaymentFact.Value ?? DateTime.MinValue;

            // STORE_TYPE and STORE_CODE are written only when a non-zero store is selected.
            // Otherwise only ID_STORE is reset to 0 and both keep their earlier values.
            if (this.storeContractor.Store != null && this.storeContractor.Store.Id != 0)
            {
                invoice.ID_STORE = this.storeContractor.Store.Id;
                invoice.STORE_TYPE = this.storeContractor.StoreType == null ? null : this.storeContractor.StoreType.Mnemocode;

                if (!string.IsNullOrWhiteSpace(this.storeContractor.Store.Code))
                {
                    invoice.STORE_CODE = this.storeContractor.Store.Code;
                }
                else
                {
                    invoice.STORE_CODE = null;
                }
            }
            else
            {
                invoice.ID_STORE = 0;
            }

            invoice.ID_PRICING_PRICING_MODEL = this.pricingModelSelect.Id;

            invoice.INCOMING_BILL_DATE = this.dtpIncomingBillDate.Value ?? DateTime.MinValue;

            if (!string.IsNullOrWhiteSpace(this.tbIncomingBill.Text))
            {
                invoice.INCOMING_BILL_NUMBER = this.tbIncomingBill.Text;
            }
            else
            {
                invoice.INCOMING_BILL_NUMBER = null;
            }

            invoice.INCOMING_DATE = this.dtpIncomingDocDate.Value ?? DateTime.MinValue;

            if (!string.IsNullOrWhiteSpace(this.tbIncomingDocNumber.Text))
            {
                invoice.INCOMING_NUMBER = this.tbIncomingDocNumber.Text;
            }
            else
            {
                invoice.INCOMING_NUMBER = null;
            }

            // The contract, request and state-contract selectors supply their Guid values
            // directly, with no blank check.
            invoice.ID_CONTRACTS_GLOBAL = this.contractsSelector.Guid;
            invoice.ID_REQUEST = this.ucRequest.Guid;
            invoice.ID_GOS_CONTRACT = this.ucGosContract.Guid;

            if (!string.IsNullOrWhiteSpace(this.tbActN.Text))
            {
                invoice.ACT_N = this.tbActN.Text;
            }
            else
            {
                invoice.ACT_N = null;
            }

            if (!string.IsNullOrWhiteSpace(this.tbIncomingContrNum.Text))
            {
                invoice.CONTR_NUM = this.tbIncomingContrNum.Text;
            }
            else
            {
                invoice.CONTR_NUM = null;
            }

            invoice.CONTR_DATE = this.dtpIncomingContrDate.Value ?? DateTime.MinValue;

            if (!string.IsNullOrWhiteSpace(this.tbOrderNumber.Text))
            {
                invoice.ORDER_NUMBER = this.tbOrderNumber.Text;
            }
            else
            {
                invoice.ORDER_NUMBER = null;
            }

            if (!string.IsNullOrWhiteSpace(this.tbBuyerFio.Text))
            {
                invoice.BUYER_FIO = this.tbBuyerFio.Text;
            }
            else
            {
                invoice.BUYER_FIO = null;
            }

            if (!string.IsNullOrWhiteSpace(this.tbBuyerPhone.Text))
            {
                invoice.BUYER_PHONE = this.tbBuyerPhone.Text;
            }
            else
            {
                invoice.BUYER_PHONE = null;
            }

            invoice.IS_AGENT_CONTRACT = cbAgentContract.Checked;

			invoice.IS_HUB_AGENT = this.chkHubAgent.Checked;
        }

        private bool ValidateInvoice(ralraRex.Invoice.BusinessObjects.INVOICE invoice)
        {
            // Validates against the objects currently picked in the three selectors. Warnings are
            // not ignored (false), and Gardelia mode is passed through.
            return ProcInvoiceAction
                .ValidateInvoice(
                    invoice, 
                    this.ucGosContract.Contract, 
                    this.contractsSelector.Contract, 
                    this.ucRequest.Request, 
                    this.GosContractDocValidator,
                    _supplierDataValidator,
                    false, // ignoreWarnings
                    isGardelia);
        }

        /// <summary>
        /// Returns True when the invoice should be saved, False when the form must stay open, and
        /// Default when there is nothing to save or the user cancelled. A failed
        /// reconciliation-totals check returns False before the controls are even copied.
        /// </summary>
        public DefaultBoolean IsCanBeSaved()
        {
            if (IsReconciliationTotalsOk(CheckAmountActionType.Save) == false)
            {
                return DefaultBoolean.False;
            }

            Control2Object();

            // A copy is always validated; any other mode is validated only when HasModifications
            // finds differences. An unchanged document falls through to Default.
            if (EditMode == EEditMode.Copy || EditMode != EEditMode.Copy && !HasModifications().AreEqual)
            {
                try
                {
                    // An exception from the BeforeValidate hook becomes a Yes/No/Cancel prompt.
                    // Cancel returns Default, No returns False, and Yes continues with validation
                    // as if the hook had passed.
                    _olf.BeforeValidate(EditObject, EditMode);
                }
                catch (Exception ex)
                {
                    StringBuilder sb = new StringBuilder(ex.Message);
                    sb.Append(Environment.NewLine);
                    sb.AppendLine("Всё равно сохранить?");

                    string message = sb.ToString();

                    DialogResult dr = MessageBox.Show(this, message, "Внимание!!!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);

                    if (dr == DialogResult.Cancel)
                    {
                        return DefaultBoolean.Default;
                    }

                    if (dr == DialogResult.No)
                    {
                        return DefaultBoolean.False;
                    }
                }

                // Without modify rights the document is reported as saveable with no further
                // validation.
                if (canModify)
                {
                    try
                    {
                        // The supplier data check is switched on only while ValidateInvoice runs.
                        // The finally block switches it off again even if validation throws.
                        _supplierCheckValidationState = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.SupplierDataCheckValidationState.SupplierCheckValidationOn;

                        bool successValidation = ValidateInvoice(EditObject);

                        if (successValidation)
                        {
                            return DefaultBoolean.True;
                        }

                        return DefaultBoolean.False;
                    }
                    finally
                    {
                        _supplierCheckValidationState = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.SupplierDataCheckValidationState.SupplierCheckValidationOff;
                    }
                }

                return DefaultBoolean.True;
            }

            return DefaultBoolean.Default;
        }

        private string GetAlteredItemsKizStateComment()
        {
            StringBuilder sb = new StringBuilder();

            // With no original items the join cannot match anything, so the GTIN part is skipped.
            if (this.originalEditObject.Items.Any() == true)
            {
	            var alteredItems = (from s in this.originalEditObject.Items
					 join d in this.EditObject.Items on s.ID_INVOICE_ITEM_GLOBAL equals d.ID_INVOICE_ITEM_GLOBAL
					 where s.ID_GOODS != d.ID_GOODS
					 where !string.IsNullOrWhiteSpace(s.GTIN)
					 where string.Compare(s.GTIN, d.GTIN, false) == 0
					 select new { Original = s, Modified = d }
					 ).ToList()
					 .Select(s => new
					 {
						 GTIN = s.Original.GTIN,
						 CodeOriginal = s.Original.GOODS_CODE,
						 CodeModified = s.Modified.GOODS_CODE
					 }
					 ).ToList();

                if (alteredItems.Any())
                {
                    var template = "замена товара {0} на {1} с сохранением GTIN = {2}";
                    sb.AppendLine("/*");
                    alteredItems.ForEach(f => sb.AppendLine(string.Format(template, f.CodeOriginal, f.CodeModified, f.GTIN)));
                    sb.Append("*/");
                }
            }

            if (this._dictAlteredItemsKizState.Any())
            {
                // AppendLine(Environment.NewLine) writes two line breaks, leaving a blank line
                // between the GTIN block and the XML.
                if (sb.Length > 0)
				{
					sb.AppendLine(Environment.NewLine);
				}

                //формирование xml
                var document = new System.Xml.XmlDocument();
                var root = document.AddNode("XML");

                // Each dictionary entry becomes one ITEM node holding the item's global id and its
                // IS_KIZ value.
                foreach (var kvp in _dictAlteredItemsKizState)
                {
                    var id = kvp.Key;
                    var isKiz = kvp.Value;

                    var node = root.AddNode("ITEM");
                    node.AddNode("ID_INVOICE_ITEM_GLOBAL", id);
                    node.AddNode("IS_KIZ", isKiz);
                }

                sb.Append(document.InnerXml); 
            }

            return sb.Length > 0 ? sb.ToString() : null;
        }

        /// <summary>
        /// Persists the invoice and replaces EditObject with the object returned by
        /// _invoiceBl.Save. The remaining steps still use the invoice passed in: the manual-price
        /// save, the AfterSave hook and Unlock.
        /// </summary>
        private void Save(ralraRex.Invoice.BusinessObjects.INVOICE invoice)
        {
            // Changes the invoice only when it is bound to an internet order; see InvoiceRecalc.
            InvoiceRecalc(invoice);

            string xmlContext = _xmlLoggerContext;
            string alteredItemsKizStateComment = GetAlteredItemsKizStateComment();
            // When there is a comment, the stored logger context is parsed, the comment is put in
            // its COMMENT field, and the context is serialized again. With no comment the context
            // is passed on unchanged.
            if(alteredItemsKizStateComment != null)
            {
	            ACTION_LOGGER_XML_CONTEXT xmlModel = ActionLogger.ReadXmlContext(_xmlLoggerContext);
	            if(xmlModel != null)
	            {
		            xmlModel.COMMENT = alteredItemsKizStateComment;
	            }

	            xmlContext = ActionLogger.GetXmlContext(xmlModel);
            }

            this.EditObject = _invoiceBl.Save(invoice, xmlContext);

            // Where is evaluated lazily, so the RetailPriceManualChanged filter runs again at Any
            // and again inside SaveInvoiceItem2User.
            IEnumerable<ralraRex.Invoice.BusinessObjects.INVOICE_ITEM> itemsWithChangedPrice = invoice.Items.Where(i => i.RetailPriceManualChanged);

            bool isUsePricingModelSampleParameters = new ralraRex.Dictionary.Server.STORE_BL().IsUsePricingModelSampleParameters(invoice.ID_STORE);

            // Manually changed retail prices are stored only when the store uses pricing-model
            // sample parameters and at least one item's price was changed by hand.
            if (isUsePricingModelSampleParameters && itemsWithChangedPrice.Any())
            {
                _invoiceBl.SaveInvoiceItem2User(itemsWithChangedPrice);
            }

            this._srf.AfterSave(invoice, this.EditMode);

            Unlock(invoice.ID_INVOICE_GLOBAL);
        }

        private bool IsInvoiceBindToInternetOrder(ralraRex.Invoice.BusinessObjects.INVOICE invoice)
        {
            // True only when both base-document fields have values, the base table id is 45 and
            // the base document guid is not empty.
            if (invoice.ID_TABLE_DATA_BASE.HasValue && invoice.ID_DOC_BASE_GLOBAL.HasValue)
            {
                if (invoice.ID_TABLE_DATA_BASE == 45
                    && invoice.ID_DOC_BASE_GLOBAL != Guid.Empty)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Перерасчет накладной
        /// </summary>
        private bool InvoiceRecalc(ralraRex.Invoice.BusinessObjects.INVOICE invoice)
        {
            // Returns false at once for invoices not bound to an internet order. Otherwise it
            // reloads the invoice's pricing model and returns true only when
            // PricingModelRecalc(false) reports a recalculation.
            bool hasRecalcInvoice = false;

            if (IsInvoiceBindToInternetOrder(invoice) == false)
            {
                return false;
            }

            var pricingModelBl = new PRICING_PRICING_MODEL_BL();
            PRICING_PRICING_MODEL pricingModel = pricingModelBl.Load(invoice.ID_PRICING_PRICING_MODEL);

            var invoiceRecalcManager = new InvoiceRecalcManager(invoice, pricingModel);

            if (invoiceRecalcManager.PricingModelRecalc(false))
            {
                String mess;
                // When the internet-order check allows it, the link to the base document is
                // cleared. A later IsInvoiceBindToInternetOrder then returns false, so the call
                // made again inside Save skips recalculation. The message is not used.
                if (InternetOrderValidation.AllowProcInvoiceForInternetOrder(invoice.ID_DOC_BASE_GLOBAL.Value, out mess))
                {
                    invoice.ID_DOC_BASE_GLOBAL = null;
                    invoice.ID_TABLE_DATA_BASE = null;
                }

                hasRecalcInvoice = true;
            }

            return hasRecalcInvoice;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            PerformOk();
        }

        private void PerformOk()
        {
            // True saves and closes with OK. Default also closes with OK but saves nothing; this
            // happens for an unchanged document or after Cancel in the BeforeValidate prompt.
            // False leaves the form open.
            DefaultBoolean canBeSaved = IsCanBeSaved();

            switch (canBeSaved)
            {
                case DefaultBoolean.True:

                    Save(this.EditObject);

                    this.DialogResult = DialogResult.OK;
                    ignoreFormClosing = true;
                    Close();
                    break;

                case DefaultBoolean.Default:

                    this.DialogResult = DialogResult.OK;
                    ignoreFormClosing = true;
                    Close();
                    break;

                case DefaultBoolean.False:
                default:

                    ignoreFormClosing = false;
                    return;
            }
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            // The recalculation runs before validation, so a recalculated invoice is saved even
            // when IsCanBeSaved returns False or Default.
            bool hasRecalcInvoice = InvoiceRecalc(this.EditObject);

            DefaultBoolean canBeSaved = IsCanBeSaved();

            if (canBeSaved == DefaultBoolean.True || hasRecalcInvoice)
            {
                Save(this.EditObject);

                // When a live grid is attached, its row is refreshed and GetDocument is detached
                // from AutoSaveGetObject before the form is reinitialized. New and copied
                // documents are also selected in the grid by their guid.
                if (!GridController.IsNullOrPluginFormDisposed(_gridController))
                {
                    _gridController.RefreshRow(this.EditObject.ID_INVOICE_GLOBAL);
                    ((ralraRex.MetaData.Client.PluginFormView)_gridController.PluginForm).AutoSaveGetObject -= GetDocument;

                    if (this.EditMode == EEditMode.Add || this.EditMode == EEditMode.Copy)
                    {
                        _gridController.SelectRowByGuid(this.EditObject.ID_INVOICE_GLOBAL);
                    }
                }

                // Reloads the saved document in Edit mode, so later saves update it rather than
                // adding or copying again.
                MethodInvoker nextAction = () =>
                    {
                        Init(this.EditObject.ID_INVOICE_GLOBAL, _gridController, EEditMode.Edit, this._xmlLoggerContext);
                    };

                CancellableOperationThatMustCloseForm(nextAction);
                SetControlsState();
            }
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            // Does nothing without a live grid or on the last row. The order matters: the current
            // document is settled first, then the grid moves, then the form loads the new row.
            if (!GridController.IsNullOrPluginFormDisposed(_gridController) && !_gridController.IsLastItem)
            {
                NextOrPrevItem();
                _gridController.NextItem();
                NextOrPrevItemAfter();
            }
        }

        /// <summary>
        /// Only True saves the current document and refreshes its grid row. Default and False just
        /// unlock it, so edits that fail validation are dropped when navigating. Callers check
        /// _gridController before calling.
        /// </summary>
        private void NextOrPrevItem()
        {
            DefaultBoolean canBeSaved = IsCanBeSaved();

            switch (canBeSaved)
            {
                case DefaultBoolean.Default:
                case DefaultBoolean.False:
                    Unlock(this.EditObject.ID_INVOICE_GLOBAL);
                    break;

                case DefaultBoolean.True:
                    Save(this.EditObject);
                    _gridController.RefreshRow(this.EditObject.ID_INVOICE_GLOBAL);
                    break;
            }

            ((ralraRex.MetaData.Client.PluginFormView)_gridController.PluginForm).AutoSaveGetObject -= GetDocument;
        }

        private void NextOrPrevItemAfter()
        {
            // The row guid is read after the grid has moved, so the form loads the newly current
            // document.
            Guid rowGuid = _gridController.RowGuid();

            MethodInvoker nextAction = () =>
            {
                this.Init(rowGuid, _gridController, EEditMode.Edit, this._xmlLoggerContext);
            };

            CancellableOperationThatMustCloseForm(nextAction);
            SetControlsState();
        }

        /// <summary>
        /// Only OperationCanceledException is caught, and it closes the form with
        /// DialogResult.Cancel. Any other exception propagates to the caller.
        /// </summary>
        private void CancellableOperationThatMustCloseForm(MethodInvoker op)
        {
            try
            {
                op();
            }
            catch (OperationCanceledException)
            {
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void bPrev_Click(object sender, EventArgs e)
        {
            // Mirror of bNext_Click: does nothing without a live grid or on the first row.
            if (!GridController.IsNullOrPluginFormDisposed(_gridController) && !_gridController.IsFirstItem)
            {
                NextOrPrevItem();
                _gridController.PrevItem();
                NextOrPrevItemAfter();
            }
        }

        private void bAssign_Click(object sender, EventArgs e)
        {
            AssignLastSupply();
        }

        private void AssignLastSupply()
        {
            // A direct cast is used here, so a null current row passes through and is rejected by
            // the checks below.
            INVOICE_ITEM editingItem = (INVOICE_ITEM)tecItems.BindingSource.Current;

            // In Gardelia mode a last-supply price is applied only when the user has modify rights.
            if (isGardelia)
            {
                if (editingItem == null || this.lastSupplyComboBox.SelectedItem == null || !canModify)
                {
                    return;
                }
            }
            else
            {
                if (editingItem == null || this.lastSupplyComboBox.SelectedItem == null)
                {
                    return;
                }
            }

            LAST_LOT_INFO lastLotInfo = (LAST_LOT_INFO)this.lastSupplyComboBox.SelectedItem;

            // If the calculator cannot be initialized, the item is left untouched.
            if (!this.InitCalculator(false))
            {
                return;
            }

            this._iic.PricingItem = editingItem;

            // Sets the "ЦРсНДС" entry to the lot's sale price and recalculates the item from it.
            // The item's grid row is then reset and the totals are recomputed.
            PricingEntry pricingEntryRs = this._iic.Entries.Find("ЦРсНДС");

            this._iic.CalcEntry(pricingEntryRs, lastLotInfo.GetPriceSal(), false, true);

            int idx = this.EditObject.Items.IndexOf(editingItem);
            tecItems.BindingSource.ResetItem(idx);

            CalculateSummary();
        }

        private void actions_ActionExcecuting(object sender, CancelActionEventArgs e)
        {
            // Every action started from this form receives a FROM_INVOICE = true row value.
            e.SetRowValue("FROM_INVOICE", true, typeof(bool));
        }

        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            // Without modify rights, selections made in the search panel are ignored.
            if (canModify)
            {
                var items = new List<ralraRex.Invoice.BusinessObjects.INVOICE_ITEM>();

                // Each selected goods record is loaded through GOODS_BL and wrapped in a new item
                // with quantity 1. When a data row is present, the goods code and marketing flags
                // come from whichever of its columns exist; otherwise the code comes from the
                // selection itself.
                foreach (var kvp in e.Goods)
                {
                    var bl = (GOODS_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(GOODS_BL));
                    var item = (GOODS)bl.Load(kvp.Id);

                    var invoiceItem = new ralraRex.Invoice.BusinessObjects.INVOICE_ITEM(item);
                    invoiceItem.QUANTITY = 1;

                    if (kvp.Row != null)
                    {
                        if(kvp.Row.Table.Columns.Contains(codeColumnName))
                        {
                            invoiceItem.GOODS_CODE = kvp.Row[codeColumnName].ToString();
                        }

                        if (kvp.Row.Table.Columns.Contains("IS_MARKETING_PROAPTEKA_ACTIVE"))
                        {
                            invoiceItem.IS_MARKETING_PROAPTEKA_ACTIVE = kvp.Row["IS_MARKETING_PROAPTEKA_ACTIVE"].GetBool();
                        }

                        if (kvp.Row.Table.Columns.Contains("IS_MY_HEALTH_ACTIVE"))
                        {
                            invoiceItem.IS_MY_HEALTH_ACTIVE = kvp.Row["IS_MY_HEALTH_ACTIVE"].GetBool();
                        }

                    }
                    else
                    {
                        invoiceItem.GOODS_CODE = kvp.Code;
                    }

                    items.Add(invoiceItem);
                }

                AddItems(items, e);
            }
        }

        private void CalculateItem(INVOICE_ITEM editingItem, bool hasAdprice, bool hasRetialPrice)
        {
            // Picks the pricing entry to recalculate from. "КВ" is the default, "ПРНац" replaces
            // it when hasAdprice is set, and "ЦРсНДС" wins when hasRetialPrice is set. For
            // example, both flags true selects "ЦРсНДС". The entry is then recalculated from its
            // own current value.
            if (!InitCalculator(false))
            {
                return;
            }

            PricingEntry pricingEntry = this._iic.Entries.Find("КВ");

            if (hasAdprice)
            {
                pricingEntry = this._iic.Entries.Find("ПРНац");
            }

            if (hasRetialPrice)
            {
                pricingEntry = this._iic.Entries.Find("ЦРсНДС");
            }

            this._iic.PricingItem = editingItem;

            this._iic.CalcEntry(pricingEntry, pricingEntry.Value, hasAdprice, hasRetialPrice);
        }

        private void AddItems(List<INVOICE_ITEM> items, ValuesChangedEventArgs e)
        {
            // An empty list changes nothing.
            if (items.Count == 0)
            {
                return;
            }

            // The helper is created on first use and reused after that. The event arguments are
            // handed to it before each merge.
            if(_addItemsHelper == null)
            {
	            _addItemsHelper = new AddItemsHelperInvoice(this, null);
            }

            _addItemsHelper.SetValuesChangedArgs(e);
            // Merges the new items into EditObject.Items and returns the items to show as
            // selected. Those items get store places, a grid refresh and new totals.
            _addItemsHelper.AddItems(EditObject.Items, items, out List<INVOICE_ITEM> selected);
            
            RefreshItemsStorePlaces(selected);

            tecItems.RefreshGrid(selected);
            CalculateSummary();
        }

        private void RefreshItemsStorePlaces(List<INVOICE_ITEM> selected)
        {
            // Each item is passed as IStorePlaceItem, and store places are resolved for the
            // invoice's current contractor id; the grid is then redrawn.
            Store_Place_BL.RefreshItemsStorePlaces(
                  selected.ConvertAll<IStorePlaceItem>(i => i), 
                  this.EditObject.ID_CONTRACTOR);

            tecItems.Refresh();
        }
    }
}
