/*
 * Lets the user load more codes into the public-info filter and then refreshes the grid. Execute
 * copies the filter's current items and hands the list to GTINUtilsEx.LoadKiz. If LoadKiz returns
 * false, it stops with the filter unchanged; otherwise it writes the list back and runs
 * KizPublicInfoRefreshAction.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
	public class KizPublicInfoNewAction : IPluginGridAction
	{
		public bool IsEnabled(IGridController grid, DataRow row)
		{
			return true;
		}

		public void Execute(IGridController grid, DataRow row)
		{
			List<KizItem> list = new List<KizItem>();
			KizPublicInfoFilter filter = KizPublicInfoFilter.FindKizPublicInfoFilter(grid);
			if (filter != null)
			{
				list.AddRange(filter.KizItems);
			}

			if (!BasePresentations.GTINUtilsEx.LoadKiz(Kz.UI, list)) return;

			if (filter != null)
			{
				filter.KizItems = list.ToArray();
			}
			new KizPublicInfoRefreshAction().Execute(grid, row);
		}
	}
}
