/*
 * Runs one exchange pass with the bookkeeping system. It first processes response files found at
 * the configured file access point, recording each file's outcome and archiving successful ones.
 * It then asks the stored procedure USP_1C_BOOKKEEPING_EXCHANGE for new documents and uploads them
 * as DBF files through the same access point. The access point id comes from the settings object
 * given to the constructor, and progress is reported only through the Progress event. Document
 * status records are confirmed after a successful upload, and unconfirmed ones are deleted when
 * any step throws.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx.DbfUpload;
using ralraRex.Export1c.BookkeepingExchange;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

#endregion

namespace ralraRex.UpdateServer.Tasks.Export1СBookkeeping
{
    public class ExchangeWith1CBookkeepingTask : ITask
    {
        private readonly ExchangeWith1CBookkeepingTaskSettings _settings;

        public ExchangeWith1CBookkeepingTask(ExchangeWith1CBookkeepingTaskSettings settings)
        {
            _settings= settings;
        }

        #region ITask Members

        public void Dispose() { }

        /// <summary>
        /// Response files are handled before new documents are requested, and the confirm call runs
        /// only after Upload returns. If fewer than two tables come back, or the second table is
        /// empty, the method returns without confirming or deleting anything.
        /// </summary>
        public void Execute()
        {
            var statusRepository= new ExchangeDocumentsStatusRepository();
            try
            {
                var accessMananger= GetAccessPointManager();

                HandleResponceFiles(accessMananger);

                var settings= GetSettingsForDocumentRequest();

               OnProgress(new TaskProgressEventArgs("Получаю данные..."));
               // The XML built by GetSettingsForDocumentRequest is passed as NText. The second
               // result table holds one row per document to export, so 5 rows produce the message
               // about 5 documents.
               DataSet data_set= CustomDataService.ExecStoredProc("USP_1C_BOOKKEEPING_EXCHANGE",
                    CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, settings.InnerXml)).AsDataSet();
                if (data_set.Tables.Count < 2)
                {
                    OnProgress(new TaskProgressEventArgs("Ошибка выгрузки. Некорректный формат данных для экспорта"));
                    return;
                }
                
                int documentsCount= data_set.Tables[1].Rows.Count;
                if (documentsCount == 0)
                {
                    OnProgress(new TaskProgressEventArgs("Нет новых документов для выгрузки"));
                    return;
                }
                
                OnProgress(new TaskProgressEventArgs(string.Format("Получено {0} документов. Создаю файл...", documentsCount)));
                IDbfFileReplacer replacer= new DbfAccessPointFileReplacer(accessMananger);
                
                BookkeepingExchangeUploader uploader= new BookkeepingExchangeUploader(replacer); 

               uploader.Upload(data_set);
                // Reached only when Upload did not throw, so records are marked confirmed only
                // after the file was produced.
                statusRepository.UpdateResponceStatusToConfirm();
            }
            catch (Exception e)
            {
                // Any exception in the try block lands here, including a missing access point or a
                // failure while handling response files. Unconfirmed status records are deleted
                // and the exception is passed on to the caller.
                OnProgress(new TaskProgressEventArgs("Ошибка выгрузки. Очищаю неподтвержденные записи о выгруженных документах..."));
                statusRepository.DeleteNotConfirmed();
                throw e;
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        #endregion

        #region 

        /// <summary>
        /// Processes response files at the endpoint, reports the counts and each failure, and
        /// writes every file's result to the uploaded-file repository. Only after that does it move
        /// files to the archive, and only when at least one succeeded. For example, 3 files with 2
        /// successes report "received 3, 2 processed", one failure message, and an archive move.
        /// </summary>
        private void HandleResponceFiles(IAccessPointManager accessManager)
        {
            var handler= new ResponceFileHandler(accessManager, new RemoteFolderHandlerFactory(), 
                new ResponseDataExtractor(accessManager));

            OnProgress(new TaskProgressEventArgs("Веду обработку файлов ответов"));
            handler.HandleResponceFilesInEndpoint();

            var filesCount= handler.FileInfoList.Count;
            var successCount= handler.FileInfoList.Count(x => x.Status);

            var message= "";
            message= filesCount == 0 ? "Новые файлы ответов не обнаружены"
                : string.Format("Получено {0} файлов ответов. Из них успешно обработано {1}", filesCount, successCount);

            OnProgress(new TaskProgressEventArgs(message));
            InformAboutFailsOfResponceHandling(handler.FileInfoList);

            UpdateFileStatus(handler.FileInfoList);

            if (successCount > 0)
            {
                OnProgress(new TaskProgressEventArgs("Перемещаю файлы ответов в архив"));
                handler.ReplaceSuccessfullyHandledFiles();
            }
        }

        private void InformAboutFailsOfResponceHandling(IEnumerable<IResponceFileInfo> files)
        {
            foreach (var fail in files.Where(x => !x.Status))
            {
                OnProgress(new TaskProgressEventArgs(string.Format("Не удалось обработать файл ответа {0}. Ошибка: {1}", fail.FileName, fail.LastError)));
            }
        }

        private void UpdateFileStatus(IEnumerable<IResponceFileInfo> files)
        {
            IDbfFileReplacer replacer = new DbfLocalFolderFileReplacer("C:\\");
            BookkeepingExchangeUploader uploader = new BookkeepingExchangeUploader(replacer);

            var repository= new UploadedFileInfoRepository();
            // Each file's Number selects its record. A Status of true marks it as response
            // received, and false marks it as response parsing failed.
            foreach (var file in files)
            {
                if (file.Status)
                {
                    repository.UpdateFileStatusToResponceReceived(file.Number);
                }
                else
                {
                    repository.UpdateFileStatusToResponceParsingFaild(file.Number);
                }        
            }
        }

        /// <summary>
        /// Loads the access point by the configured id. If Load returns null, an
        /// InvalidOperationException is thrown, which Execute's catch turns into cleanup and a
        /// rethrow.
        /// </summary>
        private AccessPointManagerFile GetAccessPointManager()
        {
            var repository= new ACCESS_POINT_BL();
            
            var accessPoint= repository.Load(_settings.AccessPointId);
            if (accessPoint != null)
            {
                return new AccessPointManagerFile(accessPoint);
            }
            else
            {
                throw new InvalidOperationException("Не задана конечная точка для передачи файла");
            }
        }
        
        /// <summary>
        /// Builds the parameter document sent to the stored procedure. It holds only what
        /// Utils.AddNode adds for the XML node.
        /// </summary>
        private XmlDocument GetSettingsForDocumentRequest()
        {
            var document= new XmlDocument();
            Utils.AddNode(document, "XML");
            return document;
        }

        /// <summary>
        /// Every progress message in this class goes through here; with no subscribers the message
        /// is dropped.
        /// </summary>
        private void OnProgress(TaskProgressEventArgs e)
        {
            // Raise the event by using the () operator.
            if (Progress != null)
                Progress(e);
        }
        #endregion
    }
}
