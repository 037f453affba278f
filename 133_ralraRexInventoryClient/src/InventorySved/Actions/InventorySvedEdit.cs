/*
 * Grid action that runs the shared base action in Edit mode, reusing a form already open for the
 * row.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedEdit : InventorySvedBase
	{
		public InventorySvedEdit()
			: base(EEditMode.Edit)
		{
		}
	}
}
