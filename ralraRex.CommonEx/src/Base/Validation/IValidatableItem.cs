namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// A row that can be checked: its list hands it the handler that runs its checks, its
	/// validator runs them for a field or for the whole row, its text names it in messages.
	/// </summary>
	public interface IValidatableItem
	{
		ValidationHandler ValidationHandler { get; set; }

		ItemValidator Validator { get; }

		string ItemText { get; }
	}
}
