/*
 * Restores a deleted registrator of disposal after the user confirms, by calling the same Delete
 * method as the delete action but with false as its second argument.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Registrator.Client
{
    public class RegistratorOfDisposalRestoreAction : PluginAction
    {
        #region DataGridViewAction Members

        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if (row != null && Logger.Ask("Вы действительно хотите восстановить текущий Регистратор Выбытия?") == DialogResult.Yes)
                {
                    long id = gridController.RowId(row);
                    REGISTRATOR_OF_DISPOSAL_BL registratorOfDisposal = new REGISTRATOR_OF_DISPOSAL_BL();
                    registratorOfDisposal.Delete(id, false);
                    // Only the affected row is refreshed by its id, while the delete action
                    // reloads the whole grid.
                    gridController.RefreshRow(id);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through Logger.Exception and are not rethrown.
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for rows whose DATE_DELETED is not DateTime.MinValue, so this action
            // and the delete action are never both enabled for the same row.
            return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
        }

        #endregion
    }
}
