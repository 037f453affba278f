namespace ralraRex.Interfaces
{
	/// <summary>
	/// A detail item that belongs to a master item (e.g. a goods code of a goods item).
	/// </summary>
	public interface IMasterItemMember
	{
		long ID_MASTER_ITEM { get; set; }

		string MASTER_ITEM_NAME { get; set; }
	}
}
