/*
 * Grid action that opens the digital invoice import form without blocking and refreshes the grid
 * after that form closes. The grid controller is kept in a field between Execute and the close
 * handler, so a later Execute replaces it.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Invoice.Client.DigitalInvoicesImport;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    public class ImportInvoiceAction : IPluginGridAction
    {
        private IGridController _gridController;

        /// <summary>
        /// The handler first unsubscribes itself. It skips the refresh when the controller is null
        /// or its plugin form has been disposed.
        /// </summary>
        void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            ((Form)sender).FormClosed -= OnFormClosed;
            if (GridController.IsNullOrPluginFormDisposed(_gridController))
            {
                return;
            }
            _gridController.RefreshData();

        }
        public void Execute(IGridController gridController, DataRow row)
        {
            _gridController = gridController;

            var fromInvoice = Utils.GetBool(row, "FROM_INVOICE");

            ImportDigitalInvoiceForm digitalInvoiceImportForm;

            // When FROM_INVOICE is true, the form is built with the row's ID_CONTRACTOR_SUPPLIER
            // value. Otherwise it uses the parameterless constructor.
            if (fromInvoice)
            {
                var idSupplier = Utils.GetLong(row, "ID_CONTRACTOR_SUPPLIER");
                digitalInvoiceImportForm = new ImportDigitalInvoiceForm(idSupplier);
            }
            else
            {
                digitalInvoiceImportForm = new ImportDigitalInvoiceForm();
            }

            digitalInvoiceImportForm.FormClosed += OnFormClosed;
            AppManager.RegisterForm(digitalInvoiceImportForm);
            digitalInvoiceImportForm.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled only when the plugin form's catalog id is not -1.
            return gridController.PluginForm.CatalogId != -1;
        }
    }
}
