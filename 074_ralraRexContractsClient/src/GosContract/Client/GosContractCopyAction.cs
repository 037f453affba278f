/*
 * A grid action that opens the contract edit dialog in Copy mode, wrapping the current row as the
 * source item; it is disabled when no row is current.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
	public class GosContractCopyAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			new GosContractController(gridController).EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
            return (row != null);
		}

		#endregion
	}
}
