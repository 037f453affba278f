/*
 * Warning-level twin of the error check, built on BaseSummaryValidationWarning: the same Validate
 * call fills the inherited message fields only when the line fails.
 */
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDisassembling.Client.Validation
{
	internal class InvalidActDisassemblingItemKizValidationWarning : BaseSummaryValidationWarning
	{
		public InvalidActDisassemblingItemKizValidationWarning(ACT_DISASSEMBLING obj, ACT_DISASSEMBLING_ITEM item)
		{
			InvalidActDisassemblingItemKizValidation.Validate(obj, item, ref _message, ref _summaryMessage);
		}
	}
}
