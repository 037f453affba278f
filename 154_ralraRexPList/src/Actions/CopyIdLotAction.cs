/*
 * Grid action that copies the selected row's integer lot ID and two GUID identifiers to the
 * clipboard as one labelled, semicolon-separated line; it is enabled whenever a row exists.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.PList.Actions
{
	public class CopyIdLotAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			Clipboard.SetText(
				string.Format("ID_LOT: {0}; ID_LOT_GLOBAL: {1}; ID_P_LIST_GOODS_ITEM: {2}",
					Utils.GetInt(row, "ID_LOT"),
					Utils.GetGuid(row, "ID_LOT_GLOBAL"),
					Utils.GetGuid(row, "ID_P_LIST_GOODS_ITEM")));
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return row != null;
		}
	}
}
