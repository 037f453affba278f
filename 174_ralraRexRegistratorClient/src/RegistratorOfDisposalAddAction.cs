/*
 * Adds a registrator of disposal from a grid: Execute opens a modal form bound to a new, empty
 * REGISTRATOR_OF_DISPOSAL, then reloads the grid when the form closes.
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
    public class RegistratorOfDisposalAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (RegistratorOfDisposalForm iForm = new RegistratorOfDisposalForm())
            {
                REGISTRATOR_OF_DISPOSAL rod = new REGISTRATOR_OF_DISPOSAL();

                iForm.RegistratorOfDisposal = rod;
                // The dialog result is ignored, so the grid reloads whether the form was saved or
                // cancelled.
                iForm.ShowDialog();

                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Always available, whether or not a row is selected.
            return true;
        }

        #endregion
    }
}
