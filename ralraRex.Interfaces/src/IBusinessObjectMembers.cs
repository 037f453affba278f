namespace ralraRex.Interfaces
{
	/// <summary>
	/// A dictionary item as its edit form sees it: its id and its name.
	/// </summary>
	public interface IBusinessObjectMembers
	{
		long BusinessObjectId { get; set; }

		string BusinessObjectName { get; }
	}
}
