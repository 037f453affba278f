/*
 * Deletes the selected registrator of disposal after the user confirms, by calling Delete on
 * REGISTRATOR_OF_DISPOSAL_BL with true as its second argument and then reloading the whole grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Tools;

namespace ralraRex.Registrator.Client
{
    public class RegistratorOfDisposalDeleteAction : PluginAction
    {
        #region DataGridViewAction Members

        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // If there is no row, or the answer is anything other than Yes, nothing happens.
                if (row != null && Logger.Ask("Вы действительно хотите удалить текущий Регистратор Выбытия?") == DialogResult.Yes)
                {
                    long id = gridController.RowId(row);
                    REGISTRATOR_OF_DISPOSAL_BL registratorOfDisposal = new REGISTRATOR_OF_DISPOSAL_BL();
                    registratorOfDisposal.Delete(id, true);
                    gridController.RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the id lookup, the delete or the refresh goes to Logger.Exception
                // and is not thrown on to the grid.
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for rows whose DATE_DELETED reads as DateTime.MinValue, the opposite of
            // the restore action's test.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }

        #endregion
    }
}
