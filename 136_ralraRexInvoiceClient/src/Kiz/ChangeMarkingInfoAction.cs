/*
 * Grid action that does nothing when run: Execute is empty and IsEnabled always returns true, so
 * the action is always offered but has no effect on the grid row or the invoice.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

using SecurityContextEx = ralraRex.MetaData.Client.SecurityContextEx;

namespace ralraRex.Invoice.Client.Kiz
{
    public class ChangeMarkingInfoAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }

        #endregion
    }
}
