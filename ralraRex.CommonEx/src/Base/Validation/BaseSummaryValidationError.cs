namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A row check that stops the document: the constructor sets the row's message and the
	/// document's summary message; an empty message means the row passed.
	/// </summary>
	public class BaseSummaryValidationError : SummaryValidationError
	{
		protected string _message;

		protected string _summaryMessage;

		public override string Message
		{
			get { return _message; }
		}

		public override string SummaryMessage
		{
			get { return _summaryMessage; }
		}
	}
}
