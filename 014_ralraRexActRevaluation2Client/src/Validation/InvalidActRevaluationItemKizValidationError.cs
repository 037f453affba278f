using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка строки акта переоценки: количество отсканированных КИЗ не соответствует количеству товара.
	/// </summary>
	internal class InvalidActRevaluationItemKizValidationError : BaseSummaryValidationError
	{
		public InvalidActRevaluationItemKizValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item)
		{
			GTINUtilsEx.KizEntityValidate<ACT_REVALUATION2_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
		}
	}
}
