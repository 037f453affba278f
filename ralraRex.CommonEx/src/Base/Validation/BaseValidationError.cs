namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A check of a document that stops it: the check's constructor sets the message, and an
	/// empty message means the document passed.
	/// </summary>
	public class BaseValidationError : ValidationError
	{
		protected string _message;

		public override string Message
		{
			get { return _message; }
		}
	}
}
