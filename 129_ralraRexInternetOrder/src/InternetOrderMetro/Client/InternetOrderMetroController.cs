/*
 * Client controller for metro entries in the BaseObjectController framework: it supplies the edit
 * form, the lock resource code and the load, save, delete and restore steps, delegated to one
 * InternetOrderMetroBl instance. Grid actions create it with their grid controller, then call
 * EditDialog, ObjectEditDialog, Delete or Restore. Load derives the Guid and copy flag from the
 * edit mode, and Delete and Restore run through the base lockable wrapper before refreshing the
 * grid row.
 */
using System;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects;
using ralraRex.InternetOrder.InternetOrderMetro.Client.Validation;
using ralraRex.InternetOrder.InternetOrderMetro.Server;


namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroController : BaseObjectController
    {
        private readonly InternetOrderMetroBl _bl;

        /// <summary>
        /// Passes a null grid controller to the base constructor.
        /// </summary>
        public InternetOrderMetroController()
            : this(null)
        {}

        public InternetOrderMetroController(IGridController gridController)
            : base(gridController)
        {
            _bl = new InternetOrderMetroBl();
        }

        public override BaseForm EditForm
        {
            // A new form instance is created on each access.
            get { return new InternetOrderMetroEditForm(); }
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
            get
            {
                return "INTERNET_ORDER_METRO";
            }
        }

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// Insert or a missing row gives Guid.Empty; Edit and Copy use the row's Guid. E.g.
			// Copy on a row with Guid g loads g with isCopy true, while Insert loads Guid.Empty
			// with isCopy false.
			var guid = dataRowItem == null || editMode == EEditMode.Insert ? 
				Guid.Empty :
				dataRowItem.Guid;
			// An empty Guid is acceptable only for Insert; Edit or Copy without a row, or with an
			// empty row Guid, returns null without calling the server.
			if (guid == Guid.Empty && editMode != EEditMode.Insert)
			{
				return null;
			}

			return _bl.Load(guid, editMode == EEditMode.Copy);
		}

        public override void Save(IBusinessObject item)
        {
        	_bl.Save((InternetOrderMetro.BusinessObjects.InternetOrderMetro)item);
        }

		public override bool CanModifyObject(IBusinessObject item)
		{
			var checkItem = (InternetOrderMetro.BusinessObjects.InternetOrderMetro)item;

			// Only records whose DATE_DELETED is still DateTime.MinValue may be modified, so
			// deleted entries open as not modifiable.
			return checkItem.DATE_DELETED == DateTime.MinValue;
		}

		public bool Validate(IBusinessObject item)
        {
            var iobj = (InternetOrderMetro.BusinessObjects.InternetOrderMetro)item;

			var validationItem = new ValidationArgs(item);
            validationItem.AddError(new InvalidNameValidationError(iobj));
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationItem);
        }

        public void Delete(DataRowItem dataRowItem)
        {
            // The Bl method runs through the base lockable wrapper, then the grid row is refreshed
            // so actions and row style re-read it.
            base.LockableObjectOperation(_bl.Delete, dataRowItem);
            RefreshGrid(dataRowItem);
        }
        public void Restore(DataRowItem dataRowItem)
        {
            base.LockableObjectOperation(_bl.Restore, dataRowItem);
            RefreshGrid(dataRowItem);
        }
	}
}
