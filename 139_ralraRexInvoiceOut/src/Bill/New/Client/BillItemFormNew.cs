/*
 * A modal dialog for editing one bill line. Init clones the given item, fills the controls from
 * the clone and sets which fields can be edited. Editing quantity, retail markup or retail price
 * copies those values into the clone, runs the environment's CalculateItemHandler and redisplays
 * every price and sum. OK raises ValidatingItem, adds back an already counted quantity if there is
 * one, and closes with DialogResult.OK so the caller can read Item. Init must run before the form
 * is shown, because every handler reads _item and _environment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Server;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
namespace ralraRex.InvoiceOut.Bill.New.Client
{
    public partial class BillItemFormNew : Form
    {
        GOODS_BL2 billBl = new GOODS_BL2();

        public BillItemFormNew()
        {
            InitializeComponent();
        }

        #region Reference to client
        /// <summary>
        /// _item is the working copy that the dialog edits; _originalItem keeps the reference that
        /// was passed to Init.
        /// </summary>
        private BILL_ITEM _item;
        private bool _canModify;
        private ralraRex.MetaData.Core.EEditMode _itemEditMode;
        private BillItemEnvironment _environment;

        private BILL_ITEM _originalItem;
        private bool _alreadyCounted;

        public BILL_ITEM Item
        {
            get
            {
                return _item;
            }
        }
        public ralraRex.MetaData.Core.EEditMode ItemEditMode
        {
            get
            {
                return _itemEditMode;
            }
        }
        public BILL_ITEM OriginalItem
        {
            get
            {
                return _originalItem;
            }
        }
        public bool AlreadyCounted
        {
            get
            {
                return _alreadyCounted;
            }
        }

        public void Init(BILL_ITEM item, BILL_ITEM newItem, bool canModify, ralraRex.MetaData.Core.EEditMode itemEditMode, BillItemEnvironment environment)
        {
            _originalItem = item;
            _canModify = canModify;
            _itemEditMode = itemEditMode;
            _environment = environment;

            // Edits go to the object returned by Clone, so OriginalItem keeps the reference the
            // caller supplied.
            _item = (BILL_ITEM)item.Clone();

            // In Edit mode with a newItem, the form shows only the incoming quantity and label26
            // shows the earlier one. For example, with an original of 5 and a new item of 3, the
            // form shows 3, and Save turns it into 8 before recalculating.
            if (newItem != null && itemEditMode == ralraRex.MetaData.Core.EEditMode.Edit)
            {
                _alreadyCounted = true;
                _item.QUANTITY = newItem.QUANTITY;
                environment.CalculateItemHandler.Invoke(_item, environment.PriceSource, false, true);

                label26.Text = string.Format("Уже добавлено {0}", _originalItem.QUANTITY);
                label26.Visible = true;
            }
            else
            {
                label26.Visible = false;
            }

            // Weight items get the Weight input settings and all other items get N0.
            nbQty.Behavior.Settings = item.IS_WEIGHT ? CommonEx.Controls.NumericBehaviorSettings.Weight : CommonEx.Controls.NumericBehaviorSettings.N0;

            Object2Control();
            SetControlsState();
        }

        private void Object2Control()
        {
            lGoods.Text = string.Format("{0}\r\n({1})", _item.GOODS, _item.PRODUCER);
            chkImportant.Checked = _item.IMPORTANT;
            nbRegisterPrice.Value = _item.REGISTER_PRICE;
            tbSeries.Text = _item.SERIES;
            tbBestBefore.Text = _item.BEST_BEFORE == DateTime.MinValue ? string.Empty : string.Format("{00:dd.MM.yyyy}", _item.BEST_BEFORE);
            tbSupplier.Text = _item.SUPPLIER;
            tbScaling.Text = _item.SCALING_RATIO;

            nbRemain.Value = _item.REMAIN;
            nbSupplierVat.Value = _item.VAT;

            //Договоры

            var contract = _environment.ContractsGoods;
            // This is true only when a contract exists and has a positive quantity or price.
            // Otherwise the contract group is removed from the form.
            bool ifContractNotHaveData = contract != null && (contract.QUANTITY > 0 || contract.PRICE > 0);
            // The height is read before removal so that the form can shrink by exactly the group's
            // height afterwards.
            int gbCHeight = gbContract.Height;
            if (!ifContractNotHaveData)
            {
                this.Controls.Remove(gbContract);
            }
            else
            {
                // Quantity and price are filled separately, each only when it is positive. The
                // remainder is quantity minus delivered, so 100 and 30 give 70.
                if (contract.QUANTITY > 0)
                {
                    nbContractQty.Value = contract.QUANTITY;
                    nbContractMove.Value = contract.QUANTITY_MOVE;
                    nbContractRemain.Value = contract.QUANTITY - contract.QUANTITY_MOVE;
                }
                if (contract.PRICE > 0)
                {
                    nbContractPrice.Value = contract.PRICE;
                }
            }

            if (!ifContractNotHaveData)
            {
                this.Height = this.Height - gbCHeight;
            }

            // A zero or negative markup is not copied here. Price2Control then puts the item's
            // RETAIL_ADPRICE into nbRealRetailAdprice only.
            if (_item.RETAIL_ADPRICE > 0)
            {
                nbRetailAdprice.Value = _item.RETAIL_ADPRICE;
            }

            Price2Control();
        }

        /// <summary>
        /// Called after every recalculation so that the read-only prices and the six sums match the
        /// recalculated item.
        /// </summary>
        private void Price2Control()
        {
            nbQty.Value = _item.QUANTITY;

            nbProducerPrice.Value = _item.PRODUCER_PRICE;
            nbSupplierAdprice.Value = _item.SUPPLIER_ADPRICE;
            nbSupplierPrice.Value = _item.SUPPLIER_PRICE;
            nbSupplierVatPerUnit.Value = _item.SUPPLIER_VAT_PER_UNIT;
            nbSupplierPriceVat.Value = _item.SUPPLIER_PRICE_VAT;
            nbRealRetailAdprice.Value = _item.RETAIL_ADPRICE;
            nbRetailPriceVat.Value = _item.PRICE_SAL;

            nbSupplierSum.Value = _item.SUPPLIER_SUM;
            nbSupplierVatSum.Value = _item.SUPPLIER_VAT_SUM;
            nbSupplierSumVat.Value = _item.SUPPLIER_SUM_VAT;
            nbRetailSum.Value = _item.RETAIL_SUM;
            nbRetailVatSum.Value = _item.RETAIL_VAT_SUM;
            nbRetailSumVat.Value = _item.RETAIL_SUM_VAT;
        }

        /// <summary>
        /// Only the three editable values go back to the item; every other field comes from the
        /// handler.
        /// </summary>
        private void Control2Price()
        {
            _item.QUANTITY = nbQty.Value;
            _item.RETAIL_ADPRICE = nbRetailAdprice.Value;
            _item.PRICE_SAL = nbRetailPriceVat.Value;
        }

        private void SetControlsState()
        {
            // The retail price box is editable only with modify rights and pricing rights. The
            // markup box also needs a non-empty ID_LOT_GLOBAL.
            bool canEditPricingEntries = BillItemEnvironment.CanEditPricingEntries(_environment.PriceSource, _environment.ContractsGoods);

            nbQty.ReadOnly = !_canModify;
            nbQty.TabStop = _canModify;

            // Оптовая наценка доступна для редактирования только при наличии прав на работу с данными учета
            nbRetailAdprice.ReadOnly = !(_canModify && canEditPricingEntries && _item.ID_LOT_GLOBAL != Guid.Empty);
            // TabStop uses the same condition as ReadOnly above, written in negated form.
            nbRetailAdprice.TabStop = _canModify && !(!canEditPricingEntries || _item.ID_LOT_GLOBAL == Guid.Empty);

            nbRetailPriceVat.ReadOnly = !(_canModify && canEditPricingEntries);
            nbRetailPriceVat.TabStop = _canModify && canEditPricingEntries;

            bOK.Enabled = _canModify;
        }

        private void Control2Object()
        {
        }

        private bool Save()
        {
            Control2Object();

            CancelEventArgs ea = new CancelEventArgs();
            OnValidatingItem(ea);

            // A cancelled validation keeps the item unchanged, and the form stays open.
            if (!ea.Cancel && _alreadyCounted)
            {
                _item.QUANTITY += _originalItem.QUANTITY;
                _environment.CalculateItemHandler.Invoke(_item, _environment.PriceSource, false, true);
            }

            return !ea.Cancel;
        }

        public event CancelEventHandler ValidatingItem;
        private void OnValidatingItem(CancelEventArgs e)
        {
            // Without modify rights, no validation subscriber is called and e stays uncancelled.
            if (!_canModify)
                return;

            if (ValidatingItem != null)
                ValidatingItem(this, e);
        }


        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (!Save())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region price events

        /// <summary>
        /// old holds the value a price box had on Enter, so price_Validated can skip the
        /// recalculation when nothing changed.
        /// </summary>
        private decimal old;

        private void price_Validated(object sender, EventArgs e)
        {

            if (((CommonEx.Controls.ralraRexNumericBox)sender).Value == old)
                return;

            // keep is true when a positive markup exists or the markup itself was edited.
            // forcePrice is true only for the retail price box. Both flags go to the handler.
            bool keep = nbRetailAdprice.Value > 0 || sender == nbRetailAdprice;
            bool forcePrice = sender == nbRetailPriceVat;

            Control2Price();
            _environment.CalculateItemHandler.Invoke(_item, _environment.PriceSource, keep, forcePrice);
            Price2Control();
        }

        private void price_enter(object sender, EventArgs e)
        {
            old = ((CommonEx.Controls.ralraRexNumericBox)sender).Value;
        }

        private void numericBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // When a key press was handled, old is replaced. Unless the box then holds exactly
            // -999, the next Validated recalculates.
            if (e.Handled)
                old = -999;
        }
        #endregion
    }
}
