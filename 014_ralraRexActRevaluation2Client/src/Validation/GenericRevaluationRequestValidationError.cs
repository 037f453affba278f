using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Данные об ошибке проверки по заявке на переоценку по типу проверки
	/// </summary>
	internal class GenericRevaluationRequestValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="type"></param>
		/// <param name="args"></param>
		public GenericRevaluationRequestValidationError(RevaluationRequestValidationType type, RevaluationRequestValidationArgs args)
		{
			// The validator writes both messages directly into the base fields.
			RevaluationRequestValidator.IsValid(type, args, out _message, out _summaryMessage);
		}
	}
}
