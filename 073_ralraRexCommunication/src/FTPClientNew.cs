/*
 * Wraps the Rebex Ftp client behind the FTPClientBase contract. The constructor sets up one Ftp
 * instance for passive binary transfers and hooks its events. It also turns on a text session log
 * when the registry value WriteLog is "1". Create builds an instance and calls Open, which applies
 * the proxy before connecting and logging in, so later calls assume an authenticated session. Path
 * arguments go through Normalize before they reach the library, and progress is passed on through
 * OnDataLoad and OnDataSend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using System.Reflection;
using System.Text;

using Rebex.Net;

namespace ralraRex.Communication {
	public class FTPClientNew : FTPClientBase, IDisposable {

		/// <summary>
		/// The one library connection used by all methods; it is created in the constructor and
		/// disposed by Close, after which the instance cannot be reused.
		/// </summary>
		private Ftp _client;

        /// <summary>
        /// Both events carry the bytes moved since the previous progress event, not a running
        /// total: OnDataLoad for downloads, OnDataSend for uploads.
        /// </summary>
        public override event DataLoadEventHandler OnDataLoad;
        public override event DataLoadEventHandler OnDataSend;
        /// <summary>
        /// Path of the session log; it stays null unless logging is enabled in the constructor, and
        /// AppendLog writes nothing while it is null.
        /// </summary>
        string logFile;

        public static FTPClientNew Create(string remoteHost, int remotePort, string userName, string password, ProxyTypeEx proxy) {
            FTPClientNew _client = new FTPClientNew();
			_client.Open(remoteHost, remotePort, userName, password, proxy);
			return _client;
		}

		public FTPClientNew() {
			// Runs before the Ftp object exists: if no connection is detected, this may open the
			// dial-up dialog.
			Internet.OpenInternet();
			_client = new Ftp();
			// The library timeout is in milliseconds, so the configured seconds are multiplied by
			// 1000, e.g. 120 becomes 120000.
			_client.Timeout = 1000 * GetFtpClientTimeoutSeconds();
            _client.Passive = true;
            _client.TransferType = FtpTransferType.Binary;

            _client.TransferProgress += _client_TransferProgress;
            _client.CommandSent += OnCommandSent;
            _client.ResponseRead +=  OnResponseRead;

            string writeLog = Internet.RegValue("WriteLog");
            if (writeLog == "1") {
                // The log file ftp.log is placed in the folder of the entry executable.
                string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                logFile = Path.Combine(path, "ftp.log");
            }
        }

        /// <summary>
        /// Reads app setting FtpClientTimeoutSecond; a missing or unparsable value, or anything
        /// outside 60..3000, falls back to 60, e.g. "30" gives 60 and "300" gives 300.
        /// </summary>
        private int GetFtpClientTimeoutSeconds() {
            string timeoutSeconds = ConfigurationManager.AppSettings["FtpClientTimeoutSecond"];
            int value;
            if ( !int.TryParse(timeoutSeconds, out value) ) {
                value = 60; // Значение по умолчанию
            }
            if ( value < 60 || value > 3000 ) {
				value = 60;
			}
            AppendLog(string.Format("ftpClientTimeoutSeconds = {0}", value));
            return value;
        }

        private void AppendLog(string message) {
            if (logFile == null) return;
            if (string.IsNullOrEmpty(message)) return;
            try {
                // Appends in code page 1251 so the Cyrillic messages stay readable; a new writer
                // per call closes the file after each line, and any write failure is swallowed.
                using (StreamWriter writer = new StreamWriter(logFile, true, Encoding.GetEncoding(1251))) {
                    writer.WriteLine("[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, message);
                }
            }
            catch {
                // Просто запись в лог - некритичное поведение, ничего не делаем
            }
        }

        void OnResponseRead(object sender, FtpResponseReadEventArgs e) {
            AppendLog(string.Format("  <- OnResponseRead: {0}", e.Response));
        }

        void OnCommandSent(object sender, FtpCommandSentEventArgs e) {
            string line = e.Command;
            // The whole PASS command is replaced, so the login password is not written to the log.
            if (line.StartsWith("PASS")) {
                line = "PASS *****";
            }
            AppendLog(string.Format("  -> OnCommandSent: {0}", line));
        }

        public override void  SetProxy(ProxyTypeEx proxyType) {
            AppendLog("=> SetProxy");
            // A null proxy or type None returns without touching _client.Proxy, leaving any proxy
            // set earlier in place.
            if (proxyType == null || proxyType.ProxyType == EProxyType.None)
                return;
            FtpProxy proxy;
            proxy = new FtpProxy();
            proxy.Host = proxyType.Server;
            // The port is assigned only when positive; otherwise the FtpProxy default stays.
            if (proxyType.Server_port > 0)
                proxy.Port = proxyType.Server_port;
            string password = proxyType.Password;
            // An empty password is passed as null rather than as an empty string.
            proxy.Password = string.IsNullOrEmpty(password) ? null : password;
            proxy.UserName = proxyType.User;
            // Any EProxyType not matched by the chain below stays FtpProxyType.None.
            FtpProxyType newType = FtpProxyType.None;

			if (proxyType.ProxyType == EProxyType.FtpOpen)
            {
                newType = FtpProxyType.FtpOpen;
            }
			else if (proxyType.ProxyType == EProxyType.FtpSite)
            {
                newType = FtpProxyType.FtpSite;
            }
			else if (proxyType.ProxyType == EProxyType.FtpUser)
            {
                newType = FtpProxyType.FtpUser;
            }
			else if (proxyType.ProxyType == EProxyType.HttpConnect)
            {
                newType = FtpProxyType.HttpConnect;
            }
			else if (proxyType.ProxyType == EProxyType.Socks4)
            {
                newType =  FtpProxyType.Socks4;
            }
			else if (proxyType.ProxyType == EProxyType.Socks4a)
            {
                newType =  FtpProxyType.Socks4a;
            }
			else if (proxyType.ProxyType == EProxyType.Socks5)
            {
                newType = FtpProxyType.Socks5;
            }

            proxy.ProxyType = newType;
            _client.Proxy = proxy;
		}


        void _client_TransferProgress(Object sender, FtpTransferProgressEventArgs e) {
            // Only Downloading and Uploading states reach subscribers; other states return early.
            // BytesSinceLastEvent is cast to int before the handler is called.
            switch (e.State) {
                default:
                    return;
                case FtpTransferState.Downloading:
                if (OnDataLoad != null) {
                    OnDataLoad((int)e.BytesSinceLastEvent);
                }
                break;
                
                case FtpTransferState.Uploading:
                if (OnDataSend != null) {
                    OnDataSend((int)e.BytesSinceLastEvent);
                }
                break;
            }
        }
        

        /// <summary>
        /// Logs the session end, then disposes the connection; Dispose routes here too, so both end
        /// the instance the same way.
        /// </summary>
        public override void Close() {
            AppendLog("-- Конец сессии");
            _client.Dispose();
        }


        public void Dispose() {
            Close();
        }


        /// <summary>
        /// Проверка ошибок
        /// </summary>
        /// <param name="response">лог с ftp-сервера</param>
        /// <param name="successCodes">список кодов успешных операций</param>
        /// <param name="actionMessage">описание действия</param>
        public override void CheckErrors(ArrayList response, string successCodes, string actionMessage) {
            AppendLog(string.Format("=> CheckErrors (Start)"));
            // successCodes is a comma-separated list such as "226,250"; entries are not trimmed,
            // so "226, 250" would look for " 250".
            string[] list = successCodes.Split(',');
            bool found = false;
            // Success means any response line starts with any code: with lines "150 Opening" and
            // "226 Done" and codes "226,250", the second line matches and both loops stop.
            foreach (string line in response) {
                foreach (string code in list) {
                    if (line != null && line.StartsWith(code)) {
                        found = true;
                        break;
                    }
                }
                if (found)
                    break;
            }
            if ( !found )
            {
                // The thrown message is actionMessage followed by every response line, each
                // preceded by a newline; an empty response gives just the action text.
                string answer = null;
                foreach (string s in response) {
                    answer = answer + Environment.NewLine + s;
                }
                answer = string.Format("Ftp error: {0}{1}", actionMessage, answer);
                AppendLog( string.Format("-> CheckErrors throw:{0}", answer) );
                throw new Exception( answer );
            }
            AppendLog(string.Format("=> CheckErrors (End)"));
        }



		/// <summary>
		/// чтение списка файлов в FTP-каталоге.
		/// </summary>
		/// <param name="path">относительный путь к каталогу</param>
		/// <returns>список файлов каталога</returns>
		public override ArrayList Dir(string path, FtpItems items) {
			AppendLog(string.Format("=> Dir ({0}),({1}) ", path, items.ToString()));
			ArrayList ret = new ArrayList();
			path = Normalize(path);
			
            try {
				FtpList ps = _client.GetList(path);
				if (ps != null) {
					foreach (FtpItem item in ps) {
						// Only one kind is collected per call: Directories keeps directory names,
						// Files keeps file names, and other entries are skipped.
						if (item.IsDirectory && items == FtpItems.Directories)
							ret.Add(item.Name);
                        if (item.IsFile && items == FtpItems.Files)
							ret.Add(item.Name);
					}
				}
            }
            catch(FtpException ex) {
                AppendLog( string.Format("=> Dir catch: {0}", ex.Message) );
                // A 450 reply is treated as an empty listing and the empty list is returned; any
                // other FtpException, or one without a response, propagates.
                if (ex.Response == null || ex.Response.Code != 450) {
                    throw ex;
                }
            }

			AppendLog( string.Format("=> Dir ListCount:({0})", ret.Count) );
			return ret;
		}


		/// <summary>
		/// чтение списка файлов в FTP-каталоге.
		/// </summary>
		/// <param name="path">относительный путь к каталогу</param>
		/// <returns>список файлов каталога</returns>
		public override List<string> DirByMask(string path, string mask, FtpItems items)	{
			AppendLog(string.Format("=> DirByMask ({0}),({1}),({2}) ", path, items.ToString(), mask));
			// 3000 is only an initial capacity; the list grows past it as needed.
			List<string> ret = new List<string>(3000);
			path = Normalize(path);

            try {
				// The mask is joined to the directory with Path.Combine and the result normalized
				// again, so GetList receives directory and mask as one argument.
				string name = Path.Combine(path, mask);
				name = Normalize(name);
                FtpList ps = _client.GetList(name);
				if (ps != null) {
					foreach (FtpItem item in ps) {
						if (item.IsDirectory && items == FtpItems.Directories)
							ret.Add(item.Name);
                        if (item.IsFile && items == FtpItems.Files)
							ret.Add(item.Name);
					}
				}
			}
			catch(FtpException ex) {
				AppendLog( string.Format("=> DirByMask catch: {0}", ex.Message));
                if (ex.Response == null || ex.Response.Code != 450) {
                    throw ex;
                }
			}

			AppendLog( string.Format("=> DirByMask ListCount:({0})", ret.Count) );
			return ret;
		}

		public override void Open(string remoteHost, int remotePort, string userName, string password, ProxyTypeEx proxy) {
            // The proxy has to be set before Connect, because the connection is opened through it;
            // Login needs the connection from Connect.
            SetProxy(proxy);
			AppendLog("-- Начало сессии");
			_client.Connect(remoteHost, remotePort);
			_client.Login(userName, password);
		}


		public override void ChDir( string path ) {
			AppendLog( string.Format("=> ChDir ({0})", path) ); 
			path = Normalize(path);
            _client.ChangeDirectory(path);
		}


		public override void MkDir(string path) {
			AppendLog( string.Format("=> MkDir ({0})", path) ); 
			path = Normalize(path);
			_client.CreateDirectory(path);
		}


		public override void SendStream(Stream stream, string ftpFileName) {
			AppendLog( string.Format("=> SendStream ({0})", ftpFileName) ); 
			ftpFileName = Normalize(ftpFileName);
            _client.PutFile(stream, ftpFileName);
		}


        public override void SendStream(Stream stream, string ftpFileName, ref bool cancelRun) {
            AppendLog( string.Format("=> SendStream ({0})", ftpFileName) ); 
			ftpFileName = Normalize(ftpFileName);
            _client.PutFile(stream, ftpFileName);
		}

		protected override void ReadStatus(string okStatus, string actionMessage) {
			AppendLog( string.Format("=> ReadStatus") ); 
		}
		

		public override void RenFile(string ftpFileFrom, string ftpFileTo) {
			AppendLog( string.Format("=> RenFile ftpFileFrom:({0}), ftpFileTo:({1})", ftpFileFrom, ftpFileTo) ); 
			ftpFileFrom = Normalize(ftpFileFrom);
			ftpFileTo = Normalize(ftpFileTo);
            _client.Rename(ftpFileFrom, ftpFileTo);
		}


		public override void DelFile(string ftpFileName) {
			AppendLog( string.Format("=> DelFile ({0})", ftpFileName) ); 
			ftpFileName = Normalize(ftpFileName);
			_client.DeleteFile(ftpFileName);
		}



		public override int GetFileSize(string ftpFileName) {
			AppendLog( string.Format("=> GetFileSize ({0})", ftpFileName) ); 
			ftpFileName = Normalize(ftpFileName);
			int result = 0;
			try {
				// Binary type is set before the size query, since an FTP SIZE reply depends on the
				// transfer type; ReadResponse consumes the TYPE reply so it is not left pending.
				_client.SendCommand("TYPE I");
				_client.ReadResponse();
				result = (int) _client.GetFileLength(ftpFileName);
			}
			catch(FtpException ex) {
				AppendLog( string.Format("=> GetFileSize catch:({0})", ex.Message) ); 
				// A 550 reply becomes -1, which the download code treats as file not found; other
				// failures propagate.
				if (ex.Response != null && ex.Response.Code == 550) {
					return -1;
				}
				throw ex;
			}
			AppendLog( string.Format("=> GetFileSize return:({0})", result) ); 
			return result;
		}




        public void CheckDirForFile(string fileName) {
            AppendLog(string.Format("=> CheckDirForFile ({0})", fileName));
            // Creates the local parent folder of the target when missing, so the StreamWriter
            // below can open the file.
            string dirName = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dirName))
                Directory.CreateDirectory(dirName);
        }


        public override void GetFile(string ftpFileName, string localFile, long startPosition) {
            AppendLog(string.Format("=> GetFile ftpFileName({0}), localFile({1})", ftpFileName, localFile));
			ftpFileName = Normalize(ftpFileName);

			bool append = false;
            CheckDirForFile(localFile);
			
            // Resume rule: an existing local file shorter than the remote file is appended to;
            // otherwise it is truncated. E.g. local 400 bytes and remote 1000 gives append = true.
            if (File.Exists(localFile)) {
				FileInfo toFile = new FileInfo(localFile);
				append = toFile.Length < _client.GetFileLength(ftpFileName);
			}

            using (StreamWriter writer = new StreamWriter(localFile, append)) {
                // startPosition is the remote offset; FtpManager passes the temp file's current
                // size, so appended bytes continue where the partial file ends. BaseStream writes
                // raw bytes, bypassing text encoding.
                _client.GetFile(ftpFileName, writer.BaseStream, startPosition);
            }
         }



        public override void GetFile(string ftpFileName, string localFile, long startPosition, ref bool cancelRun) {
            AppendLog( string.Format("=> GetFile ftpFileName({0}), localFile({1})", ftpFileName, localFile) ); 
			ftpFileName = Normalize(ftpFileName);

			bool append = false;
            CheckDirForFile(localFile);
			
			if ( File.Exists( localFile ) ) {
				FileInfo toFile = new FileInfo(localFile);
				append = toFile.Length < _client.GetFileLength(ftpFileName);
			}

            using (StreamWriter writer = new StreamWriter(localFile, append)) {
                _client.GetFile(ftpFileName, writer.BaseStream, startPosition);
            }
		}

    }
}
