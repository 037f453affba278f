/*
 * Grid action that opens InvoiceOutForm in Add mode with the current row's guid and an action-log
 * XML context. It registers the form with AppManager and shows it without blocking. When the form
 * closes, its handler unlocks the invoice and refreshes the grid if the grid is still alive.
 */
using System;
using ralraRex.Gardelia;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Plugins;
using System.Data;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.InvoiceOut
{
    [ClientInterface]
    public class InvoiceOutAdd : InventorySessionLock
    {
        /// <summary>
        /// Kept in a field because the close handler runs later and must refresh the same grid.
        /// </summary>
        private GridController gridController;
        /// <summary>
        /// Ignores senders that are not InvoiceOutForm. It unlocks by the form's invoice guid
        /// first, so the lock is released even when the grid is gone and no refresh follows.
        /// </summary>
        private void InvoiceOutForm_Closed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            var form = sender as InvoiceOutForm;
            if (form == null) return;

            form.Unlock(form.InvoiceOut.ID_INVOICE_OUT_GLOBAL);

            if (GridController.IsNullOrPluginFormDisposed(gridController)) return;

            gridController.RefreshData();
        }

        protected override void InnerExecute(IGridController grid, DataRow row)
        {
            gridController = (GridController)grid;
            var invoiceOutForm = new InvoiceOutForm();
            var xmlContext = ActionLogger.GetXmlContext(gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID);

            // If InitForm throws OperationCanceledException, it is swallowed before registration,
            // so the form is neither shown nor given a close handler.
            try
            {
                invoiceOutForm.InitForm(grid.RowGuid(), gridController, EEditMode.Add, xmlContext);

                AppManager.RegisterForm(invoiceOutForm, "");

                invoiceOutForm.FormClosed += InvoiceOutForm_Closed;

                invoiceOutForm.Show();
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            return true;
        }
    }
}
