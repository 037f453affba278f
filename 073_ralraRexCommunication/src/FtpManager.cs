using System;
using System.Collections;
using System.IO;
using System.Configuration;
using System.Windows.Forms;

namespace ralraRex.Communication {
    /// <summary>
    /// Класс по работе с ftp - сервером
    /// </summary>
    public class FtpManager: IFileTransferManager, IDisposable {
        // Адрес сервера (свойства)
        private String server;
        // параметры входа
        private String user;
        private String password;
        // параметры порта подключения
        private Int32 port;

        /// <summary>
        /// Assigned only by Open and cleared by Dispose. Transfer calls made before Open or after
        /// Dispose find it null.
        /// </summary>
        private FTPClientBase mFtpClient;

        /// <summary>
        /// Конструктор (сервер, пользователь, пароль)
        /// </summary>
        /// <param name="server">FTP-сервер</param>
        /// <param name="user">Имя пользователя</param>
        /// <param name="password">Пароль</param>
        public FtpManager(String server, String user, String password) {
            this.server = server;
            this.user = user;
            this.password = password;
            // Standard FTP control port.
            this.port = 21;
        }

		public FtpManager(String server, String user, String password, Int32 port) {
			this.server = server;
			this.user = user;
			this.password = password;
			this.port = port;
		}


        public void Open() {
            this.Open(null);
        }

        /// <summary>
        /// Запуск коннекта с FTP-сервером
        /// </summary>
        public void Open(ProxyTypeEx proxyType) {
            // "FtpClientOld" selects the implementation by number or class name. A missing or
            // unknown value uses FTPClientNew. Only the "2" and "3" choices are connected here.
            String engine = ConfigurationManager.AppSettings["FtpClientOld"];
            if (engine != null) {
                switch (engine) {
                    case "1":
                    case "FTPClient" :
                        mFtpClient = new FTPClient();
                        return;
                    
                    case "2":
                    case "FTPClientByFluent" :
                        mFtpClient = FTPClientByFluent.Create(this.server, this.port, this.user, this.password, proxyType);
                        return;

                    case "3":
                    case "FTPClientNew" :
                        mFtpClient = FTPClientNew.Create(this.server, this.port, this.user, this.password, proxyType);
                        return;
                }
            }

            mFtpClient = FTPClientNew.Create(this.server, this.port, this.user, this.password, proxyType);

        }


        /// <summary>
        /// Закрытие соединения с ftp-сервером
        /// </summary>
        public void Close() {
            // Does nothing before Open or after Dispose.
            if (mFtpClient != null) {
                mFtpClient.Close();
            }
        }

        /// <summary>
        /// Закрытие соединения с ftp-сервером
        /// </summary>
        public void Dispose() {
            Close();
            mFtpClient = null;
        }

        /// <summary>
        /// Возвращает полное имя пути к файлу
        /// </summary>
        /// <param name="path">относительный путь к файлу</param>
        /// <returns>возвращает полное имя пути к объекту</returns>
        public String DisplayPath(String path) {
            path = FTPClientBase.Normalize(path);
            if ( path.StartsWith("/") ) {
                path = path.Substring( 1 );
            }
            String answer = String.Format("ftp://{0}:***@{1}:{2}/{3}", this.user, this.server, this.port, path);
            return answer;
        }


        public FTPClientBase FTPClient {
            get { return mFtpClient; }
        }


        /// <summary>
        /// Отправка Stream на FTP
        /// </summary>
        /// <param name="stream">поток</param>
        /// <param name="ftpFile">полный путь к файлу на сервере</param>
        public void SendStream(Stream stream, String ftpFile) {
            mFtpClient.SendStream(stream, ftpFile);
        }


        /// <summary>
        /// смена рабочего каталога FTP-сервера
        /// </summary>
        /// <param name="ftpPath">каталог</param>
        public void ChDir(String ftpPath) {
            mFtpClient.ChDir(ftpPath);
        }

        /// <summary>
        /// создание каталога на FTP-сервере
        /// </summary>
        public void MkDir(String ftpPath) {
            mFtpClient.MkDir(ftpPath);
        }


