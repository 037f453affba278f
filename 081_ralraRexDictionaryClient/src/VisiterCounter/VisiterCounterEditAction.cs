/*
 * Grid action that loads the selected visitor counter by its row guid and shows it in
 * FrmVisiterCounter under an edit caption. It saves the dialog's object back only on OK, and the
 * grid refreshes either way.
 */
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Data;

namespace ralraRex.Dictionary.Client.VisiterCounter
{
    public class VisiterCounterEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Server.VisiterCounter.VISITER_COUNTER_BL vBl = new Server.VisiterCounter.VISITER_COUNTER_BL();
                        
            using (FrmVisiterCounter vcform = new FrmVisiterCounter())
            {
                vcform.VisiterCounter = vBl.Load(gridController.RowGuid(row));
                vcform.Text = "Настройки счетчика посетителей: Изменить";
                if (vcform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {       
                    // The record keeps the id it was loaded with, unlike the add action, which
                    // assigns a new one.
                    vBl.Save(vcform.VisiterCounter);
                }

                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Requires a selected row, whose guid Execute loads.
            return (row != null ? true : false);
        }

        #endregion
    }
}
