namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A check of a document or of one of its rows. The check runs in the constructor of the
	/// derived class and leaves its message there; a null or empty message means the check passed.
	/// A check is an error unless the derived class says otherwise.
	/// </summary>
	public abstract class ValidationError : IValidationError
	{
		public abstract string Message { get; }

		public virtual ValidationErrorType ErrorType
		{
			get { return ValidationErrorType.Error; }
		}

		public override string ToString()
		{
			return Message;
		}
	}
}