        TransferFileInfo IFileTransferManager.GetFileInfo(String ftpFileName, String localFileName) {
            return GetFileInfo(ftpFileName, localFileName);
        }


        /// <summary>
        /// Возвращает информацию о размерах файлов 
        /// на сервере и у клиента
        /// </summary>
        /// <param name="ftpFileName">путь и имя файла на FTP</param>
        /// <param name="localFileName">путь и имя локального файла</param>
        /// <returns>информация об имени и размере файлов</returns>
        public FtpFileInfo GetFileInfo(String ftpFileName, String localFileName) {
            // A missing remote file gives RemoteFileSize -1. A missing local or temp file leaves
            // its size 0. Local lengths are cast to Int32.
            FtpFileInfo ftpFileInfo = new FtpFileInfo();
            ftpFileInfo.FtpServer = this.server;
            ftpFileInfo.LocalFileName = localFileName;
            ftpFileInfo.RemoteFileName = ftpFileName;

            ftpFileInfo.RemoteFileSize = mFtpClient.GetFileSize(ftpFileName);

            if (File.Exists(ftpFileInfo.LocalFileName)) {
                FileInfo localFileInfo = new FileInfo(ftpFileInfo.LocalFileName);
                ftpFileInfo.LocalFileSize = (Int32) localFileInfo.Length;
            }

            if (File.Exists(ftpFileInfo.LocalFileNameTemp)) {
                FileInfo tempFileInfo = new FileInfo(ftpFileInfo.LocalFileNameTemp);
                ftpFileInfo.TempFileSize = (Int32) tempFileInfo.Length;
            }
            return ftpFileInfo;
        }


        /// <summary>
        /// Загрузка файла с FTP-сервера
        /// </summary>
        /// <param name="ftpFileInfo">полный путь к файлу на сервере </param>
        public void DownloadFileForm(FtpFileInfo ftpFileInfo) {
            this.DownloadFileForm(ftpFileInfo, true);
        }


        public void DownloadFileForm(FtpFileInfo ftpFileInfo, bool showForm) {
            // The form receives this manager and the file info, and gets progress through
            // OnDataLoad. The handler is detached in finally so that later transfers do not feed a
            // closed form.
            if (showForm) {
                TransferForm transferForm = new TransferForm();
                transferForm.Cursor = Cursors.WaitCursor;
                try {
                    mFtpClient.OnDataLoad += transferForm.OnDataLoad_Event;
                    transferForm.Initialize(this, ftpFileInfo, ELoadDirection.Download);
                    transferForm.Message = String.Format("Загрузка файла {0}", ftpFileInfo.RemoteFileName);
                    transferForm.ShowDialog();
                }
                finally {
                    transferForm.Cursor = Cursors.Default;
                    if (mFtpClient != null) {
                        mFtpClient.OnDataLoad -= transferForm.OnDataLoad_Event;
                    }
                }
                // A dialog closed without completing turns into an exception, so the caller cannot
                // mistake it for success.
                if (!transferForm.DownloadCompleted) {
                    throw new Exception(String.Format("Операция прервана, файл {0} не загружен", ftpFileInfo.RemoteFileName));
                }
            }
            else {
                // Without the form, the download runs synchronously on the calling thread.
                DownloadFileInternal(ftpFileInfo);
            }
        }



        public void DownloadFile(TransferFileInfo transferFileInfo) {
            // The cast requires an FtpFileInfo, such as one from GetFileInfo. A plain
            // TransferFileInfo throws InvalidCastException.
            this.DownloadFileForm((FtpFileInfo)transferFileInfo);
        }


        public void DownloadFileInternal(FtpFileInfo ftpFileInfo) {
            Boolean cancelAsync = false;
            DownloadFileInternal(ftpFileInfo, ref cancelAsync);
        }


