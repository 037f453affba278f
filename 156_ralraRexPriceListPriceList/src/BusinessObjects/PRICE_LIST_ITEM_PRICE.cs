using System;
using ralraRex.CommonEx.Core;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.Client;
using ralraRex.MetaData.Client;
using ralraRex.PriceList.PriceList.BusinessObjects;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Bang gia tung he thong.
    /// </summary>
    public class PRICE_LIST_ITEM_PRICE : ICloneable
    {
        /// <summary>
        /// ID danh sach gia
        /// </summary>
        public Guid ID_PRICE_LIST_ITEM { get; set; }

        /// <summary>
        /// Date from which this sale price applies; one price list item can hold several dated
        /// prices.
        /// </summary>
        public DateTime PRICE_DATE { get; set; }

        /// <summary>
        /// Gia ban chua co VAT
        /// </summary>
        public decimal ADPRICE_SAL { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        public decimal VAT_SAL { get; set; }

        /// <summary>
        /// Gia ban phai tra
        /// </summary>
        public decimal PVAT_SAL { get; set; }

        /// <summary>
        /// Gia ban TB
        /// </summary>
        public decimal PRICE_SAL { get; set; }

        /// <summary>
        /// Returns a new instance with every property copied, so changing the copy leaves this
        /// price untouched; a property added later must also be added here or the copy keeps its
        /// default.
        /// </summary>
        public object Clone()
        {
            // All fields are value types (Guid, DateTime, decimal), so a member-wise copy is
            // already a full copy.
            return new PRICE_LIST_ITEM_PRICE()
            {
                ID_PRICE_LIST_ITEM = this.ID_PRICE_LIST_ITEM,
                PRICE_DATE = this.PRICE_DATE,
                ADPRICE_SAL = this.ADPRICE_SAL,
                PRICE_SAL = this.PRICE_SAL,
                PVAT_SAL = this.PVAT_SAL,
                VAT_SAL = this.VAT_SAL
            };
        } 
    }
}
