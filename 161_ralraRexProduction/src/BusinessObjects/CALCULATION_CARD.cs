/*
 * Holds a calculation card: header values such as name, producer, tax type, exclusion date, shelf
 * life in days, tariff, exit quantity, retail markup and an individual-recipe flag, plus a list of
 * CALCULATION_CARD_ITEM lines. The constructor creates the line list once and gives it
 * OnValidateItem as its validation handler. That method passes every request on to the public
 * ValidateItem delegate, with the card as sender. The IBusinessObject members report IdGoodsGlobal
 * as the row guid, Name as the row text and a fixed 0 as the row id.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.Production.BusinessObjects
{
    public class CALCULATION_CARD : IBusinessObject
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and never replaced. Items hands out this same instance,
        /// so callers add and remove lines on it rather than swapping the list.
        /// </summary>
        private readonly ValidatableList<CALCULATION_CARD_ITEM> _items;

        #endregion

        #region Class-specific properties

        [DataProperty("ID_GOODS_GLOBAL")]
        public System.Guid IdGoodsGlobal
        { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [XmlProperty("NAME")]
        [DataProperty("NAME")]
        public string Name
        { get; set; }


        /// <summary>
        /// Идентификатор производителя
        /// </summary>
        [XmlProperty("ID_PRODUCER")]
        [DataProperty("ID_PRODUCER")]
        public long IdProducer
        { get; set; }


        /// <summary>
        /// Идентификатор ставки НДС
        /// </summary>
        [DataProperty("ID_TAX_TYPE")]
        [XmlProperty("ID_TAX_TYPE")]
        public long IdTaxType
        { get; set; }


        /// <summary>
        /// Дата окончания действия вида
        /// </summary>
        [DataProperty("DATE_EXCLUDED")]
        public System.DateTime DateExcluded
        { get; set; }


        /// <summary>
        /// Срок годности в сутках
        /// </summary>
        [DataProperty("BEST_BEFORE_DAYS")]
        [XmlProperty("BEST_BEFORE_DAYS", false)]
        public int BestBeforeDays
        { get; set; }

        /// <summary>
        /// Тариф, руб/ед.
        /// </summary>
        [XmlProperty("TARIFF", false)]
        [DataProperty("TARIFF")]
        public decimal Tariff
        { get; set; }

        /// <summary>
        /// Норма выхода на 1 кг готовой продукции
        /// </summary>
        [XmlProperty("EXIT_QTY", false)]
        [DataProperty("EXIT_QTY")]
        public int ExitQty
        { get; set; }

        /// <summary>
        /// Розничная наценка %
        /// </summary>
        [XmlProperty("ADPRICE_SAL", false)]
        [DataProperty("ADPRICE_SAL")]
        public decimal AdpriceSal
        { get; set; }

        /// <summary>
        /// Признак индивидуального рецепта
        /// </summary>
        [XmlProperty("IS_INDIVIDUAL_RECIPE", false)]
        [DataProperty("IS_INDIVIDUAL_RECIPE")]
        public bool IsIndividualRecipe
        { get; set; }

        #endregion

        #region Validation

        /// <summary>
        /// Assigned by the owner of the card. While it is null, OnValidateItem drops item
        /// validation requests without effect.
        /// </summary>
        public ValidationHandler ValidateItem;

        #endregion

        #region Collections

        [XmlProperty("ITEM")]
        public ValidatableList<CALCULATION_CARD_ITEM> Items
        {
            get { return _items; }
        }

        #endregion

        public CALCULATION_CARD()
        {
            // The list receives OnValidateItem rather than ValidateItem itself. A handler assigned
            // to ValidateItem after construction is therefore still reached, because the field is
            // read on each call.
            _items = new ValidatableList<CALCULATION_CARD_ITEM>(OnValidateItem);
        }


        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null) ValidateItem(this, e);
        }

        #region IBusinessObject Members

        public System.Guid RowGuid
        {
            get { return IdGoodsGlobal; }
        }

        public long RowId
        {
            // Always 0; the card is identified through RowGuid.
            get { return 0; }
        }

        public string RowText
        {
            get { return Name; }
        }

        #endregion
    }
}
