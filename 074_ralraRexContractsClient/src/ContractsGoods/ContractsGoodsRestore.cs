/*
 * Restore action for contract goods lines. It adds two checks to the template detail restore: the
 * contract in the master grid must pass isContractsNotDeleted, and IsContractLgota must be false
 * for the row.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsRestore : TemplateDetailRestore<ContractsGoodsController, CONTRACTS_GOODS>
    {
        private CONTRACTS_BL bl = new CONTRACTS_BL();
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The check uses the master grid (index 0) row Guid and is skipped when no goods row
            // is selected.
            if (row != null && !bl.isContractsNotDeleted(gridController.PluginForm.Grid(0).RowGuid()))
                return false;

            var contractController = new ContractsController();
            var isContractLgota = contractController.IsContractLgota(row);
            if (isContractLgota)
            {
                return false;
            }
            
            return base.IsEnabled(gridController, row);
        }

    }
}
