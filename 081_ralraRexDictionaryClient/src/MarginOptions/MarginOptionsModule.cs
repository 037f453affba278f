/*
 * Plugin module that opens the client margin settings form as a modal dialog and disposes it once
 * the user closes it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.MarginOptions;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarginOptions
{
    /// <summary>
    /// Настройки клиентской маржи
    /// </summary>
    public class MarginOptionsModule : IPluginModule
    {
        public void Execute()
        {
            MarginOptionsForm form = new MarginOptionsForm();
            form.ShowDialog();
            // A form shown with ShowDialog is not disposed on close, so it is released here.
            form.Dispose();
        }
    }
}
