/*
 * Presents one document line to the checks as read-only values. These cover producer, register,
 * supplier and retail prices with their VAT and markups, the goods and supplier ids, a Numerator
 * and Denominator pair, the best-before date, lot and series, and the KIZ marking data with its
 * GTIN. Every member is get-only, so checks cannot change a line through this interface.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    public interface ISupplierDataCheckItem
    {
        decimal ProducerPrice { get; }
        decimal RegisterPrice { get; }
        decimal RetailPriceVat { get; }
        decimal RetailVat { get; }
        decimal RetailAdprice { get; }
        decimal SupplierAdprice { get; }
        decimal SupplierPriceNoVat { get; }
        decimal SupplierPriceVat { get; }
        decimal SupplierVat { get; }
        long IdGoods { get; }
        bool SupplierUseVat { get; }
        int Numerator { get; }
        int Denominator { get; }
        DateTime BestBefore { get; }
        Guid IdLotGlobal { get; }
        string SeriesNumber { get; }
        bool PricingUseRetailVat { get; }
        Guid IdGosContractGoods { get; }
        bool IsKiz { get; }
        Guid IdItemGlobal { get; }
        string GTIN { get; }
        IEnumerable<KizItem> KizOrigin { get; }
        long IdSupplier { get; }
    }
}
