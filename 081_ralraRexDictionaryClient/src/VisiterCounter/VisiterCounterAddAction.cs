/*
 * Grid action that adds a visitor counter. It opens FrmVisiterCounter on a blank VISITER_COUNTER
 * and, when the user confirms with OK, gives it a new global id and saves it through
 * VISITER_COUNTER_BL. The grid refreshes whether or not the dialog was confirmed.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data;

namespace ralraRex.Dictionary.Client.VisiterCounter
{
    public class VisiterCounterAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (FrmVisiterCounter vcform = new FrmVisiterCounter())
            {
                BusinessObjects.VisiterCounter.VISITER_COUNTER vObj = new BusinessObjects.VisiterCounter.VISITER_COUNTER();
                Server.VisiterCounter.VISITER_COUNTER_BL vBl = new Server.VisiterCounter.VISITER_COUNTER_BL();
                vcform.VisiterCounter = vObj;

                if (vcform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The id is assigned only after OK, so a cancelled dialog leaves nothing to
                    // save.
                    vcform.VisiterCounter.ID_VISITER_COUNTER_GLOBAL = Guid.NewGuid();
                    vBl.Save(vcform.VisiterCounter);
                }

                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {            
            // Adding needs no selected row, so the action is always enabled.
            return true;
        }

        #endregion
    }
}
