/*
 * Grid action that copies the selected row's integer goods ID and two GUID identifiers to the
 * clipboard as one labelled, semicolon-separated line; it is enabled whenever a row exists.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.PList.Actions
{
	public class CopyIdGoodsAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, System.Data.DataRow row)
		{
			Clipboard.SetText(
				string.Format("ID_GOODS: {0}; ID_GOODS_GLOBAL: {1}; ID_P_LIST_GOODS_ITEM: {2}",
					Utils.GetInt(row, "ID_GOODS"),
					Utils.GetGuid(row, "ID_GOODS_GLOBAL"),
					Utils.GetGuid(row, "ID_P_LIST_GOODS_ITEM")));
		}

		public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
		{
			return row != null;
		}
	}
}
