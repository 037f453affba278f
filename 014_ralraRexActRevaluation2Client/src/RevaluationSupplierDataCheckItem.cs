/*
 * Presents one revaluation act line to supplier data checks. Every property reads the wrapped line
 * at the moment it is called, so later changes to the line show up on the next read. The
 * revaluation source and RevaluationItem let a check trace its result back to the line.
 */
using System;
using System.Collections.Generic;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Строка акта переоценки для проверок данных поставщика: значения читаются из строки акта
    /// (цены - новые, после переоценки).
    /// </summary>
    public class RevaluationSupplierDataCheckItem : ISupplierDataCheckItem
    {
        private readonly ACT_REVALUATION2_ITEM _item;

        public RevaluationSupplierDataCheckItem(ACT_REVALUATION2_ITEM item)
        {
            _item = item;
        }

        /// <summary>Проверяемая строка акта.</summary>
        public ACT_REVALUATION2_ITEM RevaluationItem => _item;

        /// <summary>Наименование товара (для журнала).</summary>
        public string GOODS => _item.GOODS;

        public decimal ProducerPrice => _item.PRODUCER_PRICE;
        public decimal RegisterPrice => _item.REGISTER_PRICE;
        public decimal RetailPriceVat => _item.RETAIL_PRICE_VAT;
        public decimal RetailVat => _item.RETAIL_VAT;
        public decimal RetailAdprice => _item.RETAIL_ADPRICE;
        public decimal SupplierAdprice => _item.SUPPLIER_ADPRICE;
        /// <summary>
        /// The price without VAT comes from SUPPLIER_PRICE.
        /// </summary>
        public decimal SupplierPriceNoVat => _item.SUPPLIER_PRICE;
        public decimal SupplierPriceVat => _item.SUPPLIER_PRICE_VAT;
        public decimal SupplierVat => _item.SUPPLIER_VAT;
        public long IdGoods => _item.ID_GOODS;
        public bool SupplierUseVat => _item.SUPPLIER_USE_VAT;
        public int Numerator => _item.NUMERATOR;
        public int Denominator => _item.DENOMINATOR;
        public DateTime BestBefore => _item.BEST_BEFORE;
        public Guid IdLotGlobal => _item.ID_LOT_GLOBAL;
        public string SeriesNumber => _item.SERIES;
        /// <summary>
        /// Always false for revaluation lines, whatever the line holds.
        /// </summary>
        public bool PricingUseRetailVat => false;
        public Guid IdGosContractGoods => _item.ID_GOS_CONTRACT_GOODS;
        public bool IsKiz => _item.IS_KIZ;
        /// <summary>
        /// The line's own global id, not a lot or goods id.
        /// </summary>
        public Guid IdItemGlobal => _item.ID_ACT_REVALUATION2_ITEM_GLOBAL;
        /// <summary>
        /// GTIN returns the line's KIZ_SGTIN value.
        /// </summary>
        public string GTIN => _item.KIZ_SGTIN;
        public IEnumerable<KizItem> KizOrigin => _item.Kiz;
        public long IdSupplier => _item.ID_SUPPLIER;
    }
}
