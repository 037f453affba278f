/*
 * Internal contract for objects exposing an OptPriceItemCalculator through a read-only property.
 */
namespace ralraRex.Pricing.Compilation
{
    interface IOptPrice
    { 
        OptPriceItemCalculator Calculator { get; }
    }
}
