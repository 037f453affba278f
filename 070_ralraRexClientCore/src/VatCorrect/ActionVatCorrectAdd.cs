/*
 * Opens an empty VAT correction form in NEW mode and reloads the whole grid once that form closes.
 * The action is always enabled, whatever row is selected.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Client.Core.VatCorrect
{
    public class ActionVatCorrectAdd : IPluginGridAction
    {
        /// <summary>
        /// Both fields are overwritten on each Execute, so if several forms are open, closing any
        /// of them refreshes the grid from the latest call.
        /// </summary>
        private VatCorrectForm form;
        private IGridController gridController;

        public void Execute(IGridController grid, DataRow row)
        {
            gridController = grid;
            form = new VatCorrectForm();
            form.InitializeForm(EEditMode.NEW, Guid.Empty);
            form.FormClosed += InventoryVedForm_Closed;
            AppManager.RegisterForm(form, "");
            form.Show();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }

        private void InventoryVedForm_Closed(object sender, FormClosedEventArgs e)
        {
            var form = sender as Form;
            if (form == null) return;

            gridController.RefreshData();
        }
    }
}
