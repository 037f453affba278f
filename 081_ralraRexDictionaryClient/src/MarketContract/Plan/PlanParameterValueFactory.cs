/*
 * Maps each PlanParameter to a fresh typed value holder, and keeps one shared empty holder per
 * parameter. PurchaseQty gets a QuantityBonusDual holder, the store-place parameters get a
 * DataRowItem holder, and the other listed parameters get a decimal holder.
 */
using System;
using System.Collections.Generic;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    internal static class PlanParameterValueFactory
    {
        /// <summary>
        /// Filled lazily by Empty and never cleared, so each parameter keeps one instance for the
        /// life of the type.
        /// </summary>
        private static readonly Dictionary<PlanParameter, PlanParameterValue> EmptyCache = new Dictionary<PlanParameter, PlanParameterValue>();

        /// <summary>
        /// Returns the same cached object on every call for p, so a caller that sets its Value
        /// changes it for every later caller.
        /// </summary>
        public static PlanParameterValue Empty(PlanParameter p)
        {
            if (!EmptyCache.ContainsKey(p))
            {
                EmptyCache.Add(p, Create(p));
            }
            return EmptyCache[p];
        }

        public static PlanParameterValue Create(PlanParameter p)
        {
            switch (p)
            {
                case PlanParameter.PurchaseQty:
                    return new PlanParameterValue<QuantityBonusDual>();
                case PlanParameter.PurchasePlan:
                case PlanParameter.PurchaseSum:
                case PlanParameter.SaleQty:
                case PlanParameter.SalePlan:
                case PlanParameter.SaleBonus:
                case PlanParameter.SaleProvisorBonus:
                case PlanParameter.SaleSum:
                case PlanParameter.SumGrantedMarkup:
                case PlanParameter.StoreMinQty:
                    return new PlanParameterValue<decimal>();
                case PlanParameter.PurchaseStorePlace:
                case PlanParameter.SaleStorePlace:
                case PlanParameter.StoreStorePlace:
                    return new PlanParameterValue<DataRowItem>();
                default:
                    throw new ArgumentOutOfRangeException("p");
            }
        }
    }
}
