/*
 * Wraps one INVENTORY_VED_ITEM so the supplier data check can read its goods, prices, series and
 * identifiers through ISupplierDataCheckItem. The SupplierDataCheck attributes on the class name
 * check types for the whole line, and those on individual properties name check types for that
 * value. Several values appear twice, once under an interface-style name and once under an
 * upper-case name that carries the attribute; both read the same item field. Members for marking
 * codes, GTIN and state-contract goods throw NotSupportedException.
 */
namespace ralraRex.Inventory.Client.InventoryVed.New.BusinessObject
{
    using System;
    using System.Collections.Generic;
    using SupplierDataCheck;
    using ralraRex.SupplierDataCheck.SupplierDataCheck;
    using ralraRex.Kiz.Extensions.Markings;
    using Kiz.Extensions;

    [SupplierDataCheckAttribute(TypeSupplierDataCheck.NonZeroRegisterPriceValidator)]
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.ProductionPriceInvariabilityValidator)]
    public class InventoryVedSupplierDataCheckItem : ISupplierDataCheckItem
    {
        /// <summary>
        /// Every getter reads this item live and nothing is copied at construction; a null item
        /// makes every getter throw except those that return a constant or throw
        /// NotSupportedException anyway.
        /// </summary>
        private readonly INVENTORY_VED_ITEM _item;

        public InventoryVedSupplierDataCheckItem(INVENTORY_VED_ITEM item)
        {
            _item = item;
        }

        public long IdGoods
        {
            get { return _item.ID_GOODS; }
        }

        public decimal ProducerPrice
        {
            get { return _item.PRICE_PROD; }
        }

        public decimal SupplierAdprice
        {
            get { return _item.SUP_ADPRICE; }
        }

        public bool SupplierUseVat
        {
            // This is always false whatever VAT_SUP holds, even though that rate is still exposed
            // through SupplierVat and VAT_SUP.
            get { return false; }
        }

        public decimal SupplierVat
        {
            get { return _item.VAT_SUP; }
        }

        public int Numerator
        {
            get { return _item.NUMERATOR; }
        }

        public int Denominator
        {
            get { return _item.DENOMINATOR; }
        }

        public decimal RegisterPrice
        {
            get { return _item.REGISTER_PRICE; }
        }

        public decimal SupplierPriceNoVat
        {
            // The supplier price without VAT comes from PRICE_SUP, while SupplierPriceVat reads
            // the separate SUP_PRICE_VAT field.
            get { return _item.PRICE_SUP; }
        }

        public decimal RetailPriceVat
        {
            get { return _item.RETAIL_PRICE_VAT; }
        }

        public DateTime BestBefore
        {
            // This reads the same field as SERIES_BEST_BEFORE, but only that property carries the
            // best-before check attribute.
            get { return _item.SERIES_BEST_BEFORE; }
        }

        public Guid IdLotGlobal
        {
            get { return _item.ID_LOT_GLOBAL; }
        }

        public string GOODS_NAME
        {
            get { return _item.GOODS_NAME; }
        }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.BestBeforeValidator)]
        public DateTime SERIES_BEST_BEFORE
        {
            get { return _item.SERIES_BEST_BEFORE; }
        }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RegisterPriceGreaterThanRetailPriceValidator)]
        public decimal REGISTER_PRICE
        {
            get { return _item.REGISTER_PRICE; }
        }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.MarginUpperThresholdValidator)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.MarginLowerThresholdValidator)]
        public decimal PRICE_PROD
        {
            get { return _item.PRICE_PROD; }
        }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.AdditionalChargeUpperThresholdValidator)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.AdditionalChargeLowerThresholdValidator)]
        public decimal SUP_ADPRICE
        {
            get { return _item.SUP_ADPRICE; }
        }

        public decimal VAT_SUP
        {
            get { return _item.VAT_SUP; }
        }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RetailPriceWithVatValidator)]
        public decimal RETAIL_PRICE_VAT
        {
            get { return _item.RETAIL_PRICE_VAT; }
        }

        public string SeriesNumber
        {
            get { return _item.SERIES_NUMBER; }
        }


        public decimal RetailVat
        {
            // This is the VAT per unit, not a line total.
            get { return _item.RETAIL_VAT_PER_UNIT; }
        }

        public decimal SupplierPriceVat
        {
            get { return _item.SUP_PRICE_VAT; }
        }

        public decimal RetailAdprice
        {
            get { return _item.RETAIL_ADPRICE; }
        }

        bool ISupplierDataCheckItem.PricingUseRetailVat
        {
            // The value is fixed at false for every item.
            get { return false; }
        }

        Guid ISupplierDataCheckItem.IdGosContractGoods
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckItem doesn't support IdGosContractGoods property"); }
        }


        /// <summary>
        /// Because the property is public, reading it through the class type also throws, not only
        /// reading it through the interface.
        /// </summary>
        public bool IsKiz
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckItem doesn't support IsKiz property"); }
        }

        IEnumerable<KizItem> ISupplierDataCheckItem.KizOrigin
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckItem doesn't support KizOrigin property"); }
        }

        public Guid IdItemGlobal
        {
            // The line is identified by the global id of its inventory item.
            get { return _item.ID_INVENTORY_VED_ITEM_GLOBAL; }
        }

        public string GTIN
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckItem doesn't support GTIN property"); }
        }

        public long IdSupplier
        {
            get { return _item.ID_SUPPLIER; }
        }
    }
}
