/*
 * Exposes the retail recipe settings as one editable, lockable object in the metadata framework.
 * Loading runs a stored procedure and takes the loader's single result. Saving serializes the
 * object to XML and passes it to another stored procedure. ValidateObject checks that URL, client
 * id, login and password are filled.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.RecipeAPI.Server.Settings.Validation;

namespace ralraRex.RecipeAPI.Server.Settings
{
	public class RetailRecipeSettingsObjectController : BaseObjectController
	{
		#region Конструкторы

		public RetailRecipeSettingsObjectController()
			: base(null)
		{
		}

		#endregion

		#region Свойства

		public override BaseForm EditForm
		{
			get
			{
				return new RetailRecipeSettingsForm();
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
				// Lock resource name used while editing, since Lockable returns true.
				return "RetailServiceSettings";
			}
		}

		#endregion

		#region Методы


		public override bool CanModifyObject(IBusinessObject editObject)
		{
			return true;
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
            // The row and edit mode are ignored; every request reloads the settings through the
            // parameterless Load below.
            return this.Load();
		}

        public RetailRecipeSettings Load()
        {
            GenericCollectionDataLoader<RetailRecipeSettings> loader = (GenericCollectionDataLoader<RetailRecipeSettings>)CustomDataService.ExecStoredProc("retail_recipe_settings_load").AsCustomDataServiceReader<GenericCollectionDataLoader<RetailRecipeSettings>>();
            return loader.Single;
        }

		public override void Save(IBusinessObject item)
		{
			RetailRecipeSettings retailRecipeSettings = (RetailRecipeSettings)item;
			// The whole object goes to the procedure in one NText parameter, holding the inner XML
			// of its serialized form.
			CustomDataService.ExecStoredProc("retail_recipe_settings_save",			
									CustomDataService.CreateNullableSqlParameter("@xmldata", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)).AsNonQuery();
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
			RetailRecipeSettings retailRecipeSettings = (RetailRecipeSettings)editObject;

			var validationArgs = new CommonEx.Base.Validation.ValidationArgs(retailRecipeSettings);

			// Each warning sets a message only when its field is null or empty, so all four are
			// always added. The shared utility then decides the outcome from whichever carry
			// messages.
			validationArgs.AddError(new InvalidUrlValidationWarning(retailRecipeSettings));
            validationArgs.AddError(new InvalidClientIdValidationWarning(retailRecipeSettings));
            validationArgs.AddError(new InvalidLoginValidationWarning(retailRecipeSettings));
			validationArgs.AddError(new InvalidPasswordValidationWarning(retailRecipeSettings));

			return CommonEx.Base.Validation.ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
		}

		#endregion
	}
}
