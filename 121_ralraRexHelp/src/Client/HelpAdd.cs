/*
 * Grid action that creates a new help record, pre-fills its name from the form's filter component
 * and opens the insert dialog. It is always enabled.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;


namespace ralraRex.Help.Client
{
	public class HelpAdd:IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			HelpController controller=new HelpController(gridController);

			// A null row with Insert mode makes Load request Guid.Empty from the business layer,
			// giving a new record.
			BusinessObjects.Help newHelp=(BusinessObjects.Help)controller.Load(null, EEditMode.Insert);
			
			// The plugin form must contain a HelpFilterComponent; its FilterName becomes the new
			// record's NAME.
			HelpFilterComponent helpComponent=(HelpFilterComponent)((PluginFormView)gridController.PluginForm).FindControl(typeof(HelpFilterComponent));
			newHelp.NAME=helpComponent.FilterName;
			
			DataRowItem responseRow;
			controller.ObjectEditDialog(newHelp,EEditMode.Insert, out responseRow);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}

		#endregion

	}
}
