/*
 * Contract for calculating a pricing entry from an original item and a value under a price-select
 * rule; one overload adds an assortment-plan flag.
 */
namespace ralraRex.Pricing.Compilation
{
  public interface ILinkedPricingModels
  {
    bool HasModels { get; }
    void CalculateEntry(BusinessObjects.TypePriceSelectRule priceSelectRule, IPricingItem original, PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice);
    void CalculateEntry(BusinessObjects.TypePriceSelectRule priceSelectRule, IPricingItem original, PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice, bool useAssortPlan);
  }
}
