/*
 * Delete action for contract goods lines. It adds two checks to the template delete: the contract
 * in the master grid must pass isContractsNotDeleted, and IsContractLgota must be false for the
 * row.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsDelete : TemplateDetailDelete<ContractsGoodsController, CONTRACTS_GOODS>
    {
        private CONTRACTS_BL bl = new CONTRACTS_BL();
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The contract check uses the master grid (index 0) row Guid, not the goods row. It is
            // skipped when no row is selected, which leaves the choice to the checks below.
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
