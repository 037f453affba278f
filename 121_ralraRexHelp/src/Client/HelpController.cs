/*
 * Client-side controller that connects the edit form and grid actions to HelpBl for help records.
 * It supplies the edit form, enables locking under "HELP", loads records by grid row and mode,
 * saves, deletes and restores them, and sends mail only after validation.
 */
using System;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

using ralraRex.Help.Client.Validation;
using ralraRex.Help.Server;


namespace ralraRex.Help.Client
{
	public class HelpController:BaseObjectController
	{
	    private readonly HelpBl _bl;

		/// <summary>
		/// A controller made this way has no grid controller.
		/// </summary>
		public HelpController() : this(null)
		{
		}
		
		public HelpController(IGridController gridController):base(gridController)
		{
			_bl = new HelpBl();
		}

		public override BaseForm EditForm
		{
			get
			{
				return new HelpEditForm();
			}
		}

		public override bool CanNavigate
		{
			get
			{
				return true;
			}
		}

		public override bool Lockable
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
				return "HELP";
			}
		}

		public long DefaultContractorId()
		{
			// A missing default from the business layer becomes 0.
			return _bl.DefaultContractorId() ?? 0;
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// Insert always loads Guid.Empty. In Edit mode with a null row, rowGuid is Empty and
			// Load returns null instead of asking the business layer. Copy passes true to
			// HelpBl.Load.
			Guid rowGuid = dataRowItem == null || editMode == EEditMode.Insert ? Guid.Empty : dataRowItem.Guid;
		    if (rowGuid == Guid.Empty && editMode != EEditMode.Insert)
                return null;
			var result = _bl.Load(rowGuid, editMode == EEditMode.Copy);
			return result;
		}

		public override void Save(IBusinessObject item)
		{
            _bl.Save((BusinessObjects.Help)item);
		}

        public ralraRex.Help.BusinessObjects.HelpError SendMail(IBusinessObject item)
        {
            // Mail is only sent when validation reports no errors.
            if (!Validate(item))
                return ralraRex.Help.BusinessObjects.HelpError.UNKNOWN;
            return _bl.SendMail((BusinessObjects.Help)item);
        }

		public override bool CanModifyObject(IBusinessObject item)
		{
			BusinessObjects.Help prp = (BusinessObjects.Help)item;
			// A record can be changed only while DATE_DELETED is still DateTime.MinValue.
			return prp.DATE_DELETED == DateTime.MinValue;
		}

		public bool Validate(IBusinessObject item)
		{
			var h = (BusinessObjects.Help)item;
			var validationArgs = new ValidationArgs(item);
			// All eight checks are added before any decision is made; ValidationUtils then decides
			// from the whole set whether to go on.
			validationArgs.AddError(new InvalidDateValidationError(h));
			validationArgs.AddError(new InvalidAddressValidationError(h));
			validationArgs.AddError(new InvalidContractorValidationError(h));
			validationArgs.AddError(new InvalidMailValidationError(h));
			validationArgs.AddError(new InvalidNameValidationError(h));
			validationArgs.AddError(new InvalidNumberValidationError(h));
			validationArgs.AddError(new InvalidPhoneValidationError(h));
			validationArgs.AddError(new InvalidShiftValidationError(h));
			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
		}

		public void Delete(DataRowItem dataRowItem)
		{
			// The business operation runs through the base class's lock handling for this row, and
			// the grid row is refreshed afterwards.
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
