/*
 * Dialog for editing one line of a return-from-buyer act. Init clones the given item, loads the
 * copy into the controls and then enables or locks them according to the parent form, so all edits
 * land on the copy and the source stays in OriginalItem. Each price box saves its value on Enter.
 * On Validated, if the value changed, the controls are written back to the copy, the calculation
 * callback recomputes it and the controls are refreshed from it. OK can run a defect check, then
 * Save copies the controls into the item and raises ValidatingItem; the form closes only if no
 * subscriber cancels. Init must run before the form is shown, because the handlers and the locator
 * read _item and _parentForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.MetaData.Client.Controls.CustomAutoComplete;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.ContractsGoods;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Client.StorePlace.New;
using ralraRex.SupplierDataCheck;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    using EventArgs = System.EventArgs;

    public class ActReturnFromBuyerItemForm : Form
    {
        /// <summary>
        /// Attached to the register-price box in the constructor. It gets the goods id and date
        /// through a RegisterPriceItemLocator over this form. It is disposed in Dispose.
        /// </summary>
        private readonly RegisterPriceSelectBehavior _registerPriceSelectBehavior;
        private readonly ACT_RETURN_FROM_BUYER_BL bl = new ACT_RETURN_FROM_BUYER_BL();
        
        /// <summary>
        /// Working copy made by Init with ObjectCopier.Clone. Every control edit, handler write and
        /// callback recalculation goes to this object.
        /// </summary>
        private ACT_RETURN_FROM_BUYER_ITEM _item;
        private EEditMode _editMode;
        private CalculateActReturnVedItemHandler _calculateCallback;
        /// <summary>
        /// The item passed to Init. Save only reads it, taking its QUANTITY when the
        /// already-counted branch applies.
        /// </summary>
        private ACT_RETURN_FROM_BUYER_ITEM _originalItem;
        /// <summary>
        /// Set only by Init, in Insert mode with a non-null newItem. Save then adds the original
        /// quantity to the one typed here.
        /// </summary>
        private bool _alreadyCounted = false;

        /// <summary>
        /// Used in bOK_Click, and only when the MONOPOLY_DEFECTS_Q module is licensed.
        /// </summary>
        GoodsDefectDetector goodsDefectDetector = new GoodsDefectDetector();

        /// <summary>
        /// Cast to ActReturnFromBuyerForm in SetControlsState and OnSearchCert, and its EditObject
        /// is cast to ACT_RETURN_FROM_BUYER in several places. The parent passed to Init must
        /// therefore be that form, editing that document type.
        /// </summary>
        BaseForm _parentForm;

        public ActReturnFromBuyerItemForm()
        {
            InitializeComponent();
            // The locator receives the form itself and reads Item and the parent each time it is
            // asked. It therefore sees the state after Init and any later edits.
            _registerPriceSelectBehavior = new RegisterPriceSelectBehavior(neRegisterPrice, new RegisterPriceItemLocator(this));
        }

        protected override void Dispose(bool disposing)
        {
            // Released on every call, whatever the value of disposing, and before the designer
            // components.
            _registerPriceSelectBehavior.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ACT_RETURN_FROM_BUYER_ITEM Item
        {
            get { return _item;}
        }

        public EEditMode EditMode
        {
            get { return _editMode; }
        }

        public ACT_RETURN_FROM_BUYER_ITEM OriginalItem
        {
            get { return _originalItem; }
        }

        public bool AlreadyCounted
        {
            get { return _alreadyCounted; }
        }

        /// <summary>
        /// Insert mode with newItem: the clone takes newItem's quantity and is recalculated with
        /// useAdprice false and useRetailPriceVat true. The status bar shows the quantity already
        /// picked on the original. Example: original QUANTITY 3, newItem QUANTITY 2. The dialog
        /// shows 2 and "Уже подобрано: 3", and an unchanged Save stores 5. In every other case the
        /// status bar is hidden.
        /// </summary>
        public void Init(ACT_RETURN_FROM_BUYER_ITEM item, ACT_RETURN_FROM_BUYER_ITEM newItem, EEditMode editMode, CalculateActReturnVedItemHandler callback, BaseForm parent)
        {
            _originalItem = item;
            _item = (ACT_RETURN_FROM_BUYER_ITEM)ObjectCopier.Clone(item);
            _editMode = editMode;
            _calculateCallback = callback;
            _parentForm = parent;
            if (editMode == EEditMode.Insert && newItem != null)
            {
                _alreadyCounted = true;
                _item.QUANTITY = newItem.QUANTITY;
                _calculateCallback(_item, false, true);
                labelStatusBar.Text = string.Format("Уже подобрано: {0}", _originalItem.QUANTITY);
                labelStatusBar.Visible = true;
            }
            else
            {
                labelStatusBar.Visible = false;
            }

            // Weight goods switch both quantity boxes to the weight format; all other goods use
            // N0. This overrides the zero decimal places set by the designer.
            neQuantity.Behavior.Settings =  item.IS_WEIGHT ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;
            tbMaxReturnQty.Behavior.Settings = item.IS_WEIGHT ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;

            // Values are loaded first so that the enabling rules in SetControlsState apply to
            // filled controls.
            Object2Control();
            SetControlsState();
        }

        /// <summary>
        /// canEdit needs a modifiable parent and no SDS card discount on the base document.
        /// canChangeGoods also needs the line to have no lot (ID_LOT_GLOBAL empty). Quantity is
        /// further locked when the document has a trust letter. The retail VAT sum, retail sum,
        /// fact markup and VAT rate boxes stay disabled in every case.
        /// </summary>
        private void SetControlsState()
        {
            var hasSDSCardDiscount = ((ActReturnFromBuyerForm) (_parentForm)).HasSDSCardDiscount(
                ((ACT_RETURN_FROM_BUYER)_parentForm.EditObject).ID_DOCUMENT_BASE_GLOBAL);
            var canEdit = _parentForm.CanModify && !hasSDSCardDiscount;
            var canChangeGoods = _item.ID_LOT_GLOBAL == Guid.Empty && canEdit;

            neQuantity.Enabled = canEdit && !((ACT_RETURN_FROM_BUYER) _parentForm.EditObject).HasTrustLetter;
            mpScalingRatio.Enabled = canChangeGoods;
            neRegisterPrice.Enabled = canChangeGoods;
            // The register price and its caption appear only for items flagged IMPORTANT.
            neRegisterPrice.Visible = label1.Visible = _item.IMPORTANT;
            mpSupplier.Enabled = canChangeGoods;
            tbGTD.Enabled = canChangeGoods;
            neProducerPrice.Enabled = canChangeGoods;
            neSupplierAdprice.Enabled = canChangeGoods;
            neSupplierPrice.Enabled = canChangeGoods;
            neSupplierVatPerUnit.Enabled = canChangeGoods;
            neSupplierPriceVat.Enabled = canChangeGoods;
            neSupplierVatSum.Enabled = canChangeGoods;
            neSupplierSumVat.Enabled = canChangeGoods;
            neRetailAdprice.Enabled = canChangeGoods;
            neRetailVat.Enabled = canChangeGoods;
            neRetailVatSum.Enabled = false;
            neRetailPriceVat.Enabled = canChangeGoods;
            neRetailSumVat.Enabled = false;
            neFactAdprice.Enabled = false;
            neVAT.Enabled = false;
            ucContractsSelector.Enabled = canChangeGoods;
            tbIncomingNumber.Enabled = tbIncomingBillNumber.Enabled = canChangeGoods;
            dtpIncominglDate.Enabled = dtpIncomingBillDate.Enabled = canChangeGoods;
            
            // Exactly one of the two store-place controls is visible, chosen by the
            // GOODS_INVENTORY_BY_STORE_PLACE_BU license. Only the newer picker can be edited.
            mpStorePlace.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU);
            mpStorePlaceNew.Visible = !LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU);
            mpStorePlaceNew.Enabled = canChangeGoods;

            // When canEdit is false the dialog can only be left through Cancel.
            btOK.Enabled = canEdit;
        }

        /// <summary>
        /// Each ValueChanged handler is detached while its control is loaded. Otherwise loading the
        /// scaling ratio or supplier would run PriceValidated and the callback, the contract would
        /// be rebound, and the bill date would be written back into _item.
        /// </summary>
        private void Object2Control()
        {
            tbIncomingNumber.Text = _item.INCOMING_NUMBER;
            tbMaxReturnQty.Value = _item.MAX_RETURN_QTY;
            dtpIncominglDate.Value = _item.INCOMING_DATE;
            tbIncomingBillNumber.Text = _item.INCOMING_BILL_NUMBER;
            dtpIncomingBillDate.ValueChanged -= dtpIncomingBillDate_ValueChanged;
            dtpIncomingBillDate.Value = _item.INCOMING_BILL_DATE;
            dtpIncomingBillDate.ValueChanged += dtpIncomingBillDate_ValueChanged;
            tbGTD.Text = _item.GTD;
            lGoods.Text = string.Format("{0}\r\n{1}({2})", _item.GOODS, _item.PRODUCER_NAME, _item.COUNTRY_NAME);
            lLot.Text = string.Format("{0}", _item.LOT_NAME);
            
            mpScalingRatio.ValueChanged -= mpScalingRatio_ValueChanged;
            mpScalingRatio.Id = _item.ID_SCALING_RATIO;
            mpScalingRatio.ValueChanged += mpScalingRatio_ValueChanged;
           
            tbGTD.Text = _item.GTD;
                        
            mpSupplier.ValueChanged -= mpSupplier_ValueChanged;
            mpSupplier.Id = _item.ID_SUPPLIER;
            mpSupplier.ValueChanged += mpSupplier_ValueChanged;
            
            // With the license, the read-only view is initialized from the goods and the
            // document's contractor. Without it, the new picker receives the item's store place
            // id.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU))
            {
                mpStorePlace.Init(_item.ID_GOODS, ((ACT_RETURN_FROM_BUYER)_parentForm.EditObject).ID_CONTRACTOR);
            }

            if (!LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU))
            {
                mpStorePlaceNew.Guid = _item.ID_STORE_PLACE;
            }
            
            ucContractsSelector.ValueChanged -= ucContractsSelector_ValueChanged;
            ucContractsSelector.Guid = _item.ID_CONTRACTS_GLOBAL;
            ucContractsSelector.ValueChanged += ucContractsSelector_ValueChanged;

            // Prices are loaded last, after the lookups that feed them.
            Price2Control();
        }

        /// <summary>
        /// Raised by Save through OnValidatingItem. A subscriber sets Cancel to keep the dialog
        /// open.
        /// </summary>
        public event CancelEventHandler ValidatingItem;
        private void OnValidatingItem(CancelEventArgs e)
        {
            // When the parent cannot be modified, subscribers are never called, so Cancel stays
            // false and Save succeeds.
            if (!_parentForm.CanModify) return;
            
            var handler = ValidatingItem;
            if (handler != null) handler(this, e);
        }

		/// <summary>
		/// A Cancel result from the defect check stops the OK action. Any other result lets Save
		/// run, and the form closes with OK only when Save returns true.
		/// </summary>
		private void bOK_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = DialogResult.OK;
            if (LicenseChecker.TryModuleLicensed(LicensedModules.MONOPOLY_DEFECTS_Q))
            {
                var list = new List<ACT_RETURN_FROM_BUYER_ITEM> {_item};
                dialogResult = goodsDefectDetector.CheckDefectWithInform(list, false);
            }
            
            if (dialogResult != DialogResult.Cancel)
            {
                if (Save())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

		private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Order matters. The controls are copied in first, then validation runs, and only
        /// afterwards is the original quantity added and the line recalculated. Subscribers reading
        /// Item therefore see the quantity typed in this dialog, not the combined total. If
        /// validation is cancelled, nothing is added.
        /// </summary>
        private bool Save()
        {
            Control2Object();
            CancelEventArgs args = new CancelEventArgs();
            OnValidatingItem(args);
            if (!args.Cancel && _alreadyCounted)
            {
                _item.QUANTITY += _originalItem.QUANTITY;
                _calculateCallback(_item, false, true);
            }

            return !args.Cancel;
        }
        
        /// <summary>
        /// An empty date picker is stored as DateTime.MinValue. Under the store-place license the
        /// id is cleared to Guid.Empty and only the name is taken from the read-only view. Without
        /// the license, both id and name come from the new picker, with a null name when nothing is
        /// selected.
        /// </summary>
        private void Control2Object()
        {
            _item.INCOMING_NUMBER = tbIncomingNumber.Text;
            _item.INCOMING_DATE = dtpIncominglDate.Value.HasValue ? dtpIncominglDate.Value.Value : DateTime.MinValue;
            _item.INCOMING_BILL_NUMBER = tbIncomingBillNumber.Text;
            _item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value.HasValue ? dtpIncomingBillDate.Value.Value : DateTime.MinValue;
            _item.GTD = tbGTD.Text;
            
            _item.ID_SCALING_RATIO = mpScalingRatio.Id;
            _item.SCALING_RATIO_NAME = mpScalingRatio.Text;
            
            _item.GTD = tbGTD.Text;
            
            _item.ID_SUPPLIER = mpSupplier.Id;
            
            _item.ID_CONTRACTS_GLOBAL = ucContractsSelector.Guid;
            _item.CONTRACT = ucContractsSelector.Text;
            
            _item.ID_STORE_PLACE = LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU)
                ? Guid.Empty
                : mpStorePlaceNew.Guid;

            _item.STORE_PLACE_NAME = LicenseChecker.TryModuleLicensed(LicensedModules.GOODS_INVENTORY_BY_STORE_PLACE_BU)
                ? mpStorePlace.Text
                : mpStorePlaceNew.Value == null ? null : mpStorePlaceNew.Value.Text;

            Control2Price();
        }

        /// <summary>
        /// Copies quantity and the price boxes, including the disabled computed ones, back into the
        /// item. VAT and register price are not read here. REGISTER_PRICE is kept in step by its
        /// ValueChanged handler.
        /// </summary>
        private void Control2Price()
        {
            _item.QUANTITY = neQuantity.Value;
            _item.PRODUCER_PRICE = neProducerPrice.Value;
            _item.SUPPLIER_ADPRICE = neSupplierAdprice.Value;
            _item.PRICE_SUP = neSupplierPrice.Value;
            _item.SUP_VAT_PER_UNIT = neSupplierVatPerUnit.Value;
            _item.SUP_PRICE_VAT = neSupplierPriceVat.Value;
            _item.SUP_VAT_SUM = neSupplierVatSum.Value;
            _item.SUP_SUM_VAT = neSupplierSumVat.Value;
            _item.RETAIL_ADPRICE = neRetailAdprice.Value;
            _item.RETAIL_VAT_PER_UNIT = neRetailVat.Value;
            _item.RETAIL_VAT_SUM = neRetailVatSum.Value;
            _item.RETAIL_PRICE_VAT = neRetailPriceVat.Value;
            _item.RETAIL_SUM_VAT = neRetailSumVat.Value;
            _item.FACT_ADPRICE = neFactAdprice.Value;
        }
        
        /// <summary>
        /// Writing the register price with its handler detached keeps the load from resetting old.
        /// The bottom boxes are derived values: neSupSum is SUP_SUM_VAT minus SUP_VAT_SUM, so
        /// 118.00 and 18.00 show 100.00.
        /// </summary>
        private void Price2Control()
        {
            neQuantity.Value = _item.QUANTITY;
            neProducerPrice.Value = _item.PRODUCER_PRICE;
            neSupplierAdprice.Value = _item.SUPPLIER_ADPRICE;
            neSupplierPrice.Value = _item.PRICE_SUP;
            neSupplierVatPerUnit.Value = _item.SUP_VAT_PER_UNIT;
            neSupplierPriceVat.Value = _item.SUP_PRICE_VAT;
            neSupplierVatSum.Value = _item.SUP_VAT_SUM;
            neSupplierSumVat.Value = _item.SUP_SUM_VAT;
            neRetailAdprice.Value = _item.RETAIL_ADPRICE;
            neRetailVatSum.Value = _item.RETAIL_VAT_SUM;
            neRetailPriceVat.Value = _item.RETAIL_PRICE_VAT;
            neRetailSumVat.Value = _item.RETAIL_SUM_VAT;

            neRegisterPrice.ValueChanged -= neRegisterPrice_ValueChanged;
            neRegisterPrice.Value = _item.REGISTER_PRICE;
            neRegisterPrice.ValueChanged += neRegisterPrice_ValueChanged;

            neFactAdprice.Value = _item.FACT_ADPRICE;
            neRetailVat.Value = _item.RETAIL_VAT_PER_UNIT;
            neVAT.Value = _item.VAT;
            neSupSum.Value = _item.SUP_SUM_VAT - _item.SUP_VAT_SUM;
            neSupVatSum.Value = _item.SUP_VAT_SUM;
            neSupSumVat.Value = _item.SUP_SUM_VAT;
            neRetSum.Value = _item.RETAIL_SUM;
        }

        /// <summary>
        /// Value of the box that last received focus, saved by price_enter and compared in
        /// PriceValidated. Several handlers set it to -999 so the next validation always
        /// recalculates, unless the box holds exactly -999.
        /// </summary>
        decimal old;
        private void price_enter(object sender, EventArgs e)
        {
            old = ((ralraRexNumericBox)sender).Value;
        }

        /// <summary>
        /// A key that arrives already marked handled drops the saved value, forcing a recalculation
        /// when the box is left.
        /// </summary>
        void numericBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.Handled)
                old = -999;
        }
        
        /// <summary>
        /// A numeric box left unchanged since Enter is ignored. Example: entering 10.00 and leaving
        /// with 10.00 does nothing. Non-numeric senders, such as the scaling ratio and supplier
        /// pickers, always pass. useAdprice is true when the retail markup is positive or was the
        /// box edited. useRetailPriceVat is true only for the retail price with VAT box.
        /// </summary>
        private void PriceValidated(object sender, EventArgs e)
        {
            if (sender is ralraRexNumericBox && ((ralraRexNumericBox)sender).Value == old) return;
            bool useAdprice = neRetailAdprice.Value > 0 || sender == neRetailAdprice;
            bool useRetailPriceVat = sender == neRetailPriceVat;
            Control2Price();
            _calculateCallback(_item, useAdprice, useRetailPriceVat);
            Price2Control();
        }

        /// <summary>
        /// With no ratio selected, numerator and denominator both fall back to 1, so the line is
        /// computed as a 1:1 unit.
        /// </summary>
        private void mpScalingRatio_ValueChanged(object sender, EventArgs e)
        {
            _item.ID_SCALING_RATIO = mpScalingRatio.Id;
            _item.NUMERATOR = mpScalingRatio.ScalingRatio == null ? 1 : mpScalingRatio.ScalingRatio.NUMERATOR;
            _item.DENOMINATOR = mpScalingRatio.ScalingRatio == null ? 1 : mpScalingRatio.ScalingRatio.DENOMINATOR;
            old = -999;
            PriceValidated(sender, e);
        }

        /// <summary>
        /// Recalculates after a supplier change, with old reset so the unchanged-value check cannot
        /// skip it.
        /// </summary>
        private void mpSupplier_ValueChanged(object sender, EventArgs e)
        {
            _item.ID_SUPPLIER = mpSupplier.Id;
            old = -999;
            PriceValidated(sender, e);
        }
        
        /// <summary>
        /// Opens the series editor, read-only when the line has a lot or the parent cannot be
        /// modified. The SDS discount check used in SetControlsState is not applied here.
        /// </summary>
        private void btSeries_Click(object sender, EventArgs e)
        {
            bool canModify = _parentForm.CanModify;
            bool canChangeGoods = _item.ID_LOT_GLOBAL == Guid.Empty && canModify;

            Guid idReturn = ((ACT_RETURN_FROM_BUYER)_parentForm.EditObject).ID_ACT_RETURN_FROM_BUYER_GLOBAL;

            var win = new ralraRex.CommonEx.Series.New.Client.SeriesController(idReturn, !canChangeGoods, _item.ID_GOODS);
            win.EditDialog(_item);
        }

        /// <summary>
        /// Same read-only rule as the series button, applied to the registration certificate
        /// editor.
        /// </summary>
        private void btRegCert_Click(object sender, EventArgs e)
        {
            bool canModify = _parentForm.CanModify;
            bool canChangeGoods = _item.ID_LOT_GLOBAL == Guid.Empty && canModify;

            var win = new ralraRex.CommonEx.Series.New.Client.RegCertController(!canChangeGoods);
            win.EditDialog(_item);
        }

        /// <summary>
        /// Limits the contract lookup to this document type, the currently selected supplier and
        /// the line's goods.
        /// </summary>
        private void ucContractsSelector_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            e.DocumentType = ContractsDocumentType.ACT_RETURN_FROM_BUYER_IN;
            e.IdSupplier = mpSupplier.Id;
            e.IdGoods = _item.ID_GOODS;
        }

        /// <summary>
        /// When no supplier is set (id 0) and a contract is chosen, the supplier is taken from the
        /// contract's contractor. An empty contract guid clears the contract name. The contract's
        /// goods are bound into the item's contracts collection before the prices are refreshed.
        /// </summary>
        private void ucContractsSelector_ValueChanged(object sender, EventArgs e)
        {
            _item.ID_CONTRACTS_GLOBAL = ucContractsSelector.Guid;

            if (_item.ID_SUPPLIER == 0 && ucContractsSelector.Contract != null)
            {
                mpSupplier.Id = ((CONTRACTS)ucContractsSelector.Contract).ID_CONTRACTOR;
            }
            
            _item.CONTRACT = ucContractsSelector.Guid == Guid.Empty ? string.Empty : ucContractsSelector.Text;
            ContractsGoodsBind.Bind(ucContractsSelector.Contract, _item.actReturnFromBuyerItemContracts);
            Price2Control();
        }
        
        /// <summary>
        /// GTD autocomplete suggestions come from the parent form, filtered by the typed key and
        /// the line's goods.
        /// </summary>
        private IEnumerable<string> OnSearchCert(object sender, string key)
        {
            return ((ActReturnFromBuyerForm) _parentForm).SuggestGtd(key, _item.ID_GOODS);
        }

        private void mpScalingRatio_BeforePluginShow(object sender, ralraRex.Dictionary.Client.ScalingRatio.ScalingRatioCancelEventArgs e)
        {
            e.IdGoods = _item.ID_GOODS;
        }

        /// <summary>
        /// Keeps REGISTER_PRICE current without waiting for Save. Resetting old makes the following
        /// Validated recalculate even if the value matches the one saved on Enter.
        /// </summary>
        private void neRegisterPrice_ValueChanged(object sender, EventArgs e)
        {
            _item.REGISTER_PRICE = neRegisterPrice.Value;
            old = -999;
        }

        /// <summary>
        /// Written at once so the register-price locator sees the new bill date. A cleared picker
        /// becomes DateTime.MinValue.
        /// </summary>
        private void dtpIncomingBillDate_ValueChanged(object sender, EventArgs e)
        {
            _item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value ?? DateTime.MinValue;
        }

        /// <summary>
        /// Gives the register-price behavior live access to the line: goods id, and a date built
        /// from the bill date, the incoming date and the document date, passed in that order to
        /// RegisterPriceCache.Coalesce.
        /// </summary>
        private class RegisterPriceItemLocator : IRegisterPriceItemLocator
        {
            private readonly ActReturnFromBuyerItemForm _form;

            public RegisterPriceItemLocator(ActReturnFromBuyerItemForm form)
            {
                _form = form;
            }

            public long IdGoods
            {
                get { return _form.Item.ID_GOODS; }
            }

            public DateTime Date
            {
                get
                {
                    var item = _form.Item;
                    var document = (ACT_RETURN_FROM_BUYER)_form._parentForm.EditObject;
                    return RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, document.DOC_DATE);
                }
            }

            /// <summary>
            /// Always false here.
            /// </summary>
            public bool WithoutDeleted
            {
                get { return false; }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container, disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelStatusBar = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lGoods = new System.Windows.Forms.Label();
            this.lLot = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tbMaxReturnQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label14 = new System.Windows.Forms.Label();
            this.dtpIncomingBillDate = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.dtpIncominglDate = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.tbIncomingBillNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbIncomingNumber = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mpStorePlaceNew = new ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect();
            this.mpStorePlace = new ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView();
            this.neRetSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neVAT = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierVatPerUnit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSupplierPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neProducerPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neFactAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neRetailVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neRetailPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.ralraRexLabel8 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.labelScalingRatio = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.groupEmpty = new System.Windows.Forms.GroupBox();
            this.btRegCert = new System.Windows.Forms.Button();
            this.btSeries = new System.Windows.Forms.Button();
            this.ucContractsSelector = new ralraRex.Contracts.Client.ucContract();
            this.tbGTD = new ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox();
            this.mpSupplier = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.mpScalingRatio = new ralraRex.Dictionary.Client.ScalingRatio.ucScalingRatioSelect();
            this.neRegisterPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neQuantity = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelStatusBar);
            this.panel1.Controls.Add(this.btOK);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 435);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(742, 26);
            this.panel1.TabIndex = 0;
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.AutoSize = true;
            this.labelStatusBar.ForeColor = System.Drawing.Color.Red;
            this.labelStatusBar.Location = new System.Drawing.Point(12, 7);
            this.labelStatusBar.Name = "labelStatusBar";
            this.labelStatusBar.Size = new System.Drawing.Size(75, 13);
            this.labelStatusBar.TabIndex = 2;
            this.labelStatusBar.Text = "labelStatusBar";
            // 
            // btOK
            // 
            this.btOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOK.Location = new System.Drawing.Point(592, 0);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 26);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // button2
            // 
            this.button2.Dock = System.Windows.Forms.DockStyle.Right;
            this.button2.Location = new System.Drawing.Point(667, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 26);
            this.button2.TabIndex = 1;
            this.button2.Text = "Отмена";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // lGoods
            // 
            this.lGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lGoods.Location = new System.Drawing.Point(4, 4);
            this.lGoods.Name = "lGoods";
            this.lGoods.Size = new System.Drawing.Size(735, 51);
            this.lGoods.TabIndex = 1;
            this.lGoods.Text = "Товар\r\n(Производитель)";
            // 
            // lLot
            // 
            this.lLot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lLot.Location = new System.Drawing.Point(9, 58);
            this.lLot.Name = "lLot";
            this.lLot.Size = new System.Drawing.Size(725, 21);
            this.lLot.TabIndex = 4;
            this.lLot.Text = "Партия:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 117);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(106, 13);
            this.label18.TabIndex = 45;
            this.label18.Text = "Контракт/Договор:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(139, 217);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 13);
            this.label17.TabIndex = 44;
            this.label17.Text = "Можно вернуть:";
            // 
            // tbMaxReturnQty
            // 
            this.tbMaxReturnQty.DecimalPlaces = 0;
            this.tbMaxReturnQty.DecimalSeparator = '.';
            this.tbMaxReturnQty.Enabled = false;
            this.tbMaxReturnQty.Location = new System.Drawing.Point(231, 214);
            this.tbMaxReturnQty.MaxLength = 18;
            this.tbMaxReturnQty.Name = "tbMaxReturnQty";
            this.tbMaxReturnQty.Positive = true;
            this.tbMaxReturnQty.ReadOnly = true;
            this.tbMaxReturnQty.Size = new System.Drawing.Size(70, 20);
            this.tbMaxReturnQty.TabIndex = 43;
            this.tbMaxReturnQty.Text = "0";
            this.tbMaxReturnQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMaxReturnQty.ThousandSeparator = ' ';
            this.tbMaxReturnQty.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.tbMaxReturnQty.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 92);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(68, 13);
            this.label14.TabIndex = 42;
            this.label14.Text = "Поставщик:";
            // 
            // dtpIncomingBillDate
            // 
            this.dtpIncomingBillDate.Checked = false;
            this.dtpIncomingBillDate.DataMember = null;
            this.dtpIncomingBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncomingBillDate.Location = new System.Drawing.Point(310, 171);
            this.dtpIncomingBillDate.Name = "dtpIncomingBillDate";
            this.dtpIncomingBillDate.ShowCheckBox = true;
            this.dtpIncomingBillDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncomingBillDate.TabIndex = 123;
            this.dtpIncomingBillDate.Value = null;
            this.dtpIncomingBillDate.ValueIsNull = true;
            this.dtpIncomingBillDate.ValueRequired = false;
            this.dtpIncomingBillDate.ValueChanged += new System.EventHandler(this.dtpIncomingBillDate_ValueChanged);
            // 
            // dtpIncominglDate
            // 
            this.dtpIncominglDate.Checked = false;
            this.dtpIncominglDate.DataMember = null;
            this.dtpIncominglDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncominglDate.Location = new System.Drawing.Point(310, 148);
            this.dtpIncominglDate.Name = "dtpIncominglDate";
            this.dtpIncominglDate.ShowCheckBox = true;
            this.dtpIncominglDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncominglDate.TabIndex = 121;
            this.dtpIncominglDate.Value = null;
            this.dtpIncominglDate.ValueIsNull = true;
            this.dtpIncominglDate.ValueRequired = false;
            // 
            // tbIncomingBillNumber
            // 
            this.tbIncomingBillNumber.Location = new System.Drawing.Point(97, 170);
            this.tbIncomingBillNumber.Name = "tbIncomingBillNumber";
            this.tbIncomingBillNumber.Size = new System.Drawing.Size(155, 20);
            this.tbIncomingBillNumber.TabIndex = 122;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(491, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 126;
            this.label1.Text = "Зарег.цена произ-ля:";
            // 
            // tbIncomingNumber
            // 
            this.tbIncomingNumber.Location = new System.Drawing.Point(97, 147);
            this.tbIncomingNumber.Name = "tbIncomingNumber";
            this.tbIncomingNumber.Size = new System.Drawing.Size(155, 20);
            this.tbIncomingNumber.TabIndex = 120;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(270, 174);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 13);
            this.label30.TabIndex = 135;
            this.label30.Text = "Дата:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(268, 150);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(36, 13);
            this.label29.TabIndex = 134;
            this.label29.Text = "Дата:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(13, 173);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(78, 13);
            this.label28.TabIndex = 133;
            this.label28.Text = "Счет-фактура:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(25, 150);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(66, 13);
            this.label27.TabIndex = 132;
            this.label27.Text = "Накладная:";
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(9, 136);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(713, 7);
            this.groupBox5.TabIndex = 131;
            this.groupBox5.TabStop = false;
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(555, 217);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(32, 13);
            this.ralraRexLabel2.TabIndex = 130;
            this.ralraRexLabel2.Text = "ГТД:";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(10, 235);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(718, 7);
            this.groupBox4.TabIndex = 129;
            this.groupBox4.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.mpStorePlaceNew);
            this.panel2.Controls.Add(this.mpStorePlace);
            this.panel2.Controls.Add(this.neRetSum);
            this.panel2.Controls.Add(this.neSupSumVat);
            this.panel2.Controls.Add(this.neSupVatSum);
            this.panel2.Controls.Add(this.neSupSum);
            this.panel2.Controls.Add(this.neVAT);
            this.panel2.Controls.Add(this.neSupplierPriceVat);
            this.panel2.Controls.Add(this.neSupplierVatSum);
            this.panel2.Controls.Add(this.neSupplierSumVat);
            this.panel2.Controls.Add(this.neSupplierVatPerUnit);
            this.panel2.Controls.Add(this.neSupplierAdprice);
            this.panel2.Controls.Add(this.neSupplierPrice);
            this.panel2.Controls.Add(this.neProducerPrice);
            this.panel2.Controls.Add(this.neRetailAdprice);
            this.panel2.Controls.Add(this.neRetailVatSum);
            this.panel2.Controls.Add(this.neFactAdprice);
            this.panel2.Controls.Add(this.neRetailVat);
            this.panel2.Controls.Add(this.neRetailSumVat);
            this.panel2.Controls.Add(this.neRetailPriceVat);
            this.panel2.Controls.Add(this.ralraRexLabel8);
            this.panel2.Controls.Add(this.label37);
            this.panel2.Controls.Add(this.label36);
            this.panel2.Controls.Add(this.label35);
            this.panel2.Controls.Add(this.label34);
            this.panel2.Controls.Add(this.label33);
            this.panel2.Controls.Add(this.label21);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label24);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.label25);
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.label22);
            this.panel2.Location = new System.Drawing.Point(2, 250);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(737, 145);
            this.panel2.TabIndex = 128;
            // 
            // mpStorePlaceNew
            // 
            this.mpStorePlaceNew.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpStorePlaceNew.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpStorePlaceNew.FocusAfterSelectEntity = true;
            this.mpStorePlaceNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpStorePlaceNew.Location = new System.Drawing.Point(201, 21);
            this.mpStorePlaceNew.Name = "mpStorePlaceNew";
            this.mpStorePlaceNew.PluginMnemocode = "STORE_PLACE_NEW";
            this.mpStorePlaceNew.SelectNextControlAfterSelectEntity = false;
            this.mpStorePlaceNew.Size = new System.Drawing.Size(247, 20);
            this.mpStorePlaceNew.TabIndex = 3;
            this.mpStorePlaceNew.TabStop = false;
            this.mpStorePlaceNew.UseEnterToOpenPlugin = true;
            this.mpStorePlaceNew.UseSpaceToOpenPlugin = true;
            // 
            // mpStorePlace
            // 
            this.mpStorePlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpStorePlace.Location = new System.Drawing.Point(201, 21);
            this.mpStorePlace.Name = "mpStorePlace";
            this.mpStorePlace.ReadOnly = true;
            this.mpStorePlace.Size = new System.Drawing.Size(247, 20);
            this.mpStorePlace.TabIndex = 130;
            this.mpStorePlace.TabStop = false;
            // 
            // neRetSum
            // 
            this.neRetSum.BackColor = System.Drawing.SystemColors.Control;
            this.neRetSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetSum.DecimalPlaces = 2;
            this.neRetSum.DecimalSeparator = ',';
            this.neRetSum.Enabled = false;
            this.neRetSum.Location = new System.Drawing.Point(393, 109);
            this.neRetSum.MaxLength = 18;
            this.neRetSum.Name = "neRetSum";
            this.neRetSum.Positive = true;
            this.neRetSum.Size = new System.Drawing.Size(103, 20);
            this.neRetSum.TabIndex = 129;
            this.neRetSum.TabStop = false;
            this.neRetSum.Text = "0,00";
            this.neRetSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetSum.ThousandSeparator = ' ';
            this.neRetSum.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neSupSumVat
            // 
            this.neSupSumVat.BackColor = System.Drawing.SystemColors.Control;
            this.neSupSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupSumVat.DecimalPlaces = 2;
            this.neSupSumVat.DecimalSeparator = ',';
            this.neSupSumVat.Enabled = false;
            this.neSupSumVat.Location = new System.Drawing.Point(260, 109);
            this.neSupSumVat.MaxLength = 18;
            this.neSupSumVat.Name = "neSupSumVat";
            this.neSupSumVat.Positive = true;
            this.neSupSumVat.Size = new System.Drawing.Size(100, 20);
            this.neSupSumVat.TabIndex = 127;
            this.neSupSumVat.TabStop = false;
            this.neSupSumVat.Text = "0,00";
            this.neSupSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupSumVat.ThousandSeparator = ' ';
            this.neSupSumVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupSumVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neSupVatSum
            // 
            this.neSupVatSum.BackColor = System.Drawing.SystemColors.Control;
            this.neSupVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupVatSum.DecimalPlaces = 2;
            this.neSupVatSum.DecimalSeparator = ',';
            this.neSupVatSum.Enabled = false;
            this.neSupVatSum.Location = new System.Drawing.Point(158, 109);
            this.neSupVatSum.MaxLength = 18;
            this.neSupVatSum.Name = "neSupVatSum";
            this.neSupVatSum.Positive = true;
            this.neSupVatSum.Size = new System.Drawing.Size(66, 20);
            this.neSupVatSum.TabIndex = 125;
            this.neSupVatSum.TabStop = false;
            this.neSupVatSum.Text = "0,00";
            this.neSupVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupVatSum.ThousandSeparator = ' ';
            this.neSupVatSum.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupVatSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neSupSum
            // 
            this.neSupSum.BackColor = System.Drawing.SystemColors.Control;
            this.neSupSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupSum.DecimalPlaces = 2;
            this.neSupSum.DecimalSeparator = ',';
            this.neSupSum.Enabled = false;
            this.neSupSum.Location = new System.Drawing.Point(7, 109);
            this.neSupSum.MaxLength = 18;
            this.neSupSum.Name = "neSupSum";
            this.neSupSum.Positive = true;
            this.neSupSum.Size = new System.Drawing.Size(106, 20);
            this.neSupSum.TabIndex = 123;
            this.neSupSum.TabStop = false;
            this.neSupSum.Text = "0,00";
            this.neSupSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupSum.ThousandSeparator = ' ';
            this.neSupSum.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neVAT
            // 
            this.neVAT.BackColor = System.Drawing.SystemColors.Control;
            this.neVAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neVAT.DecimalPlaces = 2;
            this.neVAT.DecimalSeparator = ',';
            this.neVAT.Enabled = false;
            this.neVAT.Location = new System.Drawing.Point(636, 22);
            this.neVAT.MaxLength = 18;
            this.neVAT.Name = "neVAT";
            this.neVAT.Positive = true;
            this.neVAT.Size = new System.Drawing.Size(84, 20);
            this.neVAT.TabIndex = 121;
            this.neVAT.TabStop = false;
            this.neVAT.Text = "0,00";
            this.neVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neVAT.ThousandSeparator = ' ';
            this.neVAT.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neVAT.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neSupplierPriceVat
            // 
            this.neSupplierPriceVat.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierPriceVat.DecimalPlaces = 2;
            this.neSupplierPriceVat.DecimalSeparator = ',';
            this.neSupplierPriceVat.Location = new System.Drawing.Point(192, 69);
            this.neSupplierPriceVat.MaxLength = 18;
            this.neSupplierPriceVat.Name = "neSupplierPriceVat";
            this.neSupplierPriceVat.Positive = true;
            this.neSupplierPriceVat.Size = new System.Drawing.Size(94, 20);
            this.neSupplierPriceVat.TabIndex = 6;
            this.neSupplierPriceVat.Text = "0,00";
            this.neSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierPriceVat.ThousandSeparator = ' ';
            this.neSupplierPriceVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierPriceVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierPriceVat.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierPriceVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierVatSum
            // 
            this.neSupplierVatSum.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierVatSum.DecimalPlaces = 2;
            this.neSupplierVatSum.DecimalSeparator = ',';
            this.neSupplierVatSum.Location = new System.Drawing.Point(308, 69);
            this.neSupplierVatSum.MaxLength = 18;
            this.neSupplierVatSum.Name = "neSupplierVatSum";
            this.neSupplierVatSum.Positive = true;
            this.neSupplierVatSum.Size = new System.Drawing.Size(84, 20);
            this.neSupplierVatSum.TabIndex = 7;
            this.neSupplierVatSum.Text = "0,00";
            this.neSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierVatSum.ThousandSeparator = ' ';
            this.neSupplierVatSum.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierVatSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierVatSum.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierVatSum.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierSumVat
            // 
            this.neSupplierSumVat.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierSumVat.DecimalPlaces = 2;
            this.neSupplierSumVat.DecimalSeparator = ',';
            this.neSupplierSumVat.Location = new System.Drawing.Point(418, 69);
            this.neSupplierSumVat.MaxLength = 18;
            this.neSupplierSumVat.Name = "neSupplierSumVat";
            this.neSupplierSumVat.Positive = true;
            this.neSupplierSumVat.Size = new System.Drawing.Size(78, 20);
            this.neSupplierSumVat.TabIndex = 8;
            this.neSupplierSumVat.Text = "0,00";
            this.neSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierSumVat.ThousandSeparator = ' ';
            this.neSupplierSumVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierSumVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierSumVat.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierSumVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierSumVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierVatPerUnit
            // 
            this.neSupplierVatPerUnit.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierVatPerUnit.DecimalPlaces = 2;
            this.neSupplierVatPerUnit.DecimalSeparator = ',';
            this.neSupplierVatPerUnit.Location = new System.Drawing.Point(109, 69);
            this.neSupplierVatPerUnit.MaxLength = 18;
            this.neSupplierVatPerUnit.Name = "neSupplierVatPerUnit";
            this.neSupplierVatPerUnit.Positive = true;
            this.neSupplierVatPerUnit.Size = new System.Drawing.Size(60, 20);
            this.neSupplierVatPerUnit.TabIndex = 5;
            this.neSupplierVatPerUnit.Text = "0,00";
            this.neSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierVatPerUnit.ThousandSeparator = ' ';
            this.neSupplierVatPerUnit.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierVatPerUnit.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierVatPerUnit.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierVatPerUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierVatPerUnit.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierAdprice
            // 
            this.neSupplierAdprice.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierAdprice.DecimalPlaces = 2;
            this.neSupplierAdprice.DecimalSeparator = ',';
            this.neSupplierAdprice.Location = new System.Drawing.Point(99, 22);
            this.neSupplierAdprice.MaxLength = 18;
            this.neSupplierAdprice.Name = "neSupplierAdprice";
            this.neSupplierAdprice.Positive = true;
            this.neSupplierAdprice.Size = new System.Drawing.Size(84, 20);
            this.neSupplierAdprice.TabIndex = 2;
            this.neSupplierAdprice.Text = "0,00";
            this.neSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierAdprice.ThousandSeparator = ' ';
            this.neSupplierAdprice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierAdprice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierAdprice.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierAdprice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierPrice
            // 
            this.neSupplierPrice.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierPrice.DecimalPlaces = 2;
            this.neSupplierPrice.DecimalSeparator = ',';
            this.neSupplierPrice.Location = new System.Drawing.Point(7, 69);
            this.neSupplierPrice.MaxLength = 18;
            this.neSupplierPrice.Name = "neSupplierPrice";
            this.neSupplierPrice.Positive = true;
            this.neSupplierPrice.Size = new System.Drawing.Size(66, 20);
            this.neSupplierPrice.TabIndex = 4;
            this.neSupplierPrice.TabStop = false;
            this.neSupplierPrice.Text = "0,00";
            this.neSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierPrice.ThousandSeparator = ' ';
            this.neSupplierPrice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neSupplierPrice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neSupplierPrice.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neProducerPrice
            // 
            this.neProducerPrice.BackColor = System.Drawing.SystemColors.Window;
            this.neProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neProducerPrice.DecimalPlaces = 2;
            this.neProducerPrice.DecimalSeparator = ',';
            this.neProducerPrice.Location = new System.Drawing.Point(7, 22);
            this.neProducerPrice.MaxLength = 18;
            this.neProducerPrice.Name = "neProducerPrice";
            this.neProducerPrice.Positive = true;
            this.neProducerPrice.Size = new System.Drawing.Size(84, 20);
            this.neProducerPrice.TabIndex = 1;
            this.neProducerPrice.Text = "0,00";
            this.neProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neProducerPrice.ThousandSeparator = ' ';
            this.neProducerPrice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neProducerPrice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neProducerPrice.Enter += new System.EventHandler(this.price_enter);
            this.neProducerPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neProducerPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neRetailAdprice
            // 
            this.neRetailAdprice.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailAdprice.DecimalPlaces = 2;
            this.neRetailAdprice.DecimalSeparator = ',';
            this.neRetailAdprice.Location = new System.Drawing.Point(520, 69);
            this.neRetailAdprice.MaxLength = 18;
            this.neRetailAdprice.Name = "neRetailAdprice";
            this.neRetailAdprice.Positive = true;
            this.neRetailAdprice.Size = new System.Drawing.Size(84, 20);
            this.neRetailAdprice.TabIndex = 9;
            this.neRetailAdprice.Text = "0,00";
            this.neRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailAdprice.ThousandSeparator = ' ';
            this.neRetailAdprice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetailAdprice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neRetailAdprice.Enter += new System.EventHandler(this.price_enter);
            this.neRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailAdprice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neRetailVatSum
            // 
            this.neRetailVatSum.BackColor = System.Drawing.SystemColors.Control;
            this.neRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailVatSum.DecimalPlaces = 2;
            this.neRetailVatSum.DecimalSeparator = ',';
            this.neRetailVatSum.Enabled = false;
            this.neRetailVatSum.Location = new System.Drawing.Point(520, 109);
            this.neRetailVatSum.MaxLength = 18;
            this.neRetailVatSum.Name = "neRetailVatSum";
            this.neRetailVatSum.Positive = true;
            this.neRetailVatSum.Size = new System.Drawing.Size(84, 20);
            this.neRetailVatSum.TabIndex = 81;
            this.neRetailVatSum.TabStop = false;
            this.neRetailVatSum.Text = "0,00";
            this.neRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailVatSum.ThousandSeparator = ' ';
            this.neRetailVatSum.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetailVatSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neFactAdprice
            // 
            this.neFactAdprice.BackColor = System.Drawing.SystemColors.Control;
            this.neFactAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neFactAdprice.DecimalPlaces = 2;
            this.neFactAdprice.DecimalSeparator = ',';
            this.neFactAdprice.Enabled = false;
            this.neFactAdprice.Location = new System.Drawing.Point(454, 22);
            this.neFactAdprice.MaxLength = 18;
            this.neFactAdprice.Name = "neFactAdprice";
            this.neFactAdprice.Positive = true;
            this.neFactAdprice.Size = new System.Drawing.Size(84, 20);
            this.neFactAdprice.TabIndex = 76;
            this.neFactAdprice.TabStop = false;
            this.neFactAdprice.Text = "0,00";
            this.neFactAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neFactAdprice.ThousandSeparator = ' ';
            this.neFactAdprice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neFactAdprice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neRetailVat
            // 
            this.neRetailVat.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailVat.DecimalPlaces = 2;
            this.neRetailVat.DecimalSeparator = ',';
            this.neRetailVat.Location = new System.Drawing.Point(546, 22);
            this.neRetailVat.MaxLength = 18;
            this.neRetailVat.Name = "neRetailVat";
            this.neRetailVat.Positive = true;
            this.neRetailVat.Size = new System.Drawing.Size(84, 20);
            this.neRetailVat.TabIndex = 3;
            this.neRetailVat.TabStop = false;
            this.neRetailVat.Text = "0,00";
            this.neRetailVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailVat.ThousandSeparator = ' ';
            this.neRetailVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetailVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neRetailVat.Enter += new System.EventHandler(this.price_enter);
            this.neRetailVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neRetailSumVat
            // 
            this.neRetailSumVat.BackColor = System.Drawing.SystemColors.Control;
            this.neRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailSumVat.DecimalPlaces = 2;
            this.neRetailSumVat.DecimalSeparator = ',';
            this.neRetailSumVat.Enabled = false;
            this.neRetailSumVat.Location = new System.Drawing.Point(623, 109);
            this.neRetailSumVat.MaxLength = 18;
            this.neRetailSumVat.Name = "neRetailSumVat";
            this.neRetailSumVat.Positive = true;
            this.neRetailSumVat.Size = new System.Drawing.Size(96, 20);
            this.neRetailSumVat.TabIndex = 83;
            this.neRetailSumVat.TabStop = false;
            this.neRetailSumVat.Text = "0,00";
            this.neRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailSumVat.ThousandSeparator = ' ';
            this.neRetailSumVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetailSumVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // neRetailPriceVat
            // 
            this.neRetailPriceVat.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailPriceVat.DecimalPlaces = 2;
            this.neRetailPriceVat.DecimalSeparator = ',';
            this.neRetailPriceVat.Location = new System.Drawing.Point(623, 69);
            this.neRetailPriceVat.MaxLength = 18;
            this.neRetailPriceVat.Name = "neRetailPriceVat";
            this.neRetailPriceVat.Positive = true;
            this.neRetailPriceVat.Size = new System.Drawing.Size(93, 20);
            this.neRetailPriceVat.TabIndex = 10;
            this.neRetailPriceVat.Text = "0,00";
            this.neRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailPriceVat.ThousandSeparator = ' ';
            this.neRetailPriceVat.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRetailPriceVat.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neRetailPriceVat.Enter += new System.EventHandler(this.price_enter);
            this.neRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailPriceVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Location = new System.Drawing.Point(198, 5);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(92, 13);
            this.ralraRexLabel8.TabIndex = 131;
            this.ralraRexLabel8.Text = "Место хранения:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(388, 92);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(109, 13);
            this.label37.TabIndex = 128;
            this.label37.Text = "Сумма розн.б/НДС:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(255, 92);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(106, 13);
            this.label36.TabIndex = 126;
            this.label36.Text = "Сумма пост с НДС:";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(153, 92);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(71, 13);
            this.label35.TabIndex = 124;
            this.label35.Text = "Сумма НДС:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(5, 92);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(108, 13);
            this.label34.TabIndex = 122;
            this.label34.Text = "Сумма пост.б/НДС:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(633, 5);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(87, 13);
            this.label33.TabIndex = 120;
            this.label33.Text = "Ставка НДС, %:";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(99, 5);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(91, 13);
            this.label21.TabIndex = 85;
            this.label21.Text = "Опт.надбавка,%:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(514, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 69;
            this.label2.Text = "Сумма НДС розн:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(620, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 70;
            this.label3.Text = "Цена розн с НДС";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(622, 92);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(110, 13);
            this.label15.TabIndex = 71;
            this.label15.Text = "Сумма розн. с НДС:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(451, 5);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(70, 13);
            this.label16.TabIndex = 72;
            this.label16.Text = "Факт.нац,%:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(190, 52);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(98, 13);
            this.label24.TabIndex = 88;
            this.label24.Text = "Цена пост.с НДС:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(548, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 74;
            this.label4.Text = "НДС розн:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(416, 52);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(80, 13);
            this.label26.TabIndex = 90;
            this.label26.Text = "Сумма с НДС:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(523, 52);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 13);
            this.label19.TabIndex = 78;
            this.label19.Text = "Наценка,%:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(306, 52);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(97, 13);
            this.label25.TabIndex = 89;
            this.label25.Text = "Сумма НДС пост:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 5);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 13);
            this.label20.TabIndex = 84;
            this.label20.Text = "Цена произ-ля:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(106, 52);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(63, 13);
            this.label23.TabIndex = 87;
            this.label23.Text = "НДС пост.:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(4, 53);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(62, 13);
            this.label22.TabIndex = 86;
            this.label22.Text = "Цена пост:";
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ralraRexLabel3.Location = new System.Drawing.Point(6, 217);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(51, 13);
            this.ralraRexLabel3.TabIndex = 117;
            this.ralraRexLabel3.Text = "Кол-во:";
            // 
            // labelScalingRatio
            // 
            this.labelScalingRatio.AutoSize = true;
            this.labelScalingRatio.Location = new System.Drawing.Point(310, 217);
            this.labelScalingRatio.Name = "labelScalingRatio";
            this.labelScalingRatio.Size = new System.Drawing.Size(52, 13);
            this.labelScalingRatio.TabIndex = 118;
            this.labelScalingRatio.Text = "Ед. изм.:";
            // 
            // groupEmpty
            // 
            this.groupEmpty.Location = new System.Drawing.Point(9, 193);
            this.groupEmpty.Name = "groupEmpty";
            this.groupEmpty.Size = new System.Drawing.Size(719, 7);
            this.groupEmpty.TabIndex = 119;
            this.groupEmpty.TabStop = false;
            // 
            // btRegCert
            // 
            this.btRegCert.Location = new System.Drawing.Point(143, 401);
            this.btRegCert.Name = "btRegCert";
            this.btRegCert.Size = new System.Drawing.Size(75, 23);
            this.btRegCert.TabIndex = 141;
            this.btRegCert.Text = "Рег.серт.";
            this.btRegCert.UseVisualStyleBackColor = true;
            this.btRegCert.Click += new System.EventHandler(this.btRegCert_Click);
            // 
            // btSeries
            // 
            this.btSeries.Location = new System.Drawing.Point(8, 401);
            this.btSeries.Name = "btSeries";
            this.btSeries.Size = new System.Drawing.Size(132, 23);
            this.btSeries.TabIndex = 140;
            this.btSeries.Text = "Серия и сертификаты";
            this.btSeries.UseVisualStyleBackColor = true;
            this.btSeries.Click += new System.EventHandler(this.btSeries_Click);
            // 
            // ucContractsSelector
            // 
            this.ucContractsSelector.BackColor = System.Drawing.SystemColors.Window;
            this.ucContractsSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucContractsSelector.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.ucContractsSelector.FocusAfterSelectEntity = true;
            this.ucContractsSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucContractsSelector.Location = new System.Drawing.Point(127, 114);
            this.ucContractsSelector.Name = "ucContractsSelector";
            this.ucContractsSelector.PluginMnemocode = "CONTRACTS";
            this.ucContractsSelector.SelectNextControlAfterSelectEntity = false;
            this.ucContractsSelector.Size = new System.Drawing.Size(357, 20);
            this.ucContractsSelector.TabIndex = 46;
            this.ucContractsSelector.UseEnterToOpenPlugin = true;
            this.ucContractsSelector.UseSpaceToOpenPlugin = true;
            this.ucContractsSelector.BeforePluginShow += new ralraRex.Contracts.Client.ContractsBeforePluginShowCancelEventHandler(this.ucContractsSelector_BeforePluginShow);
            this.ucContractsSelector.ValueChanged += new System.EventHandler(this.ucContractsSelector_ValueChanged);
            // 
            // tbGTD
            // 
            this.tbGTD.Location = new System.Drawing.Point(592, 212);
            this.tbGTD.Name = "tbGTD";
            this.tbGTD.Size = new System.Drawing.Size(132, 20);
            this.tbGTD.TabIndex = 143;
            this.tbGTD.Search += new ralraRex.MetaData.Client.Controls.CustomAutoComplete.SearchByKeyDelegate(this.OnSearchCert);
            // 
            // mpSupplier
            // 
            this.mpSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpSupplier.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpSupplier.FocusAfterSelectEntity = true;
            this.mpSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpSupplier.Location = new System.Drawing.Point(127, 89);
            this.mpSupplier.Name = "mpSupplier";
            this.mpSupplier.PluginMnemocode = "CONTRACTOR";
            this.mpSupplier.SelectNextControlAfterSelectEntity = false;
            this.mpSupplier.Size = new System.Drawing.Size(357, 20);
            this.mpSupplier.TabIndex = 142;
            this.mpSupplier.UseEnterToOpenPlugin = true;
            this.mpSupplier.UseSpaceToOpenPlugin = true;
            // 
            // mpScalingRatio
            // 
            this.mpScalingRatio.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpScalingRatio.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpScalingRatio.FocusAfterSelectEntity = true;
            this.mpScalingRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpScalingRatio.Location = new System.Drawing.Point(362, 212);
            this.mpScalingRatio.Name = "mpScalingRatio";
            this.mpScalingRatio.PluginMnemocode = "SCALING_RATIO";
            this.mpScalingRatio.SelectNextControlAfterSelectEntity = false;
            this.mpScalingRatio.Size = new System.Drawing.Size(187, 20);
            this.mpScalingRatio.TabIndex = 124;
            this.mpScalingRatio.UseEnterToOpenPlugin = true;
            this.mpScalingRatio.UseSpaceToOpenPlugin = true;
            this.mpScalingRatio.BeforePluginShow += new System.EventHandler<ralraRex.Dictionary.Client.ScalingRatio.ScalingRatioCancelEventArgs>(this.mpScalingRatio_BeforePluginShow);
            // 
            // neRegisterPrice
            // 
            this.neRegisterPrice.DecimalPlaces = 2;
            this.neRegisterPrice.DecimalSeparator = ',';
            this.neRegisterPrice.Location = new System.Drawing.Point(612, 117);
            this.neRegisterPrice.MaxLength = 18;
            this.neRegisterPrice.Name = "neRegisterPrice";
            this.neRegisterPrice.Positive = true;
            this.neRegisterPrice.Size = new System.Drawing.Size(114, 20);
            this.neRegisterPrice.TabIndex = 127;
            this.neRegisterPrice.Text = "0,00";
            this.neRegisterPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRegisterPrice.ThousandSeparator = ' ';
            this.neRegisterPrice.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neRegisterPrice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.neRegisterPrice.ValueChanged += new System.EventHandler(this.neRegisterPrice_ValueChanged);
            this.neRegisterPrice.Enter += new System.EventHandler(this.price_enter);
            this.neRegisterPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRegisterPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neQuantity
            // 
            this.neQuantity.BackColor = System.Drawing.SystemColors.Window;
            this.neQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neQuantity.DecimalPlaces = 0;
            this.neQuantity.DecimalSeparator = ',';
            this.neQuantity.Location = new System.Drawing.Point(58, 213);
            this.neQuantity.MaxLength = 18;
            this.neQuantity.Name = "neQuantity";
            this.neQuantity.Positive = true;
            this.neQuantity.Size = new System.Drawing.Size(70, 20);
            this.neQuantity.TabIndex = 116;
            this.neQuantity.Text = "1";
            this.neQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neQuantity.ThousandSeparator = ' ';
            this.neQuantity.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.neQuantity.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.neQuantity.Enter += new System.EventHandler(this.price_enter);
            this.neQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neQuantity.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // ActReturnFromBuyerItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 461);
            this.Controls.Add(this.mpSupplier);
            this.Controls.Add(this.btRegCert);
            this.Controls.Add(this.btSeries);
            this.Controls.Add(this.mpScalingRatio);
            this.Controls.Add(this.dtpIncomingBillDate);
            this.Controls.Add(this.dtpIncominglDate);
            this.Controls.Add(this.tbIncomingBillNumber);
            this.Controls.Add(this.tbIncomingNumber);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.neRegisterPrice);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.ralraRexLabel2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.neQuantity);
            this.Controls.Add(this.labelScalingRatio);
            this.Controls.Add(this.groupEmpty);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.ucContractsSelector);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.tbMaxReturnQty);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.lLot);
            this.Controls.Add(this.lGoods);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbGTD);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActReturnFromBuyerItemForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Строка акта возврата от покупателя";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label lGoods;
        private System.Windows.Forms.Label lLot;
        private System.Windows.Forms.Label label18;
        private ralraRex.Contracts.Client.ucContract ucContractsSelector;
        private System.Windows.Forms.Label label17;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox tbMaxReturnQty;
        private System.Windows.Forms.Label label14;
        private ralraRex.Dictionary.Client.ScalingRatio.ucScalingRatioSelect mpScalingRatio;
        private ralraRex.Controls.NewControls.ralraRexDateTimePicker dtpIncomingBillDate;
        private ralraRex.Controls.NewControls.ralraRexDateTimePicker dtpIncominglDate;
        private System.Windows.Forms.TextBox tbIncomingBillNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbIncomingNumber;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        /// <summary>
        /// The register-price box and the price boxes are public fields, unlike most other controls
        /// on the form.
        /// </summary>
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRegisterPrice;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.GroupBox groupBox5;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label37;
        /// <summary>
        /// This box and the three after it show supplier and retail totals that are set only by
        /// Price2Control and are never read back.
        /// </summary>
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetSum;
        private System.Windows.Forms.Label label36;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupSumVat;
        private System.Windows.Forms.Label label35;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupVatSum;
        private System.Windows.Forms.Label label34;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupSum;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neVAT;
        private System.Windows.Forms.Label label33;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierPriceVat;
        private System.Windows.Forms.Label label21;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierVatSum;
        private System.Windows.Forms.Label label2;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierSumVat;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierVatPerUnit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierAdprice;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neSupplierPrice;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neProducerPrice;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label4;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetailAdprice;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label25;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetailVatSum;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neFactAdprice;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetailVat;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetailSumVat;
        public ralraRex.CommonEx.Controls.ralraRexNumericBox neRetailPriceVat;
        private System.Windows.Forms.Label label22;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
        /// <summary>
        /// Its decimal format is replaced in Init according to IS_WEIGHT. It is disabled when the
        /// document has a trust letter.
        /// </summary>
        private ralraRex.CommonEx.Controls.ralraRexNumericBox neQuantity;
        private ralraRex.Controls.NewControls.ralraRexLabel labelScalingRatio;
        private System.Windows.Forms.GroupBox groupEmpty;
        private System.Windows.Forms.Button btRegCert;
        private System.Windows.Forms.Button btSeries;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpSupplier;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel8;
        private ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView mpStorePlace;
        private ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox tbGTD;
        private System.Windows.Forms.Label labelStatusBar;
        /// <summary>
        /// Shown and editable instead of mpStorePlace when the store-place module is not licensed.
        /// Its Guid feeds ID_STORE_PLACE.
        /// </summary>
        private ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect mpStorePlaceNew;
    }
}
