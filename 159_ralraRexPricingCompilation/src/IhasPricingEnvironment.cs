/*
 * Contract for objects that expose, read-only, their shared pricing environment.
 */
namespace ralraRex.Pricing.Compilation
{
  public interface IHasPricingEnvironment
  {
    IPricingEnvironment PricingEnvironment
    {
      get;
    }
  }
}
