namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// Runs the checks of an item: adds to e the errors and warnings of e.Item at e.Level (of the
	/// field e.FieldName at field level).
	/// </summary>
	public delegate void ValidationHandler(object sender, ValidationArgs e);
}
