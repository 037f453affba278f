namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// An error of one row of a document. Besides the row's own message it has a summary message:
	/// the text shown once for the whole document when any of its rows fails the same check.
	/// </summary>
	public abstract class SummaryValidationError : ValidationError
	{
		public virtual string SummaryMessage
		{
			get { return Message; }
		}
	}
}
