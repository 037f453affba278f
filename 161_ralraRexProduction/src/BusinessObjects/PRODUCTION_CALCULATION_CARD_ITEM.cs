/*
 * Holds one ingredient row of a production calculation card: goods identity, scaling ratio and the
 * needed quantity are read from data columns, and a subset is also written to XML. QuantityProd,
 * QuantityLot and Cost carry no column attributes; PRODUCTION_ITEM fills them each time it
 * recalculates its card. Validation and IDataErrorInfo lookups all go to one ItemValidator built
 * per instance.
 */
using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Production.BusinessObjects
{
    public class PRODUCTION_CALCULATION_CARD_ITEM : ITableEditorItem, IValidatableItem, IDataErrorInfo
    {
        [DataProperty("ID_MAKE_GOODS_GLOBAL")]
        [XmlProperty("ID_MAKE_GOODS_GLOBAL")]
        public Guid IdMakeGoodsGlobal { get; set; }
        
        [XmlProperty("ID_GOODS")]
        [DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        [DataProperty("CODE")]
        public string Code { get; set; }

        [DataProperty("NAME")]
        public string Name { get; set; }

        [DataProperty("PRODUCER")]
        public string Producer { get; set; }

        [DataProperty("COUNTRY")]
        public string Country { get; set; }

        [XmlProperty("ID_SCALING_RATIO")]
        [DataProperty("ID_SCALING_RATIO")]
        public long IdScalingRatio { get; set; }

        [DataProperty("NUMERATOR")]
        public int Numerator { get; set; }

        [DataProperty("DENOMINATOR")]
        public int Denominator { get; set; }

        [DataProperty("SCALING_RATIO")]
        public string ScalingRatio { get; set; }

        [DataProperty("QUANTITY")]
        [XmlProperty("QUANTITY")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Needed amount for the owning production line, set by PRODUCTION_ITEM as line Quantity ×
        /// Numerator / Denominator × this Quantity / exit quantity.
        /// </summary>
        public decimal QuantityProd { get; set; }

        /// <summary>
        /// Sum of the matching lots, each converted into this ingredient's units through its
        /// Numerator and Denominator; a lot adds 0 when either conversion would divide by zero.
        /// </summary>
        public decimal QuantityLot { get; set; }

        /// <summary>
        /// Sum of the costs of the lots whose goods id equals IdGoods.
        /// </summary>
        public decimal Cost { get; set; }

        [DataProperty("IS_WEIGHT")]
        public bool IsWeight { get; set; }

        [DataProperty("ID_UNIT")]
        public long IdUnit { get; set; }

        [DataProperty("ID_GOODS_CLASSIFIER")]
        public Guid IdGoodsClassifier { get; set; }

        [DataProperty("ID_TRADE_NAME")]
        public long IdTradeName { get; set; }

        [DataProperty("CAN_CONCUR_ANALOG")]
        public int CanConcurAnalog { get; set; }

        private readonly ItemValidator _itemValidator;

        public PRODUCTION_CALCULATION_CARD_ITEM()
        {
            // Built in the constructor, so the indexer and Error always have a validator to ask.
            _itemValidator = new ItemValidator(this);
        }

        public ValidationHandler ValidationHandler { get; set; }

        public string ItemText { get { return Name; } }

        public ItemValidator Validator { get { return _itemValidator; } }

        public string this[string columnName] { get { return _itemValidator[columnName]; } }

        public string Error { get { return _itemValidator.Error; } }
    }
}
