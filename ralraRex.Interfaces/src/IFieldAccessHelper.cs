namespace ralraRex.Interfaces
{
	/// <summary>
	/// Access to the members of one type by name: its fields (of any visibility, base types
	/// included), else its properties of that name.
	/// </summary>
	public interface IFieldAccessHelper : IReflectionHelper
	{
	}
}
