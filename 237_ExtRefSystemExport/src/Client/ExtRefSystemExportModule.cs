/*
 * Plugin entry point that opens the export form when the host executes the module.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ExtRefSystemExport.Client;

namespace ExtRefSystemExport.Client
{
    public class ExtRefSystemExportModule : IPluginModule
    {

        /// <summary>
        /// Точка входа
        /// </summary>
        public void Execute()
        {
            ExtRefSystemExportForm form = new ExtRefSystemExportForm();
            // The form is initialised before it is registered with the application manager and
            // shown.
            form.Init();
            ralraRex.MetaData.Client.AppManager.RegisterForm(form, "");
            form.Show();
        }
    }

}
