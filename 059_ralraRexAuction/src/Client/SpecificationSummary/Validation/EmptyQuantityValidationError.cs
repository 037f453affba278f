/*
 * Validation error for an auction specification summary that sets its message only when the bid
 * quantity is zero.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.Client.SpecificationSummary.Validation
{
  internal class EmptyQuantityValidationError : BaseValidationError
  {
    public EmptyQuantityValidationError(AUCTION_SPECIFICATION_SUMMARY obj)
    {
      if (obj.BID_QUANTITY == 0)
      {
        _message = "Не указано количество товаров";
      }
    }
  }
}
