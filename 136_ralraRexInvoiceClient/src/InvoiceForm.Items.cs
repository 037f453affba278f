/*
 * Manages invoice items on the invoice form. It opens the modal item editor and binds each item to
 * its scaling ratio, supplier contract, state contract and register price, then writes saved items
 * back into the grid's binding source and recalculates totals. It also reacts to changes of payer,
 * contractor, contract, state contract and request, and locks invoice rows through a retry dialog.
 * Grid cells are coloured by price range and by one of three mutually exclusive highlight rules,
 * and KIZ codes can be scanned for the current row. EditObject, tecItems.BindingSource and the
 * _iic pricing calculator are shared state that most of these methods read and change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.Common.DigitalInvoice;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.ContractsGoods;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Invoice.BusinessObjects;
using static ralraRex.Kiz.Extensions.Bases.Kz;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using ralraRex.Request.Client;

namespace ralraRex.Invoice.Client
{
    public partial class InvoiceForm : Form, IObject
    {
        /// <summary>
        /// Opens the modal item editor over the tecItems grid; the using block disposes the dialog
        /// when it closes, and its Save and Bind events are routed back to OnItemSave and
        /// OnItemBind.
        /// </summary>
        private void AddEditItem(INVOICE_ITEM item, EEditMode editMode)
        {
            // Prepares the pricing calculator before _iic is handed to the dialog; the result is
            // ignored here, unlike BindContractsGoods, which stops when it returns false.
            InitCalculator(false);
            var invoiceItemNavigation = new InvoiceItemNavigation(tecItems, editMode);
            using (var editForm = new InvoiceItemForm(EditObject, invoiceItemNavigation, _iic, contractsSelector.Contract, canModify, _disableVatChange, SuppressModelPriceSalAdpriceChange, CanChangeMarkingInfo))
            {
                // Handlers are attached after Init, so only events raised later, during
                // ShowDialog, reach this form.
                editForm.Init(item, editMode, _registerPriceCache);
                editForm.Save += OnItemSave;
                editForm.Bind += OnItemBind;
                editForm.ShowDialog();
            }
        }

        /// <summary>
        /// The order matters: the scaling ratio is set first because the contract price conversions
        /// in BindContractsGoods divide by the item's NUMERATOR and DENOMINATOR. The register price
        /// is then looked up for the goods at a date chosen by RegisterPriceCache.Coalesce from the
        /// incoming bill date, incoming date and document date.
        /// </summary>
        public void ItemBind(INVOICE_ITEM item)
        {
            FindScalingRatio(item);
            BindContractsGoods(item);
            RefreshItemsStorePlaces(new List<INVOICE_ITEM>(new[] { item }));
            item.REGISTER_PRICE = _registerPriceCache.GetDefaultPrice(ralraRex.SupplierDataCheck.RegisterPriceCache.Coalesce(EditObject.INCOMING_BILL_DATE, EditObject.INCOMING_DATE, EditObject.DOCUMENT_DATE), item.ID_GOODS);
        }

        /// <summary>
        /// Any exception from the base ratio lookup is swallowed, which leaves the id at 0. An id
        /// of 0 or less, or a failed load, resets the item to id 0, an empty name and NUMERATOR =
        /// DENOMINATOR = 0, and a zero denominator later means contract prices are used without
        /// conversion.
        /// </summary>
        private void FindScalingRatio(INVOICE_ITEM item)
        {
            long idscalingRatio = 0;
            try
            {
                idscalingRatio = scalingRatioBl.FindBaseScalingRatio(item.IdGoods);
            }
            catch
            {
                //ignored
            }
            var scalingRatio = idscalingRatio > 0 ? scalingRatioBl.LoadScalingRatio(idscalingRatio) : null;
            item.ID_SCALING_RATIO = scalingRatio == null ? 0 : scalingRatio.ID_SCALING_RATIO;
            item.SCALING_RATIO_NAME = scalingRatio == null ? string.Empty : scalingRatio.NAME;
            item.NUMERATOR = scalingRatio == null ? 0 : scalingRatio.NUMERATOR;
            item.DENOMINATOR = scalingRatio == null ? 0 : scalingRatio.DENOMINATOR;
        }

        /// <summary>
        /// The sender must be an InvoiceItemForm, or the cast throws.
        /// </summary>
        private void OnItemBind(object sender, EventArgs e)
        {
            var form = (InvoiceItemForm)sender;
            var item = form.Item;
            ItemBind(item);
        }

        /// <summary>
        /// Records KIZ flag toggles keyed by the original item's global id. The first change adds
        /// the new state, and a later change on the same id removes the entry. For example,
        /// false→true adds (id, true), and a later true→false removes it, so only items whose flag
        /// differs from the state before the first recorded change stay in the dictionary.
        /// </summary>
        private void OnItemSave(object sender, EventArgs e)
        {
            var form = (InvoiceItemForm)sender;
            var item = form.Item;
            var originalItem = form.OriginalItem;
            var sourceKizEnabled = originalItem.IS_KIZ;
            var destKizEnabled = item.IS_KIZ;
            if (sourceKizEnabled != destKizEnabled)
            {
                var srcGuid = originalItem.ID_INVOICE_ITEM_GLOBAL;
                if (_dictAlteredItemsKizState.ContainsKey(srcGuid))
                {
                    _dictAlteredItemsKizState.Remove(srcGuid);
                }
                else
                {
                    _dictAlteredItemsKizState.Add(srcGuid, destKizEnabled);
                }
            }
            int currentIndex;
            // In edit mode the grid's current row is treated as the edited item. Values and
            // supplier margins are copied into it only when the comparer finds a difference.
            if (form.EditMode == EEditMode.emEdit)
            {
                var currentItem = (INVOICE_ITEM)tecItems.BindingSource.Current;
                currentIndex = tecItems.BindingSource.IndexOf(currentItem);
                var result = comparer.Compare(item, currentItem);
                if (!result.AreEqual)
                {
                    ObjectCopier.CopyTo(item, currentItem);
                    currentItem.CopySupplierMargins(item);
                }
            }
            else
            {
                // A fresh instance is appended, so the dialog's own Item object is never placed in
                // the collection.
                var newItem = new INVOICE_ITEM();
                ObjectCopier.CopyTo(item, newItem);
                newItem.CopySupplierMargins(item);
                // The index is taken before Add, so it is the new row's index: with 3 items the
                // new row gets index 3.
                currentIndex = EditObject.Items.Count;
                EditObject.Items.Add(newItem);
                // Without this reset the grid would not show the appended row, and the Position
                // set below could point past the rows it knows about.
                tecItems.BindingSource.ResetBindings(false);
            }
            // Moves the grid to the saved row in both modes, repaints it, and recomputes the
            // document totals.
            tecItems.BindingSource.Position = currentIndex;
            tecItems.BindingSource.ResetCurrentItem();
            tecItems.DataGridView.Refresh();
            CalculateSummary();
        }

        /// <summary>
        /// Does nothing when the calculator cannot be initialised. PricingItem is set first so that
        /// the CalcEntry calls in both binders act on this item, and the supplier contract is bound
        /// before the state contract.
        /// </summary>
        private void BindContractsGoods(INVOICE_ITEM item)
        {
            if (!InitCalculator(false))
            {
                return;
            }

            _iic.PricingItem = item;
            BindContract(item);
            BindGosContract(item);
        }

        /// <summary>
        /// Recalculates only when binding reports NeedConvertPrice for a state contract that exists
        /// and is not REFERENT_PRICE. The contract goods line is found by ID_GOS_CONTRACT_GOODS,
        /// and its price is converted through the scaling ratio before being written into the entry
        /// named "ЦРсНДС". For example, price 120 with numerator 1 and denominator 10 gives 12, and
        /// with denominator 0 the 120 is used as is.
        /// </summary>
        private void BindGosContract(INVOICE_ITEM item)
        {
            var contract = ucGosContract.Contract;
            var bindResult = GosContractBind.Bind(contract, (IGosContractDocItem)item);
            if (bindResult == GosContractBindState.None)
            {
                return;
            }

            // ReSharper disable PossibleNullReferenceException
            if (bindResult == GosContractBindState.NeedConvertPrice && contract != null && !contract.REFERENT_PRICE)
            {
                GOS_CONTRACT_GOODS contractGood = contract.Goods.Find(x => x.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS);
                if (contractGood != null)
                {
                    var priceCBn = contractGood.PRICE;
                    var entry = _iic.Entries.Find("ЦРсНДС");
                    _iic.CalcEntry(entry, _iic.PricingItem.DENOMINATOR == 0 ? priceCBn : priceCBn * _iic.PricingItem.NUMERATOR / _iic.PricingItem.DENOMINATOR, false, true);
                }
            }
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// None and any other state leave prices alone. NeedConvertPrice reads PRICE from the item
        /// after Bind and writes it, converted by the same numerator/denominator rule, into the
        /// entry named "ЦПсНДС".
        /// </summary>
        private void BindContract(INVOICE_ITEM item)
        {
            var result = ContractsGoodsBind.Bind(contractsSelector.Contract, (IContractsGoodsDocItem)item);
            switch (result)
            {
                case BindState.None:
                    return;
                case BindState.NeedConvertPrice:
                    var priceCBn = ((IContractsGoodsDocItem)item).PRICE;
                    _iic.CalcEntry(_iic.Entries.Find("ЦПсНДС"), _iic.PricingItem.DENOMINATOR == 0 ? priceCBn : priceCBn * _iic.PricingItem.NUMERATOR / _iic.PricingItem.DENOMINATOR, false, false);
                    return;
            }
        }

        /// <summary>
        /// Moves focus forward from the active control through tab-stop controls, including nested
        /// ones, wrapping at the end; the method below does the same backwards.
        /// </summary>
        private void SelectNextControl()
        {
            SelectNextControl(ActiveControl, true, true, true, true);
        }
        private void SelectPrevControl()
        {
            SelectNextControl(ActiveControl, false, true, true, true);
        }

        /// <summary>
        /// An empty id is ignored, and if no item matches, nothing changes. The first matching item
        /// becomes current, and its grid row is selected by the same index, which assumes grid rows
        /// follow the Items order.
        /// </summary>
        public void FocusItem(Guid invoiceItemGuid)
        {
            if (invoiceItemGuid == Guid.Empty)
            {
                return;
            }

            foreach (var invoiceItem in EditObject.Items)
            {
                if (invoiceItem.ID_INVOICE_ITEM_GLOBAL != invoiceItemGuid)
                {
                    continue;
                }

                tecItems.BindingSource.Position = EditObject.Items.IndexOf(invoiceItem);
                tecItems.DataGridView.Rows[tecItems.BindingSource.Position].Selected = true;
                break;
            }
        }

        /// <summary>
        /// Cancels printing for any row whose mnemocode is empty or differs from the open
        /// document's mnemocode.
        /// </summary>
        private void bPrint_ActionExcecuting(object sender, CancelActionEventArgs e)
        {
            var mnemocode = e.Row.GetString("MNEMOCODE");
            e.Cancel = string.IsNullOrEmpty(mnemocode) || mnemocode != EditObject.MNEMOCODE;
        }

        /// <summary>
        /// Used by autosave. A read-only form leaves the event args untouched. Control2Object
        /// pushes control values into EditObject before it is serialised, and the snapshot is keyed
        /// by the invoice's global id.
        /// </summary>
        public void GetDocument(object sender, AutoSaveGetObjectEventArgs e)
        {
            if (!canModify)
                return;

            Control2Object();

            e.Document = _invoiceBl.GetDocument(EditObject);
            e.Unique = EditObject.ID_INVOICE_GLOBAL;
        }

        private void OnPayerChanged(object sender, EventArgs e)
        {
            SelectPayer();
        }

        /// <summary>
        /// A cleared selector sets the payer id to 0. Otherwise the selected id is mapped to its
        /// supplier contractor, and that contractor's id is stored.
        /// </summary>
        private void SelectPayer()
        {
            if (bePayer.Value == null)
            {
                ClearPayer();
                return;
            }

            var supplier = _invoiceBl.GetContractorSupplier(bePayer.SelectedItem.Id);

            EditObject.ID_PAYER = supplier.ID_CONTRACTOR;
        }

        private void ClearPayer()
        {
            EditObject.ID_PAYER = 0;
        }

        /// <summary>
        /// Keeps trying to take the "INV_BLOCK" lock on the row until it succeeds, which returns
        /// true. On a LockException the user picks an option: Retry forcibly unlocks the same key
        /// and loops, Cancel throws OperationCanceledException to the caller, and any other choice
        /// returns false.
        /// </summary>
        private bool TryLock(Guid rowGuid)
        {
            var lObj = new MetaBindableLock("INV_BLOCK", rowGuid);
            while (true)
            {
                try
                {
                    lObj.Lock();
                }
                catch (LockException ex)
                {
                    var result = UnlockForm.Show(ex);
                    switch (result)
                    {
                        case UnlockOption.Retry:
                            Unlock(rowGuid);
                            break;
                        case UnlockOption.Cancel:
                            throw new OperationCanceledException();
                        default:
                            return false;
                    }
                    continue;
                }
                break;
            }

            return true;
        }

        public void Unlock(Guid rowGuid)
        {
            // Builds a new lock object with the same name and row id that TryLock uses, so it
            // releases that lock.
            var lObj = new MetaBindableLock("INV_BLOCK", rowGuid);
            lObj.Unlock();
        }

        /// <summary>
        /// Stores the contract id. When a contract is chosen, it fills the supplier only if none is
        /// set yet and sets the payment date to the document date plus DAYS_OF_DELAY (for example,
        /// the 1st plus 30 days). Every item is rebound even when the contract was cleared, and
        /// then totals and the grid are refreshed.
        /// </summary>
        private void contractsSelector_ValueChanged(object sender, EventArgs e)
        {
            EditObject.ID_CONTRACTS_GLOBAL = contractsSelector.Guid;
            if (contractsSelector.Contract != null)
            {
                if (EditObject.ID_CONTRACTOR_SUPPLIER == 0)
                {
                    beContractorFrom.IdContractor = contractsSelector.Contract.ID_CONTRACTOR;
                }
                dtpDatePayment.Value = dtpDate.Value.AddDays(contractsSelector.Contract.DAYS_OF_DELAY);
            }
            foreach (var item in EditObject.Items)
            {
                BindContractsGoods(item);
            }
            CalculateSummary();
            tecItems.Refresh();
        }

        /// <summary>
        /// Filters the contract picker by document date, supplier and store (0 when no store is
        /// chosen), and by the state contract's lot number (empty when there is none). Performed
        /// contracts are hidden when the system option does not allow saving with a sum excess.
        /// </summary>
        private void contractsSelector_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            e.DocumentType = ContractsDocumentType.Invoice;
            e.DocDate = dtpDate.Value;
            e.IdSupplier = beContractorFrom.IdContractor;
            e.RestrictLotNum = ucGosContract.Contract == null ? string.Empty : ucGosContract.Contract.LOT_NUM;
            e.IdStore = storeContractor.Store == null ? 0 : storeContractor.Store.Id;
            var contractControl = SysOptionCached.GetContractControl(false);
            e.IsHidePerformed = !contractControl.AllowSavingInvoiceWithSumExcess;
        }

        /// <summary>
        /// Only the goods search plugin gets the contract and state contract ids, the document type
        /// and the contractor id (0 when none).
        /// </summary>
        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            var eSearchWrapper = e.PluginWrapper as GoodsSelectWrapper;
            if (eSearchWrapper == null)
            {
                return;
            }
            eSearchWrapper.Contract = contractsSelector.Guid;
            eSearchWrapper.GosContract = ucGosContract.Guid;
            eSearchWrapper.DocType = DocTypeSelectGoods.Invoice;
            eSearchWrapper.IdContractorAp = storeContractor.Contractor == null ? 0 : storeContractor.Contractor.Id;
        }

        /// <summary>
        /// Clears a selected contract that belongs to a different contractor. When a payment date
        /// is set, it first takes the previous contractor's deferral back off that date, then
        /// applies the new one from the incoming document date. For example, with an old deferral
        /// of 10 and a payment date on day 20, the date goes back to day 10, and a new deferral of
        /// 14 makes it the incoming date plus 14. If the new contractor's deferral is 0, the date
        /// stays shifted back. A null contractor keeps the previous deferral and delivery days.
        /// </summary>
        private void beContractorFrom_OnValueChanged(object sender, EventArgs e)
        {
            var contractor = beContractorFrom.Value as CONTRACTOR;
            if (contractsSelector.Contract != null && contractsSelector.Contract.ID_CONTRACTOR != beContractorFrom.IdContractor)
            {
                contractsSelector.ClearData();
            }
            if (_daysOfDeferredPayment > 0 && dtpIncomingDocDate.Checked && dtpDatePayment.Checked)
            {
                dtpDatePayment.Value = Convert.ToDateTime(dtpDatePayment.Value).AddDays(-_daysOfDeferredPayment);
            }
            if (contractor != null)
            {
                _daysOfDeferredPayment = (short)contractor.DAYS_OF_DEFERRED_PAYMENT;
            }
            if (_daysOfDeferredPayment > 0 && dtpIncomingDocDate.Checked)
            {
                if (!dtpDatePayment.Checked)
                {
                    dtpDatePayment.Checked = true;
                }
                dtpDatePayment.Value = Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDeferredPayment);
            }
            if (contractor != null)
            {
                _daysOfDelivery = (short)contractor.DAYS_OF_DELIVERY;
            }
            // The latest delivery date is the incoming document date plus the delivery days, and
            // it is recalculated only while the incoming date is set.
            if (dtpIncomingDocDate.Checked)
            {
                dtpDeliveryMax.Value = Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDelivery);
            }
        }

        /// <summary>
        /// Limits request selection to the chosen store, or passes 0 when there is none.
        /// </summary>
        private void ucRequest_RequestFilterNeeded(object sender, RequestFilterNeededEventArgs e)
        {
            var filter = new RequestFilter();
            filter.IdStore = storeContractor.Store == null ? 0 : storeContractor.Store.Id;
            e.Filter = filter;
        }

        /// <summary>
        /// Stores the chosen request id and repaints the grid.
        /// </summary>
        private void ucRequest_ValueChanged(object sender, EventArgs e)
        {
            EditObject.ID_REQUEST = ucRequest.Guid;
            tecItems.Refresh();
        }

        /// <summary>
        /// The ternary yields null when no supplier contract is chosen, and otherwise the
        /// contract's lot number or an empty string, because ?? binds tighter than ?:.
        /// </summary>
        private void ucGosContract_BeforePluginShow(object sender, GosContractsBeforePluginShowCancelEventArgs e)
        {
            ucGosContract.Filter.DocDate = dtpDate.Value;
            ucGosContract.Filter.RestrictLotNum = contractsSelector.Contract == null ? null : contractsSelector.Contract.LOT_NUM ?? string.Empty;
            e.IdSupplier = beContractorFrom.IdContractor;
        }

        /// <summary>
        /// Like the contract change: stores the id, rebinds every item, refreshes totals and the
        /// grid, then shows the state contract's target program.
        /// </summary>
        private void ucGosContract_ValueChanged(object sender, EventArgs e)
        {
            EditObject.ID_GOS_CONTRACT = ucGosContract.Guid;
            foreach (var item in EditObject.Items)
            {
                BindContractsGoods(item);
            }
            CalculateSummary();
            tecItems.Refresh();
            _RefreshTargetProgram();
        }

         /// <summary>
         /// Loads the task program only when the state contract has a non-empty task program id;
         /// otherwise the text is cleared.
         /// </summary>
         private void _RefreshTargetProgram()
         {
             if (ucGosContract.Contract != null && ucGosContract.Contract.ID_TASK_PROGRAM != Guid.Empty)
             {
                var taskProgramBl = new TASK_PROGRAM_BL();
                TASK_PROGRAM taskProgram = taskProgramBl.Load(ucGosContract.Contract.ID_TASK_PROGRAM, false);
                TargetProgramText.Text = taskProgram.PROGRAM_NAME; 
             
             }
             else
             {
                 TargetProgramText.Text = String.Empty;
             }
        }

        #region Подсветка ячеек в зависимости от значения ячейки

        /// <summary>
        /// Keeps the three highlight checkboxes mutually exclusive. Handlers are detached while the
        /// other boxes are unchecked, so those changes do not re-enter this method. The checked
        /// rule's stored style, or TextItem.Empty, is loaded into the settings editor, which is
        /// enabled only with canModify and is disabled when no box is checked.
        /// </summary>
        private void OnHLCheckedChanged(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
            if (cb.Checked)
            {
                chkHLSupPriceGRegPrice.CheckedChanged -= OnHLCheckedChanged;
                chkHLRegPriceGZ.CheckedChanged -= OnHLCheckedChanged;
                chkHLZnvls.CheckedChanged -= OnHLCheckedChanged;
                chkHLSupPriceGRegPrice.Checked = false;
                chkHLRegPriceGZ.Checked = false;
                chkHLZnvls.Checked = false;
                cb.Checked = true;
                chkHLSupPriceGRegPrice.CheckedChanged += OnHLCheckedChanged;
                chkHLRegPriceGZ.CheckedChanged += OnHLCheckedChanged;
                chkHLZnvls.CheckedChanged += OnHLCheckedChanged;
            }
            tisHLSettings.Enabled = canModify;

            if (chkHLSupPriceGRegPrice.Checked)
            {
                _currentHighlightTextItem = _highlightItems.ContainsKey("SupPriceGRegPrice") ? _highlightItems["SupPriceGRegPrice"] : TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
            }
            else if (chkHLRegPriceGZ.Checked)
            {
                _currentHighlightTextItem = _highlightItems.ContainsKey("RegPriceGZ") ? _highlightItems["RegPriceGZ"] : TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
            }
            else if (chkHLZnvls.Checked)
            {
                _currentHighlightTextItem = _highlightItems.ContainsKey("Znvls") ? _highlightItems["Znvls"] : TextItem.Empty;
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
        /// Skips formatting while the item count and grid row count disagree, since e.RowIndex
        /// would not match BindingSource. Colours and highlights are applied only when the document
        /// can be modified.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (EditObject.Items.Count != tecItems.DataGridView.Rows.Count)
            {
                return;
            }

            var item = (INVOICE_ITEM)tecItems.BindingSource[e.RowIndex];
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            if (canModify)
            {
                switch (item.InRange)
                {
                    // An item outside its price range colours every cell of its row, and
                    // ModifyCellStyle may still override that afterwards.
                    case ERangeType.BelowLower:
                    case ERangeType.OverUpper:
                        var baseColor = Convert.ToByte(255);
                        var customColor = Color.FromArgb(EditObject.PricingModel.COLOR_PRICE_SUP_OUT_RANGE);
                        // A zero ARGB model colour means no custom colour, so LemonChiffon is
                        // used. The selection background is kept for cells in the current column
                        // of any out-of-range row, because only the column is compared here.
                        if (customColor.ToArgb() == 0)
                        {
                            e.CellStyle.BackColor = Color.LemonChiffon;
                            e.CellStyle.SelectionForeColor = Color.Yellow;
                            if (tecItems.DataGridView.CurrentCell != null && tecItems.DataGridView.CurrentCell.ColumnIndex == e.ColumnIndex)
                            {
                                e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                                e.CellStyle.SelectionForeColor = Color.Black;
                            }
                        }
                        else
                        {
                            // The selection foreground inverts RGB and keeps alpha: a custom
                            // colour of 200,100,0 gives 55,155,255.
                            var invertColor = Color.FromArgb(customColor.A, baseColor - customColor.R, baseColor - customColor.G, baseColor - customColor.B);
                            e.CellStyle.BackColor = customColor;
                            e.CellStyle.SelectionForeColor = invertColor;
                            if (tecItems.DataGridView.CurrentCell != null)
                            {
                                if (tecItems.DataGridView.CurrentCell.ColumnIndex == e.ColumnIndex && tecItems.DataGridView.CurrentCell.RowIndex == e.RowIndex)
                                {
                                    e.CellStyle.SelectionBackColor = customColor;
                                    e.CellStyle.SelectionForeColor = invertColor;
                                }
                                else
                                {
                                    // Other out-of-range cells in selected rows go back to the
                                    // grid's default selection colours, replacing the inverted
                                    // foreground set above.
                                    var rows = tecItems.DataGridView.SelectedRows;
                                    foreach (DataGridViewRow row in rows)
                                    {
                                        if (e.RowIndex == row.Index)
                                        {
                                            e.CellStyle.SelectionBackColor = tecItems.DataGridView.DefaultCellStyle.SelectionBackColor;
                                            e.CellStyle.SelectionForeColor = tecItems.DataGridView.DefaultCellStyle.SelectionForeColor;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
                ModifyCellStyle(item, e.CellStyle);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so each checkbox guards only its own test: supplier
        /// price above a positive register price, any positive register price, or IMPORTANT. Since
        /// only one box can be checked, the current highlight style is that rule's style.
        /// </summary>
        private void ModifyCellStyle(INVOICE_ITEM item, DataGridViewCellStyle style)
        {
            if (chkHLSupPriceGRegPrice.Checked && (item.REGISTER_PRICE > 0 && item.SUPPLIER_PRICE > item.REGISTER_PRICE) ||
                (chkHLRegPriceGZ.Checked && (item.REGISTER_PRICE > 0)) ||
                (chkHLZnvls.Checked && item.IMPORTANT))
            {
                _currentHighlightTextItem.Apply(style);
            }
        }

        /// <summary>
        /// Saves the edited style under the key of the checked rule and repaints. With no box
        /// checked, only the current style changes.
        /// </summary>
        private void tisHLSettings_SettingsChanged(object sender, EventArgs e)
        {
            _currentHighlightTextItem = tisHLSettings.Item;
            if (chkHLSupPriceGRegPrice.Checked)
            {
                if (!_highlightItems.ContainsKey("SupPriceGRegPrice"))
                {
                    _highlightItems.Add("SupPriceGRegPrice", TextItem.Empty);
                }
                _highlightItems["SupPriceGRegPrice"] = _currentHighlightTextItem;
            }
            else if (chkHLRegPriceGZ.Checked)
            {
                if (!_highlightItems.ContainsKey("RegPriceGZ"))
                {
                    _highlightItems.Add("RegPriceGZ", TextItem.Empty);
                }
                _highlightItems["RegPriceGZ"] = _currentHighlightTextItem;
            }
            else if (chkHLZnvls.Checked)
            {
                if (!_highlightItems.ContainsKey("Znvls"))
                {
                    _highlightItems.Add("Znvls", TextItem.Empty);
                }
                _highlightItems["Znvls"] = _currentHighlightTextItem;
            }
            tecItems.DataGridView.Refresh();
        }

        #endregion

        /// <summary>
        /// Passes the contractor id, or 0 when none, as a parameter of the pricing model picker's
        /// first grid.
        /// </summary>
        private void pricingModelSelect_BeforePluginShow(object sender, CancelEventArgs e)
        {
            ((MetaPluginDictionarySelectControl)sender).PluginForm
                .Grid(0)
                .SetParameterValue("@ID_CONTRACTOR", storeContractor.Contractor == null ? 0 : storeContractor.Contractor.Id);
        }

        /// <summary>
        /// The permission check comes first: without it, a message is shown and nothing else runs.
        /// Gardelia documents with Mdlp acceptance go to SmartScan. Otherwise a current grid row is
        /// needed whose item is flagged IS_KIZ.
        /// </summary>
        private void ButtonKizClick(object sender, EventArgs e)
        {
            if (!((SqlSecurityContext)SecurityContextEx.Context).TryPermission("047109BA-43CD-431E-860E-9650110DB66A", null, "44d2be2f-9dab-406c-be70-6dc6170afb55"))
            {
                MessageBox.Show("Данная форма сканирования КИЗ отключена для активного пользователя.\nВоспользуйтесь новой формой в контестном меню журнала.");
                return;
            }

            if (isGardelia && EditObject.KIZ_ACCEPTION_TYPE != null && EditObject.KIZ_ACCEPTION_TYPE == Convert.ToInt16(KizAcceptionTypes.Mdlp))
            {
                SmartScan();
                return;
            }
            
            if (tecItems.DataGridView.RowCount == 0)
            {
                return;
            }
            // A negative current row index yields null and ends the method.
            var invoiceItem = tecItems.CurrentRowIndex >= 0 ? EditObject.Items[tecItems.CurrentRowIndex] : null;
            if (invoiceItem == null)
            {
                return;
            }

            if (!invoiceItem.IS_KIZ)
            {
                return;
            }

            // Gathers the codes of every other item, compared by reference, and passes them to
            // LoadKiz together with the current item's own list.
            var kizList = new List<KizItem>();
            foreach (var otherItem in EditObject.Items)
            {
                if (ReferenceEquals(otherItem, invoiceItem))
                {
                    continue;
                }

                kizList.AddRange(otherItem.Kiz);
            }

            EditObject.RefreshGtins();

            // The validator receives a deep copy taken before loading, so it checks against the
            // item as it was, not against the list being edited.
            var itemForKizValidation = invoiceItem.DeepBinaryClone();
            string itemSrc = null;

            // Sets a one-based line label once per load, for example current row 0 gives "Line_1";
            // the finish callback resets it to null.
            void OnKizLoadBegin()
            {
                itemSrc = itemSrc ?? "Line_" + (tecItems.CurrentRowIndex + 1);
            }

            void OnKizLoadFinish()
            {
                itemSrc = null;
            }

            // The quantity is converted with Convert.ToInt32, which rounds a fractional value to
            // the nearest integer, with halves going to even. When loading succeeds, the sums are
            // renewed and every code is stamped with the invoice and item global ids.
            if (UI.LoadKiz(invoiceItem.Kiz, kizList, searchPanel.KizEnabled, false, Convert.ToInt32(invoiceItem.QUANTITY), validator: new KizItemValidationOrder(EditObject, itemForKizValidation), cancelCallback: KizItemValidationFailed, beginCallback: OnKizLoadBegin, finishCallback: OnKizLoadFinish))
            {
                invoiceItem.KizSumRenew();
                foreach (var kizItem in invoiceItem.Kiz)
                {
                    kizItem.ID_DOCUMENT = EditObject.ID_INVOICE_GLOBAL;
                    kizItem.ID_DOCUMENT_ITEM = invoiceItem.ID_INVOICE_ITEM_GLOBAL;
                }
            }

            // The row is repainted whether or not loading succeeded.
            tecItems.DataGridView.InvalidateRow(tecItems.CurrentRowIndex);
        }
    }
}
