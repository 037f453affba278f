/*
 * Grid action that opens the extreme adprice schema form in insert mode; it is always enabled
 * because no selected row is needed.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class ExtremeAdpriceSchemaAddForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ExtremeAdpriceSchemaEditFormManager.Edit(gridController, EEditMode.Insert);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
