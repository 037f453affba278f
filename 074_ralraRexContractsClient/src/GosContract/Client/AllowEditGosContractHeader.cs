/*
 * A grid action whose Execute does nothing and whose IsEnabled returns true for every row,
 * including a null row.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class AllowEditGosContractHeader : IPluginGridAction
    {
		public void Execute(IGridController gridController, DataRow row)
		{
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