        /// <summary>
        /// Downloads into the temp file, resuming from its current size. The temp file replaces the
        /// local file only when the sizes match exactly.
        /// </summary>
        public void DownloadFileInternal(FtpFileInfo ftpFileInfo, ref Boolean cancelAsync) {
            // -1 from GetFileSize means the remote file was not found.
            if (ftpFileInfo.RemoteFileSize < 0) {
                throw new Exception(String.Format("Файл не найден: {0}", this.DisplayPath(ftpFileInfo.RemoteFileName)));
            }
            // Загружаем файл
            // если загружен полностью пропускаем, что бы не было ошибок
            if (ftpFileInfo.TempFileSize < ftpFileInfo.RemoteFileSize || !File.Exists(ftpFileInfo.LocalFileNameTemp)) {
                mFtpClient.GetFile(ftpFileInfo.RemoteFileName, ftpFileInfo.LocalFileNameTemp, ftpFileInfo.TempFileSize, ref cancelAsync);
            }

            // проверяем, размер вновь загруженного файла
            FileInfo fileInfo = new FileInfo(ftpFileInfo.LocalFileNameTemp);
            // Re-read from disk because the transfer may have stopped early.
            ftpFileInfo.TempFileSize = (Int32)fileInfo.Length;

            // A temp file larger than the remote one cannot be a prefix of it. It is deleted so
            // the next attempt starts from zero.
            if (ftpFileInfo.TempFileSize > ftpFileInfo.RemoteFileSize) {
                File.Delete(ftpFileInfo.LocalFileNameTemp);
                throw new Exception(String.Format("Размер файла {0} - {1}, скачано {2}", ftpFileInfo.RemoteFileName, ftpFileInfo.RemoteFileSize, ftpFileInfo.TempFileSize));
            }

            // внутрення ошибка или незавершен процесс
            if (ftpFileInfo.TempFileSize != ftpFileInfo.RemoteFileSize) {
                // The remote size is above zero here because 0 <= temp < remote, so there is no
                // division by zero. For example, 250 of 1000 bytes reports 25.0%. The temp file is
                // kept so that a retry resumes.
                Decimal percent = (Decimal)100 * (Decimal)ftpFileInfo.TempFileSize / (Decimal)ftpFileInfo.RemoteFileSize;
                throw new Exception(String.Format("Файл {0} загружен на {1:0.0}%, попробуйте еще раз", ftpFileInfo.RemoteFileName, percent));
            }

            // File.Move fails when the target exists, so the previous local file is removed first.
            if (File.Exists(ftpFileInfo.LocalFileName)) {
                File.Delete(ftpFileInfo.LocalFileName);
            }

            File.Move(ftpFileInfo.LocalFileNameTemp, ftpFileInfo.LocalFileName);
            ftpFileInfo.LocalFileSize = ftpFileInfo.TempFileSize;
        }


        /// <summary>
        /// Удаляет файл с ftp-сервера
        /// </summary>
        /// <param name="ftpFile">имя удаляемого файла (не полный путь)</param>
        public void DelFile(String ftpFile) {
            mFtpClient.DelFile(ftpFile);
        }


        /// <summary>
        /// Возвращает размер файла на ftp-сервере
        /// </summary>
        /// <param name="ftpFile">Имя файла с ftp-сервера</param>
        /// <returns>размер файла</returns>
        public Int32 GetFileSize(String ftpFile) {
            Int32 answer = mFtpClient.GetFileSize(ftpFile);
            return answer;
        }


        /// <summary>
        /// Список файлов в каталоге (возможно с учетом расширения).
        /// Рекомендуется использовать вместо DIR
        /// </summary>
        /// <param name="ftpPath">локальный каталог с ftp-сервера без имени сервера</param>
        /// <returns>список файлов</returns>
        public String[] GetFileList(String ftpPath)
        {
            ArrayList answer = mFtpClient.Dir(ftpPath, FtpItems.Files);
            return (String[])answer.ToArray( typeof(String) );
        }


        public String[] GetDirectories(String ftpPath) {
            ArrayList answer = mFtpClient.Dir(ftpPath, FtpItems.Directories);
            return (String[])answer.ToArray( typeof(String) );
        }


