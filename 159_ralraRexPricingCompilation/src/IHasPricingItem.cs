/*
 * Contract for objects that expose, read-only, the pricing item they carry.
 */
namespace ralraRex.Pricing.Compilation
{
  public interface IHasPricingItem
  {
    IPricingItem PricingItem
    {
      get;
    }
  }
}
