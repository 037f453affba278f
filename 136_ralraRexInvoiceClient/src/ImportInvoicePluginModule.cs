/*
 * Module entry that opens the digital invoice import form, unless the Provisor module is licensed
 * and the return-act check has found documents to show.
 */
using ralraRex.Invoice.Client.DigitalInvoicesImport;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    public class ImportInvoicePluginModule : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            // Because the && short-circuits, the stored-procedure check runs only when Provisor is
            // licensed.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Provisor) && InvoiceActReturnKsfCheck.IsShowDocuments())
            {
                return;
            }
            ImportDigitalInvoiceForm form = new ImportDigitalInvoiceForm();
            AppManager.RegisterForm(form);
            form.Show();
        }

        #endregion
    }
}
