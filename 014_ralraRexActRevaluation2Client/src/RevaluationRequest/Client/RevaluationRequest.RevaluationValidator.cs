/*
 * Declares the possible check outcomes, where NotApplied stands apart from Valid and Invalid, and
 * the kinds of request checks.
 */
namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    public enum RevaluationRequestValidationResult
    {
        Valid,
        Invalid,
        NotApplied
    }

    /// <summary>
    /// Members are implicitly numbered from 0, so reordering them changes their values.
    /// </summary>
    public enum RevaluationRequestValidationType
    {
        CheckRecipient,
        CheckAdprice,
        CheckPrice,
        CheckMinBestBefore,
        CheckAllowPriceUp,
        CheckGoods,
        CheckMaxBestBefore,
        CheckDisassembled,
        CheckDuplicateRequestLots,
    }
}