        /// <summary>
        /// Отправка локального файла на ftp-сервер
        /// </summary>
        /// <param name="localFileName">полное имя локального файла</param>
        /// <param name="ftpFile">полное имя фйла на ftp-сервере</param>
        [Obsolete("Use: SendFileForm")]
        public void SendFile(String localFileName, String ftpFile) {
            this.SendFileForm(localFileName, ftpFile);
        }


        /// <summary>
        /// Переименование файла на ftp-сервере
        /// </summary>
        /// <param name="ftpFile">старое имя файла</param>
        /// <param name="newFileName">новое имя файла</param>
        public void RenFile(String ftpFile, String newFileName) {
            mFtpClient.RenFile(ftpFile, newFileName);
        }


        /// <summary>
        /// Отправка локального файла на ftp-сервер.
        /// Сначала отправляется файл с расширением .st. 
        /// После успешного отправления файл переименовывается.
        /// </summary>
        /// <param name="localFileName">полное имя локального файла</param>
        /// <param name="ftpFileName">полное имя фйла на ftp-сервере</param>
        public void SendFileInternal(String localFileName, String ftpFileName) {
            Boolean cancelAsync = false;
            SendFileInternal(localFileName, ftpFileName, ref cancelAsync);
        }

        public void SendFileInternal(String localFileName, String ftpFileName, ref Boolean cancelAsync) {
            // The upload goes to the same remote folder with the extension replaced by ".st", e.g.
            // data.xml is sent as data.st, and is renamed afterwards. Readers therefore never see
            // a half-written file under the final name. Names differing only by extension share
            // the temp name.
            String remoteTemporaryFileName = Path.Combine(Path.GetDirectoryName(ftpFileName), Path.GetFileNameWithoutExtension(ftpFileName) + ".st");

            using (FileStream fileStream = new FileStream(localFileName, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                mFtpClient.SendStream(fileStream, remoteTemporaryFileName, ref cancelAsync);
            }

            // Runs only after the upload returned and the local stream was closed. A failed upload
            // leaves the .st file on the server.
            mFtpClient.RenFile(remoteTemporaryFileName, ftpFileName);
        }


        /// <summary>
        /// Отправка файла на ftp-сервер
        /// </summary>
        /// <param name="localFileName">путь к локальному файлу</param>
        /// <param name="ftpFile">путь на ftp-сервере</param>
        public void SendFileForm(String localFileName, String ftpFile) {
            this.SendFileForm(localFileName, ftpFile, true);
        }



        /// <summary>
        /// Same dialog pattern as the download. Upload progress arrives through OnDataSend.
        /// GetFileInfo queries the remote size before the upload starts.
        /// </summary>
        public void SendFileForm(String localFileName, String ftpFile, Boolean showForm) {
            if (showForm) {
                TransferForm transferForm = new TransferForm();
                transferForm.Cursor = Cursors.WaitCursor;

                FtpFileInfo ftpFileInfo = this.GetFileInfo(ftpFile, localFileName);
                try {
                    mFtpClient.OnDataSend += transferForm.OnDataLoad_Event;
                    transferForm.Initialize(this, ftpFileInfo, ELoadDirection.Upload);
                    transferForm.Message = String.Format("Выгрузка файла {0}", ftpFileInfo.RemoteFileName);
                    transferForm.ShowDialog();
                }
                finally {
                    transferForm.Cursor = Cursors.Default;
                    mFtpClient.OnDataSend -= transferForm.OnDataLoad_Event;
                }
                if (!transferForm.DownloadCompleted) {
                    throw new Exception(String.Format("Операция прервана, файл {0} не отправлен", ftpFileInfo.RemoteFileName));
                }
            }
            else {
                FtpFileInfo ftpFileInfo = this.GetFileInfo(ftpFile, localFileName);
                // Uses the normalized remote name stored by GetFileInfo.
                SendFileInternal(ftpFileInfo.LocalFileName, ftpFileInfo.RemoteFileName);
            }
        }



    }
}
