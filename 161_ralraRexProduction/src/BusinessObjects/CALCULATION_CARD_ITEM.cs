/*
 * Describes one line of a calculation card: goods identifier, code, name, producer, country,
 * weight flag, quantity, and a scaling ratio given by identifier and mnemocode. Validation state
 * lives in an ItemValidator built over this instance in the constructor. Validator, the column
 * indexer and Error all read from it. ValidationHandler is set from outside by the list that holds
 * the item.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Production.BusinessObjects
{
    public class CALCULATION_CARD_ITEM
        : ITableEditorItem, IValidatableItem
    {
        #region Validations

        /// <summary>
        /// Writable so that an owning list can hand its handler to the item, as
        /// SpecialValidatableList does in InitItem.
        /// </summary>
        public ValidationHandler ValidationHandler
        { get; set; }
        public string ItemText
        {
            get { return Name; }
        }
        private readonly ItemValidator _itemValidator;
        public ItemValidator Validator
        {
            get { return _itemValidator; }
        }

        /// <summary>
        /// Returns the validator's message for the given column name. Error returns the validator's
        /// message for the item as a whole.
        /// </summary>
        public string this[string columnName]
        {
            get { return _itemValidator[columnName]; }
        }

        public string Error
        {
            get { return _itemValidator.Error; }
        }

        #endregion

        public CALCULATION_CARD_ITEM()
        {
            // Must run here because the field is readonly and every validation member dereferences
            // it.
            _itemValidator = new ItemValidator(this);
        }


        /// <summary>
        /// Бизнес-ключ товара
        /// </summary>
        [DataProperty("ID_GOODS")]
        [XmlProperty("ID_GOODS")]
        public long IdGoods
        { get; set; }

        /// <summary>
        /// Код
        /// </summary>
        [DataProperty("CODE")]
        public string Code
        { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [DataProperty("NAME")]
        public string Name
        { get; set; }

        /// <summary>
        /// Производитель
        /// </summary>
        [DataProperty("PRODUCER")]
        public string Producer
        { get; set; }

        /// <summary>
        /// Страна
        /// </summary>
        [DataProperty("COUNTRY")]
        public string Country
        { get; set; }

        /// <summary>
        /// Весовой
        /// </summary>
        [DataProperty("IS_WEIGHT")]
        public bool IsWeight
        { get; set; }

        /// <summary>
        /// Количество
        /// </summary>
        [DataProperty("QUANTITY")]
        [XmlProperty("QUANTITY")]
        public decimal Quantity
        { get; set; }

        /// <summary>
        /// Идентификатор фасовки цены
        /// </summary>
        [XmlProperty("ID_SCALING_RATIO")]
        [DataProperty("ID_SCALING_RATIO")]
        public long IdScalingRatio
        { get; set; }

        /// <summary>
        /// Мнемокод фасовки цены
        /// </summary>
        [DataProperty("SCALING_RATIO")]
        public string ScalingRatio
        { get; set; }
    }
}
