/*
 * Plain data record for one unloaded goods item, exposing each column as a property whose
 * attributes mark it for XML, data and table-editor mapping. Setters store values as given, with
 * no checks and no change notification. Error reporting for IDataErrorInfo goes entirely through
 * an ItemValidator built over this instance in the constructor. Row identity for IBusinessObject
 * comes from ID_LOT_GLOBAL and ID, and ItemText shows the goods name.
 */
using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.RobotUnloadedItems
{
    public class ROBOT_UNLOADED_ITEM : IBusinessObject, IValidatableItem, ITableEditorItem, IDataErrorInfo
    {
        /// <summary>
        /// Created once in the constructor and never replaced; Error and the column indexer both
        /// read from it.
        /// </summary>
        private readonly ItemValidator objectValidator;
        /// <summary>
        /// Backing store for the ValidationHandler property, assigned and read by outside code.
        /// </summary>
        private ValidationHandler handler;
        private string _goodsName;
        private string _producerName;
        private string _codeAP;
        private decimal _quantity;
        private string _documentMnemocode;
        private DateTime _pickDate;
        private string _nameCashRegister;
        private string _storeName;
        private decimal _price;
        private string _internalBarcode;
        private Guid _idLotGlobal;
        private long _idLot;
        private long _idCashRegister;
        private Guid _idChequeGlobal;
        private long _id;
        private decimal _unloadQuantity;
        private decimal _accessible;
        private decimal _unloadAllQuantity;
        private long _idStore;

        public ROBOT_UNLOADED_ITEM()
        {
            // Passes this item itself, so the validator is tied to exactly this instance for its
            // lifetime.
            objectValidator = new ItemValidator(this);
        }

        [XmlProperty]
        [DataProperty]
        [TableField]
        public string GOODS_NAME
        {
            get { return _goodsName; }
            set
            {
                _goodsName = value;
            }
        }

        [TableField]
        [DataProperty]
        [XmlProperty]
        public string PRODUCER_NAME
        {
            get { return _producerName; }
            set
            {
                _producerName = value;
            }
        }

        [TableField]
        [DataProperty]
        [XmlProperty]
        public string CODE_AP
        {
            get { return _codeAP; }
            set
            {
                _codeAP = value;
            }
        }

        /// <summary>
        /// No relation between QUANTITY, UNLOAD_QUANTITY, ACCESSIBLE and UNLOAD_ALL_QUANTITY is
        /// enforced here; each stores any value, including zero or negative, exactly as given.
        /// </summary>
        [DataProperty]
        [TableField]
        [XmlProperty]
        public decimal QUANTITY
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
            }
        }

        [XmlProperty]
        [DataProperty]
        [TableField]
        public decimal UNLOAD_QUANTITY
        {
            get { return _unloadQuantity; }
            set
            {
                _unloadQuantity = value;
            }
        }

        [TableField]
        [XmlProperty]
        [DataProperty]
        public string DOCUMENT_MNEMOCODE
        {
            get { return _documentMnemocode; }
            set
            {
                _documentMnemocode = value;
            }
        }

        /// <summary>
        /// Holds DateTime.MinValue until assigned, because the field is never initialised.
        /// </summary>
        [XmlProperty]
        [DataProperty]
        [TableField]
        public DateTime PICK_DATE
        {
            get { return _pickDate; }
            set
            {
                _pickDate = value;
            }
        }

        [TableField]
        [XmlProperty]
        [DataProperty]
        public string NAME_CASH_REGISTER
        {
            get { return _nameCashRegister; }
            set
            {
                _nameCashRegister = value;
            }
        }

        [XmlProperty]
        [DataProperty]
        [TableField]
        public string STORE_NAME
        {
            get { return _storeName; }
            set
            {
                _storeName = value;
            }
        }

        [TableField]
        [DataProperty]
        [XmlProperty]
        public decimal PRICE
        {
            get { return _price; }
            set
            {
                _price = value;
            }
        }

        [XmlProperty]
        [TableField]
        [DataProperty]
        public string INTERNAL_BARCODE
        {
            get { return _internalBarcode; }
            set
            {
                _internalBarcode = value;
            }
        }

        [XmlProperty]
        [TableField]
        [DataProperty]
        public long ID_CASH_REGISTER
        {
            get { return _idCashRegister; }
            set
            {
                _idCashRegister = value;
            }
        }

        /// <summary>
        /// RowGuid returns this value, so changing it changes the row identity reported through
        /// IBusinessObject.
        /// </summary>
        [DataProperty]
        [XmlProperty]
        [TableField]
        public Guid ID_LOT_GLOBAL
        {
            get { return _idLotGlobal; }
            set
            {
                _idLotGlobal = value;
            }
        }

        [TableField]
        [DataProperty]
        [XmlProperty]
        public Guid ID_CHEQUE_GLOBAL
        {
            get { return _idChequeGlobal; }
            set { _idChequeGlobal = value; }
        }

        /// <summary>
        /// RowId returns this value, so it doubles as the numeric row key.
        /// </summary>
        [DataProperty]
        [XmlProperty]
        [TableField]
        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [TableField]
        [DataProperty]
        [XmlProperty]
        public long ID_LOT
        {
            get { return _idLot; }
            set
            {
                _idLot = value;
            }
        }

        [XmlProperty]
        [DataProperty]
        [TableField]
        public decimal ACCESSIBLE
        {
            get { return _accessible; }
            set
            {
                _accessible = value;
            }
        }

        [DataProperty]
        [TableField]
        [XmlProperty]
        public decimal UNLOAD_ALL_QUANTITY
        {
            get { return _unloadAllQuantity; }
            set { _unloadAllQuantity = value; }
        }

        /// <summary>
        /// Unlike the columns above, it has no TableField attribute, so it is marked for XML and
        /// data mapping only.
        /// </summary>
        [XmlProperty]
        [DataProperty]
        public long ID_STORE
        {
            get { return _idStore; }
            set { _idStore = value; }
        }

        /// <summary>
        /// Reads and writes the handler field directly, with no null check on assignment.
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        /// <summary>
        /// Returns the validator built in the constructor, the same one behind Error and the
        /// indexer.
        /// </summary>
        public ItemValidator Validator
        {
            get { return objectValidator; }
        }

        public Guid RowGuid
        {
            // Identity reuses the lot's global id instead of a dedicated key.
            get { return ID_LOT_GLOBAL; }
        }

        public long RowId
        {
            get { return ID; }
        }

        public string RowText
        {
            // Always empty; the goods name is exposed through ItemText instead.
            get { return string.Empty; }
        }

        public string Error
        {
            get { return objectValidator.Error; }
        }

        /// <summary>
        /// Per-column error text: columnName goes unchanged to the validator, so this["PRICE"]
        /// returns exactly what the validator reports for PRICE.
        /// </summary>
        public string this[string columnName]
        {
            get { return objectValidator[columnName]; }
        }

        public string ItemText
        {
            // Null until GOODS_NAME is assigned, because the string field starts unset.
            get { return GOODS_NAME; }
        }

        /// <summary>
        /// SCALE_NAME and IS_WEIGHT carry only DataProperty, so unlike the other columns they are
        /// not marked for XML or table-editor mapping.
        /// </summary>
        [DataProperty]
        public string SCALE_NAME { get; set; }
        [DataProperty]
        public bool IS_WEIGHT { get; set; }
    }
}
