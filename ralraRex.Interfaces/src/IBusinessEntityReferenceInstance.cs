namespace ralraRex.Interfaces
{
	/// <summary>
	/// A reference of one loaded object: the reference's description and the object it points to.
	/// </summary>
	public interface IBusinessEntityReferenceInstance
	{
		BusinessEntityReference Reference { get; }

		object RefObject { get; set; }
	}
}
