/*
 * Client-side file transfer over .NET Remoting for setups without a working FTP server. The
 * constructor builds a proxy to a FileProvider published by another process, and the transfer
 * methods forward to it while reading and writing local files directly. Downloads pull the whole
 * file as one byte array, then record the local size in the same TransferFileInfo. Channel
 * registration is process-wide and done only once.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace ralraRex.Communication.FileProvider
{
	///<summary>
	/// Транспортный клес для среды без работающей FTP (например, Ethernet Over)
	///</summary>
	public class FileTransferManager : IFileTransferManager, IDisposable
	{
	    public string DisplayPath(string path)
	    {
	        return String.Format("{0}", serverUri);
	    }

	    /// <summary>
	    /// Shared by all instances because registering the default TCP channel twice in one process
	    /// throws. The first instance's remotePort therefore also serves every later one.
	    /// </summary>
	    private static bool channelRegistred;

		/// <summary>
		/// Роль класса
		/// </summary>
		private string serverUri = "FileProvider";
		
	    /// <summary>
		/// Распределитель файлов для работы с сервером
		/// </summary>
		private FileProvider remoteFileProvider;
		
		/// <summary>
		/// Распределитель локальных файлов
		/// </summary>
		private FileProvider localFileProvider;

        /// <summary>
        /// Роль клсаа
        /// </summary>
		/// <param name="localPath">Путь к локальному каталогу для записи файлов</param>
		/// <param name="address">Ip адрес сервера FTP</param>
		/// <param name="remotePort">Тцп порт для трансфера файлов</param>
		public FileTransferManager(string localPath, IPAddress address, int remotePort)
		{
			localFileProvider = new FileProvider(localPath);
            if (address==null)
            {
                throw new Exception("Не обнаружен локальный сервер обновлений");
            }
			string uri = string.Format("{0}://{1}:{2}/{3}/{4}", "tcp", address, remotePort, "prinoToPlus", serverUri);

		    if (!channelRegistred)
		    {
                RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
		        ChannelServices.RegisterChannel(new TcpChannel(remotePort));

		        channelRegistred = true;
		    }
			// GetObject only creates a proxy without contacting the server, so connection failures
			// surface on the first remote call, such as GetFileSize.
			remoteFileProvider = (FileProvider) Activator.GetObject(typeof(FileProvider), uri);
		}
		
		public TransferFileInfo GetFileInfo(string ftpFileName, string localFileName)
		{
			var fileInfo = new TransferFileInfo();
			fileInfo.LocalFileName = localFileName;
			fileInfo.RemoteFileName = ftpFileName;
			
            fileInfo.RemoteFileSize = (int)remoteFileProvider.GetFileSize(ftpFileName);
			
			// LocalFileSize is left unset when the local file does not exist.
			if(File.Exists(fileInfo.LocalFileName))
			{
				var fileInfo2 = new FileInfo(fileInfo.LocalFileName);
				fileInfo.LocalFileSize = (int)fileInfo2.Length;
			}
			
			return fileInfo;
		}
		
		public void DownloadFile(TransferFileInfo ftpFileInfo)
		{
            var bytes = remoteFileProvider.GetRawFile(ftpFileInfo.RemoteFileName);
			File.WriteAllBytes(ftpFileInfo.LocalFileName, bytes);
			
			var fileInfo = new FileInfo(ftpFileInfo.LocalFileName);
			ftpFileInfo.LocalFileSize = (int)fileInfo.Length;
		}
		
		public string[] GetFileList(string path)
		{
			return remoteFileProvider.GetFileList(path);
		}

        public string[] GetDirectories(string path)
        {
            return remoteFileProvider.GetDirectories(path);
        }

		public void Open()
		{
			
		}
		
		public void Close()
		{
			
		}
		
		public void Dispose()
		{
			
		}
		

		public void SendStream(Stream stream, string ftpFile)
		{
		    var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
            // The whole stream is buffered and sent in one call, and the server's SaveRawFile
            // replaces any existing file of that name.
            remoteFileProvider.SaveRawFile(ftpFile, bytes);
        }
	}
}
