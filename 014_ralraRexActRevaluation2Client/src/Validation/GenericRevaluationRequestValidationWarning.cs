using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Предупреждение проверки по заявке на переоценку по типу проверки
	/// </summary>
    internal class GenericRevaluationRequestValidationWarning : BaseValidationWarning
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="type"></param>
		/// <param name="args"></param>
        public GenericRevaluationRequestValidationWarning(RevaluationRequestValidationType type, RevaluationRequestValidationArgs args)
		{
            // The summary is thrown away because a warning has only _message.
            string summaryMessage;
            RevaluationRequestValidator.IsValid(type, args, out _message, out summaryMessage);
		}
	}
}
