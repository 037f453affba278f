namespace ralraRex.Interfaces
{
	/// <summary>
	/// Reads and writes the members of one type by name.
	/// </summary>
	public interface IReflectionHelper
	{
		/// <summary>
		/// The member's value, or null when the type has no such member.
		/// </summary>
		object GetValue(object obj, string name);

		/// <summary>
		/// Sets the member's value; an unknown or read-only member is ignored.
		/// </summary>
		void SetValue(object obj, string name, object value);
	}
}
