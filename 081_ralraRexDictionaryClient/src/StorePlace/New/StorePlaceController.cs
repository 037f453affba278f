/*
 * Drives editing of the store-place dictionary on top of BaseObjectController. It supplies the
 * edit form, lock resource code and navigation flags, and forwards loading, saving, deleting and
 * restoring to StorePlaceBl. Load fetches a store place and, only when it is still modifiable,
 * subscribes handlers that add per-item warnings to its goods and lots. ValidateObject gathers
 * name errors plus goods and lot warnings, and lets ValidationUtils decide whether saving may go
 * on. Delete and Restore run the database call inside the base class's lockable operation for the
 * row, then refresh that grid row.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.StorePlace.New.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    /// <summary>
    /// КОНТРОЛЛЕР СПРАВОЧНИКА "МЕСТА ХРАНЕНИЯ ТОВАРОВ" новый
    /// </summary>
    internal class StorePlaceController : BaseObjectController
    {
        private readonly StorePlaceBl _bl;

        /// <summary>
        /// Construction fails outright when the Evrezo module is licensed, so this controller can
        /// only be created under other licenses.
        /// </summary>
        public StorePlaceController(IGridController gridController)
            : base(gridController)
        {
            //в этом справочнике в качестве идентификатора используогтся Guid
            if( LicenseChecker.TryModuleLicensed(LicensedModules.Evrezo) )
            { throw new Exception("Для лицензии Альфа-Сети нужно использовать другой контроллер"); }

            _bl = new StorePlaceBl();
        }

        public override BaseForm EditForm
        {
            get
            {
                return new StorePlaceForm();
            }
        }

        public override Boolean CanNavigate
        {
            get
            {
                return true;
            }
        }

        public override Boolean Lockable
        {
            get
            {
                return true;
            }
        }

        public override string LockResourceCode
        {
            get
            {
                // Together with Lockable returning true, this code names the lock resource for
                // store places.
                return "STORE_PLACE";
            }
        }

        public override bool CanModifyObject( IBusinessObject editObject )
        {
            var item = (StorePlace)editObject;
            // DateTime.MinValue serves as the not-deleted value, so a store place with any
            // DateDeleted set counts as unmodifiable.
            return item.DateDeleted == DateTime.MinValue;
        }

        /// <summary>
        /// Load an object of the editing. Receives the information from the server and places in the object.
        /// </summary>
        /// <param name="dataRowItem"></param>
        /// <param name="editMode"></param>
        /// <returns></returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // New mode always starts from Guid.Empty, even when a row is selected; Edit and Copy
            // take the row's Guid.
            Guid id = dataRowItem == null || editMode == EEditMode.New ? Guid.Empty : dataRowItem.Guid;

            //если это не добавление, и ид запрошенного документа не определено, то сообщим об ошибке.
            if (id == Guid.Empty && editMode != EEditMode.New)
            {
                // Raised for Edit or Copy when no row is given or the row's Guid is empty.
                throw new Exception("Не найден идентификатор объекта для редактирования");
            }

            // Copy mode loads the chosen store place with the copy flag set; for example, Copy on
            // row X calls Load(X, true).
            StorePlace result = _bl.Load(id, editMode == EEditMode.Copy);

            // Deleted store places get no validation handlers, so their goods and lots produce no
            // already-belongs warnings.
            if (CanModifyObject(result))
            {
                result.ValidateGoods += OnValidateGoods;
                result.ValidateLots += OnValidateLots;
            }

            return result;
        }

        public List<StorePlaceGoods> LoadGoods(List<DataRowItem> items)
        {
            return _bl.LoadGoods(items);
        }

        public List<StorePlaceLot> LoadLots(List<DataRowItem> items)
        {
            return _bl.LoadLots(items);
        }

        public List<KizItem> LoadKizItems(Guid storePlaceId, Guid lotId)
        {
            return _bl.LoadKizItems(storePlaceId, lotId);
        }

        private void OnValidateLots(object sender, ValidationArgs e)
        {
            var storePlace = (StorePlace)sender;
            var item = (StorePlaceLot)e.Item;
            // Warning level adds the check that the lot already belongs to another store place;
            // Error level adds nothing, and any other level throws.
            switch (e.Level)
            {
                case ValidationLevel.Warning:
                    e.AddError(new LotAlreadyBelongsToOtherStorePlaceValidationWarning(storePlace, item));
                    break;
                case ValidationLevel.Error:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnValidateGoods(object sender, ValidationArgs e)
        {
            var storePlace = (StorePlace)sender;
            var item = (StorePlaceGoods)e.Item;
            // Same split as OnValidateLots, using the goods-level warning instead.
            switch (e.Level)
            {
                case ValidationLevel.Warning:
                    e.AddError(new GoodsAlreadyBelongsToOtherStorePlaceValidationWarning(storePlace, item));
                    break;
                case ValidationLevel.Error:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Сохранение и проверка места хранения

        public override void Save(IBusinessObject item)
        {
            _bl.Save((StorePlace)item);
        }

        public bool ValidateObject( IBusinessObject item )
        {
            StorePlace sp = (StorePlace)item;

            // Name validity and uniqueness are checked against the store place itself.
            var baseArgs = new ValidationArgs(sp);
            baseArgs.AddError(new InvalidStorePlaceNameValidationError(sp));
            baseArgs.AddError(new StorePlaceNameUniqueCheckValidationError(sp));

            //Товары и партии.
            var goodsArgs = new ValidationArgs(sp);
            var lotArgs = new ValidationArgs(sp);
            // Goods and lots each gather their items' summary warnings in separate args, so all
            // three groups are judged together below.
            ValidationUtils.GetValidationItemSummaryWarnings(goodsArgs, sp.Goods);
            ValidationUtils.GetValidationItemSummaryWarnings(lotArgs, sp.Lots);

            //returns true if during the Validation were not errors, provided that were accepted warnings            
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { baseArgs, goodsArgs, lotArgs });
        }

        #endregion

        public void Delete( DataRowItem item )
        {
            // The row's Guid serves as the store-place id; RefreshGrid runs after the locked
            // operation returns.
            base.LockableObjectOperation(i =>
            {
                _bl.Delete(i.Guid);
            }, item);
            RefreshGrid(item);
        }

        public void Restore( DataRowItem item )
        {
            base.LockableObjectOperation(i =>
            {
                _bl.Restore(i.Guid);
            }, item);
            RefreshGrid(item);
        }
    }
}
