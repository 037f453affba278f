using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;

// ReSharper disable once CheckNamespace
namespace ralraRex.Production.BusinessObjects
{
    /// <summary>
    /// Партия выпуска продукции.
    /// </summary>
    public class PRODUCTION_ITEM_LOT : IReserveDocItem, ITableEditorItem, IValidatableItem, IDataErrorInfo, INotifyPropertyChanged, IKizEntity, ISimpleKizEntity, ICloneable<PRODUCTION_ITEM_LOT>
    {
        #region Конструктор объекта PRODUCTION_ITEM_LOT.

        /// <summary>
        /// Конструктор объекта PRODUCTION_ITEM_LOT.
        /// </summary>
        public PRODUCTION_ITEM_LOT()
        {
            // The validator holds a reference to this object, which is why Clone builds a new one.
            _validator = new ItemValidator(this);
            // Starts empty rather than null, so callers can add codes without a check.
            _kiz = new List<KizItem>();
        }

        #endregion

        #region Свойства объекта PRODUCTION_ITEM_LOT.

        /// <summary>
        /// Глобальный ID строки выпуска продукции.
        /// </summary>
        [XmlProperty("ID_PRODUCTION_ITEM_GLOBAL")]
        [DataProperty("ID_PRODUCTION_ITEM_GLOBAL")]
        public Guid IdProductionItemGlobal { get; set; }

        /// <summary>
        /// ID товара строки калькуляционной карты.
        /// </summary>
        [DataProperty("CALCULATION_CARD_ITEM_ID_GOODS")]
        [XmlProperty("CALCULATION_CARD_ITEM_ID_GOODS")]
        public Int64 CalculationCardItemIdGoods { get; set; }

        /// <summary>
        /// ID товара.
        /// </summary>
        [DataProperty("ID_GOODS")]
        public Int64 IdGoods { get; set; }

        /// <summary>
        /// ID партии.
        /// </summary>
        [DataProperty("ID_LOT")]
        public Int64 IdLot { get; set; }

