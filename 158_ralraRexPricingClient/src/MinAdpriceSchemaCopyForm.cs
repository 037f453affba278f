/*
 * Grid action that opens the min adprice schema form to copy the selected record; it is enabled
 * only when a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class MinAdpriceSchemaCopyForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MinAdpriceSchemaEditFormManager.Edit(gridController, EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
