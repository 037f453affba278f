/*
 * Grid action that opens the min adprice schema form in insert mode; it is always enabled because
 * no selected row is needed.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public class MinAdpriceSchemaAddForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			MinAdpriceSchemaEditFormManager.Edit(gridController, EEditMode.Insert);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
