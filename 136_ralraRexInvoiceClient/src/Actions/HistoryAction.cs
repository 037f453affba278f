/*
 * Opens the change-log viewer as an MDI child of the first open form, with its type fixed to the
 * invoice business object, loads the data and shows it; IsEnabled returns true for every row.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.ChangeLog.Viewer.UI;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.Actions
{
    public class HistoryAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var form = new ViewerForm { MdiParent = Application.OpenForms[0] };
            var tempInstance = new BusinessObjects.INVOICE();
            form.RegisterType(typeof(BusinessObjects.INVOICE), "Приходная накладная");
            form.SelectedType = typeof(BusinessObjects.INVOICE);
            form.IsTypeEnabled = false;
            form.LoadData();
            form.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
