using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.DocumentReserve;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Партия заявки на перемещение
    /// </summary>
    public class MOVEMENT_REQUEST_ITEM_LOT : IValidatableItem, ITableEditorItem, IDataErrorInfo, IReserveDocItem, IBalanceOffBalance
    {

        #region ПОЛЯ

        #region IValidatableItem

        /// <summary>
        /// Created once in the constructor and bound to this instance; Error and the column indexer
        /// both read from it, so it must never be null.
        /// </summary>
        private readonly ItemValidator _objectValidator;
        /// <summary>
        /// Left null until a caller assigns it through ValidationHandler; nothing in this class
        /// sets it.
        /// </summary>
        private ValidationHandler _handler;

        #endregion

        /// <summary>
        ///  Артикул товара
        /// </summary>
        private string _AP_CODE;

        /// <summary>
        /// Наименование товара
        /// </summary>
        private string _GOODS_NAME;

        /// <summary>
        /// Внутренний штрихкод товара
        /// </summary>
        private string _INTERNAL_BARCODE;

        /// <summary>
        /// количество
        /// </summary>
        private decimal _QUANTITY;

        /// <summary>
        ///  ключ записи в таблице Dictionary.GOODS
        /// </summary>
        private Guid _ID_GOODS_GLOBAL;

        /// <summary>
        /// ссылка на партию товара
        /// </summary>
        private long _ID_LOT;

        /// <summary>
        /// глобальный ключ партии 
        /// </summary>
        private Guid _ID_LOT_GLOBAL;

        /// <summary>
        /// Остаток в партии
        /// </summary>
        private decimal _QUANTITY_REM;

        /// <summary>
        /// Резерв
        /// </summary>
        private decimal _QUANTITY_RES;

        /// <summary>
        /// Название коэффициента масштабирования
        /// </summary>
        private string _SCALING_RATIO_NAME;

        /// <summary>
        ///  Комиссионная цена отпуска (плановая) 
        /// </summary>
        private decimal _PRICE_SAL;

        /// <summary>
        /// Цена поставщика
        /// </summary>
        private decimal _PRICE_SUP;

        /// <summary>
        /// Цена поставщика без НДС
        /// </summary>
        private decimal _PRICE_SUP_NO_VAT;

        /// <summary>
        ///  Серии, номера
        /// </summary>
        private string _SERIES_NUMBER;

        /// <summary>
        /// Срок годности
        /// </summary>
        private DateTime _BEST_BEFORE;

        /// <summary>
        /// Склад
        /// </summary>
        private string _STORE_NAME;

        /// <summary>
        /// Тип склада
        /// </summary>
        private string _STORE_TYPE;

        /// <summary>
        /// Инвойс
        /// </summary>
        private string _INVOICE_NUM;

        /// <summary>
        /// Наименование поставщика
        /// </summary>
        private string _SUPPLIER_NAME;

        /// <summary>
        /// Номер приходного документа
        /// </summary>
        private string _LOT_NAME;

        /// <summary>
        /// Дата создания документа
        /// </summary>
        private DateTime _LOT_DOC_DATE;

        /// <summary>
        /// Способ бух. учета
        /// </summary>
        private bool _OFF_BALANCE;

        /// <summary>
        /// Группа учета
        /// </summary>
        private string _AP_GROUP_AU;

        #endregion

        /// <summary>
        /// Builds the validator over this instance, so the validation and IDataErrorInfo members
        /// work as soon as the object exists.
        /// </summary>
        public MOVEMENT_REQUEST_ITEM_LOT()
        {
            _objectValidator = new ItemValidator(this);
        }

        #region СВОЙСТВА

        #region IValidatableItem

        #region ITableEditorItem

        /// <summary>
        /// Text shown for this row in a table editor; it is the goods name and may be null when the
        /// name was not loaded.
        /// </summary>
        public string ItemText
        {
            get { return _GOODS_NAME; }
        }
        #endregion

        #region IValidatableItem

        /// <summary>
        /// Handler supplied from outside for validation events; this class only stores it.
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return _handler; }
            set { _handler = value; }
        }

        public ItemValidator Validator
        {
            get { return _objectValidator; }
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Error text for the whole row comes from the validator, so validation rules change what
        /// the editor shows.
        /// </summary>
        public string Error
        {
            get { return _objectValidator.Error; }
        }

        /// <summary>
        /// Per-column error text for data binding, also delegated to the validator; the column name
        /// is passed through unchanged.
        /// </summary>
        public string this[string columnName]
        {
            get { return _objectValidator[columnName]; }
        }
        #endregion
        #endregion

        #region IReserveItem

        #region IReserveDocItem

        /// <summary>
        /// For reserving, the accessible quantity is the lot remainder, and writing it overwrites
        /// QUANTITY_REM, so the reserve logic can change the remainder shown on this row.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE
        {
            get
            {
                return this.QUANTITY_REM;
            }
            set
            {
                this.QUANTITY_REM = value;
            }
        }

        /// <summary>
        /// The reserve works on the local lot key, not ID_LOT_GLOBAL.
        /// </summary>
        long IReserveDocItem.ID_LOT
        {
            get { return this.ID_LOT; }
        }

        /// <summary>
        /// The quantity to reserve is the requested quantity of this row.
        /// </summary>
        decimal IReserveDocItem.QUANTITY
        {
            get { return this.QUANTITY; }
        }

        /// <summary>
        /// A request lot is never tied to a reserve document, so this is always Guid.Empty.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// No marking code is carried at lot level, so this is always null.
        /// </summary>
        Guid? IReserveDocItem.ID_KIZ_GLOBAL
        {
            get { return null; }
        }
        #endregion
        #endregion

        #region MOVEMENT_REQUEST_ITEM_LOT

        /// <summary>
        ///  Артикул товара
        /// </summary>
        [DataProperty]
        public string AP_CODE { get { return _AP_CODE; } set { _AP_CODE = value; } }
        /// <summary>
        /// Наименование товара
        /// </summary>
        [DataProperty]
        public string GOODS_NAME { get { return _GOODS_NAME; } set { _GOODS_NAME = value; } }
        /// <summary>
        /// Внутренний штрихкод товара
        /// </summary>
        [DataProperty]
        public string INTERNAL_BARCODE { get { return _INTERNAL_BARCODE; } set { _INTERNAL_BARCODE = value; } }
        /// <summary>
        /// количество
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public decimal QUANTITY { get { return _QUANTITY; } set { _QUANTITY = value; } }
        /// <summary>
        ///  ключ записи в таблице Dictionary.GOODS
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public Guid ID_GOODS_GLOBAL { get { return _ID_GOODS_GLOBAL; } set { _ID_GOODS_GLOBAL = value; } }
        /// <summary>
        /// ссылка на партию товара
        /// </summary>
        [DataProperty]
        public long ID_LOT { get { return _ID_LOT; } set { _ID_LOT = value; } }
        /// <summary>
        /// глобальный ключ партии 
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public Guid ID_LOT_GLOBAL { get { return _ID_LOT_GLOBAL; } set { _ID_LOT_GLOBAL = value; } }
        /// <summary>
        /// Остаток в партии
        /// </summary>
        [DataProperty]
        [EqualityIgnore]
        public decimal QUANTITY_REM { get { return _QUANTITY_REM; } set { _QUANTITY_REM = value; } }
        /// <summary>
        /// Резерв
        /// </summary>
        [DataProperty]
        public decimal QUANTITY_RES { get { return _QUANTITY_RES; } set { _QUANTITY_RES = value; } }
        /// <summary>
        /// Доступное количество
        /// </summary>
        [EqualityIgnore]
        public decimal QUANTITY_AVAIL
        {
            // Available quantity is the remainder less QUANTITY_RES; with a
            // remainder of 10 and a reserve of 3 it shows 7.
            get { return QUANTITY_REM - QUANTITY_RES; }
        }
        /// <summary>
        /// Название коэффициента масштабирования
        /// </summary>
        [DataProperty]
        public string SCALING_RATIO_NAME { get { return _SCALING_RATIO_NAME; } set { _SCALING_RATIO_NAME = value; } }
        /// <summary>
        ///  Комиссионная цена отпуска (плановая) 
        /// </summary>
        [DataProperty]
        public decimal PRICE_SAL { get { return _PRICE_SAL; } set { _PRICE_SAL = value; } }
        /// <summary>
        /// Цена поставщика
        /// </summary>
        [DataProperty]
        public decimal PRICE_SUP { get { return _PRICE_SUP; } set { _PRICE_SUP = value; } }
        /// <summary>
        /// Цена поставщика без НДС
        /// </summary>
        [DataProperty]
        public decimal PRICE_SUP_NO_VAT { get { return _PRICE_SUP_NO_VAT; } set { _PRICE_SUP_NO_VAT = value; } }
        /// <summary>
        ///  Серии, номера
        /// </summary>
        [DataProperty]
        public string SERIES_NUMBER { get { return _SERIES_NUMBER; } set { _SERIES_NUMBER = value; } }
        /// <summary>
        /// Срок годности
        /// </summary>
        [DataProperty]
        public DateTime BEST_BEFORE { get { return _BEST_BEFORE; } set { _BEST_BEFORE = value; } }
        /// <summary>
        /// Склад
        /// </summary>
        [DataProperty]
        public string STORE_NAME { get { return _STORE_NAME; } set { _STORE_NAME = value; } }
        /// <summary>
        /// Тип склада
        /// </summary>
        [DataProperty]
        public string STORE_TYPE { get { return _STORE_TYPE; } set { _STORE_TYPE = value; } }
        /// <summary>
        /// Инвойс
        /// </summary>
        [DataProperty]
        public string INVOICE_NUM { get { return _INVOICE_NUM; } set { _INVOICE_NUM = value; } }
        /// <summary>
        /// Наименование поставщика
        /// </summary>
        [DataProperty]
        public string SUPPLIER_NAME { get { return _SUPPLIER_NAME; } set { _SUPPLIER_NAME = value; } }
        /// <summary>
        /// Номер приходного документа
        /// </summary>
        [DataProperty]
        public string LOT_NAME { get { return _LOT_NAME; } set { _LOT_NAME = value; } }
        /// <summary>
        /// Дата создания документа
        /// </summary>
        [DataProperty]
        public DateTime LOT_DOC_DATE { get { return _LOT_DOC_DATE; } set { _LOT_DOC_DATE = value; } }
        /// <summary>
        /// Способ бух. учета
        /// </summary>
        [DataProperty]
        public bool OFF_BALANCE { get { return _OFF_BALANCE; } set { _OFF_BALANCE = value; } }
        /// <summary>
        /// Группа учета
        /// </summary>
        [DataProperty]
        public string AP_GROUP_AU { get { return _AP_GROUP_AU; } set { _AP_GROUP_AU = value; } }
        #endregion
        #endregion
    }
}
