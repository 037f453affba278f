/*
 * Read-only contract for an assortment plan position: a goods identifier plus four decimal price
 * and markup values.
 */
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Compilation
{
  public interface IAssortmentPlanPosition
  {
    long IdGoods { get; }
    decimal PRICE_SAL { get; }
    decimal ADPRICE_SAL { get; }
    decimal MIN_ADPRICE { get; }
    decimal MAX_ADPRICE { get; }
  }
}
