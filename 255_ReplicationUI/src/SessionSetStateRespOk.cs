/*
 * Mirrors SessionSetStateNew for the RESP_OK state: it sets that state on the selected outgoing
 * session, reloads the grid, and only logs failures.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    /// <summary>
    /// Устанавливает признак: Принято (RESP_OK)
    /// </summary>
    public class SessionSetStateRespOk : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The session id is read from the ID_REPLICATION_SESSION column of the row passed in.
            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            try
            {
                // Constructed with false, as in SessionSetStateNew.
                Replication_BL biz = new Replication_BL(false);
                biz.SetState(id, EReplicationSessionStateOut.RESP_OK);

                gridController.RefreshData();
            }
            catch (Exception ex)
            {
                ReplicationUtils.WriteLog(ex.ToString());
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Метод доступен, если выбранная сессия:   - исходящая,
            //                                          - связана с репликаций данных DCT или DOC
            //                                          - признак сессии не <RESP_OK> (Принято)

            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            string direction = ralraRex.MetaData.Core.Utils.GetString(row, "DIRECTION");
            string model = ralraRex.MetaData.Core.Utils.GetString(row, "REPLICATION_MODEL_E");
            string state = ralraRex.MetaData.Core.Utils.GetString(row, "SESSION_STATE");
            // For example, an EXP DCT_FOR_ALL session in NEW state enables the action; once the
            // refreshed row shows RESP_OK, the action is disabled for it.
            return id != Guid.Empty && direction == "EXP" && state != "RESP_OK" &&
                                                                (model == "DCT" || model == "DCT_FOR_ALL" || model == "DOC");
        }

        #endregion
    }
}
