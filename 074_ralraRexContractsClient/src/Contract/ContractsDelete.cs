/*
 * Delete action for contracts that adds two refusal checks before the inherited
 * TemplateMasterDelete flow, which deletes the contract and then refreshes the form. A stop
 * message is shown and nothing is deleted when CONTRACTS_BL.CanDeleteContract rejects the current
 * row guid. The same happens when IsContractLgota is true for the row.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Contracts.Server;

using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract
{
    /// <summary>
    /// Действие удаляет контракт
    /// </summary>
    public class ContractsDelete : TemplateMasterDelete<ContractsController, CONTRACTS>
    {
        #region Fields

        private CONTRACTS_BL bl = new CONTRACTS_BL();

        #endregion
            
        #region IPluginGridAction Members

        public override void Execute(IGridController gridController, DataRow row)
		{
			if (!bl.CanDeleteContract(gridController.RowGuid()))
			{
				Logger.ShowMessage("Нельзя удалить контракт по которому проведены документы.", 5000, MessageBoxIcon.Stop);
				return;
			}
            

            ContractsController controller = new ContractsController();
            if (controller.IsContractLgota(row))
            {
                Logger.ShowMessage("Нельзя удалить контракт из Web льготы.", 5000, MessageBoxIcon.Stop);
                return;
            }

			// Reached only after both checks pass.
			base.Execute(gridController, row);
		}

		#endregion
	}
}
