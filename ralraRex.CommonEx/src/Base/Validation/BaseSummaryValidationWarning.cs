namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A row check that the user may go past: the constructor sets the row's message and the
	/// document's summary message; an empty message means the row passed.
	/// </summary>
	public class BaseSummaryValidationWarning : BaseValidationWarning
	{
		protected string _summaryMessage;

		public virtual string SummaryMessage
		{
			get { return _summaryMessage; }
		}
	}
}
