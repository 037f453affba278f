/*
 * Grid action whose IsEnabled returns true for every row and whose Execute has an empty body, so
 * invoking it changes nothing.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Plugins;
using ralraRex.MetaData.Server;

namespace ralraRex.InvoiceOut
{
    public class AllowEditDocNum : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
