/*
 * Grid action that loads the selected row's cash register from the server by row id and shows it
 * in the edit dialog under an edit title, then reloads the grid after the dialog closes; it is
 * enabled only when a row is given.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Actions.CashRegister
{
    public class CashRegisterEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
            using (FrmCashRegisterEdit frm = new FrmCashRegisterEdit())
            {
                frm.CashRegister = bl.LoadServer( gridController.RowId(row));
                frm.Text = "Настройки ККМ: Изменить";
                frm.ShowDialog();
                // Runs whatever the dialog result, so a cancelled edit also reloads the grid.
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
