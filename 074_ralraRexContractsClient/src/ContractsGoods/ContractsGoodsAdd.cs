/*
 * Adds a goods line to the contract selected in the master grid. The user first picks one goods
 * record in a single-select lookup, and then fills the new line in the add dialog of a
 * ContractsGoodsController built for that goods id. After the dialog closes, the contract row is
 * refreshed and the selection moves to the new item by its Guid. IsEnabled turns the action off
 * for a deleted or missing contract, or when IsContractLgota is true.
 */
using System;
using System.Data;

using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    public class ContractsGoodsAdd : IPluginGridAction
    {
        private CONTRACTS_BL bl = new CONTRACTS_BL();
        
        public void Execute(IGridController gridController, DataRow row)
        {
            long idGoods;
            using (var dialog = AppManager.GetPluginView("GOODS2"))
            {
                dialog.SelectMode = ESelectMode.SingleSelect;
                dialog.Load += OnPluginLoad;
                dialog.ShowDialog();
                // A cancelled lookup ends the action before any controller or dialog is created.
                if (!dialog.SelectResult) return;
                // The id is read inside the using block because the view is disposed when the
                // block ends.
                idGoods = dialog.Grid().RowId();
            }

            var controller = new ContractsGoodsController(idGoods)
                                 {
                                     GridController = gridController
                                 };

            var rowItem = new DataRowItem();
            controller.EditDialog(rowItem, EEditMode.Add);
            gridController.PluginForm.Grid().RefreshRow(gridController.PluginForm.Grid().RowGuid());
            ((GridController)gridController).SelectRowByGuid(rowItem.Guid);
        }

        private void OnPluginLoad(object sender, EventArgs e)
        {
            ((PluginFormView)sender).CenterToScreen();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row != null)
                if (!bl.isContractsNotDeleted(gridController.PluginForm.Grid().RowGuid()))
                    return false;

            //нет контракта
            if (gridController.PluginForm.Grid().RowGuid() == Guid.Empty)
                return false;

            // Any DATE_DELETED after DateTime.MinValue on the selected master row disables the
            // action.
            if (Utils.GetDate(gridController.PluginForm.Grid().SelectedRow(), "DATE_DELETED") > DateTime.MinValue)
                return false;

            var contractsController = new ContractsController();

            bool isLgota = contractsController.IsContractLgota(gridController, row);
            if (isLgota) return false;

            return true;
        }
    }
}
