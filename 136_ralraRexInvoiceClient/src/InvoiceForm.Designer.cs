using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.MetaData.Extensions;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client
{
    partial class InvoiceForm
    {
        private void SetPersonalOrder(bool personalOrder)
        {
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                ((ralraRex.Invoice.BusinessObjects.INVOICE_ITEM)row.DataBoundItem).IS_PERSONAL_ORDER = personalOrder;
            }
            tecItems.Refresh();
        }

        private void OnPositionDown(object sender, EventArgs e)
        {
            PositionDown();
        }

        private void PositionDown()
        {
            if (CanDown)
            {
                var i = tecItems.BindingSource.Position;
                var cur = tecItems.BindingSource[i] as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
                var next = tecItems.BindingSource[i + 1] as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
                EditObject.Items[i + 1] = cur;
                EditObject.Items[i] = next;
                tecItems.Refresh();
                tecItems.BindingSource.MoveNext();
            }
        }

        private void OnPositionUp(object sender, EventArgs e)
        {
            PositionUp();
        }

        private void PositionUp()
        {
            if (CanUp)
            {
                var i = tecItems.BindingSource.Position;
                var cur = tecItems.BindingSource[i] as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
                var prev = tecItems.BindingSource[i - 1] as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
                EditObject.Items[i - 1] = cur;
                EditObject.Items[i] = prev;
                tecItems.Refresh();
                tecItems.BindingSource.MovePrevious();
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (ignoreFormClosing == false && e.CloseReason == CloseReason.UserClosing)
            {
                Control2Object();
            
                if (bOK.Enabled && !this.HasModifications().AreEqual)
                {
                    switch (MessageBox.Show("Сохранить изменения?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                    {
                        case DialogResult.Yes:
                            PerformOk();
                            if (ignoreFormClosing == false)
                            {
                                e.Cancel = true;
                            }
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }

        private void OnChangeItem(object sender, EventArgs e)
        {
            if (tecItems.BindingSource.Count > 0)
            {
                this.ActiveControl = tecItems.DataGridView;
                tecItems.DataGridView.Focus();
                EditItem();
            }
        }

        private void OnCopyItem(object sedner, EventArgs e)
        {
            var source = tecItems.BindingSource.Current as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
            if (source != null)
            {
                // Дублируем позицию
                var copy = (ralraRex.Invoice.BusinessObjects.INVOICE_ITEM) ralraRex.MetaData.Server.ObjectCopier.Clone(source);
                copy.ID_INVOICE_ITEM_GLOBAL = Guid.NewGuid();
                // Сбрасываем пропись по КИЗам
                copy.ClearKiz();
                //Копирую выбранные в редактировании id и name поставщиков
                copy.CopySupplierMargins(source);
                AddItems(new List<ralraRex.Invoice.BusinessObjects.INVOICE_ITEM>() { copy }, null);
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            var item = tecItems.BindingSource.Current as ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
            if (item != null)
            {
                List<LAST_LOT_INFO> lastSupply = null;
                if (EditObject.ID_STORE != 0 && EditObject.ID_CONTRACTOR != 0)
                {
                    lastSupply = new CachedPricingBl().GetLastSupply(item.ID_GOODS, EditObject.ID_STORE, EditObject.ID_CONTRACTOR);
                }

                lastSupplyComboBox.Init(lastSupply);

                if (isGardelia)
                {
                    bAssign.Enabled = lastSupplyComboBox.Items.Count > 0 && canModify && !SuppressModelPriceSalAdpriceChange;
                }
                else
                {
                    bAssign.Enabled = lastSupplyComboBox.Items.Count > 0 && !SuppressModelPriceSalAdpriceChange;
                }

                if (lastSupply != null && lastSupply.Count > 0)
                {
                    lastSupplyComboBox.SelectedIndex = 0;
                }

                timer.Stop();
            }
        }

        private void OnCurrentItemChanged(object sender, EventArgs e)
        {
            timer.Stop();
            timer.Start();
        }

        private void OnGridDoubleClick(object sender, MouseEventArgs e)
        {
            if (tecItems.BindingSource.Current != null)
            {
                EditItem();
            }
        }

        private void OnDataGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_iic.Entries == null)
                return;

            var columnName = tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName;
            if (_iic.Map.ContainsKey(columnName))
            {
                _iic.PricingItem = (ralraRex.Invoice.BusinessObjects.INVOICE_ITEM) tecItems.BindingSource[e.RowIndex];
                var entry = _iic.Entries.Find(_iic.Map[columnName]);

                if (_oldValue == entry.Value)
                    return;

                bool calcFromPriceRegSale = entry.Name == "ЦРсНДС";
                _iic.CalcEntry(entry, entry.Value, !calcFromPriceRegSale, calcFromPriceRegSale);
            }
            // Вызываем пересчет. 
            tecItems.BindingSource.ResetItem(e.RowIndex);
            tecItems.DataGridView.Refresh();
            CalculateSummary();
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (canModify == false || pricingModelSelect.Model == null)
            {
                e.Cancel = true;
                return;
            }
            if (!InitCalculator(false))
                return;

            if (_iic.Entries == null)
                return;

            var columnName = tecItems.DataGridView.Columns[e.ColumnIndex].DataPropertyName;
            if (!_iic.Map.ContainsKey(columnName))
                return;
            _iic.PricingItem = (ralraRex.Invoice.BusinessObjects.INVOICE_ITEM)tecItems.BindingSource[e.RowIndex];
            var entry = _iic.Entries.Find(_iic.Map[columnName]);
            _oldValue = entry.Value;
            if (entry.Name == "ПРНац" || entry.Name == "ЦРсНДС")
            {
                if (SuppressModelPriceSalAdpriceChange)
                    e.Cancel = true;
            }
        }

        private void OnGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Up && tecItems.BindingSource.Position == 0)
            {
                SelectPrevControl();
            }
        }

        private void DisablePricingModelEvents()
        {
            pricingModelSelect.ValueChanging -= pricingModelSelect_ValueChanging;
            pricingModelSelect.ValueChanged -= OnCurrentModelChanged;
        }
        private void EnablePricingModelEvents()
        {
            pricingModelSelect.ValueChanging += pricingModelSelect_ValueChanging;
            pricingModelSelect.ValueChanged += OnCurrentModelChanged;
        }

        public void Init(Guid idGlobal, ralraRex.MetaData.Client.GridController gridController, ralraRex.MetaData.Core.EEditMode editMode, string xmlLoggerContext)
        {
            tecItems.SuspendLayout();

            _xmlLoggerContext = xmlLoggerContext;

            tecItems.DataGridView.RowPrePaint -= dataGridView_RowPrePaint;
            storeContractor.ValueChanged -= OnCurrentStoreChanged;
            storeContractor.BeforePluginShow -= storeContractor_BeforePluginShow;
            storeContractor.ValueChanging -= storeContractor_ValueChanging;
            storeContractor.ValueChanged -= storeContractor_ValueChanged;
            beContractorFrom.OnValueChanged -= BeContractorFrom_ValueChanged;
            DisablePricingModelEvents();
            bePayer.OnValueChanged -= OnPayerChanged;
            contractsSelector.ValueChanged -= this.contractsSelector_ValueChanged;
            contractsSelector.BeforePluginShow -= this.contractsSelector_BeforePluginShow;
            ucGosContract.BeforePluginShow -= this.ucGosContract_BeforePluginShow;
            ucGosContract.ValueChanged -= this.ucGosContract_ValueChanged;
            dtpDate.ValueChanged -= OnDateChanged;
            dtpIncomingBillDate.ValueChanged -= OnBillDateChanged;
            dtpIncomingDocDate.ValueChanged -= OnIncomingDateValueChanged;
            ucRequest.ValueChanged -= this.ucRequest_ValueChanged;
            tecItems.DataGridView.CellFormatting -= OnCellFormatting;
            tecItems.DataGridView.CellPainting -= OnGridViewCellPainting;

            IList<PRICING_CONDITION_PARAM> paramList = new ralraRex.Pricing.Server.PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            ralraRex.SupplierDataCheck.SettingsExpressionFactory settingsExpressionFactory = new ralraRex.SupplierDataCheck.SettingsExpressionFactory(paramList, new ralraRex.SupplierDataCheck.CachedHierarchicalTableProvider());
            var projections = new ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL().LoadSupplierChecks();
            _supplierDataValidator = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckController.CreateValidator(settingsExpressionFactory, projections, new ralraRex.SupplierDataCheck.EntityCache());

            EditMode = editMode;
            this._gridController = gridController;
            _disableVatChange = InvoiceSecurity.DisableVATChange(gridController);
            bool isMixForm = true;

            var filter = gridController.PluginForm.ComponentList.Find(comp => comp is ralraRex.CommonEx.Controls.BalanceOffBalanceMixFilter) as ralraRex.CommonEx.Controls.BalanceOffBalanceMixFilter;
            if (filter != null)
            {
                isMixForm = filter == null || filter.IsShowAdvancedMetrics;
            }
            if (isMixForm)
            {
                EditObject = _invoiceBl.Load(idGlobal, EditMode == ralraRex.MetaData.Core.EEditMode.AddFromBuffer, true);
            }
            else 
            {
                EditObject = _invoiceBl.LoadLigth(idGlobal, EditMode == ralraRex.MetaData.Core.EEditMode.AddFromBuffer);
            }
            var docNotPosted = EditObject.DOCUMENT_STATE == "SAVE";

            switch (EditMode)
            {
                case ralraRex.MetaData.Core.EEditMode.Add:
                case ralraRex.MetaData.Core.EEditMode.AddFromBuffer:
                    EditObject.ID_FOLDER = gridController.PluginForm.CatalogId;
                    this.Text = "Приходная накладная (Новый документ)";
                    canModify = true;
                    break;
                case ralraRex.MetaData.Core.EEditMode.Edit:
                    this.Text = string.Format("Приходная накладная ({0})", EditObject.MNEMOCODE);

                    if (docNotPosted)
                    {
                        canModify = TryLock(EditObject.ID_INVOICE_GLOBAL);
                    }
                    else
                    {
                        canModify = false;
                    }
                    break;
            }

            // товар не заблокирован, но может быть заблокирована пропись по КИЗ:
            if (canModify)
            {
                // поэтому после блокировки пробуем выполнить блокировку позиции для ввода КИЗ
                canModify = GetCanModifyItems();

                canModifyForceKiz = true;
            }
            else
            {
                canModifyForceKiz = false;
            }

            RefreshItemsStorePlaces(EditObject.Items);
            _srf.AfterLoad(EditObject, EditMode);

            Object2Control();
            SetControlsState();
            _olf.LoadComplete(EditObject, false, EditMode);
            actions.Init(gridController, this);
            bPrint.Init(gridController, this);

            //Subscribe
            storeContractor.ValueChanged += OnCurrentStoreChanged;
            storeContractor.BeforePluginShow += storeContractor_BeforePluginShow;
            storeContractor.ValueChanging += storeContractor_ValueChanging;
            storeContractor.ValueChanged += storeContractor_ValueChanged;
            beContractorFrom.OnValueChanged += BeContractorFrom_ValueChanged;
            EnablePricingModelEvents();
            bePayer.OnValueChanged += OnPayerChanged;
            if (!ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(gridController))
                ((ralraRex.MetaData.Client.PluginFormView)gridController.PluginForm).AutoSaveGetObject += GetDocument;
            contractsSelector.ValueChanged += this.contractsSelector_ValueChanged;
            contractsSelector.BeforePluginShow += this.contractsSelector_BeforePluginShow;
            contractsSelector.DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.DOCUMENT_INVOICE;
            ucRequest.ValueChanged += this.ucRequest_ValueChanged;
            ucGosContract.BeforePluginShow += this.ucGosContract_BeforePluginShow;
            ucGosContract.ValueChanged += this.ucGosContract_ValueChanged;
            dtpDate.ValueChanged += OnDateChanged;
            dtpIncomingBillDate.ValueChanged += OnBillDateChanged;
            dtpIncomingDocDate.ValueChanged += OnIncomingDateValueChanged;
            if (docNotPosted && SysOption.GetValue("INVOICE_CONTROL_BY_BARCODE") == "1")
            {
                tecItems.DataGridView.RowPrePaint += dataGridView_RowPrePaint;
            }
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            tecItems.DataGridView.CellPainting += OnGridViewCellPainting;
            if (isGardelia)
            {
                cbAgentContract.Visible = true;
                cbAgentContract.AutoCheck = false;
                cbAgentContract.Click -= new EventHandler(cbAgentContract_Click);
                cbAgentContract.Click += new EventHandler(cbAgentContract_Click);
                chkHubAgent.Visible = true;
                chkHubAgent.Click -= new EventHandler(chkHubAgent_Click);
                chkHubAgent.Click += new EventHandler(chkHubAgent_Click);
            }
            else
            {
                cbAgentContract.Visible = false;
                chkHubAgent.Visible = false;
            }

            beContractorFrom.ContractType = SysOption.GetValue("LIMITING_CHOICE_OF_CONTRACTORS_IN_INVOICE") == "1" ? "PURCHASE" : string.Empty;

            tecItems.ResumeLayout();

            Control2Object();
            originalEditObject = EditObject.DeepBinaryClone();
            InitStoreContractor();
            if (isGardelia)
            {
                ActivateCheckBoxHubAgent();
            }
        }

        private void InitStoreContractor()
        {
            bool hasError = ralraRex.Invoice.Client.Actions.StoreChangeAction.HasError(EditObject.ID_STORE);

            storeContractor.SetTextStoreEnable(!hasError);
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            EditObject.DOCUMENT_DATE = dtpDate.Value;
            beContractorFrom.ContractDate = EditObject.DOCUMENT_DATE;

            tecItems.Refresh();
        }

        private void OnBillDateChanged(object sender, EventArgs e)
        {
            EditObject.INCOMING_BILL_DATE = dtpIncomingBillDate.Value.HasValue ? dtpIncomingBillDate.Value.Value : DateTime.MinValue;
            tecItems.Refresh();
        }

        private void OnIncomingDateValueChanged(object sender, EventArgs e)
        {
            EditObject.INCOMING_DATE = dtpIncomingDocDate.Value.HasValue ? dtpIncomingDocDate.Value.Value : DateTime.MinValue;
            tecItems.Refresh();
        }

        private void Object2Control()
        {
            chkWatchRequest.Checked = EditObject.WATCH_REQUEST;
            chkOnTheWay.Checked = EditObject.ON_THE_WAY;
            nePaperSumSupplier.Value = EditObject.PAPER_SUM_SUPPLIER;
            beNumber.Text = EditObject.MNEMOCODE;
            dtpDate.Value = EditObject.DOCUMENT_DATE;
            beContractorFrom.ContractDate = EditObject.DOCUMENT_DATE;
            tbIncomingContrNum.Text = EditObject.CONTR_NUM;
            dtpIncomingContrDate.Value = EditObject.CONTR_DATE;

            beContractorFrom.IdContractor = EditObject.ID_CONTRACTOR_SUPPLIER;
            var cntr = beContractorFrom.Value as ralraRex.Dictionary.BusinessObjects.CONTRACTOR;
            if (cntr != null)
            {
                _daysOfDeferredPayment = (short)cntr.DAYS_OF_DEFERRED_PAYMENT;
            }

            tbIncomingDocNumber.Text = EditObject.INCOMING_NUMBER;
            dtpIncomingDocDate.Value = EditObject.INCOMING_DATE;

            tbIncomingBill.Text = EditObject.INCOMING_BILL_NUMBER;
            dtpIncomingBillDate.Value = EditObject.INCOMING_BILL_DATE;

            bePayer.IdContractor = EditObject.ID_PAYER;
            if (EditObject.DATE_PAYMENT != DateTime.MinValue)
            {
                dtpDatePayment.Checked = true;
                dtpDatePayment.Value = EditObject.DATE_PAYMENT;
            }
            if (EditObject.DATE_PAYMENT_FACT != DateTime.MinValue)
            {
                dtpDatePaymentFact.Checked = true;
                dtpDatePaymentFact.Value = EditObject.DATE_PAYMENT_FACT;
            }

            teComment.Text = EditObject.COMMENT;
            tecItems.DataSource = EditObject.Items;
            ((ralraRex.MetaData.Core.MetaGe.DataGridViewEx)tecItems.DataGridView).KizLabeling = EditObject;
           
            CalculateSummary();

            storeContractor.LoadByStoreId(EditObject.ID_STORE);
            
            pricingModelSelect.Id = EditObject.ID_PRICING_PRICING_MODEL;
            tbOrderNumber.Text = EditObject.ORDER_NUMBER;
            tbBuyerFio.Text = EditObject.BUYER_FIO;
            tbBuyerPhone.Text = EditObject.BUYER_PHONE;

            if (storeContractor.Store != null)
            {
                EditObject.ID_STORE = storeContractor.Store.Id;
                EditObject.ID_CONTRACTOR = storeContractor.Contractor.Id;
            }

            if (EditMode == ralraRex.MetaData.Core.EEditMode.Add)
            {
                EditObject.ID_PRICING_PRICING_MODEL = _invoiceBl.GetPricingModelByStoreId(EditObject.ID_STORE);
                pricingModelSelect.Id = EditObject.ID_PRICING_PRICING_MODEL;
            }

            contractsSelector.Guid = EditObject.ID_CONTRACTS_GLOBAL;
            ucRequest.Guid = EditObject.ID_REQUEST;
            ucGosContract.Guid = EditObject.ID_GOS_CONTRACT;

            tbActN.Text = EditObject.ACT_N;

            InitCalculator(true);
            EditObject.ValidateItem = ValidateItem;

            if (cntr != null)
            {
                _daysOfDelivery = (short)cntr.DAYS_OF_DELIVERY;
            }
            if (dtpIncomingDocDate.Checked)
            {
                dtpDeliveryMax.Value = Convert.ToDateTime(dtpIncomingDocDate.Value).AddDays(_daysOfDelivery);
            }

            _RefreshTargetProgram();

            EditObject.PricingModel = pricingModelSelect.Model;
            this.cbAgentContract.Checked = EditObject.IS_AGENT_CONTRACT;
            this.chkHubAgent.Checked = EditObject.IS_HUB_AGENT;
        }
        private void ValidateItem(object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            ValidateItemBase(sender, e);
        }

        public void ValidateItemBase(object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            if (canModify)
            {
                if (_apCheck == null)
                {
                    _apCheck = new AssortmentPlanCheck(ralraRex.Dictionary.Client.Goods.DocTypeSelectGoods.DOCUMENT_INVOICE);
                }
                ProcInvoiceAction.ValidateInvoiceItem(sender, EditObject, ucGosContract.Contract, contractsSelector.Contract, ucRequest.Request, e, _supplierCheckValidationState, _apCheck, GosContractDocValidator, _registerPriceCache, this._supplierDataValidator,false, isGardelia);
            }
        }

        private bool SetControlsState()
        {
            var isSaveState = !SuppressModelPriceSalAdpriceChange;

            if (isGardelia)
            {
                bOK.Enabled = canModify;
                bSave.Enabled = canModify;
                dtpDatePaymentFact.Enabled = canModify;
                teComment.ReadOnly = !canModify;
                bAssign.Enabled = !canModify || lastSupplyComboBox.Items.Count <= 0 ? false : isSaveState;
            }
            else
            {
                bOK.Enabled = true;
                bSave.Enabled = true;
                dtpDatePaymentFact.Enabled = true;
                teComment.ReadOnly = false;
                bAssign.Enabled = lastSupplyComboBox.Items.Count <= 0 ? false : isSaveState;
            }

            chkWatchRequest.Enabled = canModify;
            chkOnTheWay.Enabled = canModify;
            beNumber.ReadOnly = true;
            beNumber.Enabled = canModify;
            dtpDate.Enabled = canModify;
            beContractorFrom.Enabled = canModify;
            storeContractor.Enabled = canModify;
            pricingModelSelect.Enabled = !canModify ? false : isSaveState;
            bRecalc.Enabled = !canModify ? false : isSaveState;
            searchPanel.Enabled = canModify && pricingModelSelect.Model != null;
            bPrint.Enabled = true;
            bStartControl.Visible = canModify
            
                && SysOption.GetValue("INVOICE_CONTROL_BY_BARCODE") == "1";
            
            if (EditMode == ralraRex.MetaData.Core.EEditMode.Edit && !ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(_gridController) && _gridController.DataSource != null)
            {
                if (_gridController.IsLastItem)
                {
                    bNext.Enabled = false;
                }
                else
                {
                    bNext.Enabled = true;
                }

                if (_gridController.IsFirstItem)
                {
                    bPrev.Enabled = false;
                }
                else
                {
                    bPrev.Enabled = true;
                }
            }
            else
            {
                bPrev.Enabled = false;
                bNext.Enabled = false;
            }
            tbIncomingDocNumber.Enabled = canModify;
            dtpIncomingDocDate.Enabled = canModify;
            tbIncomingBill.Enabled = canModify;
            dtpIncomingBillDate.Enabled = canModify;
            bePayer.Enabled = canModify;

            tbIncomingContrNum.Enabled = canModify;
            dtpIncomingContrDate.Enabled = canModify;

            var paperSumSupplierOption = ralraRex.Client.Core.OptionsEx.ClientConfig.GetSysOption("USE_PAPER_SUM_SUPPLIER");

            label2.Visible = nePaperSumSupplier.Visible = paperSumSupplierOption != null && paperSumSupplierOption.VALUE.ToUpper() == "ДА";
            nePaperSumSupplier.Enabled = canModify;

            dtpDatePayment.Enabled = canModify;

            chkHLSupPriceGRegPrice.Enabled = chkHLRegPriceGZ.Enabled = chkHLZnvls.Enabled = canModify;
            tisHLSettings.Enabled = canModify && (chkHLSupPriceGRegPrice.Checked || chkHLRegPriceGZ.Checked || chkHLZnvls.Checked);
            tecItems.DataGridView.Refresh();

            contractsSelector.Enabled = canModify;
            ucRequest.Enabled = canModify;
            ucGosContract.Enabled = canModify;
            tbActN.Enabled = canModify;

            tbOrderNumber.Enabled = canModify;
            tbBuyerFio.Enabled = canModify;
            tbBuyerPhone.Enabled = canModify;
            searchPanel.KizEnabled = canModifyForceKiz || canModify;
            return isGardelia;
        }
    }
}
