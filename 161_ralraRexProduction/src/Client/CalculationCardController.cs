/*
 * Drives the editing of a calculation card from a grid. It loads the card through a business-logic
 * object and attaches per-item field validation only when the card has no exclusion date. It also
 * saves, deletes and restores cards and runs whole-card checks. Load must run before editing so
 * that the item validation handler is wired up. Delete and Restore go through the base class's
 * locking helper and then refresh the grid. Both whole-card checks gather header errors and item
 * summary warnings into separate argument sets and let a shared utility decide the outcome.
 */
namespace ralraRex.Production.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using CommonEx.Base.Validation;
    using CommonEx.Base.ObjectController;

    using MetaData.Client;
    using MetaData.Core;

    using BusinessObjects;
    using Server;

    using Dictionary.Client.Goods.Validation;

    using ralraRex.Production.Client.Validation;

    class CalculationCardController: BaseObjectController
    {
        #region Private Fields

        /// <summary>
        /// One business-logic instance is created per controller, and every load, save, delete,
        /// restore and item lookup goes through it.
        /// </summary>
        private readonly CALCULATION_CARD_BL _bl;

        public CalculationCardController(IGridController gridController)
            : base(gridController)
        {
            _bl = new CALCULATION_CARD_BL();
        }

        #endregion

        #region Object Controller

        public override BaseForm EditForm
        {
            get { return new CalculationCardForm(); }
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
            // Locking, switched on by Lockable above, is keyed by this literal code rather than by
            // a card-specific one.
            get { return "GOODS"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            CALCULATION_CARD ho = (CALCULATION_CARD)editObject;
            // A card counts as modifiable only while its exclusion date is still
            // DateTime.MinValue, so any real date stops Load from attaching the item validation
            // handler.
            return ho.DateExcluded == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // In ADD mode, or when there is no row, the id is Guid.Empty. Any other mode then
            // fails here: for example, EDIT with a null row, or with a row whose Guid is empty,
            // throws ArgumentException.
            Guid guid = dataRowItem == null || editMode == EEditMode.ADD ? Guid.Empty : dataRowItem.Guid;
            if (guid == Guid.Empty && editMode != EEditMode.ADD)
                throw new ArgumentException("dataRowItem");

            // The second argument is true only in READ_ONLY mode.
            CALCULATION_CARD calcidcard = _bl.Load(guid, editMode == EEditMode.READ_ONLY);

            // Только для разрешенных к изменению объектов
            if (CanModifyObject(calcidcard))
            {
                // Обработчик события валидации
                calcidcard.ValidateItem = OnValidateItem;
            }

            return calcidcard;
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            CALCULATION_CARD o = (CALCULATION_CARD)sender;
            CALCULATION_CARD_ITEM item = (CALCULATION_CARD_ITEM)e.Item;

            // Only the ERROR level adds checks. WARNING adds nothing, and any other level throws.
            switch (e.Level)
            {
                case ValidationLevel.ERROR:
                    if (e.FieldName == "Quantity")
                    {
                        // A Quantity edit gets two checks: the item's own quantity rule, and a
                        // weight rule that receives the quantity and the weight flag separately.
                        e.AddError(new InvalidQuantityValidationError(item));
                        e.AddError(new InvalidWeightQuantityValidationError(item.Quantity, item.IsWeight));
                    }
                    if (e.FieldName == "ScalingRatio")
                    {
                        e.AddError(new InvalidScalingRatioValidationError(item));
                    }
                    break;
                case ValidationLevel.WARNING:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((CALCULATION_CARD)item);
        }

        #endregion

        public void Delete(DataRowItem item)
        {
            // The operation runs inside the base locking helper first, and the grid is refreshed
            // afterwards so that the row reflects the new state.
            this.LockableObjectOperation(this._bl.Delete, item);
            RefreshGrid(item);
        }
        public void Restore(DataRowItem item)
        {
            this.LockableObjectOperation(this._bl.Restore, item);
            RefreshGrid(item);
        }

        /// <summary>
        /// Загрузка позиции калькуляционной карты по товару
        /// </summary>
        /// <param name="idGoods">Ид товара</param>
        /// <returns>Обьект CALCULATION_CARD_ITEM</returns> 
        public CALCULATION_CARD_ITEM LoadItem(long idGoods)
        {
            return _bl.LoadItem(idGoods);
        }

        public bool ValidateObject(IBusinessObject obj)
        {
            CALCULATION_CARD _obj = (CALCULATION_CARD)obj;
            // Header errors collect in e and item summary warnings in e2. Passing both to the
            // utility lets its combined result decide whether the caller may continue.
            ValidationArgs e = new ValidationArgs(_obj);
            e.AddError(new InvalidNameValidationError(_obj));
            e.AddError(new InvalidProducerValidationError(_obj));
            e.AddError(new InvalidTaxTypeValidationError(_obj));
            e.AddError(new InvalidItemsCountValidationError(_obj));
            e.AddError(new InvalidBestBeforeDaysValidationError(_obj));
            e.AddError(new InvalidTariffValidationError(_obj));
            e.AddError(new InvalidExitQtyValidationError(_obj));

            ValidationArgs e2 = new ValidationArgs(_obj);
            // Items are cast to IList so the summary-warning helper can walk them.
            ValidationUtils.GetValidationItemSummaryWarnings(e2, (IList) _obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { e, e2 });
        }


        /// <summary>
        /// Runs the same header checks and item summary warnings as ValidateObject, reaching the
        /// card by casting the given object through IBusinessObject.
        /// </summary>
        public bool ValidateItem(PRODUCTION obj)
        {
            IBusinessObject _obj = obj;
            CALCULATION_CARD _card = (CALCULATION_CARD)_obj;

            ValidationArgs e = new ValidationArgs(_card);
            e.AddError(new InvalidNameValidationError(_card));
            e.AddError(new InvalidProducerValidationError(_card));
            e.AddError(new InvalidTaxTypeValidationError(_card));
            e.AddError(new InvalidItemsCountValidationError(_card));
            e.AddError(new InvalidBestBeforeDaysValidationError(_card));
            e.AddError(new InvalidTariffValidationError(_card));
            e.AddError(new InvalidExitQtyValidationError(_card));
            

            ValidationArgs e2 = new ValidationArgs(_card);

            PRODUCTION o = (PRODUCTION)_obj;

            ValidationUtils.GetValidationItemSummaryWarnings(e2, (IList)_card.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { e, e2 });
        }

    }
}
