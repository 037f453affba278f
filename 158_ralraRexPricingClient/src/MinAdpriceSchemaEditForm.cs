/*
 * Grid action that opens the selected min adprice schema in update mode; it is disabled when no
 * row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class MinAdpriceSchemaEditForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MinAdpriceSchemaEditFormManager.Edit(gridController, EEditMode.Update);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
