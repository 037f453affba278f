/*
 * Defines the common contract of the FTP clients in this document. A caller connects with Open,
 * then works with remote paths through listing, transfer, rename and delete calls, and releases
 * the client with Close. The raw TCP client and the FluentFTP-based client can therefore be
 * swapped without changing calling code.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ralraRex.Communication
{
	public abstract class FTPClientBase
	{
		public abstract event DataLoadEventHandler OnDataLoad;

		public abstract event DataLoadEventHandler OnDataSend;

		public abstract void SetProxy(ProxyTypeEx proxyType);

		public abstract void Close();

		public abstract void CheckErrors(ArrayList response, string successCodes, string actionMessage);

		public abstract ArrayList Dir(string path, FtpItems items);

		public abstract List<string> DirByMask(string path, string mask, FtpItems items);

		public abstract void Open(string remoteHost, int remotePort, string userName, string password, ProxyTypeEx proxy);
		public abstract void ChDir(string path);

		public abstract void MkDir(string ftpPath);

		public abstract void SendStream(Stream stream, string ftpFileName);

		public abstract void SendStream(Stream stream, string ftpFileName, ref bool cancelRun);

		protected abstract void ReadStatus(string okStatus, string actionMessage);

		public abstract void RenFile(string ftpFileFrom, string ftpFileTo);

		public abstract void DelFile(string ftpFileName);

		public abstract int GetFileSize(string ftpFileName);

		public abstract void GetFile(string ftpFileName, string localFile, long startPosition);

		public abstract void GetFile(string ftpFileName, string localFile, long startPosition, ref bool cancelRun);

		/// <summary>
		/// Turns Windows separators into FTP ones, so "in\sub\a.txt" becomes "in/sub/a.txt"; both
		/// implementations apply it to each remote path before using it.
		/// </summary>
		public static string Normalize(string fileName) {
			fileName = fileName.Replace(@"\", "/");
			return fileName;
		}
	}
}
