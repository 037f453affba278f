namespace ralraRex.Interfaces
{
	/// <summary>
	/// Writes one field or property of an object.
	/// </summary>
	public delegate void FieldSetter(object obj, object value);
}
