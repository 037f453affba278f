/*
 * Shows the stock plugin view, choosing between the STOCK and STOCK2 layouts by which of the
 * user's XML config files was written last.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    public class ShowStockPluginAction : IPluginModule
    {
        public void Execute()
        {
            string pluginName = "STOCK";
            string filename1 = Utils.ConfigFile(SecurityContextEx.Context.User, Path.ChangeExtension("STOCK", "xml"));
            string filename2 = Utils.ConfigFile(SecurityContextEx.Context.User, Path.ChangeExtension("STOCK2", "xml"));
            // The choice is made only when both files exist. STOCK wins only if strictly newer, so
            // equal times give STOCK2, and a missing file leaves STOCK.
            if (File.Exists(filename1) && File.Exists(filename2))
            {
                DateTime modif1 = File.GetLastWriteTime(filename1);
                DateTime modif2 = File.GetLastWriteTime(filename2);
                pluginName = modif1 > modif2 ? "STOCK" : "STOCK2";
            }
            var pv = AppManager.GetPluginView(pluginName);
            AppManager.RegisterForm(pv, "");
            pv.Show();
        }
    }
}