        /// <summary>
        /// Глобальный ID партии.
        /// </summary>
        [XmlProperty("ID_LOT_GLOBAL")]
        [DataProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal { get; set; }

        /// <summary>
        /// Числитель.
        /// </summary>
        [DataProperty("NUMERATOR")]
        public Int32 Numerator { get; set; }

        /// <summary>
        /// Знаменатель.
        /// </summary>
        [DataProperty("DENOMINATOR")]
        public Int32 Denominator { get; set; }

        /// <summary>
        /// Кол-во.
        /// </summary>
        [DataProperty("QUANTITY")]
        [XmlProperty("QUANTITY")]
        public Decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // The notice is raised on every assignment, even when the value is unchanged.
                // Setting QUANTITY also ends up here.
                _quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        /// <summary>
        /// Цена.
        /// </summary>
        [DataProperty("PRICE")]
        public Decimal Price { get; set; }

        /// <summary>
        /// Наименование партии.
        /// </summary>
        [DataProperty("LOT_NAME")]
        public String LotName { get; set; }

        /// <summary>
        /// Коэффициент пересчёта.
        /// </summary>
        [DataProperty("SCALING_RATIO")]
        public String ScalingRatio { get; set; }

        /// <summary>
        /// Остаток по партиям.
        /// </summary>
        [EqualityIgnore]
        [DataProperty("QUANTITY_REM")]
        public Decimal QuantityRem { get; set; }

        /// <summary>
        /// ID склада.
        /// </summary>
        [DataProperty("ID_STORE")]
        public Int64 IdStore { get; set; }

        /// <summary>
        /// Признак весового товара.
        /// </summary>
        [DataProperty("IS_WEIGHT")]
        public Boolean IsWeight { get; set; }

        /// <summary>
        /// ID коэффициента пересчёта.
        /// </summary>
        [DataProperty("ID_SCALING_RATIO")]
        public Int64 IdScalingRatio { get; set; }

        /// <summary>
        /// ID единицы измерения.
        /// </summary>
        [DataProperty("ID_UNIT")]
        public Int64 IdUnit { get; set; }

        /// <summary>
        /// ID классификатора товара.
        /// </summary>
        [DataProperty("ID_GOODS_CLASSIFIER")]
        public Guid IdGoodsClassifier { get; set; }

        /// <summary>
        /// Код товара.
        /// </summary>
        [DataProperty("CODE")]
        public String Code { get; set; }

        /// <summary>
        /// Наименование товара.
        /// </summary>
        [DataProperty("GOODS_NAME")]
        public String GoodsName { get; set; }

        /// <summary>
        /// Производитель.
        /// </summary>
        [DataProperty("PRODUCER")]
        public String Producer { get; set; }

        /// <summary>
        /// Страна.
        /// </summary>
        [DataProperty("COUNTRY")]
        public String Country { get; set; }

        /// <summary>
        /// ID торгового наименования.
        /// </summary>
        [DataProperty("ID_TRADE_NAME")]
        public Int64 IdTradeName { get; set; }


        /// <summary>
        /// Стоимость.
        /// </summary>
        public Decimal Cost
        {
            // Computed on each read and not stored, for example 2.5 × 40 = 100. It raises no
            // change notice of its own, so bound views do not learn when Price changes.
            get { return Quantity * Price; }
        }



        #endregion



        #region Реализация интерфейса IReserveDocItem.

        /// <summary>
        /// ID партии (<see cref="Int64"/>).
        /// </summary>
        Int64 IReserveDocItem.ID_LOT
        {
            // Reservation looks up stock by the local lot ID, not by IdLotGlobal.
            get { return IdLot; }
        }

        /// <summary>
        /// Кол-во резервируемого товара (<see cref="Decimal"/>).
        /// </summary>
        Decimal IReserveDocItem.QUANTITY
        {
            // The amount to reserve is the current Quantity, so a later change to Quantity changes
            // what reservation sees.
            get { return Quantity; }
        }

        /// <summary>
        /// Доступно к резервированию (<see cref="Decimal"/>).
        /// </summary>
        [EqualityIgnore]
        Decimal IReserveDocItem.ACCESSIBLE { get { return QuantityRem; } set { QuantityRem = value; } }

        /// <summary>
        /// ID документа резервирования. - Не нужен в данном случае, так как внутри документа.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc { get { return Guid.Empty; } }

        /// <summary>
        /// Глобальный ID КИЗа.
        /// </summary>
        Guid? IReserveDocItem.ID_KIZ_GLOBAL { get { return null; } }

        #endregion

        /// <summary>
        /// Обработчик валидации.
        /// </summary>
        public ValidationHandler ValidationHandler { get; set; }

        /// <summary>
        /// Текст для представления в журнале.
        /// </summary>
        public string ItemText { get { return LotName; } }

        /// <summary>
        /// Валидатор элемента в целом.
        /// </summary>
        public ItemValidator Validator { get { return _validator; } }

        #region Валидация.
#pragma warning disable 612
        /// <summary>
        /// Индексатор ошибок.
        /// </summary>
        /// <param name="columnName">Имя столбца.</param>
        /// <returns>Текст ошибки.</returns>
        public string this[string columnName] { get { return _validator[columnName]; } }

        /// <summary>
        /// Глобальная ошибка.
        /// </summary>
        public string Error { get { return _validator.Error; } } 
#pragma warning restore 612
        #endregion

        #region Реализация интерфейса INotifyPropertyChanged.
		/// <summary>
        /// Событие вызывается, когда меняется свойство.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Обработчик события PropertyChanged.
        /// </summary>
        /// <param name="propertyName">Имя свойства, которое изменилось.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the check
            // and the call does not cause a null reference.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IKizEntity

        /// <summary>Признак наличия КИЗа.</summary>
        [DataProperty("IS_KIZ")]
        public bool IS_KIZ { get; set; }


        /// <summary>Признак готовности КИЗа.</summary>
        [DataProperty("IS_KIZ_READY")]
        public bool IS_KIZ_READY { get; set; }

        /// <summary>Признак КИЗа, это свёртка.</summary>
        [DataProperty("IS_KIZ_SSCC")]
        public bool IS_KIZ_SSCC { get; set; }

        /// <summary>Код маркировки</summary>
        [DataProperty("KIZ")]
        public string KIZ { get; set; }

        /// <summary>Отформатированный KIZ.</summary>
        [DataProperty("KIZ_SGTIN")]
        public string KIZ_SGTIN { get; set; }

        /// <summary>Остаток по КИЗу.</summary>
        [DataProperty("KIZ_REMAIN")]
        public decimal KIZ_REMAIN { get; set; }

        /// <summary>Числитель по КИЗу.</summary>
        [DataProperty("KIZ_NUMERATOR")]
        public int KIZ_NUMERATOR { get; set; }

        /// <summary>Знаменатель по КИЗу.</summary>
        [DataProperty("KIZ_DENOMINATOR")]
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>Глобальный ID КИЗа.</summary>
        [DataProperty("ID_KIZ_GLOBAL")]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [DataProperty("ID_KIZ_LOT_INPUT")]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        /// <summary>
        /// Alias of IdLotGlobal, mapped to the same ID_LOT_GLOBAL column, so the two never differ.
        /// </summary>
        [DataProperty("ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL { get { return IdLotGlobal; } set { IdLotGlobal = value; } }

        /// <summary>
        /// Alias of Quantity, mapped to the same QUANTITY column. Writing through it raises the
        /// Quantity change notice.
        /// </summary>
        [DataProperty("QUANTITY")]
        public decimal QUANTITY { get { return Quantity; } set { Quantity = value; } }

        /// <summary>
        /// The production item's global ID serves as the document item ID for marking codes.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM { get { return IdProductionItemGlobal; } set { IdProductionItemGlobal = value; } }

        /// <summary>
        /// Kiz and KizList return the same list object, so a change made through one is seen
        /// through the other.
        /// </summary>
        public IList<KizItem> Kiz { get { return _kiz; } }

        /// <summary>Кизы во внутреннем контексте</summary>
        [XmlProperty("KIZ")]
        public List<KizItem> KizList { get { return _kiz; } }

        /// <summary>
        /// Set in the constructor and replaced only in Clone, so it is never null.
        /// </summary>
        private List<KizItem> _kiz;
        #endregion

        /// <summary>Копирование объекта.</summary>
        /// <returns>Вернёт новую копию объекта.</returns>
        public PRODUCTION_ITEM_LOT Clone()
        {
            // The copy gets its own validator bound to itself, so validation results for the copy
            // are not read from the source object.
            var result = GTINUtils.MemberwiseCopy(Kz.Ext, this);
            result._validator = new ItemValidator(result);
            // The copy gets its own list of marking codes, so adding or removing codes on one
            // object does not change the other. The KizItem entries themselves are shared by both
            // lists.
            result._kiz = new List<KizItem>(_kiz);
            return result;
        }

        /// <summary>
        /// Backing field for Quantity. Assign it only through the property so change notices are
        /// raised.
        /// </summary>
        private Decimal _quantity;
        private ItemValidator _validator;
    }
}
