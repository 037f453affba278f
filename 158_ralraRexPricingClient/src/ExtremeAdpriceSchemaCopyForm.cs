/*
 * Grid action that opens the extreme adprice schema form to copy the selected record; it is
 * enabled only when a row is selected.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class ExtremeAdpriceSchemaCopyForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ExtremeAdpriceSchemaEditFormManager.Edit(gridController, EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}
