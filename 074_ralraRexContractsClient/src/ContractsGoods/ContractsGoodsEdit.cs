/*
 * Edit action for contract goods lines that adds two checks to the inherited availability rule.
 * When a row is given, the contract under the grid's current RowGuid must not be deleted, and
 * IsContractLgota must be false for the row.
 */
using System.Data;

using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsEdit : TemplateDetailEdit<ContractsGoodsController, CONTRACTS_GOODS>
    {
        private CONTRACTS_BL bl = new CONTRACTS_BL();

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row != null)
                if (!bl.isContractsNotDeleted(gridController.PluginForm.Grid().RowGuid()))
                    return false;

            var contractsController = new ContractsController();

            bool isLgota = contractsController.IsContractLgota(row);
            if (isLgota) return false;

            return base.IsEnabled(gridController, row);
        }
    }
}
