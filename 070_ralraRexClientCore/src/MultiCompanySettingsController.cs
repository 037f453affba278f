/*
 * Connects the settings to the edit framework. The form opens without navigation and takes a lock
 * under MULTI_COMPANY_SETTINGS. Load ignores the row and edit mode and always fetches the one
 * settings record. Save passes the edited object on for storage.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core
{
	public class MultiCompanySettingsController : BaseObjectController
	{
		private readonly MultiCompanySettingsBl _bl;

		public override BaseForm EditForm => new MultiCompanyForm();

		public override bool CanNavigate => false;

		public override bool Lockable => true;

		public override string LockResourceCode => "MULTI_COMPANY_SETTINGS";

		public MultiCompanySettingsController() : base(null)
		{
			_bl = new MultiCompanySettingsBl();
		}

		public override bool CanModifyObject(IBusinessObject editObject)
		{
			return true;
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			return _bl.Load();
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
            return true;
		}

		public override void Save(IBusinessObject item)
		{
			// Any object that is not a MultiCompanySettings throws InvalidCastException here.
			_bl.Save((MultiCompanySettings) item);
		}

		public string GetPasswordHash(string text)
		{
			return String.Empty;
		}
	}
}
