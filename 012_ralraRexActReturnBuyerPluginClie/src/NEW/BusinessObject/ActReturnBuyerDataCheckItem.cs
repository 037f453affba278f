/*
 * Adapts one return-from-buyer act line to ISupplierDataCheckItem so the supplier data checks can
 * run on it. The upper-case properties carry SupplierDataCheckAttribute and link each value to the
 * check types that read it. The interface region maps interface members onto the item's fields.
 * Every getter reads the wrapped item at call time, so later edits to the item show through.
 * Several interface members throw NotSupportedException instead of returning a value.
 */
using System;
using System.Collections.Generic;
using ralraRex.ActReturnBuyerPlugin.Client.NEW;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SupplierDataCheck;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject {
    /// <summary>
    /// These two check types are declared on the class itself rather than on any single property.
    /// </summary>
    [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.SumSupplierWithVat)]
    [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.SumBuyerNoVat)]
    public class ActReturnBuyerDataCheckItem  : ralraRex.SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem {
        /// <summary>
        /// The constructor stores the item as given, and every getter dereferences it on each read.
        /// </summary>
        readonly ACT_RETURN_FROM_BUYER_ITEM _item;

        public ActReturnBuyerDataCheckItem(ACT_RETURN_FROM_BUYER_ITEM item) { _item = item; }

        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.Goods)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.NdsCalcGoodsName)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.NoDict)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.VitalGoods)]
        public string GOODS { get { return _item.GOODS; } }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.BestBefore)]
        public DateTime SERIES_BEST_BEFORE { get { return _item.SERIES_BEST_BEFORE; } }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RegisterPrice)]
        public decimal REGISTER_PRICE { get { return _item.REGISTER_PRICE; } }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPrice)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPriceLimit)]
        public decimal PRODUCER_PRICE { get { return _item.PRODUCER_PRICE; } }

        /// <summary>
        /// One value, SUPPLIER_ADPRICE, feeds four checks, covering both with-VAT and no-VAT price
        /// checks.
        /// </summary>
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.PriceSupplierWithVat)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.PricingProtocolNoVat)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.BuyerPriceNoVat)]
        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.PriceSupplierNoVat)]
        public decimal SUPPLIER_ADPRICE { get { return _item.SUPPLIER_ADPRICE; } }

        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.BuyerVat)]
        public decimal VAT_SUP { get { return _item.VAT_SUP; } }

        [SupplierDataCheck.SupplierDataCheckAttribute(TypeSupplierDataCheck.PricingRegisterPrice)]
        public decimal RETAIL_PRICE_VAT { get { return _item.RETAIL_PRICE_VAT; } }

        #region Данные для ralraRex.SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem
        public long IdGoods { get { return _item.ID_GOODS; } }
        public decimal ProducerPrice { get { return _item.PRODUCER_PRICE; } }
        public decimal SupplierAdprice { get { return _item.SUPPLIER_ADPRICE; } }
        /// <summary>
        /// Both VAT flags are fixed at false: this one and the explicit PricingUseRetailVat below.
        /// </summary>
        public bool SupplierUseVat { get { return false; } }
        public decimal SupplierVat { get { return _item.VAT_SUP; } }
        public int Numerator { get { return _item.NUMERATOR; } }
        public int Denominator { get { return _item.DENOMINATOR; } }
        public string SeriesNumber { get { return _item.SERIES_NUMBER; } }
        public decimal RegisterPrice { get { return _item.REGISTER_PRICE; } }
        /// <summary>
        /// Retail VAT is taken from the item's per-unit field.
        /// </summary>
        public decimal RetailVat { get { return _item.RETAIL_VAT_PER_UNIT; } }
        public decimal SupplierPriceVat { get { return _item.SUP_PRICE_VAT; } }
        /// <summary>
        /// The no-VAT supplier price comes from PRICE_SUP, while the with-VAT price above comes
        /// from SUP_PRICE_VAT.
        /// </summary>
        public decimal SupplierPriceNoVat { get { return _item.PRICE_SUP; } }
        public decimal RetailAdprice { get { return _item.RETAIL_ADPRICE; } }
        public decimal RetailPriceVat { get { return _item.RETAIL_PRICE_VAT; } }
        public DateTime BestBefore { get { return _item.SERIES_BEST_BEFORE; } }
        public Guid IdLotGlobal { get { return _item.ID_LOT_GLOBAL; } }
        bool ralraRex.SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.PricingUseRetailVat { 
            get { return false; } 
        }
        /// <summary>
        /// IdGosContractGoods, IsKiz, KizOrigin and GTIN all throw NotSupportedException when read.
        /// Any check that touches them cannot run on these items. Three of them are explicit
        /// implementations, reachable only through the interface.
        /// </summary>
        Guid ralraRex.SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.IdGosContractGoods
        { get { throw new NotSupportedException("ActReturnBuyerDataCheckItem doesn't support IdGosContractGoods property"); } }
        public bool IsKiz { get { throw new NotSupportedException("ActReturnBuyerDataCheckItem doesn't support IsKiz property"); } }
        IEnumerable<KizItem> ralraRex.SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.KizOrigin
        { get { throw new NotSupportedException("ActReturnBuyerDataCheckItem doesn't support KizOrigin property"); } }
        /// <summary>
        /// The global id of the act line itself, not of the goods or lot.
        /// </summary>
        public Guid IdItemGlobal { get { return _item.ID_ACT_RETURN_FROM_BUYER_ITEM_GLOBAL; } }
        public string GTIN { get { throw new NotSupportedException("ActReturnBuyerDataCheckItem doesn't support GTIN  property"); } }
        public long IdSupplier { get { return _item.ID_SUPPLIER; } }
        #endregion
    }
}
