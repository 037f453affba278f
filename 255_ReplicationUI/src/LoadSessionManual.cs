/*
 * Loads replication session archives that the user picks in a file dialog. It first takes the
 * SessionImport lock, passing 600 where the other actions here pass 0; if that fails, it shows the
 * lock message and stops. Each chosen name is parsed by ReplicationFileInfo. Files exported from
 * this database are logged and skipped, and unknown senders or unparsable names raise an
 * exception. The remaining files go to Replication_BL.LoadSessionFromFile. The finally block runs
 * the goods collapse step if a file was chosen, deletes the import work folder, releases the lock,
 * and restores tracing and the cursor.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib.Client;
using ReplicationLib.ReplConfig;
using ralraRex.MetaData.TracePanel;
using ReplicationLib;

namespace ReplicationUI
{
    public class LoadSessionManual : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Set only after the dialog returns OK, so cancelling the dialog skips
            // EsGoodsCollapseEx in the finally block.
            bool esGoodsCollapse = false;
            Replication_BL biz = new Replication_BL(true);
            string msg;
            // блокировку отдаем сразу, с возможностью ожидания !

            if (!ReplicationConnection.SetAppLockWithWait(EReplicationLockResource.SessionImport, out msg, 600))
            {
                MessageBox.Show(msg, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                TraceController.Enabled = true;
                if (gridController != null) gridController.PluginForm.SetCursorWait();

                OpenFileDialog ofd = new OpenFileDialog();
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.DefaultExt = "rar";
                // Three filter entries, one per file name prefix: repl_, dct_ and rests_.
                ofd.Filter = "По модели документ|repl_*.rar|По модели справочник|dct_*.rar|По модели остатки|rests_*.rar";
                ofd.Multiselect = false;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    esGoodsCollapse = true;
                    REPLICATION_CONFIG_BL bizConfig = new REPLICATION_CONFIG_BL();
                    ReplicationFileInfo fileInfo;
                    REPLICATION_CONFIG config;
                    ralraRex.MetaData.Client.DataRowItem contractorFrom;
                    foreach(string fn in ofd.FileNames)
                    {
                        fileInfo = new ReplicationFileInfo(fn);
                        // A SessionNum of 0 means the name could not be parsed; such a file stops
                        // the whole loop with an exception.
                        if (fileInfo.SessionNum != 0)  // получили разобранное имя файла - значит это файл выгрузки
                        {
                            // The own configuration is reloaded for every file; its GLOBAL_CODE is
                            // compared with the sender code taken from the file name.
                            config = bizConfig.LoadSelf();
                            if (fileInfo.ContractorFrom == config.GLOBAL_CODE) // Договорились - не загружать файлы, сгенерированные в своей же базе.
                            {
                                ReplicationUtils.WriteLog("Файл {0} не загружен, т.к. он экспортирован из текущей БД", fn);
                                continue;
                            }

                            contractorFrom = bizConfig.LoadContractor(fileInfo.ContractorFrom);
                            // A sender code with no matching contractor aborts with an exception
                            // before anything from this file is loaded.
                            if (contractorFrom == null)
                                throw new Exception(string.Format("Не найден контрагент 'от кого' по коду: {0}, файл {1}", fileInfo.ContractorFrom, fn));

                            ReplicationUtils.WriteLog("Ручная загрузка из файла: {0}", fn);

                            biz.LoadSessionFromFile(fn);

                            if (gridController != null)
                                gridController.RefreshData();
                        }
                        else
                        {
                            throw new Exception(string.Format("Неверный формат файла: {0}, ожидается repl_fr_to_num.rar", fn));
                        }
                    }
                }
            }
            catch (AbortReplicationException ex)
            {
                // Only abort exceptions are handled here; any other exception, including those
                // thrown in the loop, leaves the method after the finally block has run.
                ReplicationLib.ReplLog.ShowInfo(ex.Message, 60000);
            }
            finally
            {

                if (esGoodsCollapse)
                    biz.EsGoodsCollapseEx();

                ReplicationUtils.DeleteWorkFolderImportUniqueName();

                // блокировку снимем сразу же после загрузки !!!
                ReplicationConnection.ReleaseAppLock(EReplicationLockResource.SessionImport);
                ReplicationConnection.CloseConnection(EReplicationLockResource.SessionImport);
                TraceController.Enabled = false;
                if (gridController != null) gridController.PluginForm.SetCursorNormal();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion


    }
}
