namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A check of a document that the user may go past: the check's constructor sets the message,
	/// and an empty message means the document passed.
	/// </summary>
	public class BaseValidationWarning : ValidationError
	{
		protected string _message;

		public override string Message
		{
			get { return _message; }
		}

		public override ValidationErrorType ErrorType
		{
			get { return ValidationErrorType.Warning; }
		}
	}
}
