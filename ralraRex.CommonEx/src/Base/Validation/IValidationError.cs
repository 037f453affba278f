namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// The result of one check: its message (empty when the check passed) and its weight.
	/// </summary>
	public interface IValidationError
	{
		string Message { get; }

		ValidationErrorType ErrorType { get; }
	}
}
