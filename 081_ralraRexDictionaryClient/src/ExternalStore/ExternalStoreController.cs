/*
 * Controller that edits the whole list of external stores as one object, with navigation and
 * locking turned off. Load builds the settings object, attaches the store-type check to it and
 * fills it from the load procedure. ValidateObject collects the errors of every store before Save
 * sends the settings as XML in a single call. The static ExternalStoreLock stands apart from this
 * cycle and needs no controller instance.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.ExternalStore
{
    /// <summary>
    /// Список внешних складов (ExternalStoreSettings): загрузка процедурой
    /// EXTERNAL_STORE_SETTINGS_LOAD (ID, NAME, STORE_TYPE), правка в ExternalStoreSettingsForm,
    /// проверка (у каждого склада задан тип) и сохранение процедурой EXTERNAL_STORE_SETTINGS_SAVE
    /// (XML складов). Также блокировка документа внешним складом (EXTERNAL_STORE_LOCK_DOCUMENT),
    /// которую вызывает проведение перемещения.
    /// </summary>
    public class ExternalStoreController : BaseObjectController
    {
        public ExternalStoreController(IGridController gridController)
            : base(gridController)
        {
        }

        /// <summary>
        /// Блокирует документ внешним складом (та же процедура, что у действия
        /// ExternalStoreLockDocument).
        /// </summary>
        public static void ExternalStoreLock(Guid idDocumentGlobal)
        {
            var paramDocGuid = CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, idDocumentGlobal);
            // The document's global id goes in as @ID_GLOBAL, and the procedure's result is not
            // read.
            CustomDataService.ExecStoredProc("EXTERNAL_STORE_LOCK_DOCUMENT", paramDocGuid).AsNonQuery();
        }

        public override BaseForm EditForm
        {
            // Each read of this property creates a new form instance.
            get { return new ExternalStoreSettingsForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "EXTERNAL_STORE_SETTINGS"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            var settings = new ExternalStoreSettings();
            // The handler is attached only to this settings instance, so a settings object built
            // any other way does not get the store-type check.
            settings.ValidateItem += OnValidateStore;
            settings.Stores.AddRange(CustomDataService.ExecStoredProc("EXTERNAL_STORE_SETTINGS_LOAD")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<ExternalStore>>().Collection);
            return settings;
        }

        public override void Save(IBusinessObject item)
        {
            // The whole settings object, with all its stores, is serialized and sent in one call
            // as @XML_DATA; stores are never saved one by one.
            CustomDataService.ExecStoredProc("EXTERNAL_STORE_SETTINGS_SAVE",
                CustomDataService.CreateSqlParameter("@XML_DATA", SqlDbType.NText, item.ToXml().InnerXml)).AsNonQuery();
        }

        /// <summary>
        /// Все склады списка проверены: ошибки показываются, и сохранение не идёт.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // The errors of all stores go into one ValidationArgs, so the user sees every store
            // without a type at once rather than only the first.
            var args = new ValidationArgs(editObject);
            foreach (ExternalStore store in ((ExternalStoreSettings)editObject).Stores)
                args.ErorrsList.AddRange(store.Validator.Validate(null).ErorrsList);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }

        private static void OnValidateStore(object sender, ValidationArgs e)
        {
            var store = e.Item as ExternalStore;
            // A null FieldName, meaning a check not tied to one field, or StoreTypeDescription
            // triggers the check. A non-ExternalStore item or any other field adds nothing. For
            // example, an Unknown-type store checked for FieldName "Name" passes here.
            if (store != null && store.StoreType == (byte)ExternalStoreType.Unknown
                && (e.FieldName == null || e.FieldName == "StoreTypeDescription"))
                e.AddError(new StoreTypeNotSetError(store));
        }

        private class StoreTypeNotSetError : BaseValidationError
        {
            public StoreTypeNotSetError(ExternalStore store)
            {
                _message = string.Format("Не задан тип склада \"{0}\".", store.Name);
            }
        }
    }
}
