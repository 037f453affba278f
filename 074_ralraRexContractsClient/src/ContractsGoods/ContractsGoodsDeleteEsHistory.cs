/*
 * Grid action that calls CONTRACTS_BL.DeleteEsHistory for the selected row's Guid and then reloads
 * the grid. It is available only with a grid, a selected row and IsContractLgota false for that
 * row.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.Server;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsDeleteEsHistory : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            CONTRACTS_BL bl = new CONTRACTS_BL();
            bl.DeleteEsHistory(grid.RowGuid(row));
            grid.RefreshData();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            var contractController = new ContractsController();
            var isContractLgota = contractController.IsContractLgota(row);
            return grid != null && row != null && !isContractLgota;
        }
    }
}
