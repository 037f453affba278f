/*
 * One goods line of a revaluation request: goods and lot identity, sale prices, best-before range
 * and permission flags mapped to data columns. Validation is delegated to an ItemValidator built
 * for this item.
 */
using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequestItem : IValidatableItem, IDataErrorInfo, ITableEditorItem
    {
        public RevaluationRequestItem()
        {
            // The validator is created per item around the item itself, and the IDataErrorInfo
            // members below forward to it, so bound editors see its per-column errors.
            _validator = new ItemValidator(this);
        }

        private readonly ItemValidator _validator;

        #region Properties

        /// <summary>
        /// Properties carrying XmlProperty are written to XML as well; Code, Goods, Producer,
        /// GoodsCode, LotName and the request id are data-only.
        /// </summary>
        [DataProperty("ID_GOODS"), XmlProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        [DataProperty("CODE")]
        public string Code { get; set; }

        [DataProperty("GOODS")]
        public string Goods { get; set; }

        [DataProperty("PRODUCER")]
        public string Producer { get; set; }

        [DataProperty("PRICE_SAL"), XmlProperty("PRICE_SAL")]
        public decimal PriceSal { get; set; }

        [DataProperty("ADPRICE_SAL"), XmlProperty("ADPRICE_SAL")]
        public decimal AdpriceSal { get; set; }

        [DataProperty("MIN_BEST_BEFORE"), XmlProperty("MIN_BEST_BEFORE")]
        public DateTime MinBestBefore { get; set; }

        [DataProperty("MAX_BEST_BEFORE"), XmlProperty("MAX_BEST_BEFORE")]
        public DateTime MaxBestBefore { get; set; }

        [DataProperty("ALLOW_PRICE_UP"), XmlProperty("ALLOW_PRICE_UP")]
        public bool AllowPriceUp { get; set; }

        [DataProperty("ALLOW_DISASSEMBLED"), XmlProperty("ALLOW_DISASSEMBLED")]
        public bool AllowDisassembled { get; set; }

        [DataProperty("GOODS_CODE")]
        public string GoodsCode { get; set; }

        /// <summary>
        /// Guid.Empty means no specific lot, and IndexedRevaluationRequest then matches the item by
        /// goods id only.
        /// </summary>
        [DataProperty("ID_LOT_GLOBAL"), XmlProperty("ID_LOT_GLOBAL")]
        public Guid LotId { get; set; }

        [DataProperty("LOT_NAME")]
        public string LotName { get; set; }

        [DataProperty("ID_REVALUATION_REQUEST")]
        public int ID_REVALUATION_REQUEST { get; set; }

        #endregion

        #region IValidatableItem Members

        public ValidationHandler ValidationHandler { get; set; }

        #endregion

        #region ITableEditorItem Members

        /// <summary>
        /// The goods name is the display text in the table editor.
        /// </summary>
        public string ItemText
        {
            get { return Goods; }
        }

        public ItemValidator Validator
        {
            get { return _validator; }
        }

        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Returns the validator's message for the named column, while Error gives the message for
        /// the whole item.
        /// </summary>
        public string this[string columnName]
        {
            get { return _validator[columnName]; }
        }

        public string Error
        {
            get { return _validator.Error; }
        }

        #endregion
    }
}
