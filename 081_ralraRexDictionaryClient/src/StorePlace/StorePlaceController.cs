/*
 * Drives the store-place edit dialog for a grid: it loads and saves STORE_PLACE objects through
 * Store_Place_BL, runs delete and restore under the STORE_PLACE resource lock, and validates both
 * the place and its goods rows. Load records the edit mode that Save later uses to choose the log
 * entry, so Save is meant to follow Load on the same instance. Goods-row validation reaches
 * ValidateItem because Load assigns it to the loaded object.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.StorePlace.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public class StorePlaceController : BaseObjectController
    {
        private readonly Store_Place_BL _bl;
        private EEditMode _editMode;

        public StorePlaceController(IGridController gridController)
            : base(gridController)
        {
            LicenseChecker.IsModuleLicensed(MetaData.LicensedModules.EPLUSK);
            _bl = new Store_Place_BL();
        }

        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        public override BaseForm EditForm
        {
            get { return new StorePlace_Form(); }
        }

        public override string LockResourceCode
        {
            get { return "STORE_PLACE"; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            _editMode = editMode;
            // Insert mode or a missing row yields Guid.Empty; for example modeEdit with a null row
            // gives Guid.Empty and returns null, while modeInsert passes Guid.Empty on to the BL.
            var id = editMode == EEditMode.modeInsert || dataRowItem == null ? Guid.Empty : dataRowItem.Guid;
            if (id == Guid.Empty && editMode != EEditMode.modeInsert)
            {
                return null;
            }
            var item = _bl.Load(id, editMode == EEditMode.modeCopy);
            // Goods validation is hooked only for places not marked deleted, so a deleted place's
            // goods rows get no row errors.
            if (CanModifyObject(item))
            {
                item.ValidateItem = ValidateItem;                
            }
            return item;
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((STORE_PLACE)item);
            STORE_PLACE storePlae = item as STORE_PLACE;
            // Copy mode writes no log entry; only insert and edit are logged, with the place name.
            if (_editMode == EEditMode.modeInsert)
            {
                UserLogger.Write("AddStorePlace", "Добавлено новое место хранения " + storePlae.NAME);
            }
            else if (_editMode == EEditMode.modeEdit)
            {
                UserLogger.Write("EditStorePlace", "Изменено место хранения " + storePlae.NAME);
            }
        }

        public override bool CanModifyObject(IBusinessObject item)
        {
            STORE_PLACE storePlace = ((STORE_PLACE)item);
            return (storePlace.DATE_DELETED == DateTime.MinValue);
        }

        public void Delete(DataRowItem item)
        {
            // The BL call runs through the base lock handling, then the grid is refreshed for the
            // same row.
            LockableObjectOperation(_bl.Delete, item);
            RefreshGrid(item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_bl.Restore, item);
            RefreshGrid(item);
        }

        public List<StorePlaceGoods> GetGoods(Guid idStorePlace, List<DataRowItem> goods)
        {
            return _bl.LoadGoods(idStorePlace, goods);
        }

        private static void ValidateItem(object sender, ValidationArgs e)
        {
            StorePlaceGoods item = e.Item as StorePlaceGoods;
            switch (e.Level)
            {
                // Warnings add nothing; at error level every goods row gets the goods-count check.
                case ValidationLevel.Warning:                    
                    break;
                case ValidationLevel.Error:
                    e.AddError(new InvalidStorePlaceGoodsCountValidationError(item));
                    break;
            }
        }

        public bool Validate(IBusinessObject item)
        {
            STORE_PLACE storePlace = (STORE_PLACE)item;
            ValidationArgs e = new ValidationArgs(storePlace);
            // All three checks are added before the decision; the existence check receives this
            // controller, whose IsUniqueStorePlace wraps the BL uniqueness query.
            e.AddError(new InvalidNameValidationError(storePlace));
            e.AddError(new InvalidStorePlaceLayoutValidationError(storePlace));
            e.AddError(new StorePlaceAlreadyExistsValidationError(this, storePlace));

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(e);
        }

        public bool IsUniqueStorePlace(STORE_PLACE storePlace)
        {
            return _bl.IsUniqueStorePlace(storePlace);
        }        
    }
}
