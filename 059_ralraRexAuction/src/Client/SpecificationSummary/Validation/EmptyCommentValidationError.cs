/*
 * Validation error for a summary specification whose SPECIFICATION_COMMENT is null or empty; a
 * comment made only of spaces counts as present.
 */
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Auction.Client.SpecificationSummary.Validation
{
    internal class EmptyCommentValidationError : BaseValidationError
    {
        public EmptyCommentValidationError(AUCTION_SPECIFICATION_SUMMARY obj)
        {
            if (string.IsNullOrEmpty(obj.SPECIFICATION_COMMENT))
            {
                _message = "Не указан комментарий";
            }
        }
    }
}
