/*
 * Grid action that opens the edit dialog in Edit mode for the current row; it is enabled only when
 * a row exists.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;


namespace ralraRex.Help.Client
{
	public class HelpEdit:IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			HelpController controller=new HelpController(gridController);
			controller.EditDialog(new DataRowItem(gridController,row),EEditMode.Edit);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return (row!=null);
		}

		#endregion

	}
}
