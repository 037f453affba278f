using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib;

namespace ReplicationUI
{
    public class SessionSendResponse : IPluginGridAction
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Sends the response for an imported session right away, then optionally exports it
        /// through the transport.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // #24.3.21 При импорте сессии типа #1:#2 после загрузки данных формируется сессия квитанции типа #2:#1 (ответ на выгрузку)
                // попытаемся сразу ее отправить (а не ждать загрузку сервисом файлов из КОРНЕВОГО каталога), если возникнет ошибка 
                // то не переживаем т.к. будет отправлена следующей ночью сервисом

                Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");

                // If this throws, the transport export is skipped.
                ReplicationManager.SendResponse(id);

                // Ответ отправлен, вызовем экспорт (сервис Транспорт) чтобы передать файл отправителю 
                bool executeTransport = Replication_BL.IsExecuteTransportOnUiAction();
                if (executeTransport)
                {
                    ReplicationTransportLib.ReplicationTransportWrapper wrapper = new ReplicationTransportLib.ReplicationTransportWrapper((string)null);
                    wrapper.Export();
                    wrapper.Delete();
                }
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            catch (Exception e)
            {
                ReplicationUtils.WriteLog(e.ToString());
                MessageBox.Show(e.Message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Not shown when sending failed with a general error.
            MessageBox.Show("Ответ отправлен!", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Отправка ответа доступна только для полученных (IMP) сессий
            // с данными типа DCT (справочники) и документы (DOC)

            Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row, "ID_REPLICATION_SESSION");
            string direction = ralraRex.MetaData.Core.Utils.GetString(row, "DIRECTION");
            string model = ralraRex.MetaData.Core.Utils.GetString(row, "REPLICATION_MODEL_E");
            // Limited to incoming DCT, DCT_FOR_ALL or DOC sessions with a non-empty id.
            return id != Guid.Empty && direction == "IMP" && (model == "DCT" || model == "DCT_FOR_ALL" || model == "DOC");
        }

        #endregion
    }
}
