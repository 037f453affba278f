/*
 * Declares read-only views of a revaluation act and its items: the act exposes a contractor id,
 * and each item exposes goods and lot ids, original and current sale prices, an adprice, a
 * best-before date and a numerator-denominator pair.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using System;

namespace ralraRex.ActRevaluation2.BusinessObjects
{
    public interface IActRevaluation
    {
        long IdContractor { get; }

    }

    public interface IActRevaluationItem
    {
        long IdGoods { get; }

        decimal OriginalPriceSal { get; }

        decimal PriceSal { get; }

        DateTime BestBefore { get; }

        int Denominator { get; }

        int Numerator { get; }

        decimal AdpriceSal { get; }

        Guid IdLotGlobal { get; }
    }
}
