/*
 * Grid action that opens the edit dialog in Copy mode for the current row; it is enabled only when
 * a row exists.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;


namespace ralraRex.Help.Client
{
	public class HelpCopy:IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			HelpController controller=new HelpController(gridController);
			
			// In Copy mode Load passes true to HelpBl.Load.
			controller.EditDialog(new DataRowItem(gridController,row),EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return (row!=null);
		}

		#endregion
	}
}
