using System.Collections.Generic;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// The business logic a dictionary form edits its items through.
	/// </summary>
	public interface IBusinessLogicMembers
	{
		IList<DomainObject> List(string pFilter, EMode pMode);

		DomainObject Load(long itemId, EMode pMode);

		/// <summary>
		/// Saves the item and returns its id.
		/// </summary>
		long Save(DomainObject item, EMode pMode);

		void Delete(long itemId, bool deleting);
	}
}
