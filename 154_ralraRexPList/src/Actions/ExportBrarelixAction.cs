/*
 * Grid action that lets the user pick an access point from the ACCESS_POINT dictionary and exports
 * the price list chosen in the form's filter component to it. The clicked row only gates whether
 * the action is enabled; the exported list comes from the filter, not from the row.
 */
using System.Linq;

using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Server;

using ralraRex.PList.Components;
using ralraRex.PList.Data;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Exporters;

namespace ralraRex.PList.Actions
{
	public class ExportBrarelixAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			MetaPluginDictionarySelectControl control = new MetaPluginDictionarySelectControl()
			{
				PluginMnemocode = "ACCESS_POINT"
			};
			control.SelectData();

			// Closing the picker without choosing leaves SelectResult false, and nothing is
			// exported.
			if (!control.PluginForm.SelectResult)
				return;

			string selectedAP = control.Value.Code;
			var d = new BrarelixExporter(new PListDataManager(ConnectionStringProvider.Current), 
				ConnectionStringProvider.Current);

			var filter = gridController.PluginForm.ComponentList
				.SingleOrDefault(component => component is PListItemsFilter) as PListItemsFilter;

			// The list ID is passed twice, once as a Guid and once as its string form.
			d.ExportToAccessPoint(selectedAP, filter.SelectedList.ID_P_LIST,
				filter.SelectedList.ID_P_LIST.ToString());
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return row != null;
		}
	}
}
