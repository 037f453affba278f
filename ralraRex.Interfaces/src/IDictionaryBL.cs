using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic of a simple dictionary: its items by filter, one item by id, and
	/// deletion (or restoring, with deleting false) of an item.
	/// </summary>
	public interface IDictionaryBL
	{
		ArrayList List(string filter);

		DomainObject Load(long itemId);

		void Delete(long itemId, bool deleting);
	}
}
