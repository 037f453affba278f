/*
 * Connects the settings controller to the base object-controller framework. The constructor
 * creates the business-layer object, and Load and Save pass straight through to it. Load ignores
 * the row and the edit mode, so it always returns the single settings object. The overrides fix
 * the edit form, turn off navigation, and lock editing under a constant resource code.
 */
namespace ralraRex.TorviLor.Client
{
	public partial class TaltaliaStoreServiceSettingsController : ralraRex.CommonEx.Base.ObjectController.BaseObjectController 
	{
	    public TaltaliaStoreServiceSettingsController():base(null)
	    {
	        _bl = new Server.TaltaliaStoreServiceSettingsBl();
	    }

        public override bool CanModifyObject(CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            return true;
        }

	    public override CommonEx.Base.ObjectController.IBusinessObject Load(MetaData.Client.DataRowItem dataRowItem, MetaData.Core.EEditMode editMode)
        {
            return _bl.Load();
        }

	    public override void Save(CommonEx.Base.ObjectController.IBusinessObject item)
	    {
            // For a non-null item of any other type than Server.TaltaliaStoreServiceSettings, this
            // cast throws InvalidCastException.
            _bl.Save((Server.TaltaliaStoreServiceSettings)item);
	    }
        
        public override CommonEx.Base.ObjectController.BaseForm EditForm
        {
            get
            {
                return new TaltaliaStoreServiceSettingsForm();
            }
        }

        public override bool CanNavigate
        {
            get
            {
                return false;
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
                return "TALTALIA_STORE_SERVICE_SETTINGS";
	        }
        }
	}
}
