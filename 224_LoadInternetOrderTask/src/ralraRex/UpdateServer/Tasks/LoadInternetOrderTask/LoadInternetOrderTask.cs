/*
 * Runs the internet-order load as a scheduled task in three fixed steps. It first loads XML files
 * from the configured folder into the request tables, then moves the request data into the main
 * order tables, and then, if enabled, runs auto-reserve. The second and third steps catch and log
 * their own exceptions; the first catches them file by file. Processed files are moved into
 * Archive, or into Archive\WithError when an order failed or the file could not be handled. A file
 * with an SQL timeout stays where it is and is read again at the next run. Every log line is
 * appended to a file in the data folder and also raised through Progress.
 */
using System;
using System.Data.SqlClient;


using System.IO;
using System.Text;
using System.Windows.Forms;


namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask {
    public class LoadInternetOrderTask : ITask, IDisposable {
        private readonly LoadInternetOrderTaskSettings mLoadInternetOrderTaskSettings;

        /// <summary>
        /// Событие Progress срабатывает при наступлении события типа EventLog, MainForm добавляет сообщение в таблицу
        /// </summary>
        public event System.Action<TaskProgressEventArgs> Progress = new Action<TaskProgressEventArgs>(delegate(TaskProgressEventArgs e) { return; });


        public LoadInternetOrderTask(LoadInternetOrderTaskSettings loadInternetOrderTaskSettings) {
            this.mLoadInternetOrderTaskSettings = loadInternetOrderTaskSettings;
        }
        
        /// <summary>
        /// Nothing is held between runs, so there is nothing to release.
        /// </summary>
        public void Dispose() {

        }
        
        /// <summary>
        /// The order matters: the move step works on what loading wrote to the request tables, and
        /// reserving runs only after both earlier steps have finished.
        /// </summary>
        public void Execute() {
            LoadInternetOrderFromXmlFileToRequest();
            MoveInternetOrderFromRequestToDB();
            RunAutoReserve();
        }

        /// <summary>
        /// Чтение XML файлов из указанного каталога. Данные из файлов вставляются в базу данных
        /// </summary>
        private void LoadInternetOrderFromXmlFileToRequest() {
            // A missing folder or no matching files ends this step silently, with no log entry.
            if(!Directory.Exists(mLoadInternetOrderTaskSettings.PathOfDataFile)) return;

            // Only the top folder is searched, so files already moved into the Archive subfolders
            // are never picked up again.
            string[] files = Directory.GetFiles(mLoadInternetOrderTaskSettings.PathOfDataFile, mLoadInternetOrderTaskSettings.DataFileMask, SearchOption.TopDirectoryOnly);
            if(files.Length <= 0) return;

            // One loader is reused for every file; each StoreInternetOrderToDb call resets its
            // counters. AutoPreliminaryReserve becomes the lock flag sent with every order.
            var xmlToDb = new LoadInternetOrderFromXmlFile(mLoadInternetOrderTaskSettings.AutoPreliminaryReserve);
            var isNewOrder = false;
            string message;
            foreach(var fileName in files) {
                try {
                    // A file removed between the listing and this check is skipped without a log
                    // entry.
                    if(File.Exists(fileName)) {
                        // After loading, the file is archived unless any order timed out, and the
                        // loader's report is logged in every case.
                        message = string.Format("Загрузка файла: {0}", fileName);          OnProgress(new TaskProgressEventArgs(message));

                        //Загрузка файлов в INTERNET_ORDER_REQUEST
                        xmlToDb.StoreInternetOrderToDb(fileName);
                        if(!isNewOrder) isNewOrder = xmlToDb.IsInserted;

                        //moving file to archive 
                        if(!xmlToDb.HasDatabaseTimeoutErrors)
                            StoreFileToArchive(fileName, xmlToDb.HasError);

                        //Write log file
                        message = xmlToDb.ReportToString(); WriteToLog(message); OnProgress(new TaskProgressEventArgs(message));
                    }
                }
                catch(Exception ex) {
                    // Any exception for this file, such as a missing or malformed file or an
                    // archiving failure, sends it to the error archive; an exception thrown by
                    // this call itself is not caught and leaves Execute.
                    StoreFileToArchiveWithError(fileName);

                    message = string.Format(@"Ошибка: При загрузке файла ({0}) возникло исключение:{1}", fileName, ex.Message);
                    WriteToLog(message); OnProgress(new TaskProgressEventArgs(message));
                }
            }
        }
        /// <summary>
        /// Runs on every Execute, even when no files were found; errors are logged and raised
        /// through Progress, not rethrown.
        /// </summary>
        private void MoveInternetOrderFromRequestToDB() {
            try {
                //Перемещаем данные из INTERNET_ORDER_HEADER_REQUEST и INTERNET_ORDER_LINE_REQUEST в таблицы INTERNET_ORDER_HEADER и INTERNET_ORDER_LINE
                RunStoreInternetOrderFromRequestToDb storeFromRequestToDB = new RunStoreInternetOrderFromRequestToDb();
                storeFromRequestToDB.Execute();
            }
            catch(Exception ex) {
                string message = string.Format(@"Ошибка: При загрузке данных из *Request* таблиц возникло исключение:{0}", ex.Message);
                WriteToLog(message); OnProgress(new TaskProgressEventArgs(message));
            }
        }
        /// <summary>
        /// AutoReserve is read from the settings on each run; when it is false no database call is
        /// made.
        /// </summary>
        private void RunAutoReserve() {
            try {
                if(mLoadInternetOrderTaskSettings.AutoReserve) {
                    //Резервирование
                    RunAutoReserveForNewInternetOrder storeFromRequestToDB = new RunAutoReserveForNewInternetOrder();
                    storeFromRequestToDB.Execute();
                }
            }
            catch(Exception ex) {
                string message = string.Format(@"Ошибка: При авторезервировании возникло исключение:{0}", ex.Message);
                WriteToLog(message); OnProgress(new TaskProgressEventArgs(message));
            }
        }


        private void StoreFileToArchiveWithError(string aPathFileName) {
            //перемещение файла в Архив с ошибками
            StoreFileToArchive(aPathFileName, true);
        }
        /// <summary>
        /// Moving the file to archive directory
        /// </summary>
        /// <param name="aPathFileName">Path name of the file</param>
        /// <param name="isError">TRUE - to folder Archive\Errors</param>
        private void StoreFileToArchive(string aPathFileName, bool isError) {
            // Copy then delete, not Move: if a file of that name is already in the archive it is
            // kept, and the new file is archived under a distinct name.
            if(aPathFileName == null) return;

            // If the path has no folder part or no file name, the method returns and the file
            // stays where it is.
            string dir = Path.GetDirectoryName(aPathFileName);
            string name = Path.GetFileName(aPathFileName);

            if(string.IsNullOrEmpty(dir)) return;
            if(string.IsNullOrEmpty(name)) return;


            // For example, c:\InternetOrderXml\InternetOrder_1.Xml with isError set goes to
            // c:\InternetOrderXml\Archive\WithError\InternetOrder_1.Xml; the folder is created on
            // first use.
            string archiveFolder = Path.Combine(dir, isError ? @"Archive\WithError\" : @"Archive\");
            if(!Directory.Exists(archiveFolder))
                Directory.CreateDirectory(archiveFolder);

            string newArchivePathFileName = Path.Combine(archiveFolder, name);
            // On a name clash an underscore and a 32-digit hex GUID are added before the
            // extension, such as InternetOrder_1_<guid>.Xml, so the earlier archived file is kept.
            if(File.Exists(newArchivePathFileName))
                newArchivePathFileName = Path.Combine(archiveFolder, Path.GetFileNameWithoutExtension(name) + "_" + Guid.NewGuid().ToString("N") + Path.GetExtension(name));
            if(!File.Exists(newArchivePathFileName))
                File.Copy(aPathFileName, newArchivePathFileName);


            // The source is deleted only once the archive file exists, so the order data always
            // remains in at least one place.
            if(File.Exists(newArchivePathFileName))
                File.Delete(aPathFileName);

            // Only moves into the error archive are logged; normal archiving is reported by the
            // loader's report line.
            if(isError) {
                WriteToLog(string.Format(@"Файл заказа {0} перемещен в папку с ошибками обработки {1}", aPathFileName, archiveFolder));
            }
        }

        /// <summary>
        /// Ведение журнала работы задачи
        /// </summary>
        /// <param name="aMessage">Сообщение для записи в файл</param>
        private void WriteToLog(string aMessage, params object[] args) {
            // The log lives in the data folder itself and has a .LOG extension, so the default
            // mask for .Xml files does not match it.
            string logFileName = Path.Combine(mLoadInternetOrderTaskSettings.PathOfDataFile, @"InternetOrder_#Report.LOG");
            // The file is opened in append mode and closed again for each message, using the
            // Windows-1251 code page.
            using(StreamWriter logFileWriter = new StreamWriter(logFileName, true, Encoding.GetEncoding(1251))) {

                // Formatting happens only when args are given; the callers here pass none, so
                // messages containing braces, such as quoted order XML, are written unchanged.
                logFileWriter.WriteLine(@"[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, (args != null && args.Length > 0) ? string.Format(aMessage, args) : aMessage);
            }
        }

        //Вызывает событие Progress
        private void OnProgress(TaskProgressEventArgs e) {
            // Progress starts with a no-op handler that outside code cannot remove, so it is never
            // null here and needs no check.
            Progress(e);
        }
    }

}
