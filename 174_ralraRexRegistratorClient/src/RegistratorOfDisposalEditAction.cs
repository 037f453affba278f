/*
 * Edits an existing registrator of disposal: Execute loads it from the server by the row's id,
 * shows it in the same modal form the add action uses with a new title, then reloads the grid.
 */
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
    public class RegistratorOfDisposalEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            REGISTRATOR_OF_DISPOSAL_BL rod = new REGISTRATOR_OF_DISPOSAL_BL();

            using (RegistratorOfDisposalForm iForm = new RegistratorOfDisposalForm())
            {
                // RowId is called on the row without a check, so Execute expects the non-null row
                // that IsEnabled requires.
                iForm.RegistratorOfDisposal = rod.LoadServer(gridController.RowId(row));
                iForm.Text = "Настройки РВ: Изменить";
                iForm.ShowDialog();

                // Runs after the form closes, whatever its result.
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
