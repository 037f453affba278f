/*
 * Grid action whose Execute does nothing; only IsEnabled matters, and it turns the action off for
 * any row where ContractsController.IsContractLgota returns true.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;

namespace ralraRex.Contracts.Client.Contract
{
    public class AllowEditContractHeader : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            ContractsController bl = new ContractsController();

            bool res = !bl.IsContractLgota(row);

            if (!res)
                return res;

            return true;
        }
    }
}
