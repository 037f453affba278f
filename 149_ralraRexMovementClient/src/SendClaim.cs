/*
 * Grid action that marks a processed movement as claimed. Execute sends the row's
 * ID_MOVEMENT_GLOBAL to the business layer with true, then sets IS_CLAIM on the row, and that flag
 * is what IsEnabled checks.
 */
using System;
using System.Data;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.Movement.Client
{
    public class SendClaim : IPluginGridAction
    {
        #region IPluginGridAction Members

        private MOVEMENT_BL bl = new MOVEMENT_BL();

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid id = Utils.GetGuid(row, "ID_MOVEMENT_GLOBAL");
            bl.SetMovementClaim(id, true);
            // Setting the flag locally makes IsEnabled return false for this row afterwards.
            row["IS_CLAIM"] = true;
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null
                && Utils.GetString(row, "DOCUMENT_STATE") == "PROC"
                && !Utils.GetBool(row, "IS_CLAIM");
        }

        #endregion
    }
}
