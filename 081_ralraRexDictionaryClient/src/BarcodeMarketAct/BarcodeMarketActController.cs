/*
 * Controller that connects the market act grid actions to the edit form, the data layer and
 * validation. Load fetches the act and attaches item validation. ValidateObject runs the act-level
 * checks and the item summary warnings, and while it runs it sets a flag that item warnings
 * receive. Ending an act goes through the base class's lockable operation and then refreshes the
 * grid. Duplicate barcode detection is exposed as static helpers.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    class BarcodeMarketActController : BaseObjectController
    {
        /// <summary>
        /// True only while ValidateObject runs, and reset in its finally block. OnValidateItem
        /// passes it to the no-goods warning.
        /// </summary>
        bool _validating;
        public BarcodeMarketActController(ralraRex.MetaData.Core.IGridController gridController)
            : base(gridController)
        {
            _bl = new BarcodeMarketActBl();
            _validating = false;
        }

        readonly BarcodeMarketActBl _bl;
        #region BaseObjectController Members

        public override ralraRex.CommonEx.Base.ObjectController.BaseForm EditForm
        {
            // A new form instance is created on every access.
            get { return new BarcodeMarketActEditForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "PBARCODE_MARKET_ACT"; }
        }

        public override bool CanModifyObject(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A missing row maps to id 0. For example, Add passes null, which gives id 0 in Add
            // mode, and the act is loaded. Edit with id 0 returns null instead.
            int id = (int)(dataRowItem == null ? 0 : dataRowItem.Id);
            if (id == 0 && editMode == EEditMode.Edit)
                return null;

            MarketAct item = _bl.Load(id, editMode == EEditMode.Copy);

            // Every loaded act gets this callback, so its item checks are routed through
            // OnValidateItem.
            item.ValidateItem = new ValidationHandler(OnValidateItem);

            return item;
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            MarketAct item = (MarketAct)sender;
            // e.Item is assumed to be a MarketActItem, and the cast throws otherwise.
            MarketActItem marketActItem = (MarketActItem)e.Item;

            if (!CanModifyObject(item))
                return;

            // At Save level, the named field picks the check: BarCode adds an empty-barcode error
            // and Goods adds a no-goods warning. At Field level, the item is always checked for a
            // duplicate within the act.
            switch (e.Level)
            {
                case ValidationLevel.Save:
                    {
                        if (e.FieldName == "BarCode")
                            e.AddError(new Validation.MarketActItemEmptyBarcodeValidationError(marketActItem));

                        if (e.FieldName == "Goods")
                            e.AddError(new Validation.MarketActItemNoGoodsValidationWarning(marketActItem, _validating));
                    }
                    break;
                case ValidationLevel.Field:
                    {
                        e.AddError(new Validation.MarketActItemAlreadyExistsValidationError(item, marketActItem)); 
                    }
                    break;
                default:
                    break;
            }
        }

        public static bool IsDuplicateItem(MarketActItem sourceItem, MarketActItem newItem)
        {
            string sourceCode = sourceItem.BarCode ?? string.Empty;
            string newCode = newItem.BarCode ?? string.Empty;
            
            // Two items whose barcodes match are duplicates, with null treated as empty, so two
            // items with null barcodes match. The comparison is ordinal and case-sensitive, and an
            // item is never compared with itself.
            return sourceItem!=newItem && sourceCode.Equals(newCode);
        }

        public static bool IsDuplicate(MarketAct act, MarketActItem item, out MarketActItem dup)
        {
            // dup receives the first other item in the act with the same barcode, or null.
            dup = act.Items.Find((MarketActItem actItem) => { return IsDuplicateItem(actItem, item); });
            return dup != null;
        }
      
        public override void Save(IBusinessObject item)
        {
            _bl.Save((MarketAct)item);
        }

        public void EndMarketAct(DataRowItem item)
        {
            // The grid is refreshed after the locked operation returns.
            LockableObjectOperation(new LockableObjectOperationDelegate(_bl.End), item);
            RefreshGrid(item);
        }

        #endregion

        public List<MarketActItem> LoadItems(string[] codes)
        {
            return _bl.LoadItems(codes);
        }

        public void ImportMarketAct()
        {
            
        }

        public bool ValidateObject(IBusinessObject item)
        {
            MarketAct act = (MarketAct)item;

            _validating = true;

            try
            {
                // args1 collects the act-level checks (name, start date, period, items and an
                // existing act), and args2 collects the item summary warnings.
                ValidationArgs args1 = new ValidationArgs(act);
                args1.AddError(new Validation.InvalidMarketActNameValidationError(act));
                args1.AddError(new Validation.InvalidMarketActDateFromValidationError(act));
                args1.AddError(new Validation.InvalidMarketActPeriodValidationError(act));
                args1.AddError(new Validation.InvalidMarketActItemsValidationError(act));
                args1.AddError(new Validation.MarketActExistsValidationError(act));

                ValidationArgs args2 = new ValidationArgs(act);
                ValidationUtils.GetValidationItemSummaryWarnings(args2, act.Items);

                return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args1, args2);
            }
            finally
            {
                // Reset in finally so that an exception during validation cannot leave item checks
                // flagged as a full run.
                _validating = false;
            }
        }
    }
}
