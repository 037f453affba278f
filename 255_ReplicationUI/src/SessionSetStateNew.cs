/*
 * Sets the selected outgoing session's state to NEW through Replication_BL and reloads the grid;
 * any exception is only written to the log, so the user gets no message and the grid is not
 * refreshed.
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
    /// Устанавливает признак: Новая (NEW)
    /// </summary>
    public class SessionSetStateNew : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The id comes from the ID_REPLICATION_SESSION column rather than from RowGuid;
            // IsEnabled already rejects an empty id.
            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            try
            {
                // Constructed with false, unlike the send and load actions, which pass true.
                Replication_BL biz = new Replication_BL(false);
                biz.SetState(id, EReplicationSessionStateOut.NEW);

                gridController.RefreshData();
            }
            catch(Exception ex)
            {
                ReplicationUtils.WriteLog(ex.ToString());
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Метод доступен, если выбранная сессия: 
            //                                          - исходящая, 
            //                                          - связана с репликаций данных DCT или DOC
            //                                          - признак сессии не <NEW> (correct признак перед отправкой)

            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            string direction = ralraRex.MetaData.Core.Utils.GetString(row, "DIRECTION");
            string model = ralraRex.MetaData.Core.Utils.GetString(row, "REPLICATION_MODEL_E");
            string state = ralraRex.MetaData.Core.Utils.GetString(row, "SESSION_STATE");
            // For example, an EXP DOC session in RESP_OK state enables the action, while the same
            // session in NEW state does not.
            return id != Guid.Empty && direction == "EXP" && state != "NEW" &&
                                                                (model == "DCT" || model == "DCT_FOR_ALL" || model == "DOC");
        }

        #endregion
    }
}
