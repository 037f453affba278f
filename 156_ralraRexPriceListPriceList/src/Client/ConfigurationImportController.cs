namespace ralraRex.PriceList.PriceList.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.PriceList.PriceList.BusinessObjects;
    using ralraRex.PriceList.PriceList.Server;

    /// <summary>
    /// Controller for the order import settings: load and save through CONFIGURATION_IMPORT_BL and
    /// the server checks the settings form asks for.
    /// </summary>
    public class ConfigurationImportController : BaseObjectController
    {
        private readonly CONFIGURATION_IMPORT_BL bl = new CONFIGURATION_IMPORT_BL();

        public ConfigurationImportController(IGridController controller) : base(controller)
        {
        }

        public override BaseForm EditForm
        {
            get { return new ConfigurationImportForm(); }
        }

        /// <summary>
        /// Whether the form may change the setting is decided by ValidateEditConfiguration.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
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
            get { return "CONFIGURATION_IMPORT"; }
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A new setting starts empty; otherwise the row's id is loaded.
            if (editMode == EEditMode.emNew)
                return new CONFIGURATION_IMPORT();
            return bl.Load(dataRowItem.Id, string.Empty, editMode);
        }

        public override void Save(IBusinessObject item)
        {
            bl.Save((CONFIGURATION_IMPORT)item);
        }

        /// <summary>
        /// True when the server already holds an EPRIKA setting (USP_VALIDATE_SAVE_ORDER).
        /// </summary>
        public bool ValidateSave()
        {
            return bl.ValidateSaveConfiguration();
        }

        /// <summary>
        /// True when the setting may be edited: a new one always, a saved one while the server
        /// reports no orders imported by it.
        /// </summary>
        public bool ValidateEditConfiguration(CONFIGURATION_IMPORT obj)
        {
            return obj.ID_CONFIGURATION_IMPORT == 0 || bl.ValidateEditConfiguration(obj.ID_CONFIGURATION_IMPORT);
        }
    }
}
