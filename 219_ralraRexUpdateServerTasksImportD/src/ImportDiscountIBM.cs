/*
 * Downloads discount-card XML files from a remote host into a local temp folder, then passes the
 * newest card-type file and the newest card file to SQL Server stored procedures. Execute runs
 * three steps in order: download, card types, cards. Each step catches and logs its own exceptions
 * and raises Progress with the message. A failed download therefore still lets the loads run on
 * files already in the temp folder. The settings object is shared state: its last-file names stop
 * a file from being loaded twice, and they are saved back to the config file after each successful
 * load.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ICSharpCode.SharpZipLib.Zip;
using Renci.SshNet;

namespace ralraRex.UpdateServer.Tasks.ImportDiscountIBM
{
    public class ImportDiscountIBM : ITask, IDisposable
    {
        /// <summary>
        /// Holds the host, path and mask settings and the names of the last loaded files; the two
        /// load methods write those names back through SaveConfig.
        /// </summary>
        private readonly ImportDiscountIBMSettings _importDiscountIbmSettings;

        public ImportDiscountIBM(ImportDiscountIBMSettings importDiscountIBMSettings)
        {
            _importDiscountIbmSettings = importDiscountIBMSettings;
        }

        /// <summary>
        /// загрузка данных
        /// </summary>
        public void Execute()
        {
            DownloadXmlFile();
            LoadFileCardType();
            LoadFileCard();
        }

        /// <summary>
        /// загрузка таблиц
        /// </summary>
        private void LoadFileCard()
        {
            try
            {
                // GetFiles returns full paths, so the chosen name and the stored NameLastFileCard
                // include TempPath; changing TempPath makes an already loaded file count as new.
                var directories = Directory.GetFiles(_importDiscountIbmSettings.TempPath, _importDiscountIbmSettings.MaskNameFileCard);
                // Descending string order picks the last name, e.g. of cards_001.xml and
                // cards_002.xml it takes cards_002.xml; this is the newest file only when names
                // sort by age.
                string nameLastDirectory = directories.OrderByDescending(x=>x).FirstOrDefault();
                // An empty folder is skipped, and so is a file whose path equals the saved one,
                // since it was already loaded.
                if(nameLastDirectory != null && _importDiscountIbmSettings.NameLastFileCard != nameLastDirectory)
                {
                    var xDocument = new XmlDocument();
                    xDocument.Load(nameLastDirectory);
                    // Removes the document's first child node, which for a file that begins with
                    // an XML declaration is that declaration, so the InnerXml sent to the
                    // procedure starts at the root element.
                    xDocument.RemoveChild(xDocument.FirstChild);
                    LoadDiscountCardFromXmlFile(xDocument);

                    Logger.Info(
                        string.Format("Добавлен список заблокированных карт из файла {0}", nameLastDirectory));

                    // The name is recorded only after the procedure returns; if the procedure
                    // throws, the catch below keeps the old name, so the same file is tried again
                    // on the next run.
                    _importDiscountIbmSettings.NameLastFileCard = nameLastDirectory;
                    _importDiscountIbmSettings.SaveConfig();
                }
                else
                {
                    Logger.Info(string.Format("Файл для загрузки не найден или его нет {0}", _importDiscountIbmSettings.MaskNameFileCard));
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        "Ошибка: При загрузке списка заблокированных ДК в БД возникло исключение:{0}",ex.Message);
                Logger.Error(message);
                // Errors go to Progress subscribers as well as to the log, and are not rethrown,
                // so Execute moves on to the next step.
                OnProgress(new TaskProgressEventArgs(message));
            }
        }

        private void LoadFileCardType()
        {
            try
            {
                var directories = Directory.GetFiles(_importDiscountIbmSettings.TempPath, _importDiscountIbmSettings.MaskNameFileCardType);
                string nameLastDirectory = directories.OrderByDescending(x => x).FirstOrDefault();
                // Uses the same selection rule as LoadFileCard, applied to the card-type mask and
                // its own saved name.
                if (nameLastDirectory != null && _importDiscountIbmSettings.NameLastFileCardType != nameLastDirectory)
                {   
                    var xDocument = new XmlDocument();
                    xDocument.Load(nameLastDirectory);
                    xDocument.RemoveChild(xDocument.FirstChild);
                    LoadDiscountCardTypeFromXmlFile(xDocument);

                    Logger.Info(
                        string.Format("Добавлены типы ДК из файла {0}", nameLastDirectory));

                    _importDiscountIbmSettings.NameLastFileCardType = nameLastDirectory;
                    _importDiscountIbmSettings.SaveConfig();
                }
                else
                {
                    Logger.Info(string.Format("Файл для загрузки не найден или его нет {0}", _importDiscountIbmSettings.MaskNameFileCardType));
                }
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        "Ошибка: При загрузке типов ДК в БД возникло исключение:{0}", ex.Message);
                Logger.Error(message);
                OnProgress(new TaskProgressEventArgs(message));
            }
        }
        /// <summary>
        /// загрузка файлов с сервера
        /// </summary>
        private void DownloadXmlFile()
        {
            try
            {
                // The folder is created before either transfer, so both downloads and the later
                // GetFiles calls have a target.
                if (!(Directory.Exists(_importDiscountIbmSettings.TempPath)))
                {
                    Directory.CreateDirectory(_importDiscountIbmSettings.TempPath);
                }

                // Port 21 selects FTP through WebClient; any other port selects SCP over SSH on
                // HostPort.
                if (_importDiscountIbmSettings.HostPort == 21)
                {
                    FtpDownloadFile();
                }
                else
                {
                    ScpDownloadFile();
                }

                Logger.Info(string.Format("Выполнено получение файлов в {0}", _importDiscountIbmSettings.TempPath));

            }
            catch (Exception ex)
            {
                string message =
                    string.Format("Ошибка: При загрузке файлов с сервера возникло исключение:{0}", ex.Message);
                Logger.Error(message);
                OnProgress(new TaskProgressEventArgs(message));
            }        
        }

        private void FtpDownloadFile()
        {
           
            using (var webClient = new WebClient())
            {
                webClient.Credentials = new NetworkCredential(_importDiscountIbmSettings.HostUser,
                                                              _importDiscountIbmSettings.HostPassword);
                string pathFtp = string.Format("ftp://{0}",_importDiscountIbmSettings.Host);

                var allFiles = GetAllFiles(pathFtp + _importDiscountIbmSettings.HostPath,webClient.Credentials);
                foreach(var file in allFiles)
                {
                    // Each listed entry is appended to the host root rather than to HostPath, so
                    // it is used as a path from that root.
                    string fileFtpPath = string.Format("ftp://{0}/{1}", _importDiscountIbmSettings.Host, file);
                    // The local name is the part after the last '/', e.g. entry out/cards.zip
                    // becomes TempPath//cards.zip; DownloadFile overwrites an existing file of
                    // that name.
                    string fileServerPath = string.Format("{0}//{1}", _importDiscountIbmSettings.TempPath, fileFtpPath.Split('/').Last());

                    webClient.DownloadFile(fileFtpPath, fileServerPath);
                    // Archives are unpacked into TempPath with no file filter, so the XML files
                    // they hold are found by the mask searches in the load steps; the .zip itself
                    // stays in the folder.
                    if(file.EndsWith(".zip"))
                    {
                        var fastZip = new FastZip();
                        fastZip.ExtractZip(fileServerPath, _importDiscountIbmSettings.TempPath, null);
                    }
                }                                                                    
            }
        }

        private static System.Collections.Generic.IEnumerable<string> GetAllFiles(string requestUriString,ICredentials credentials)
        {
            var request = (FtpWebRequest) WebRequest.Create(requestUriString);
            // The directory listing returns one entry per line, with no sizes or dates.
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.Credentials = credentials;
            using (FtpWebResponse response = (FtpWebResponse) request.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream == null)
                    {
                        return null;
                    }
                    using (var reader = new StreamReader(responseStream))
                    {
                        // Splitting on both '\r' and '\n' with empty entries removed handles CRLF
                        // and LF line endings alike.
                        return reader.ReadToEnd().Split("\r\n".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                    }                    
                }
            }
        }

        private void ScpDownloadFile()
        {
            using (var scpClient = CreateScpClient())
            {
                scpClient.Connect();
                // Downloads the remote HostPath directory into TempPath; unlike the FTP path, zip
                // files fetched this way are not extracted.
                scpClient.Download(_importDiscountIbmSettings.HostPath, new DirectoryInfo(_importDiscountIbmSettings.TempPath));
                scpClient.Disconnect();
            }
        }


        private ScpClient CreateScpClient()
        {
            // A blank or whitespace-only key path selects password login; otherwise the key file
            // is used, with HostPassword serving as the key's passphrase.
            if(string.IsNullOrEmpty(_importDiscountIbmSettings.PathPrivateKey.Trim()))
            {
                return new ScpClient(_importDiscountIbmSettings.Host,
                                    _importDiscountIbmSettings.HostPort,
                                    _importDiscountIbmSettings.HostUser,
                                    _importDiscountIbmSettings.HostPassword);
            }

            
            PrivateKeyFile[] privateKeyFile = new PrivateKeyFile[]
            {
                new PrivateKeyFile(_importDiscountIbmSettings.PathPrivateKey,
                                   _importDiscountIbmSettings.HostPassword)
            };
            return new ScpClient(_importDiscountIbmSettings.Host, 
                _importDiscountIbmSettings.HostPort,
                _importDiscountIbmSettings.HostUser,
                privateKeyFile);
        }
        /// <summary>
        /// загрузка таблиц из XML файла
        /// </summary>
        private void LoadDiscountCardFromXmlFile(XmlNode xd)
        {
            using (var ds = new CustomDataService())
            {
                using (var cmd = new SqlCommand("USP_DISCOUNT2_CARD_SAVE_IBM"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // The 600-second limit applies only to the card import; the card-type call
                    // keeps the SqlCommand default.
                    cmd.CommandTimeout = 600;
                    // The whole document, minus its removed first node, is sent as one string
                    // parameter along with the configured prefix.
                    cmd.Parameters.AddWithValue("@XML", xd.InnerXml);
                    cmd.Parameters.AddWithValue("@PREFIX", _importDiscountIbmSettings.Prefix);

                    // The command is given no connection of its own; it runs through the data
                    // service after that service's connection is opened.
                    ds.OpenConnection();
                    ds.ExecuteNonQuery(cmd);
                }
            }
        }

        private void LoadDiscountCardTypeFromXmlFile(XmlNode xd)
        {
            using (var ds = new CustomDataService())
            {
                using (var cmd = new SqlCommand("USP_DISCOUNT2_CARD_TYPE_IMPORT_IBM"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@XML", xd.InnerXml);
                    cmd.Parameters.AddWithValue("@PREFIX", _importDiscountIbmSettings.Prefix);
                    // Besides the XML and the prefix, this procedure also receives the configured
                    // discount name and the NameSpProc value.
                    cmd.Parameters.AddWithValue("@NAME", _importDiscountIbmSettings.NameDiscount);
                    cmd.Parameters.AddWithValue("@SP_PROC", _importDiscountIbmSettings.NameSpProc);

                    ds.OpenConnection();
                    ds.ExecuteNonQuery(cmd);
                }
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = Progress;
            if (handler != null) handler(e);
        }

        public void Dispose()
        {
        }
    }
}
