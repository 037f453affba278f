/*
 * Holds a storage place record and the goods rows attached to it, as edited by the store-place
 * dialog. STORE_PLACE carries the place's columns and a goods list whose per-row validation is
 * forwarded through OnValidateItem to the public ValidateItem delegate, so whoever assigns that
 * delegate decides which errors each goods row gets. StorePlaceGoods is one goods row; its
 * IDataErrorInfo members delegate to an ItemValidator built over the row itself.
 */
using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public class STORE_PLACE : IBusinessObject
    {
        /// <summary>
        /// Receives per-row goods validation; while it is null, OnValidateItem does nothing and
        /// goods rows get no extra errors.
        /// </summary>
        public ValidationHandler ValidateItem;
        private readonly ValidatableList<StorePlaceGoods> _goods;
        private string name;
        private string description;
        /// <summary>
        /// DateTime.MinValue, the default, means the place is not deleted; the delete and restore
        /// actions and CanModifyObject all test against that value.
        /// </summary>
        private DateTime date_deleted;
        private long _idStorePlaceLayout;
        private long _idStorePlaceLevel;
        private int _layoutN;
        private int _levelN;
        /// <summary>
        /// Starts as a fresh Guid, so a new object already has a non-empty identity before any load
        /// overwrites it; RowGuid returns this same value.
        /// </summary>
        private Guid id_store_place = Guid.NewGuid();

        public STORE_PLACE()
        {
            // The list is created once here and Goods has no setter, so the validation handler
            // bound to it stays attached for the object's lifetime.
            _goods = new ValidatableList<StorePlaceGoods>(OnValidateItem);
        }

        [DataProperty]
        public Guid ID_STORE_PLACE
        {
            get { return id_store_place; }
            set { id_store_place = value; }
        }

        [DataProperty]
        [XmlProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        [XmlProperty]
        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        [DataProperty]
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }

        [DataProperty("ID_STORE_PLACE_LAYOUT")]
        [XmlProperty("ID_STORE_PLACE_LAYOUT")]
        public long IdStorePlaceLayout
        {
            get { return _idStorePlaceLayout; }
            set { _idStorePlaceLayout = value; }
        }

        [XmlProperty("ID_STORE_PLACE_LEVEL")]
        [DataProperty("ID_STORE_PLACE_LEVEL")]
        public long IdStorePlaceLevel
        {
            get { return _idStorePlaceLevel; }
            set { _idStorePlaceLevel = value; }
        }

        [DataProperty("LAYOUT_N")]
        [XmlProperty("LAYOUT_N")]
        public int LayoutN
        {
            get { return _layoutN; }
            set { _layoutN = value; }
        }

        [DataProperty("LEVEL_N")]
        [XmlProperty("LEVEL_N")]
        public int LevelN
        {
            get { return _levelN; }
            set { _levelN = value; }
        }

        /// <summary>
        /// Unlike the scalar properties, this one carries only XmlProperty and no DataProperty
        /// attribute.
        /// </summary>
        [XmlProperty("GOODS")]
        public ValidatableList<StorePlaceGoods> Goods
        {
            get { return _goods; }
        }

        /// <summary>
        /// Bridges the list's validation call to ValidateItem; the null check makes validation a
        /// no-op until a handler is assigned.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(sender, e);
            }
        }

        public Guid RowGuid
        {
            get { return id_store_place; }
        }

        /// <summary>
        /// Always 0, so the record is told apart only by RowGuid.
        /// </summary>
        public long RowId
        {
            get { return 0L; }
        }

        public string RowText
        {
            get { return name; }
        }
    }

    public class StorePlaceGoods : IValidatableItem, ITableEditorItem, IDataErrorInfo
    {
        /// <summary>
        /// Built over this row in the constructor; Error and the column indexer both read their
        /// text from it.
        /// </summary>
        private readonly ItemValidator _itemValidator;
        private ValidationHandler _validationHandler;
        private long _idGoods;
        private string _code;
        private string _goods;
        private string _producer;
        private int _spc;


        public StorePlaceGoods()
        {
            _itemValidator = new ItemValidator(this);
        }

        [DataProperty("ID_GOODS")]
        [XmlProperty("ID_GOODS")]
        public long IdGoods
        {
            get { return _idGoods; }
            set { _idGoods = value; }
        }

        [DataProperty("CODE")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        [DataProperty("GOODS")]
        public string Goods
        {
            get { return _goods; }
            set { _goods = value; }
        }

        [DataProperty("PRODUCER")]
        public string Producer
        {
            get { return _producer; }
            set { _producer = value; }
        }

        [DataProperty("SPC")]
        public int Spc
        {
            get { return _spc; }
            set { _spc = value; }
        }


        /// <summary>
        /// The row's display text is the goods name, not Code.
        /// </summary>
        public string ItemText
        {
            get { return _goods; }
        }

        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        public ItemValidator Validator
        {
            get { return _itemValidator; }
        }

        public string Error
        {
            get { return _itemValidator.Error; }
        }

        /// <summary>
        /// Per-column error text for IDataErrorInfo, taken from the validator.
        /// </summary>
        public string this[string columnName]
        {
            get { return _itemValidator[columnName]; }
        }
    }

}
