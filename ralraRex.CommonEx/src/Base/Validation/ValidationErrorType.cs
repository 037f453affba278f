namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// How a check's message weighs: an error stops the document, a warning lets the user go on,
	/// a fatal error stops it whatever the user says.
	/// </summary>
	public enum ValidationErrorType
	{
		Error,
		Warning,
		Fatal
	}
}
