/*
 * Grid action that changes the producer of the selected contract goods row. It passes the row's
 * Guid to ContractsGoodsController.ChangeProducer and then reloads the grid. It is disabled when
 * no row is selected or IsContractLgota is true for the row.
 */
using System;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.Contracts.Server;
using System.Windows.Forms;
using ralraRex.Contracts.Client.Contract;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractGoodsProducerChanged : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid rowGuid = gridController.RowGuid(row);
            new ContractsGoodsController().ChangeProducer(rowGuid);
            // The grid is refreshed once ChangeProducer returns, even if the dialog was cancelled
            // and nothing was saved.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var contractController = new ContractsController();
            var isContractLgota = contractController.IsContractLgota(row);
            return row != null && !isContractLgota;
        }
    }
}
