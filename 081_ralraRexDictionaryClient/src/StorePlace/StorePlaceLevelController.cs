/*
 * Connects a grid of store place levels to their business logic: it loads, saves, validates,
 * deletes and restores levels. The grid controller goes to the base class and is also kept to read
 * the quick filter of the hosting plugin form. Load turns the grid row and edit mode into an id
 * for the business layer. Delete and Restore go through the base class's lockable operation and
 * then refresh the grid row.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.StorePlace.Validation;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace
{
    using MetaData.Core;

    internal class StorePlaceLevelController : BaseObjectController
    {
        private readonly StorePlaceLevelBl _bl;
        private readonly IGridController _gridController;

        public StorePlaceLevelController(IGridController gridController)
            : base(gridController)
        {
            _gridController = gridController;
            _bl = new StorePlaceLevelBl();
        }
        public override BaseForm EditForm
        {
            get { return new StorePlaceLevelForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode => "STORE_PLACE_LEVEL";

        /// <summary>
        /// A level can be edited only while its deletion date is still DateTime.MinValue.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var storePlace = (StorePlaceLevel)editObject;
            return storePlace.DateDeleted == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Add always gets id 0, whatever row is selected. A missing row in any other mode also
            // gives 0, which returns null below. For example, Edit on row Id 7 loads 7, and Copy
            // on row 7 loads 7 with the copy flag set.
            var id = dataRowItem == null || editMode == EEditMode.Add ? 0 : dataRowItem.Id;

            if (id == 0 && editMode != EEditMode.Add)
                return null;

            var storePlaceLevel = _bl.Load(id, editMode == EEditMode.Copy);

            string filterTextBoxValue;
            // Only a new level takes a non-empty quick-filter name as its initial name.
            if (editMode == EEditMode.Add && TryGetFilterValue(out filterTextBoxValue))
            {
                storePlaceLevel.Name = filterTextBoxValue;
            }
            return storePlaceLevel;
        }

        /// <summary>
        /// Returns false when the grid or its plugin form is gone, when the filter component is not
        /// on the form, or when its name is empty.
        /// </summary>
        private bool TryGetFilterValue(out string value)
        {
            value = null;
            if (ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(_gridController))
                return false;
            var pluginFormView = (PluginFormView)_gridController.PluginForm;
            var storePlaceLevelFilterComponent =
                (StorePlaceLevelFilterComponent)pluginFormView.FindControl(typeof(StorePlaceLevelFilterComponent));
            if (storePlaceLevelFilterComponent == null) return false;
            value = storePlaceLevelFilterComponent.StorePlaceLevelName;
            return !string.IsNullOrEmpty(value);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((StorePlaceLevel)item);
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            var storePlaceLevel = (StorePlaceLevel)editObject;
            var args = new ValidationArgs(storePlaceLevel);
            // The name check is always added as an error, and the helper below decides whether
            // validation passes.
            args.AddError(new InvalidStorePlaceLevelNameValidationError(storePlaceLevel));

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }

        public void Delete(DataRowItem dataRowItem)
        {
            // The delete runs as a delegate inside the base lock handling, and the row is
            // refreshed afterwards to show its new state.
            LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }

        public void Restore(DataRowItem dataRowItem)
        {
            LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }
    }
}
