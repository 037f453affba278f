/*
 * Supplies a list of the same ISupplierDataCheckItem type that check logic receives.
 */
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.Interfaces
{
	public interface IOtherItems
	{
		List<SupplierDataCheck.ISupplierDataCheckItem> GetAllItems();
	}
}
