/*
 * Adapts one movement line to the supplier data check framework through ISupplierDataCheckItem,
 * IXGroupItem, ISimpleKizEntity and ILotInfo. The SupplierDataCheck attributes on the class and on
 * the public properties tag which check types use which value; for example, SUPPLIER_ADPRICE
 * serves the supplier price, supplier price with VAT, Adp and GospArt checks. Values are read from
 * the wrapped MOVEMENT_ITEM each time they are asked for. Setters throw NotSupportedException, and
 * members with no movement counterpart return a fixed value or throw.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Movement.BusinessObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Movement.Client
{
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.Vat)]
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.Code)]
    public class MovementSupplierDataCheckItem : ISupplierDataCheckItem, IXGroupItem, ISimpleKizEntity, ILotInfo
    {
        /// <summary>
        /// The wrapped line is not checked for null, so a null item fails only when a property is
        /// read.
        /// </summary>
        private readonly MOVEMENT_ITEM _item;

        public MovementSupplierDataCheckItem(MOVEMENT_ITEM item)
        {
            _item = item;
        }

        long ISupplierDataCheckItem.IdGoods => _item.ID_GOODS;

        decimal ISupplierDataCheckItem.ProducerPrice => _item.PRICE_PRODUCER;

        int ISupplierDataCheckItem.Numerator => _item.NUMERATOR;

        int ISupplierDataCheckItem.Denominator => _item.DENOMINATOR;

        decimal ISupplierDataCheckItem.SupplierAdprice => _item.SUPPLIER_ADPRICE;

        bool ISupplierDataCheckItem.SupplierUseVat => _item.SUPPLIER_USE_VAT;

        decimal ISupplierDataCheckItem.SupplierVat => _item.SUPPLIER_VAT;

        decimal ISupplierDataCheckItem.RegisterPrice => _item.REGISTER_PRICE;

        decimal ISupplierDataCheckItem.RetailPriceVat => _item.PRICE_SALE;

        DateTime ISupplierDataCheckItem.BestBefore => _item.BEST_BEFORE;

        
        /// <summary>
        /// Always false for movement lines, whatever the item holds.
        /// </summary>
        bool ISupplierDataCheckItem.PricingUseRetailVat => false;

        Guid ISupplierDataCheckItem.IdGosContractGoods => throw new NotSupportedException();

        IEnumerable<KizItem> ISupplierDataCheckItem.KizOrigin => _item.KizOrigin;

        public bool IsKiz => _item.IS_KIZ;

        /// <summary>
        /// Always empty; the lot is exposed instead through IdLot as the source lot's numeric id.
        /// </summary>
        public Guid IdLotGlobal => Guid.Empty;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.BestBefore)]
        public DateTime BEST_BEFORE => _item.BEST_BEFORE;

        decimal ISupplierDataCheckItem.SupplierPriceNoVat => _item.PRICE_SUPPLIER;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RegisterPrice)]
        public decimal REGISTER_PRICE => _item.REGISTER_PRICE;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RetailPrice)]
        public decimal PRICE_SALE => _item.PRICE_SALE;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPrice)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPriceWithVat)]
        public decimal PRICE_PRODUCER => _item.PRICE_PRODUCER;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.SupplierPrice)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.SupplierPriceWithVat)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.Adp)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.GospArt)]
        public decimal SUPPLIER_ADPRICE => _item.SUPPLIER_ADPRICE;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.DisCount)]
        public decimal SUPPLIER_VAT => _item.SUPPLIER_VAT;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.Kater)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.Mdlp)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.Mode)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.Ost)]
        public string GOODS_NAME => _item.GOODS_NAME;

        public string SeriesNumber => _item.SERIES_NUMBER;

        /// <summary>
        /// Retail VAT, retail add-on price and GTIN have no movement value here, so any check that
        /// reads them gets NotSupportedException.
        /// </summary>
        public decimal RetailVat => throw new System.NotSupportedException($"{nameof(MovementSupplierDataCheckItem)} doesn't support RetailVat property");

        public decimal SupplierPriceVat  => _item.PRICE_SUPPLIER_VAT;

        public decimal RetailAdprice => throw new System.NotSupportedException($"{nameof(MovementSupplierDataCheckItem)} doesn't support {nameof(RetailAdprice)} property");

        public DateTime OrderDate => default(DateTime);

        public long IdMovementTo => _item.ID_LOT_FROM;

        public Guid IdItemGlobal => _item.ID_MOVEMENT_ITEM_GLOBAL;

        public string GTIN => throw new System.NotSupportedException($"{nameof(MovementSupplierDataCheckItem)} doesn't support {nameof(GTIN)} property");

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.KizAbsence)]
        public IEnumerable<KizItem> KizOrigin => _item.KizOrigin;

        public long IdSupplier => _item.ID_SUPPLIER;

        /// <summary>
        /// The document item id is the line's global id. It and the two settable properties below
        /// can be read but throw on assignment.
        /// </summary>
        public Guid ID_DOCUMENT_ITEM { get => _item.ID_MOVEMENT_ITEM_GLOBAL; set => throw new NotSupportedException(); }
        public bool IS_KIZ { get => _item.IS_KIZ; set => throw new NotSupportedException(); }
        public IList<KizItem> Kiz => _item.Kiz;

        public decimal QUANTITY { get => _item.QUANTITY; set => throw new NotSupportedException(); }

        public long IdLot => _item.ID_LOT_FROM;

        /// <summary>
        /// As ILotInfo, the line counts as marked only when its source lot is marked and the line
        /// is not unmarked. For example, LOT_FROM_IS_KIZ true with UNKIZ true gives false, while
        /// the public IsKiz still returns IS_KIZ.
        /// </summary>
        bool ILotInfo.IsKiz => _item.LOT_FROM_IS_KIZ && !_item.UNKIZ;
    }
}
