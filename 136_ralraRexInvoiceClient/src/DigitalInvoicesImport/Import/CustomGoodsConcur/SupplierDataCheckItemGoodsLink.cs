/*
 * Presents one invoice line that has been matched to a goods record as an item for supplier data
 * checks. Only the goods id, the register prices and the goods name come from the wrapped link.
 * Most price fields return fixed neutral values (0, false, 1/1, empty string, DateTime.MinValue,
 * Guid.Empty). A few properties throw NotSupportedException instead. The
 * SupplierDataCheckAttribute markers tie individual properties to the check types that use them.
 */
using System;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.SupplierDataCheck;
using ralraRex.Kiz.Extensions.Markings;
using System.Collections.Generic;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    class SupplierDataCheckItemGoodsLink : SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem
    {
        private readonly DigitalInvoiceItemGoodsLink _item;

        public SupplierDataCheckItemGoodsLink(DigitalInvoiceItemGoodsLink item)
        {
            _item = item;
        }


        /// <summary>
        /// Reads through ConcuredGoods with no null check, so the link must already have a matched
        /// goods record before IdGoods is read.
        /// </summary>
        public long IdGoods { get { return _item.ConcuredGoods.ID_GOODS; } }

        /// <summary>
        /// This and the following fixed zero or false values stand for prices the import link does
        /// not hold.
        /// </summary>
        public decimal ProducerPrice { get { return 0; } }

        public decimal SupplierAdprice { get { return 0; } }

        public bool SupplierUseVat { get { return false; } }

        public decimal SupplierVat { get { return 0; } }

        /// <summary>
        /// Numerator and Denominator are both fixed at 1, so any ratio built from them is 1.
        /// </summary>
        public int Numerator { get { return 1; } }

        public int Denominator { get { return 1; } }

        /// <summary>
        /// Marks this value as input to the two register-price checks. A missing register price on
        /// the invoice line is reported as 0.
        /// </summary>
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.DisproportionaterDiscountSupplierRegisterPrice)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.RegisterPriceGreaterThanSupplierPrice)]
        public decimal InvoiceItemGoodsRegisterPrice { get { return _item.InvoiceItemGoodsRegisterPrice ?? 0; } }

        /// <summary>
        /// Falls back in order: the invoice line's register price, then the matched goods' register
        /// price, then 0. For example, (null, 150) gives 150, (120, 150) gives 120, and (null,
        /// null) gives 0.
        /// </summary>
        public decimal RegisterPrice { get { return _item.InvoiceItemGoodsRegisterPrice ?? _item.ConcuredGoodsRegisterPrice ?? 0; } }

        public decimal SupplierPriceNoVat { get { return 0; } }

        public decimal RetailPriceVat { get { return 0; } }

        public DateTime BestBefore { get { return DateTime.MinValue; } }

        public Guid IdLotGlobal { get { return Guid.Empty; } }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through the interface, and reading it
        /// throws.
        /// </summary>
        Guid SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.IdGosContractGoods
        {
            get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support IdGosContractGoods property"); }
        }

        public bool IsKiz
        {
            get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support IsKiz property"); }
        }

        IEnumerable<KizItem> SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.KizOrigin
        {
            get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support KizOrigin property"); }
        }

        /// <summary>
        /// Marks the invoice line's own goods name as input to the name-change and contract-data
        /// checks.
        /// </summary>
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.AttemptChangeNameGoods)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.DiscrepancyContractData)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.DiscrepancyContractDataProducerPrice)]
        public string InvoiceItemGoodsName { get { return _item.InvoiceItemGoodsName; } }

        /// <summary>
        /// SeriesNumber, IdItemGlobal and GTIN return empty values rather than throwing, so checks
        /// that read them see "not present".
        /// </summary>
        public string SeriesNumber { get { return string.Empty; } }

        public decimal SupplierPriceVat { get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support SupplierPriceVat property"); } }

        public decimal RetailVat { get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support RetailVat property"); } }

        public decimal RetailAdprice { get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support RetailAdprice property"); } }

        public bool PricingUseRetailVat { get { return false; } }

        public Guid IdItemGlobal { get { return Guid.Empty; } }

        public string GTIN { get { return string.Empty; } }

        /// <summary>
        /// IdSupplier throws here, so checks needing a supplier must take it from the environment
        /// object instead.
        /// </summary>
        public long IdSupplier { get { throw new NotSupportedException("SupplierDataCheckItemGoodsLink doesn't support IdSupplier property"); } }
    }
}
