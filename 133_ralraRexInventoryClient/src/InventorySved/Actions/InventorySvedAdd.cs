/*
 * Grid action that runs the shared base action in Add mode, so each run opens a new form.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySved.Actions
{
	public class InventorySvedAdd : InventorySvedBase
	{
		public InventorySvedAdd()
			: base(EEditMode.Add)
		{
		}
	}
}
