/*
 * Implements the same client contract on top of FluentFTP, mapping each call to an FtpClient
 * method after Normalize converts the path. The constructor builds either a direct client or an
 * HTTP 1.1 proxy client. Both use passive data connections and one timeout read from
 * configuration. Open then sets host, port and credentials and connects. When the registry value
 * WriteLog is "1", operations append timestamped lines to ftp.log beside the entry assembly.
 * Create does construction and Open in one call.
 */
using FluentFTP;
using FluentFTP.Proxy;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace ralraRex.Communication
{
	public class FTPClientByFluent : FTPClientBase, IDisposable
	{
		/// <summary>
		/// The FluentFTP client shared by every operation; it is built in the constructor and
		/// disposed by Close.
		/// </summary>
		private FtpClient _client;

		/// <summary>
		/// Path of the log file, or null when logging is off, in which case AppendLog writes
		/// nothing.
		/// </summary>
		private string logFile;

		public static FTPClientByFluent Create(
			string remoteHost, int remotePort, string userName, string password,
			ProxyTypeEx proxy) {

			// The same proxy settings go to the constructor, which builds the client, and then to
			// Open.
			FTPClientByFluent result = new FTPClientByFluent(proxy);
			result.Open(remoteHost, remotePort, userName, password, proxy);

			return result;

		}

		public override event DataLoadEventHandler OnDataLoad;
		public override event DataLoadEventHandler OnDataSend;

		public FTPClientByFluent(ProxyTypeEx proxy)
			: base() {

			// This one value in milliseconds sets the connect and read timeouts of both the
			// control and data connections.
			int ftpClientTimeoutMiliSeconds = 1000 * GetFtpClientTimeoutSeconds();
			
			Internet.OpenInternet();
			// A null proxy or EProxyType.None connects directly.
			if ((proxy == null) || (proxy.ProxyType == EProxyType.None)) {
				_client = new FtpClient {
					ConnectTimeout = ftpClientTimeoutMiliSeconds,
					ReadTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionConnectTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionReadTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionType = FtpDataConnectionType.PASV
				};
			}
			else {
				ProxyInfo proxyInfo = new ProxyInfo();
				proxyInfo.Host = proxy.Server;
				// A port of zero or less keeps ProxyInfo's default port; the user and password go
				// to the proxy as network credentials.
				proxyInfo.Port = proxy.Server_port > 0 ? proxy.Server_port : proxyInfo.Port;
				proxyInfo.Credentials = new NetworkCredential(proxy.User, proxy.Password);
				_client = new FtpClientHttp11Proxy(proxyInfo) {
					ConnectTimeout = ftpClientTimeoutMiliSeconds,
					ReadTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionConnectTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionReadTimeout = ftpClientTimeoutMiliSeconds,
					DataConnectionType = FtpDataConnectionType.PASV
				};
			}

			// logFile
			string writeLog = Internet.RegValue("WriteLog");
			// Only the exact string "1" turns logging on; any other value, or none, leaves logFile
			// null.
			if (writeLog == "1") {
				string baseDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				logFile = Path.Combine(baseDir, "ftp.log");
			}
		}
		private int GetFtpClientTimeoutSeconds() {
			string ftpClientTimeoutSecondConfigValue = ConfigurationManager.AppSettings["FtpClientTimeoutSecond"];
			// A missing or unparsable setting falls back to 60 seconds, and so does any value
			// outside 60 to 3000. For example, "30" gives 60, "120" stays 120, and "5000" gives
			// 60.
			if (int.TryParse(ftpClientTimeoutSecondConfigValue, out int ftpClientTimeoutSeconds) == false) {
				ftpClientTimeoutSeconds = 60;
			}
			if (ftpClientTimeoutSeconds < 60 || ftpClientTimeoutSeconds > 3000) {
				ftpClientTimeoutSeconds = 60;
			}
			this.AppendLog($"ftpClientTimeoutSeconds = {ftpClientTimeoutSeconds}");
			return ftpClientTimeoutSeconds;
		}

		private void AppendLog(string message) {
			if (logFile == null) {
				return;
			}
			if (string.IsNullOrEmpty(message) == true) {
				return;
			}
			// Each message opens the file, appends in code page 1251 and closes it. Any write
			// error is swallowed, so logging never interrupts an FTP operation.
			try {
				using (StreamWriter wr = new StreamWriter(logFile, true, Encoding.GetEncoding(1251))) {
					wr.WriteLine("[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, message);
				}
			}
			catch {
			}
		}

		public override void SetProxy(ProxyTypeEx proxyType) {
			AppendLog("=> SetProxy");
			if (proxyType != null) {
				switch (proxyType.ProxyType) {
				}
			}
		}

		public override void Close() {
			AppendLog("-- Конец сессии");
			_client.Dispose();
		}

		public void Dispose() {
			Close();
		}

		public override void CheckErrors(ArrayList response, string successCodes, string actionMessage) {
			AppendLog($"=> CheckErrors (Start)");
			string[] sss = successCodes.Split(',');
			bool successResponce = false;
			foreach (string line in response) {
				foreach (string ss in sss) {
					if ((line != null) && line.StartsWith(ss)) {
						successResponce = true;
						break;
					}
				}
				if (successResponce) {
					break;
				}
			}

			// Matching works as in the TCP client's CheckErrors, except that the failure text is
			// also logged before it is thrown.
			if (successResponce == false) {
				string lines = null;
				foreach (string line in response) {
					lines = lines + Environment.NewLine + line;
				}
				lines = $"Ftp error: {actionMessage}{lines}";
				AppendLog($"-> CheckErrors throw:{lines}");
				throw new Exception(lines);
			}
			AppendLog($"=> CheckErrors (End)");
		}

		public override ArrayList Dir(string path, FtpItems item) {
			AppendLog($"=> Dir ({path}),({item.ToString()}) ");
			ArrayList list = new ArrayList();

			path = Normalize(path);
			// Directories selects directory entries, and any other FtpItems value selects files;
			// only bare names are returned.
			FtpFileSystemObjectType objectType = (item == FtpItems.Directories) ? FtpFileSystemObjectType.Directory : FtpFileSystemObjectType.File;

			try {
				FtpListItem[] items = _client.GetListing(path, FtpListOption.AllFiles);
				if ((items != null) && (items.Length > 0)) {
					foreach (FtpListItem fileInfo in items) {
						if (fileInfo.Type == objectType) {
							list.Add(fileInfo.Name);
						}
					}
				}
			}
			catch (FtpException ex) {
				AppendLog($"=> Dir catch: {ex.Message}");
				throw ex;
			}
			AppendLog($"=> Dir ListCount:({list.Count})");
			return list;
		}

		public override List<string> DirByMask(string path, string mask, FtpItems item) {
			AppendLog($"=> DirByMask ({path}),({item.ToString()}),({mask}) ");
			List<string> list = new List<string>(3000);

			path = Normalize(path);
			FtpFileSystemObjectType objectType = (item == FtpItems.Directories) ? FtpFileSystemObjectType.Directory : FtpFileSystemObjectType.File;
			// The mask becomes an anchored regular expression in which each * turns into the lazy
			// .*?. The whole entry name must match, ignoring case, and matches are returned with
			// full paths, unlike Dir.
			string mask1 = mask.Replace("\\", "\\\\");
			string pattern = "^" + mask1.RegexReplace("([+?|{[()^$#.])", @"\$1").Replace("*", ".*?") + "$";

			try {
				FtpListItem[] items = _client.GetListing(path, FtpListOption.AllFiles);
				if (items != null) {
					foreach (FtpListItem fileInfo in items) {
						if (fileInfo.Type == objectType) {
							if (Regex.Match(fileInfo.Name, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled).Success) {
								list.Add(fileInfo.FullName);
							}
						}
					}
				}
			}
			catch (FtpException ex) {
				AppendLog($"=> DirByMask catch: {ex.Message}");
				throw ex;
			}
			AppendLog($"=> DirByMask ListCount:({list.Count})");
			return list;
		}

		public override void Open(string remoteHost, int remotePort, string userName, string password, ProxyTypeEx proxy) {
			// The proxy is already fixed by the constructor, so Open only supplies host, port and
			// credentials before Connect.
			SetProxy(proxy);
			AppendLog("-- Начало сессии");
			_client.Host = remoteHost;
			_client.Port = remotePort;
			_client.Credentials = new NetworkCredential(userName, password);
			_client.Connect();
		}

		public override void ChDir(string path) {
			AppendLog($"=> ChDir ({path})");
			path = Normalize(path);
			_client.SetWorkingDirectory(path);
		}

		public override void MkDir(string path) {
			AppendLog($"=> MkDir ({path})");
			path = Normalize(path);
			// Passing true lets FluentFTP create missing parent directories along the path as
			// well.
			_client.CreateDirectory(path, true);
		}

		public override void SendStream(Stream stream, string ftpFileName) {
			AppendLog($"=> SendStream ({ftpFileName})");
			ftpFileName = Normalize(ftpFileName);

			// The local stream is copied from its current position, not rewound. The remote stream
			// is closed in finally, so the transfer ends even if copying throws.
			using (Stream outStream = _client.OpenWrite(ftpFileName)) {
				try {
					stream.CopyTo(outStream);
				}
				finally {
					outStream.Close();
				}
			}
		}

		public override void SendStream(Stream stream, string ftpFileName, ref bool cancelRun) {
			AppendLog($"=> SendStream ({ftpFileName})");
			ftpFileName = Normalize(ftpFileName);

			using (Stream outStream = _client.OpenWrite(ftpFileName)) {
				try {
					stream.CopyTo(outStream);
				}
				finally {
					outStream.Close();
				}
			}
		}

		protected override void ReadStatus(string okStatus, string actionMessage) {
			AppendLog($"=> ReadStatus");
		}

		public override void RenFile(string ftpFileFrom, string ftpFileTo) {
			AppendLog($"=> RenFile ftpFileFrom:({ftpFileFrom}), ftpFileTo:({ftpFileTo})");
			ftpFileFrom = Normalize(ftpFileFrom);
			ftpFileTo = Normalize(ftpFileTo);
			_client.Rename(ftpFileFrom, ftpFileTo);
		}

		public override void DelFile(string ftpFileName) {
			AppendLog($"=> DelFile ({ftpFileName})");
			ftpFileName = Normalize(ftpFileName);
			_client.DeleteFile(ftpFileName);
		}

		public override int GetFileSize(string ftpFileName) {
			AppendLog($"=> GetFileSize ({ftpFileName})");
			ftpFileName = Normalize(ftpFileName);
			int result = 0;
			// FluentFTP errors are logged and rethrown with throw; so the original exception and
			// its stack are kept.
			try {
				result = (int)_client.GetFileSize(ftpFileName);
			}
			catch (FtpException ex) {
				AppendLog($"=> GetFileSize catch:({ex.Message})");
				throw;
			}
			AppendLog($"=> GetFileSize return:({result})");
			return result;
		}

		/// <summary>
		/// Creates the folder of a local path when it is absent, so a download into a new folder
		/// does not fail on the missing directory.
		/// </summary>
		public void CheckDirForFile(string fileName) {
			AppendLog($"=> CheckDirForFile ({fileName})");
			string dir = Path.GetDirectoryName(fileName);
			if (Directory.Exists(dir) == false) {
				Directory.CreateDirectory(dir);
			}
		}

		public override void GetFile(string ftpFileName, string localFile, long startPosition) {
			AppendLog($"=> GetFile ftpFileName({ftpFileName}), localFile({localFile})");
			ftpFileName = Normalize(ftpFileName);
			CheckDirForFile(localFile);
			// FtpLocalExists.Append adds to an existing local file instead of replacing it, and
			// FtpVerify.None skips checking the downloaded result.
			_client.DownloadFile(localFile, ftpFileName, FtpLocalExists.Append, FtpVerify.None, null);
		}

		public override void GetFile(string ftpFileName, string localFile, long startPosition, ref bool cancelRun) {
			AppendLog($"=> GetFile ftpFileName({ftpFileName}), localFile({localFile})");
			this.GetFile(ftpFileName, localFile, startPosition);
		}
	}
}
