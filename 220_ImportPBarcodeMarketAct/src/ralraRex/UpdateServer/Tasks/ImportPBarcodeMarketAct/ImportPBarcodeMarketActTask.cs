/*
 * Imports XML files from a remote location into the database through a stored procedure, and keeps
 * a local log so that files already imported are skipped. Execute makes a session folder. GetFiles
 * lists the remote *.xml files, skips those named in the log and downloads the rest into that
 * folder. ImportFile then loads each file and passes its XML to the stored procedure. A name is
 * added to the log only after its procedure call returns, so a failed file is tried again on a
 * later run, and every step reports through the Progress event.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.ImportPBarcodeMarketAct
{
    class ImportPBarcodeMarketActTask : ITask
    {
        private const string ImportLogFileName = "ImportPBarcodeMarketAct.log";

        private readonly IJobContext _context;
        private readonly ImportPBarcodeMarketActTaskSettings _settings;
        public ImportPBarcodeMarketActTask(IJobContext context, ImportPBarcodeMarketActTaskSettings importPBarcodeMarketActTaskSettings)
        {
            _context = context;
            _settings = importPBarcodeMarketActTaskSettings;
        }

        public void Dispose()
        {
        }

        public void Execute()
        {
            var localFolder = DirUtils.CreateLocalSessionDir();
            if (!Directory.Exists(localFolder))
                Directory.CreateDirectory(localFolder);
            try
            {
                // If GetFiles throws, for example when there is no download manager, the finally
                // block still removes the folder and the exception leaves Execute.
                var files = GetFiles(_settings.Url, localFolder); 
                foreach (var file in files)
                {
                    // ImportFile catches its own exceptions, so one failing file does not stop the
                    // rest.
                    ImportFile(localFolder, file);
                }
            }
            finally
            {
                DirUtils.RemoveDir(localFolder);
            }
        }

        private void ImportFile(string sessionFolder, string file)
        {
            var fileName = Path.Combine(sessionFolder, file);
            try
            {
                // Code page 1251 is used only if the first load, which reads the encoding from the
                // file itself, fails; see LoadFile.
                var doc = LoadFile(fileName, Encoding.GetEncoding(1251));

                var sp = "PBARCODE_MARKET_ACT_IMPORT";
                var parameters = new[] {
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, doc.InnerXml),
                };
                // The whole document goes in one NText parameter, and the file is logged only
                // after this call returns without throwing.
                sp.ExecStoredProc(parameters).AsNonQuery();
                WriteImportLog(file);
                OnProgress(new TaskProgressEventArgs("Файл {0} импортирован", file));
            }
            catch (Exception e)
            {
                OnProgress(new TaskProgressEventArgs("Файл {0} не импортирован: {1}", file, e.Message));
            }
        }

        /// <summary>
        /// Tries XmlDocument.Load on the path first and, on any exception, reloads through a
        /// StreamReader with the given encoding; if that second attempt also throws, the exception
        /// reaches ImportFile, which reports the file as not imported.
        /// </summary>
        private XmlDocument LoadFile(string filePath, Encoding enc)
        {
            XmlDocument result;
            try
            {
                result = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                result.XmlResolver = null;
                result.Load(filePath);
            }
            catch
            {
                result = null;
            }
            if (null == result)
            {
                result = new XmlDocument();
                result.XmlResolver = null;
                using (var reader = new StreamReader(filePath, enc))
                {
                    result.Load(reader);
                }
            }
            return result;
        }

        private string[] GetFiles(string url, string localFolder)
        {
            var downMan = _context.ClientCollection.DownloadManager;
            if (null == downMan)
                throw new Exception("Не найден менеждер загрузок");
            var files = downMan.ListContents(url, "*.xml");
            var result = new List<string>();
            // The log is read once, before any download, so names written during this run are not
            // checked again here.
            var imported = ReadImportLog();
            foreach (var f in files)
            {
                var onlyFileName = Path.GetFileName(f);
                // Files already in the log are neither downloaded nor returned.
                if (!AlreadyImported(imported, onlyFileName))
                {
                    try
                    {
                        // A failed download is reported and its name left out of the result, so
                        // the remaining files still go ahead.
                        downMan.Download(url, onlyFileName, localFolder);
                        result.Add(onlyFileName);
                        OnProgress(new TaskProgressEventArgs("Файл {0} загружен", onlyFileName));
                    }
                    catch (Exception e)
                    {
                        OnProgress(new TaskProgressEventArgs("Файл: {0} не загружен: {1}", onlyFileName, e.Message));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns the non-empty lines of the log in the local directory, one file name per line,
        /// or an empty array if the log does not exist yet.
        /// </summary>
        private string[] ReadImportLog()
        {
            var logFileName = Path.Combine(DirUtils.LocalDir, ImportLogFileName);
            var result = new List<string>();
            if (File.Exists(logFileName))
            {
                using (var reader = new StreamReader(logFileName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            result.Add(line);
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Appends the name as a new line, creating the log on first use.
        /// </summary>
        private void WriteImportLog(string fileName)
        {
            var logFileName = Path.Combine(DirUtils.LocalDir, ImportLogFileName);
            using (var sw = new StreamWriter(logFileName, true))
            {
                sw.WriteLine(fileName);
            }
        }

        private bool AlreadyImported(string[] imported, string fileName)
        {
            foreach (var f in imported)
            {
                // The comparison ignores case, so a logged "Act1.XML" matches a remote "act1.xml".
                if (f.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        private void OnProgress(TaskProgressEventArgs e)
        {
            // Copying the delegate first means that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = Progress;
            if (null != handler)
                handler(e);
        }

        public event Action<TaskProgressEventArgs> Progress;
    }
}
