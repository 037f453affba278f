/*
 * Module entry that opens the INVOICE plugin view in single-selection mode and registers it with
 * the application. Opening is blocked when the Provisor module is licensed and the return-act
 * check reports documents.
 */
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Класс вызова формы "Прием и контроль накладных"
    /// </summary>
    public class InvoicePluginModule : IPluginModule
    {
        public void Execute()
        {
            // The check shows its own error message before returning true, so in that case the
            // user sees that message instead of the form.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Provisor) && InvoiceActReturnKsfCheck.IsShowDocuments())
            {
                return;
            }
            PluginFormView pluginFormView = AppManager.GetPluginView("INVOICE");
            pluginFormView.SelectMode = ESelectMode.SINGLE;
            AppManager.RegisterForm(pluginFormView);
            pluginFormView.Show();
        }
    }
}
