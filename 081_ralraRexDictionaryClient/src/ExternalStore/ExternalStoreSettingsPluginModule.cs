/*
 * Plug-in pieces for external store settings and for locking documents. The settings module opens
 * ExternalStoreController's edit dialog in Edit mode with no row. The grid action calls
 * EXTERNAL_STORE_LOCK_DOCUMENT for a row's global id, then reloads the grid and reselects that
 * row. ExternalStoreSettings holds a validatable list of ExternalStore items under the STORE XML
 * element and relays each item's validation to its ValidateItem handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Server;
using System.IO;
using System.ComponentModel;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client.ExternalStore
{
    public class ExternalStoreSettingsPluginModule : IPluginModule
    {
        public void Execute()
        {
            var gridController = new ExternalStoreController(null);
            gridController.EditDialog(null, EEditMode.Edit);
        }
    }

    public class ExternalStoreLockDocument : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var rowGuid = gridController.RowGuid(row);
            var paramDocGuid = CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, rowGuid);

            // The casts that follow require the controller to be a GridController; the row is
            // reselected after the refresh so the user stays on the locked document.
            CustomDataService.ExecStoredProc("EXTERNAL_STORE_LOCK_DOCUMENT", paramDocGuid).AsNonQuery();

            ((GridController)gridController).RefreshData();
            ((GridController)gridController).SelectRow(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A row counts as saved when either STATE or DOCUMENT_STATE holds SAVE.
            var isSaved = Utils.GetString(row, "STATE") == "SAVE" ||
                Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";

            var isLocked = Utils.GetBool(row, "EXTERNAL_STORE_LOCK");
            var externalStore = Utils.GetString(row, "EXTERNAL_STORE");
            var canLockMovement = CanLockMovement(row);

            // A saved row can be locked when EXTERNAL_STORE is not null or the row is a movement
            // between different stores, and only while it is not already locked. Example: SAVE, no
            // external store, FROM A to B, unlocked gives true; FROM A to A gives false.
            if (isSaved)
            {
                if (externalStore != null || canLockMovement)
                {
                    return !isLocked;
                }
            }

            return false;
        }

        private bool CanLockMovement(DataRow row)
        {
            var externalStoreFrom = Utils.GetString(row, "EXTERNAL_STORE_FROM");
            var externalStoreTo = Utils.GetString(row, "EXTERNAL_STORE_TO");

            // A null source never qualifies; a set source with a null target counts as a different
            // store.
            return externalStoreFrom != null && externalStoreFrom != externalStoreTo;
        }
    }

    /// <summary>
    /// Fixed identity values (empty guid, id 1, no text) let the whole settings set act as a single
    /// business object.
    /// </summary>
    class ExternalStoreSettings : CommonEx.Base.ObjectController.IBusinessObject
    {
        private readonly CommonEx.Base.Validation.ValidatableList<ExternalStore> _stores;

        [XmlProperty("STORE")]
        public CommonEx.Base.Validation.ValidatableList<ExternalStore> Stores { get { return _stores; } }

        public CommonEx.Base.Validation.ValidationHandler ValidateItem;

        public ExternalStoreSettings()
        {
            _stores = new CommonEx.Base.Validation.ValidatableList<ExternalStore>(OnValidateStore);
        }

        private void OnValidateStore(object sender, CommonEx.Base.Validation.ValidationArgs e)
        {
            // The handler is copied first so it cannot become null between the check and the call;
            // with no handler attached, validation does nothing.
            var handler = ValidateItem;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 1; }
        }

        public string RowText
        {
            get { return null; }
        }
    }

    public class ExternalStore : ITableEditorItem, IDataErrorInfo, CommonEx.Base.Validation.IValidatableItem
    {
        private long _id;
        private string _name;
        private byte _storeType;
        private CommonEx.Base.Validation.ValidationHandler _validationHandler;

        private readonly CommonEx.Base.Validation.ItemValidator _validator;

        [DataProperty("ID")]
        [XmlProperty("ID")]
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Name has no XmlProperty, so only Id and StoreType are marked for the STORE XML.
        /// </summary>
        [DataProperty("NAME")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataProperty("STORE_TYPE")]
        [XmlProperty("STORE_TYPE")]
        public byte StoreType
        {
            get { return _storeType; }
            set { _storeType = value; }
        }

        [IgnoreCopy]
        public GenericEnumDescription<ExternalStoreType> StoreTypeDescription
        {
            get
            {
                try
                {
                    // Casting any byte to the enum does not throw; an ArgumentException from
                    // Create falls back to the Unknown description.
                    var type = (ExternalStoreType)_storeType;
                    return GenericEnumDescription<ExternalStoreType>.Create(type);
                }
                catch (ArgumentException)
                {
                    return GenericEnumDescription<ExternalStoreType>.Create(ExternalStoreType.Unknown);
                }
            }
            set
            {
                // A null description stores 0; otherwise the enum value is narrowed to a byte.
                _storeType = value == null ? (byte)0 : (byte)value.Type;
            }
        }

        /// <summary>
        /// The indexer and Error both read from the ItemValidator that the constructor builds over
        /// this item.
        /// </summary>
        public string this[string columnName] { get { return _validator[columnName]; } }
        public string Error { get { return _validator.Error; } }

        public CommonEx.Base.Validation.ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        public ExternalStore()
        {
            _validator = new CommonEx.Base.Validation.ItemValidator(this);
        }

        public CommonEx.Base.Validation.ItemValidator Validator { get { return _validator; } }

        public string ItemText
        {
            get { return Name; }
        }
    }
}
