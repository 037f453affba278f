/*
 * Edits a single recipe-settings record kept in the database. Load reads it through a stored
 * procedure into a LgotaRecipeServiceSettings object, and Save serializes that object to XML and
 * passes it to a save procedure. Editing is lockable under a fixed resource code and navigation is
 * off. ValidateObject runs URL and client-id checks and lets warnings through while stopping on
 * errors.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Client.Core.LgotaRecipeSettings.Validation;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.LgotaRecipeSettings
{
    class LgotaRecipeSettingsObjectController : BaseObjectController
    {
        public LgotaRecipeSettingsObjectController()
            : base( null )
        {
        }

        public override BaseForm EditForm
        {
            get
            {
                // Each read of this property builds a new form instance rather than reusing one.
                return new LgotaRecipeSettingsForm();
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
                return "LgotaServiceSettings";
            }
        }

        /// <summary>
        /// Any object may be modified, because editObject is never inspected.
        /// </summary>
        public override bool CanModifyObject( IBusinessObject editObject )
        {
            return true;
        }

        public override IBusinessObject Load( DataRowItem dataRowItem, EEditMode editMode )
        {
            // The dataRowItem and editMode arguments are ignored, so the same settings record
            // loads whatever is passed in.
            return CustomDataService.ExecStoredProc( "lgota_recipe_settings_load" ).AsCustomDataServiceReader<GenericCollectionDataLoader<LgotaRecipeServiceSettings>>().Single;
        }

        public override void Save( IBusinessObject item )
        {
            LgotaRecipeServiceSettings lgotaRecipeSettings = (LgotaRecipeServiceSettings)item;

            // The cast throws InvalidCastException for any other business object type. The whole
            // object is then sent as one NText string, the InnerXml of its serialized form, under
            // @xmldata.
            CustomDataService.ExecStoredProc( "lgota_recipe_settings_save", CustomDataService.CreateNullableSqlParameter( "@xmldata", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml( lgotaRecipeSettings ).InnerXml ) ).AsNonQuery();

            //  Если отключили бронирование, то обработать его сразу
            if( !lgotaRecipeSettings.RecipeReserve )
            {
                CustomDataService.ExecStoredProc( "lgota_recipe_unreserve_expired", CustomDataService.CreateNullableSqlParameter( "@all", System.Data.SqlDbType.Bit, true ) ).AsNonQuery();
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // The same cast applies here, so a non-settings object fails before any check runs.
            var client = (LgotaRecipeServiceSettings)editObject;
            var args = new ValidationArgs(client);
            args.AddError(new InvalidUrlValidationWarning(client));
            args.AddError(new InvalidClientIdValidationWarning(client));
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }
    }
}
