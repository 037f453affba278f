/*
 * Error-level form of the KIZ line check: the constructor passes the inherited message fields by
 * ref to the shared Validate, which sets them only on a mismatch.
 */
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDisassembling.Client.Validation
{
	internal class InvalidActDisassemblingItemKizValidationError : BaseSummaryValidationError
	{
		public InvalidActDisassemblingItemKizValidationError(ACT_DISASSEMBLING obj, ACT_DISASSEMBLING_ITEM item)
		{
			InvalidActDisassemblingItemKizValidation.Validate(obj, item, ref _message, ref _summaryMessage);
		}
	}
}
