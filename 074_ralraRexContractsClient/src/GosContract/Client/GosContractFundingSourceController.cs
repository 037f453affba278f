/*
 * Drives editing of a single funding-source record for a grid. Each grid action class creates one
 * of these controllers, and it loads, saves, validates, deletes and restores records through its
 * own GosContractFundingSourceBl instance. Records are lockable under the
 * GOS_CONTRACT_FUNDING_SOURCE resource code. Delete and restore run through the base class's
 * lockable operation before the grid row is refreshed. A record whose DateDeleted is set is
 * refused by CanModifyObject.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Server;
using ralraRex.Contracts.Client.GosContract.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    internal class GosContractFundingSourceController : BaseObjectController
    {
        private readonly GosContractFundingSourceBl _bl;
        private readonly IGridController _gridController;

        public GosContractFundingSourceController(IGridController gridController)
            : base(gridController)
        {
            _bl = new GosContractFundingSourceBl();
            _gridController = gridController;
        }

        #region BaseObjectController Members

        public override BaseForm EditForm { get { return new GosContractFundingSourceForm(); } }

        public override bool CanNavigate { get { return true; } }

        #endregion

        #region LockManagerController Members

        public override bool Lockable { get { return true; } }

        public override string LockResourceCode { get { return "GOS_CONTRACT_FUNDING_SOURCE"; } }

        #endregion

        #region BaseObjectController Members

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var item = (GosContractFundingSource) editObject;
            // Only records whose DateDeleted is still DateTime.MinValue, meaning never deleted,
            // may be modified.
            return item.DateDeleted == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert always uses id 0. For example, Copy on row id 7 loads record 7 with the copy
            // flag set to true, while Update with a null row or id 0 returns null on the next
            // line.
            int id = (dataRowItem != null && editMode != EEditMode.Insert) ? (int) dataRowItem.Id : 0;
            if (editMode == EEditMode.Update && id == 0)
                return null;
            var loadedItem = _bl.Load(id, editMode == EEditMode.Copy);
            if (editMode == EEditMode.Insert)
            {
                // A new record's name is pre-filled from the grid's filter panel, but only when
                // that panel exists and its name is not empty.
                var filterName = GetFilterComponentFilterName();
                if (!string.IsNullOrEmpty(filterName))
                    loadedItem.Name = filterName;
            }
            return loadedItem;
        }

        private string GetFilterComponentFilterName()
        {
            // No pre-filled name is given when the grid or its plugin form is null or already
            // disposed.
            if (ralraRex.MetaData.Client.GridController.IsNullOrPluginFormDisposed(_gridController))
                return null;
            var dictionaryFilter = ((PluginFormView)_gridController.PluginForm).FindControl(typeof(GosContractFundingSourceFilter));
            if (dictionaryFilter == null)
                return null;
            var filterDirectory = ((GosContractFundingSourceFilter)dictionaryFilter).Filter;
            return filterDirectory.Name;
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((GosContractFundingSource) item);
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            var object2validate = (GosContractFundingSource) editObject;
            var validationArgs = new ValidationArgs(object2validate);
            validationArgs.AddError(new AbsentFundingSourceNameValidationError(object2validate));
            // The result depends only on the single absent-name check added above.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
        }

        #endregion

        public void Delete(DataRowItem dataRowItem)
        {
            LockableObjectOperation(_bl.Delete, dataRowItem);
            // The grid is refreshed after the locked delete so the row shows its changed state.
            RefreshGrid(dataRowItem);
        }

        public void Restore(DataRowItem dataRowItem)
        {
            LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }
    }
}
