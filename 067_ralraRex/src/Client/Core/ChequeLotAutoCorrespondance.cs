/*
 * Grid action, always enabled, that runs the automatic lot change form modally in BOTH mode and
 * reloads the whole grid only when the form reports changes written to the database.
 */
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Client.Core
{
    public class ChequeLotAutoCorrespondance : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (Cheque.Client.FrmAutoChangeLot form = new Cheque.Client.FrmAutoChangeLot())
            {
                form.State = "BOTH";
                form.ShowDialog();

                if (form.IsHasChangesInDB)
                {
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
