/*
 * Opens the lot view for a grid row. The action is enabled only when both a grid and a row are
 * given and the row's IS_KIZ flag is true. Execute shows the KIZ_LOT plugin view modally in
 * single-selection mode and disposes it when the dialog closes.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.InfoProcesses;

using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
	public class KizLotAction : IPluginGridAction
	{
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			if (grid == null || row == null)
				return false;

			return Utils.GetBool(row, "IS_KIZ");
		}

		public void Execute(IGridController grid, DataRow row)
		{
			using (PluginFormView view = AppManager.GetPluginView("KIZ_LOT"))
			{
				view.SelectMode = ESelectMode.Single;
				// The view's grid is filtered to the lot of the clicked row.
				view.Grid().SetParameterValue("@ID_LOT_GLOBAL", Utils.GetGuid(row, "ID_LOT_GLOBAL"));
				if (view.ShowDialog() != DialogResult.OK)
					return;
			}
		}
	}
}
