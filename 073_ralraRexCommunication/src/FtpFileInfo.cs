/*
 * Holds names and sizes for one transfer. TransferFileInfo compares the remote size with the final
 * local file. FtpFileInfo compares it with a temporary download file in the user's local
 * application data folder. RemoteFileName is normalized when set. The sizes are plain values the
 * caller fills in, so EqualSize is only as current as the last assignment.
 */
using System;
using System.IO;

namespace ralraRex.Communication {
    public class TransferFileInfo {
        /// <summary>
        /// Размер локального файла
        /// </summary>
        private Int32 localFileSize;

        /// <summary>
        /// Размер удаленного файла
        /// </summary>
        private Int32 remoteFileSize;

        /// <summary>
        /// локальное имя файла
        /// </summary>
        private String localFileName;

        /// <summary>
        /// Имя ftp файла
        /// </summary>
        private String remoteFileName;

        public Int32 LocalFileSize {
            get { return localFileSize; }
            set { localFileSize = value; }
        }

        public Int32 RemoteFileSize {
            get { return remoteFileSize; }
            set { remoteFileSize = value; }
        }

        public String LocalFileName {
            get { return localFileName; }
            set { localFileName = value; }
        }

        public String RemoteFileName {
            get { return remoteFileName; }
            // Normalized on assignment, so reading it back may give a different string than the
            // one set.
            set { remoteFileName = FTPClientBase.Normalize(value); }
        }


        public virtual Boolean EqualSize {
            get { 
                return remoteFileSize == localFileSize; 
            }
        }


    }

    public class FtpFileInfo: TransferFileInfo {
        /// <summary>
        /// размер временного файла 
        /// </summary>
        private Int32 tempFileSize;


        /// <summary>
        /// Compares against the .download temp file size, not LocalFileSize.
        /// </summary>
        public override bool EqualSize {
            get { 
                return this.RemoteFileSize == tempFileSize; 
            }
        }

        /// <summary>
        /// FTP-сервер
        /// </summary>
        private String ftpServer;

        public String FtpServer {
            get { return ftpServer; }
            set { ftpServer = value; }
        }

        public Int32 TempFileSize {
            get { return tempFileSize; }
            set { tempFileSize = value; }
        }

        public string LocalFileNameTemp {
            get {
                String folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // E.g. local "C:\data\a.zip" gives "<local app data>\a.zip.download"; only the
                // file name is kept, so same-named files from different folders share one temp
                // path.
                String localFileName2 = Path.Combine(folder, Path.GetFileName(this.LocalFileName)) + ".download";
                return localFileName2;
            }
        }
    }
}
