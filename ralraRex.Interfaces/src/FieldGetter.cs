namespace ralraRex.Interfaces
{
	/// <summary>
	/// Reads one field or property of an object.
	/// </summary>
	public delegate object FieldGetter(object obj);
}
