/*
 * Event handlers for the invoice editing form: they set up the item grid and its context menu, and
 * they restore and save highlight settings as XML in the registry. They keep the supplier,
 * contract, store, pricing model and item prices in step as the user changes them. Changing the
 * supplier or the pricing model leads through InitCalculator and RecalcItems, which reprice every
 * grid item and end in CalculateSummary. CalculateSummary writes the header totals back to
 * EditObject and shows them in the sum text boxes. Hotkeys and menu commands reach the same edit,
 * delete and recalculation paths, and canModify gates most of them.
 */
using System.Windows.Forms;

namespace ralraRex.Invoice.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;

    using ralraRex.Client.Core.Controls;
    using ralraRex.CommonEx.Controls;
    using ralraRex.Contracts.Client;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Invoice.Client.Actions;
    using ralraRex.Invoice.Server;
    using ralraRex.MetaData.Cache;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.TabOrder;
    using ralraRex.Pricing.BusinessObjects;
    using ralraRex.Pricing.Compilation;

    public partial class InvoiceForm
    {
        #region Event Handlers

        /// <summary>
        /// Runs once when the form loads. It hooks the popup columns, rebuilds the grid's context
        /// menu, and restores the saved highlight rules and highlight checkbox. Only after that
        /// does it apply control state, tab order and selection mode.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // грид
            foreach (DataGridViewColumn col in tecItems.DataGridView.Columns)
            {
                // Only popup columns raise ActionButtonClick, so only they are subscribed. Their
                // Clear button is routed to EditItem.
                if (col is DataGridViewPopupColumn)
                {
                    DataGridViewPopupColumn popupCell = (DataGridViewPopupColumn)col;
                    popupCell.ActionButtonClick += OnPopupColumnActionButtonClick;
                }
            }

            // The designer's menu items are dropped, so the grid menu holds exactly these commands
            // in this order. Enabled states are worked out again each time the menu opens, in
            // ContextMenuGrid_Opening.
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.Add(_tsmiAddFromGoods);
            tecItems.ContextMenuGrid.Items.Add(new ToolStripSeparator());
            tecItems.ContextMenuGrid.Items.Add(_tsmiChangeItem);
            tecItems.ContextMenuGrid.Items.Add(_tsmiCopyItem);
            tecItems.ContextMenuGrid.Items.Add(_tsmiRemoveItem);
            tecItems.ContextMenuGrid.Items.Add(new ToolStripSeparator());
            tecItems.ContextMenuGrid.Items.Add(_tsmiPositionUp);
            tecItems.ContextMenuGrid.Items.Add(_tsmiPositionDown);
            tecItems.ContextMenuGrid.Items.Add(new ToolStripSeparator());
            tecItems.ContextMenuGrid.Items.Add(_tsmiSetPersonalOrder);
            tecItems.ContextMenuGrid.Items.Add(_tsmiRemovePersonalOrder);
            tecItems.ContextMenuGrid.Opening += ContextMenuGrid_Opening;

            // невинное заклинание от обрезания текста
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            string xml;
            string mnemocode;
            XmlDocument xmlDoc;
            XmlNodeList xmlHighlights;
            XmlNode xmlTextItemSettings;
            XmlNode xmlCommon;
            string highlightCheckBox;
            Control[] controls;
            TextItem textItem;

            // The stored value is XML shaped as <Xml> with child <Highlight> nodes (Mnemocode plus
            // TextItemSettings) and <Checked> nodes holding a checkbox name. This is the same
            // layout that OnFormClosed writes.
            xml = Utils.RegistryLoad("InvoiceForm$Highlight");
            xmlDoc = new XmlDocument();
            // Any exception in this block ends the restore without a message, such as missing or
            // malformed XML or a failing Add or Deserialize. Highlight items added before the
            // failure stay in _highlightItems.
            try
            {
                xmlDoc.LoadXml(xml);
                xmlHighlights = xmlDoc.SelectNodes("/Xml/Highlight");
                foreach (XmlNode xmlHighlight in xmlHighlights)
                {
                    mnemocode = Utils.GetString(xmlHighlight, "Mnemocode");
                    xmlTextItemSettings = xmlHighlight.SelectSingleNode("TextItemSettings");
                    textItem = TextItem.Deserialize(xmlTextItemSettings);
                    _highlightItems.Add(mnemocode, textItem);
                }

                xmlCommon = xmlDoc.SelectSingleNode("/Xml");
                highlightCheckBox = Utils.GetString(xmlCommon, "Checked");
                if (!String.IsNullOrEmpty(highlightCheckBox))
                {
                    // The stored checkbox name is searched in all nested controls. It is applied
                    // only if the first match is an enabled CheckBox, so a renamed or disabled
                    // control is ignored.
                    controls = Controls.Find(highlightCheckBox, true);
                    if (controls.Length > 0 && controls[0] is CheckBox && controls[0].Enabled)
                    {
                        ((CheckBox)controls[0]).Checked = true;
                    }
                }
            }
            catch
            {
            }

            // Tab order is applied after SetControlsState. Multi-row, full-row selection is
            // switched on last, and SelectedRows then holds the highlighted rows that the Delete
            // hotkey and OnDeleteItem read.
            SetControlsState();
            TabOrderManager tabOrderMgr = new TabOrderManager(this);
            tabOrderMgr.Apply();
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// The menu opens with item states worked out from the current row, canModify and the
        /// selected pricing model at that moment.
        /// </summary>
        private void ContextMenuGrid_Opening(object sender, CancelEventArgs e)
        {
            SetContextMenuEnabled();
        }

        /// <summary>
        /// Writes the highlight settings back to the registry key read in OnFormLoad, and only when
        /// the form was editable. A separate &lt;Checked&gt; node is added for each highlight
        /// checkbox that is ticked, and one &lt;Highlight&gt; node is added for each entry in
        /// _highlightItems.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (canModify)
            {
                XmlDocument xmlDoc;
                XmlNode parent;
                XmlNode xmlHighlightItem;
                XmlNode xmlTextItemSettings;
                
                xmlDoc = new XmlDocument();
                parent = Utils.AddNode(xmlDoc, "Xml");

                if (chkHLRegPriceGZ.Checked)
                {
                    Utils.AddNode(parent, "Checked", "chkHLRegPriceGZ");
                }

                if (chkHLSupPriceGRegPrice.Checked)
                {
                    Utils.AddNode(parent, "Checked", "chkHLSupPriceGRegPrice");
                }

                if (chkHLZnvls.Checked)
                {
                    Utils.AddNode(parent, "Checked", "chkHLZnvls");
                }

                foreach (KeyValuePair<string, TextItem> hpair in _highlightItems)
                {
                    xmlHighlightItem = Utils.AddNode(parent, "Highlight");
                    Utils.AddNode(xmlHighlightItem, "Mnemocode", hpair.Key);
                    xmlTextItemSettings = Utils.AddNode(xmlHighlightItem, "TextItemSettings");
                    hpair.Value.Serialize(xmlTextItemSettings);
                }

                // The whole document is stored as a single string, which replaces the previous
                // value.
                Utils.RegistrySave("InvoiceForm$Highlight", xmlDoc.InnerXml);
            }
        }

        /// <summary>
        /// In a popup column, the Clear action button opens the item editor rather than clearing
        /// the cell.
        /// </summary>
        private void OnPopupColumnActionButtonClick(Object sender, ActionButtonEventArgs e)
        {
            if (e.ActionType == EButtonActionType.Clear)
            {
                EditItem();
            }
        }

        // hotkeys
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Insert opens the search plugin only while the search panel is enabled.
            // SetContextMenuEnabled ties that to canModify and a selected pricing model.
            if (keyData == Keys.Insert && canModify && searchPanel.Enabled)
            {
                ActiveControl = searchPanel;
                searchPanel.Focus();
                searchPanel.ShowPlugin(SearchType.Unknown, string.Empty);
                return true;
            }

            // F2 with at least one row edits the current item. Because of this, F2 never reaches
            // the F1–F4 branch below while the grid has rows.
            if (keyData == Keys.F2 && tecItems.BindingSource.Count > 0)
            {
                ActiveControl = tecItems.DataGridView;
                tecItems.DataGridView.Focus();
                EditItem();
                return true;
            }

            // Plain F5 calls the Recalc button handler, which still checks that bRecalc is
            // enabled.
            if (keyData == Keys.F5 && tecItems.BindingSource.Count > 0 && canModify)
            {
                bRecalc_Click(bRecalc, EventArgs.Empty);
                return true;
            }

            if (keyData == Keys.F6 && tecItems.BindingSource.Count > 0)
            {
                // F6 runs the same handler as buttonKiz, but only when the grid has rows.
                ButtonKizClick(buttonKiz, EventArgs.Empty);
                return true;
            }

            // если это выделенные позиции
            if (keyData == Keys.Delete
                && canModify
                && tecItems.BindingSource.Count > 0
                && tecItems.BindingSource.Current != null
                && this.ActiveControl is TableEditorControl
                && tecItems.DataGridView.EditingControl == null)
            {
                // Delete acts only while the grid control has focus and no cell is being edited,
                // so Delete inside a cell editor still edits text. Every selected row is passed to
                // DeleteItem in one call.
                var items = new List<INVOICE_ITEM>();
                foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                {
                    items.Add(row.DataBoundItem as INVOICE_ITEM);
                }

                DeleteItem(items);
                return true;
            }

            // && binds tighter than ||, so this matches Ctrl+F5 or any of plain F1, F2, F3 or F4.
            if ((keyData & Keys.KeyCode) == Keys.F5
                && (keyData & Keys.Modifiers) == Keys.Control
                || keyData == Keys.F1 || keyData == Keys.F2 || keyData == Keys.F3 || keyData == Keys.F4)
            {
                // When isGardelia is set, the key also needs canModify. Otherwise it falls through
                // to base.ProcessCmdKey. The key is also ignored while
                // SuppressModelPriceSalAdpriceChange is true or no row is current.
                if (tecItems.BindingSource.Current != null && !SuppressModelPriceSalAdpriceChange)
                {
                    if (isGardelia)
                    {
                        if (canModify)
                        {
                            AssignLastSupply();
                            return true;
                        }
                    }
                    else
                    {
                        AssignLastSupply();
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Context-menu delete. It collects the selected rows' bound items and does nothing when
        /// none are selected.
        /// </summary>
        private void OnDeleteItem(object sender, EventArgs e)
        {
            // если это выделенные позиции
            var items = new List<INVOICE_ITEM>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                items.Add(row.DataBoundItem as INVOICE_ITEM);
            }

            if (items.Count > 0)
            {
                DeleteItem(items);
            }
        }

        /// <summary>
        /// Each item is removed from EditObject.Items along with its entry in
        /// _dictAlteredItemsKizState, keyed by ID_INVOICE_ITEM_GLOBAL. Totals are then recomputed
        /// once for the whole batch.
        /// </summary>
        private void DeleteItem(List<INVOICE_ITEM> items)
        {
            INVOICE editObject = EditObject;

            foreach (var item in items)
            {
                editObject.Items.Remove(item);

                // удаление киза из словаря
                var itemId = item.ID_INVOICE_ITEM_GLOBAL;
                if (_dictAlteredItemsKizState.ContainsKey(itemId))
                {
                    _dictAlteredItemsKizState.Remove(itemId);
                }
            }

            CalculateSummary();
            //resetting binding - без этого, после удаления позиции могут остаться некоррректные свойства в гриде позиций
            tecItems.BindingSource.ResetBindings(false);
            // ResetBindings(false) refreshes values only and keeps the grid's column metadata. The
            // explicit Refresh repaints rows after the list changed underneath the binding.
            tecItems.DataGridView.Refresh();
        }

        // mnu
        private void SetContextMenuEnabled()
        {
            // enabled follows canModify. itemEnabled also needs a current row, and modelEnabled
            // also needs a selected pricing model.
            bool enabled = canModify;
            bool itemEnabled = enabled && tecItems.BindingSource.Current != null;
            bool modelEnabled = enabled && pricingModelSelect.Model != null;

            // With isGardelia set, the personal-order commands also need canModify. Otherwise a
            // current row is enough. Set is offered only when the item is not yet a personal
            // order, and Remove only when it is.
            if (isGardelia)
            {
                _tsmiSetPersonalOrder.Enabled = itemEnabled && !((INVOICE_ITEM)tecItems.BindingSource.Current).IS_PERSONAL_ORDER;
                _tsmiRemovePersonalOrder.Enabled = itemEnabled && ((INVOICE_ITEM)tecItems.BindingSource.Current).IS_PERSONAL_ORDER;
            }
            else
            {
                _tsmiSetPersonalOrder.Enabled = tecItems.BindingSource.Current != null && !((INVOICE_ITEM)tecItems.BindingSource.Current).IS_PERSONAL_ORDER;
                _tsmiRemovePersonalOrder.Enabled = tecItems.BindingSource.Current != null && ((INVOICE_ITEM)tecItems.BindingSource.Current).IS_PERSONAL_ORDER;
            }

            _tsmiAddFromGoods.Enabled = modelEnabled;
            // Opening an item for change needs only a current row and stays available when
            // canModify is false.
            _tsmiChangeItem.Enabled = !(tecItems.BindingSource.Current == null);
            _tsmiCopyItem.Enabled = itemEnabled;
            // Removal needs canModify, a selected pricing model and at least one row.
            _tsmiRemoveItem.Enabled = modelEnabled && tecItems.BindingSource.Count > 0;
            _tsmiPositionUp.Enabled = enabled && CanUp;
            _tsmiPositionDown.Enabled = enabled && CanDown;
            // The search panel state is changed here as well, which also controls the Insert
            // hotkey.
            searchPanel.Enabled = modelEnabled;
        }

        private void OnAddItemFromGoods(object sender, EventArgs e)
        {
            ActiveControl = searchPanel;
            searchPanel.Focus();
            searchPanel.ShowPlugin(SearchType.Unknown, string.Empty);
        }

        /// <summary>
        /// The steps run in this order because the default contract and store lookup read the
        /// supplier set by SelectContractorFrom. The hub-agent checkbox is re-evaluated last,
        /// against the new supplier.
        /// </summary>
        private void BeContractorFrom_ValueChanged(object sender, EventArgs e)
        {
            SelectContractorFrom();

            // A default contract is proposed only when none is chosen yet and a supplier is set.
            // It uses the document date, the lot number of the government contract (empty if none)
            // and the store id (0 if none).
            if (contractsSelector.Contract == null && beContractorFrom.IdContractor != 0)
            {
                var args = new ContractsBeforePluginShowCancelEventArgs
                               {
                                   DocumentType = ContractsDocumentType.SalInvoice,
                                   DocDate = dtpDate.Value,
                                   IdSupplier = beContractorFrom.IdContractor,
                                   RestrictLotNum = ucGosContract.Contract == null ? string.Empty : ucGosContract.Contract.LOT_NUM,
                                   IdStore = storeContractor.Store == null ? 0 : storeContractor.Store.Id
                               };

                contractsSelector.SetDefaultContract(args);
            }
            SelectStorageBySupplier();
            ActivateCheckBoxHubAgent();
        }

        private void SelectStorageBySupplier()
        {
            // Runs only when both a supplier and a store-side contractor are set. It acts only
            // when the supplier equals the contractor from SysOptionCached.GetNortavel(). It then
            // takes that option's store entry with IdDocumentType 2 and loads the store that
            // _invoiceBl returns for that entry's StoreTypeCode. A result of 0 or less leaves the
            // store unchanged.
            if (beContractorFrom.IdGlobal != Guid.Empty && storeContractor.Contractor != null)
            {
                var nortavelCached = SysOptionCached.GetNortavel();
                if (nortavelCached.IdContractorGlobal != Guid.Empty && beContractorFrom.IdGlobal == nortavelCached.IdContractorGlobal)
                {
                    var docStoreObject = nortavelCached.DocStoreList.Find(x => x.IdDocumentType == 2 /*IdDocumentType ? Invoice*/ );
                    if (docStoreObject != null)
                    {
                        var idStore = _invoiceBl.GetStoreNortavel(storeContractor.Contractor.Id, docStoreObject.StoreTypeCode);
                        if (idStore > 0)
                        {
                            storeContractor.LoadByStoreId(idStore);
                        }
                    }
                }
            }
        }

        private void SelectContractorFrom()
        {
            // The supplier id is written to the document before the lookup, so the grid refresh
            // below shows it even when no supplier record is found.
            EditObject.ID_CONTRACTOR_SUPPLIER = beContractorFrom.IdContractor;

            tecItems.DataGridView.Refresh();

            _contractor = _invoiceBl.GetContractorSupplier(beContractorFrom.IdContractor);
            // SUPPLIER_USE_VAT is false when no supplier record is returned. In that case any
            // chosen contract is cleared and no repricing is done.
            EditObject.SUPPLIER_USE_VAT = _contractor != null && _contractor.USE_VAT;
            if (_contractor == null)
            {
                if (contractsSelector.Value != null)
                {
                    contractsSelector.ClearData();
                }

                return;
            }

            // A supplier's own pricing model, if set, replaces the current selection. A 0 keeps
            // whatever model is selected.
            if (_contractor.ID_PRICING_PRICING_MODEL != 0)
            {
                pricingModelSelect.Id = _contractor.ID_PRICING_PRICING_MODEL;
            }

            // перечитываю позиции
            RecalcItems(new PricingModelRecalc(PricingRecalculationType.Price, 0, null));

            // The Price recalculation (percent 0, no groups) keeps each item's current retail
            // price with VAT. It recomputes the other entries from that price and resets
            // SUPPLIER_VAT from the supplier's VAT use.
            SelectNextControl();
        }

        /// <summary>
        /// Returns false only when the user cancels the dialog. With no model or an empty grid it
        /// returns true without asking, leaving recalc with its default values. The dialog's
        /// percent is copied only for Percent recalculation, and its groups and last-retail-price
        /// check only for LastPrice.
        /// </summary>
        private bool AskRecalc(PRICING_PRICING_MODEL m, out PricingModelRecalc recalc)
        {
            recalc = new PricingModelRecalc();
            if (m == null)
                return true;

            if (tecItems.BindingSource.Count == 0)
                return true;

            // типа перечитать позиции
            using (AskRecalcItemsForm frm = new AskRecalcItemsForm())
            {
                // The dialog title gets the model name appended. The dialog is also given the
                // model's default markup percent.
                frm.Text = string.Format("{0} ({1})", frm.Text, m.NAME);
                frm.Init(m.ADPRICE_PERCENT_DF);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                else
                {
                    recalc.RecalcType = frm.RecalculationType;
                    if (recalc.RecalcType == PricingRecalculationType.Percent)
                    {
                        recalc.Percent = frm.Percent;
                    }
                    if (recalc.RecalcType == PricingRecalculationType.LastPrice)
                    {
                        recalc.Groups = frm.Groups;
                        recalc.CheckLastRetailPrice = frm.CheckLastRetailPrice;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Asks how to reprice before the model actually changes, and returns without asking in
        /// these cases: clearing the model, picking the same model, or picking the first model when
        /// none was selected. Cancelling the dialog sets e.Cancel, which vetoes the change.
        /// Otherwise the choice is stored in Tag for OnCurrentModelChanged to use.
        /// </summary>
        private void pricingModelSelect_ValueChanging(object sender, ValueChangingCancelEventArgs e)
        {
            if (e.Value == null || e.Value.Id == 0)
            {
                return;
            }

            if (e.Value.Id == pricingModelSelect.Id)
                return;

            if (pricingModelSelect.Model == null)
                return;

            PricingModelRecalc recalc;
            if (!AskRecalc(pricingModelSelect.Model, out recalc))
            {
                e.Cancel = true;
                return;
            }

            pricingModelSelect.Tag = recalc;
        }

        private void OnCurrentModelChanged(object sender, EventArgs e)
        {
            // The new model id goes into the document first, because InitCalculator syncs the
            // selector to EditObject.ID_PRICING_PRICING_MODEL.
            EditObject.ID_PRICING_PRICING_MODEL = pricingModelSelect.Id;

            bool ok = InitCalculator(true);
            // Repricing happens only when a calculator with entries was built and a
            // PricingModelRecalc is waiting in Tag.
            if (ok && pricingModelSelect.Tag != null && pricingModelSelect.Tag is PricingModelRecalc)
            {
                RecalcItems((PricingModelRecalc)pricingModelSelect.Tag);
            }

            SetControlsState();
        }

        /// <summary>
        /// Brings the selector and EditObject.ID_PRICING_PRICING_MODEL into agreement, with the
        /// document id winning, and then makes sure _iic is a calculator with entries for that
        /// model. Returns false and sets _iic to null when no model can be resolved or no entries
        /// load.
        /// </summary>
        private bool InitCalculator(bool reinit)
        {
            if (EditObject.ID_PRICING_PRICING_MODEL == 0 && pricingModelSelect.Model == null)
            {
                _iic = null;
                return false;
            }

            // The document has a model id but the selector is empty, so the id is pushed into the
            // selector. The assignment is bracketed by DisablePricingModelEvents and
            // EnablePricingModelEvents.
            if (EditObject.ID_PRICING_PRICING_MODEL != 0 && pricingModelSelect.Model == null)
            {
                DisablePricingModelEvents();
                pricingModelSelect.Id = EditObject.ID_PRICING_PRICING_MODEL;
                EnablePricingModelEvents();
            }

            if (pricingModelSelect.Model == null)
            {
                _iic = null;
                return false;
            }

            // If the selector shows a different model than the document, the document's id is
            // assigned to the selector. For example, selector model 7 with document id 5 sets the
            // selector back to 5.
            if (pricingModelSelect.Model.ID_PRICING_PRICING_MODEL != EditObject.ID_PRICING_PRICING_MODEL)
            {
                DisablePricingModelEvents();
                pricingModelSelect.Id = EditObject.ID_PRICING_PRICING_MODEL;
                EnablePricingModelEvents();
            }

            if (pricingModelSelect.Model == null)
            {
                _iic = null;
                return false;
            }

            // The store's option decides the calculator type. InvoiceItemCalculatorEx is used when
            // the store uses pricing model sample parameters, and InvoiceItemCalculator otherwise.
            // Linked models get calculators of the same type from the factory, each initialised
            // with this invoice.
            var canUsePricingModelSampleParameters = new STORE_BL().IsUsePricingModelSampleParameters(EditObject.ID_STORE);

            // reinit true always builds a new calculator. reinit false builds one only when _iic
            // is missing or has no model or entries, or when its model differs from the selector.
            // For example, _iic built for model 5 with the selector on 7 is rebuilt.
            if (reinit)
            {
                if (canUsePricingModelSampleParameters)
                {
                    _iic = new InvoiceItemCalculatorEx(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL,
                                                                                                                                    id =>
                                                                                                                                    {
                                                                                                                                        PricingCalculator pricingCalculator = new InvoiceItemCalculatorEx(id, null);
                                                                                                                                        pricingCalculator.Init(EditObject);
                                                                                                                                        return pricingCalculator;
                                                                                                                                    }));
                }
                else
                {
                    _iic = new InvoiceItemCalculator(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL,
                                                                                                                                id =>
                                                                                                                                {
                                                                                                                                    PricingCalculator pricingCalculator = new InvoiceItemCalculator(id, null);
                                                                                                                                    pricingCalculator.Init(EditObject);
                                                                                                                                    return pricingCalculator;
                                                                                                                                }));
                }
            }
            else if (_iic == null || _iic.Model == null || _iic.Entries == null || _iic.Model.ID_PRICING_PRICING_MODEL != pricingModelSelect.Model.ID_PRICING_PRICING_MODEL)
            {
                if (canUsePricingModelSampleParameters)
                {
                    _iic = new InvoiceItemCalculatorEx(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL,
                                                                                                                                    id =>
                                                                                                                                    {
                                                                                                                                        PricingCalculator pricingCalculator = new InvoiceItemCalculatorEx(id, null);
                                                                                                                                        pricingCalculator.Init(EditObject);
                                                                                                                                        return pricingCalculator;
                                                                                                                                    }));
                }
                else
                {
                    _iic = new InvoiceItemCalculator(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(pricingModelSelect.Model.ID_PRICING_PRICING_MODEL,
                                                                                                                                id =>
                                                                                                                                {
                                                                                                                                    PricingCalculator pricingCalculator = new InvoiceItemCalculator(id, null);
                                                                                                                                    pricingCalculator.Init(EditObject);
                                                                                                                                    return pricingCalculator;
                                                                                                                                }));
                }
            }

            // A new calculator has no entries until Init is called with the invoice. If entries
            // are still null after Init, the calculator is treated as unusable.
            if (_iic.Entries == null)
            {
                _iic.Init(EditObject);
            }

            if (_iic.Entries == null)
            {
                _iic = null;
                return false;
            }
            return true;
        }

        private void bRecalc_Click(object sender, EventArgs e)
        {
            // The check is needed because the F5 hotkey calls this handler directly, without a
            // real click on the button.
            if (!bRecalc.Enabled)
                return;

            PRICING_PRICING_MODEL m = pricingModelSelect.Model;
            if (m == null)
                return;

            PricingModelRecalc recalc;
            if (!AskRecalc(m, out recalc))
                return;

            // The calculator is rebuilt before repricing. Cached invoice remains for this invoice
            // are dropped, so the repricing does not reuse them.
            InitCalculator(true);
            InvoiceItemCalculator.OptPriceDeleteCachedInvoiceRemains(EditObject.ID_INVOICE_GLOBAL);
            RecalcItems(recalc);
        }

        /// <summary>
        /// Reprices every item in the grid's list with _iic according to the chosen recalculation
        /// type, then refreshes the grid and the totals. Does nothing if InitCalculator(false)
        /// cannot provide a calculator.
        /// </summary>
        private void RecalcItems(PricingModelRecalc recalc)
        {
            if (!InitCalculator(false))
                return;

            foreach (INVOICE_ITEM item in tecItems.BindingSource.List)
            {
                // учёт либо НДС либо без НДС
                item.SUPPLIER_VAT = EditObject.SUPPLIER_USE_VAT ? item.VAT : 0;

                // The calculator works on whichever item is assigned to PricingItem, so it is set
                // again for each row before any Calc call.
                _iic.PricingItem = item;
                switch (recalc.RecalcType)
                {
                    case PricingRecalculationType.Model:
                        _iic.CalcAllEntries();
                        break;
                    case PricingRecalculationType.Percent:
                        // Percent recalculation sets the entry found by that key to recalc.Percent
                        // and lets the calculator derive the other values.
                        _iic.CalcEntry(_iic.Entries.Find("ПРНац"), recalc.Percent, true, false);
                        break;
                    case PricingRecalculationType.Price:
                        // Price recalculation feeds back the item's own retail price with VAT, so
                        // the rest of the row's entries are derived from it.
                        _iic.CalcEntry(_iic.Entries.Find("ЦРсНДС"), item.RETAIL_PRICE_VAT, false, true);
                        break;
                    case PricingRecalculationType.LastPrice:
                        {
                            // The last supply is looked up by goods, store and
                            // EditObject.ID_CONTRACTOR. The model prices are computed first.
                            var lastSupply = new CachedPricingBl().GetLastSupply(item.ID_GOODS, EditObject.ID_STORE, EditObject.ID_CONTRACTOR);
                            _iic.CalcAllEntries();
                            LAST_LOT_INFO curr;
                            if (LAST_SUPPLY.PriceSal(lastSupply, recalc.Groups, out curr))
                            {
                                var priceSal = curr.GetPriceSal();

                                // The last sale price replaces the model price unless
                                // CheckLastRetailPrice is set. With the check set, it replaces the
                                // price only when it is higher. For example, model price 100 and
                                // last price 120 gives 120, while model price 130 stays 130.
                                if (!recalc.CheckLastRetailPrice || recalc.CheckLastRetailPrice && item.RETAIL_PRICE_VAT < priceSal)
                                {
                                    _iic.CalcEntry(_iic.Entries.Find("ЦРсНДС"), priceSal, false, true);
                                }
                            }
                        }
                        break;
                }
            }

            // CurrencyManager.Refresh is needed because the items were changed in place and the
            // binding raised no change notices. The grid is then repainted and the totals
            // recomputed.
            tecItems.BindingSource.CurrencyManager.Refresh();
            tecItems.DataGridView.Refresh();

            CalculateSummary();
        }

        /// <summary>
        /// Sums the supplier and retail amounts, VAT and quantities over EditObject.Items. It
        /// stores the VAT-inclusive totals and derived VAT on the document and shows all sums in
        /// currency format for the current culture.
        /// </summary>
        private void CalculateSummary()
        {
            decimal sumSup = 0;
            decimal sumVatSup = 0;
            decimal sumSupVat = 0;
            decimal sumSal = 0;
            decimal sumVatSal = 0;
            decimal sumSalVat = 0;
            // Rates 0, 10, 18 and 20 are seeded so they always appear, even at zero. Any other
            // SUPPLIER_VAT value found on an item is added when first met. The value added up for
            // each rate is the supplier VAT amount.
            Dictionary<decimal, decimal> sumsSupByVatRate = new Dictionary<decimal, decimal>();
            sumsSupByVatRate.Add(0, 0);
            sumsSupByVatRate.Add(10, 0);
            sumsSupByVatRate.Add(18, 0);
            sumsSupByVatRate.Add(20, 0);

            decimal itemsAmount = 0;

            // перерасчёт
            foreach (INVOICE_ITEM item in EditObject.Items)
            {
                sumSup += item.SUPPLIER_SUM;
                sumVatSup += item.SUPPLIER_VAT_SUM;
                sumSupVat += item.SUPPLIER_SUM_VAT;
                sumSal += item.RETAIL_SUM;
                sumVatSal += item.RETAIL_VAT_SUM;
                sumSalVat += item.RETAIL_SUM_VAT;

                itemsAmount += item.QUANTITY;

                // сумма поставщика по ставке НДС
                if (!sumsSupByVatRate.ContainsKey(item.SUPPLIER_VAT))
                    sumsSupByVatRate.Add(item.SUPPLIER_VAT, 0);

                sumsSupByVatRate[item.SUPPLIER_VAT] += item.SUPPLIER_VAT_SUM;
            }

            EditObject.SUM_RETAIL = sumSalVat;
            EditObject.SUM_SUPPLIER = sumSupVat;
            // Document VAT is taken as the VAT-inclusive total minus the net total. The per-item
            // VAT sums are used only for display.
            EditObject.SVAT_RETAIL = sumSalVat - sumSal;
            EditObject.SVAT_SUPPLIER = sumSupVat - sumSup;

            // вывод
            tbSumSup.Text = sumSup.ToString("c");
            tbSumVatSup.Text = sumVatSup.ToString("c");
            tbSumSupVat.Text = sumSupVat.ToString("c");
            tbSumSal.Text = sumSal.ToString("c");
            tbSumVatSal.Text = sumVatSal.ToString("c");
            tbSumSalVat.Text = sumSalVat.ToString("c");

            string strSumSupVat = string.Empty;
            // Builds text such as "10% - <amount>; " for each rate, so the string always ends with
            // "; ".
            foreach (var p in sumsSupByVatRate)
                strSumSupVat += string.Format("{0:n0}% - {1:c}; ", p.Key, p.Value);
            tbSumSupByVatRate.Text = strSumSupVat;

            decimal avg;
            try
            {
                // Average retail markup over supplier cost. For example, 1200 retail and 1000
                // supplier give (1.2 - 1) * 100 = 20.00%. Decimal division by a zero supplier
                // total throws, and the catch turns that into 0%.
                avg = (sumSalVat / sumSupVat - 1) * 100;
            }
            catch (DivideByZeroException)
            {
                avg = 0;
            }
            tbAvgRetailAdprice.Text = string.Format("{0:n2}%", avg);
        }

        private void storeContractor_ValueChanging(object sender, ValueChangingCancelEventArgs e)
        {
            // An Id of 0 means the store is being cleared. That is allowed only if
            // StoreChangeValidation accepts the current store, otherwise the change is vetoed.
            if (e.Value.Id == 0)
            {
                // 0 - операция отменена
                if (!StoreChangeAction.StoreChangeValidation(EditObject.ID_STORE))
                {
                    e.Cancel = true;
                    return;
                }
            }
            if(e.Value.Id != 0)
            {
                // When StoreChangeAction.HasError reports a problem with the chosen store, the
                // user must confirm, because the message says the store cannot be changed
                // afterwards. Answering No vetoes the choice.
                var store = (STORE)new STORE_BL().Load(e.Value.Id);
                if (StoreChangeAction.HasError(store))
                {
                    DialogResult result = MessageBox.Show(
                        String.Format("Выбранный склад {0} невозможно будет поменять на другой.\nВы действительно хотите выбрать склад?", store.NAME), "Подтверждение выбора склада", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        private void storeContractor_ValueChanged(object sender, EventArgs e)
        {
            // The hub-agent checkbox depends on the store, so it is re-evaluated after every store
            // change.
            ActivateCheckBoxHubAgent();
        }

        /// <summary>
        /// Only when isGardelia is set: the hub-agent checkbox is enabled when
        /// ConditionIsHubAgentFulfilled holds. Otherwise it is unchecked and disabled. If it was
        /// checked before, SetOffBalanceByHubAgent runs after unchecking.
        /// </summary>
        private void ActivateCheckBoxHubAgent()
        {
            if (!isGardelia)
            {
                return;
            }

            string hubError;
            var result = ConditionIsHubAgentFulfilled(out hubError);
            if (result)
            {
                chkHubAgent.Enabled = true;
                return;
            }

            bool beforeHubAgent = chkHubAgent.Checked;
            chkHubAgent.Checked = false;
            if (beforeHubAgent)
            {
                SetOffBalanceByHubAgent();
            }

            chkHubAgent.Enabled = false;
        }

        #endregion

    }
}
