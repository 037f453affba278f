/*
 * Restore action for contracts. It refuses, with a stop message, any row for which IsContractLgota
 * is true, and otherwise runs the inherited TemplateMasterRestore flow.
 */
using System.Data;
using System.Windows.Forms;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract
{
    /// <summary>
    /// Действие восстанавливает контракт
    /// </summary>
    public class ContractsRestore : TemplateMasterRestore<ContractsController, CONTRACTS>
    {
        #region IPluginGridAction Members

        public override void Execute(IGridController gridController, DataRow row)
		{
            ContractsController bl = new ContractsController();
            if (bl.IsContractLgota(row))
            {
                Logger.ShowMessage("Нельзя восстановить удаленный контракт из Web льготы.", 5000, MessageBoxIcon.Stop);
                return;
            }

			base.Execute(gridController, row);
			// The base Execute has already refreshed the form, so on this path the form is
			// refreshed twice.
			gridController.PluginForm.RefreshForm();
		}

		#endregion
	}
}
