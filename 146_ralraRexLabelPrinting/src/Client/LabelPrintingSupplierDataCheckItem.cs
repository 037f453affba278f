/*
 * Wraps a LABEL_PRINT_ITEM so that supplier-data checks can run against a label-print item.
 * Explicit ISupplierDataCheckItem members forward the item's fields, and several members throw
 * NotSupportedException instead. Public properties carry SupplierDataCheck attributes that tie
 * each value to one or more check types. Every value is read from the wrapped item at call time,
 * so later changes to the item show through.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintingSupplierDataCheckItem : ISupplierDataCheckItem
    {
        /// <summary>
        /// The item is held by reference, and no value is cached.
        /// </summary>
        private readonly LABEL_PRINT_ITEM _item;

        public LabelPrintingSupplierDataCheckItem(LABEL_PRINT_ITEM item)
        {
            _item = item;
        }

        long ISupplierDataCheckItem.IdGoods => _item.ID_GOODS;
	    decimal ISupplierDataCheckItem.ProducerPrice => _item.PRICE_PROD;
	    int ISupplierDataCheckItem.Numerator => _item.NUMERATOR;
	    int ISupplierDataCheckItem.Denominator => _item.DENOMINATOR;
	    decimal ISupplierDataCheckItem.SupplierAdprice => _item.ADPRICE_SUP;
	    bool ISupplierDataCheckItem.SupplierUseVat => _item.SUPPLIER_USE_VAT;
	    decimal ISupplierDataCheckItem.SupplierVat => _item.VAT_SUP;
	    decimal ISupplierDataCheckItem.RegisterPrice => _item.REGISTER_PRICE;
	    decimal ISupplierDataCheckItem.RetailPriceVat => _item.RETAIL_PRICE_VAT;
	    DateTime ISupplierDataCheckItem.BestBefore => _item.BEST_BEFORE;
        /// <summary>
        /// This is always false here, whatever the item holds.
        /// </summary>
        bool ISupplierDataCheckItem.PricingUseRetailVat => false;

        /// <summary>
        /// Reading IdGosContractGoods or KizOrigin throws NotSupportedException, so a check that
        /// needs either one fails with that exception for label items.
        /// </summary>
        Guid ISupplierDataCheckItem.IdGosContractGoods => throw new NotSupportedException($"{nameof(LabelPrintingSupplierDataCheckItem)} doesn't support {nameof(ISupplierDataCheckItem.IdGosContractGoods)} property");

        IEnumerable<KizItem> ISupplierDataCheckItem.KizOrigin => throw new NotSupportedException($"{nameof(LabelPrintingSupplierDataCheckItem)} doesn't support {nameof(ISupplierDataCheckItem.KizOrigin)} property");

        /// <summary>
        /// True only when GTIN holds non-whitespace text; a null, empty or blank GTIN gives false.
        /// </summary>
        public bool IsKiz => !string.IsNullOrWhiteSpace(_item.GTIN);

        public Guid IdLotGlobal => _item.ID_LOT_GLOBAL;

        /// <summary>
        /// The explicit BestBefore member returns this same field as a plain DateTime, so this
        /// nullable value always has a value.
        /// </summary>
        [SupplierDataCheck(TypeSupplierDataCheck.BEST_BEFORE)]
        public DateTime? BEST_BEFORE
        {
            get { return _item.BEST_BEFORE; }
        }

        public decimal SupplierPriceNoVat
        {
            get { return _item.PRICE_SUP_WITHOUT_VAT; }
        }

        [SupplierDataCheck(TypeSupplierDataCheck.REGISTER_PRICE)]
        public decimal REGISTER_PRICE
        {
            get { return _item.REGISTER_PRICE; }
        }

        /// <summary>
        /// One property serves three check types, and all of them read GOODS_NAME.
        /// </summary>
        [SupplierDataCheck(TypeSupplierDataCheck.GoodsName)]
        [SupplierDataCheck(TypeSupplierDataCheck.GOODS_FULLNAME)]
        [SupplierDataCheck(TypeSupplierDataCheck.GOODS_NAME)]
        public string GOODS_NAME
        {
            get { return _item.GOODS_NAME; }
        }

        /// <summary>
        /// The explicit ProducerPrice member returns this field as a plain decimal, so this
        /// nullable value is never null.
        /// </summary>
        [SupplierDataCheck(TypeSupplierDataCheck.PRICE_PROD_NO_VAT)]
        [SupplierDataCheck(TypeSupplierDataCheck.PRICE_PROD)]
        public decimal? PRICE_PROD
        {
            get { return _item.PRICE_PROD; }
        }

        /// <summary>
        /// Four check types share this one value, read from ADPRICE_SUP.
        /// </summary>
        [SupplierDataCheck(TypeSupplierDataCheck.ADPRICE_SUP)]
        [SupplierDataCheck(TypeSupplierDataCheck.ADPRICE)]
        [SupplierDataCheck(TypeSupplierDataCheck.PRICE_PROD_ADPRICE)]
        [SupplierDataCheck(TypeSupplierDataCheck.PRICE_PROD_SUP_ADPRICE)]
        public decimal? ADPRICE_SUP
        {
            get { return _item.ADPRICE_SUP; }
        }

        [SupplierDataCheck(TypeSupplierDataCheck.VAT_SUP)]
        public decimal? VAT_SUP
        {
            get { return _item.VAT_SUP; }
        }

        [SupplierDataCheck(TypeSupplierDataCheck.RETAIL_PRICE_VAT)]
        public decimal? RETAIL_PRICE_VAT
        {
            get { return _item.RETAIL_PRICE_VAT; }
        }

        public string SeriesNumber => _item.SERIES_NUMBER;

        /// <summary>
        /// RetailVat, SupplierPriceVat and RetailAdprice throw NotSupportedException on every read,
        /// like the explicit members above.
        /// </summary>
        public decimal RetailVat => throw new NotSupportedException($"{nameof(LabelPrintingSupplierDataCheckItem)} doesn't support {nameof(ISupplierDataCheckItem.RetailVat)} property");

        public decimal SupplierPriceVat => throw new NotSupportedException($"{nameof(LabelPrintingSupplierDataCheckItem)} doesn't support {nameof(ISupplierDataCheckItem.SupplierPriceVat)} property");

        public decimal RetailAdprice => throw new NotSupportedException($"{nameof(LabelPrintingSupplierDataCheckItem)} doesn't support {nameof(ISupplierDataCheckItem.RetailAdprice)} property");

        /// <summary>
        /// IdItemGlobal is the document item id, while IdLotGlobal above is the lot id; the two are
        /// different fields.
        /// </summary>
        public Guid IdItemGlobal => _item.ID_DOCUMENT_ITEM;

        public string GTIN => _item.GTIN;

        public long IdSupplier => _item.ID_SUPPLIER;
    }
}
