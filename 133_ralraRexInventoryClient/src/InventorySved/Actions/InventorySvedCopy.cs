/*
 * Grid action that runs the shared base action in Copy mode, so each run opens a new form.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedCopy : InventorySvedBase
	{
		public InventorySvedCopy()
			: base(EEditMode.Copy)
		{
		}
	}
}
