/*
 * Fetches remote files into a local folder through one of two transports behind a common base.
 * Create picks the download-manager route when a client wrapper is given, and the access-point
 * route otherwise. Each subclass's GetFilesNames lists a remote location by mask and records every
 * match in the shared collection. DownloadFile then finds the file there by name, so a name must
 * be listed or added before it can be downloaded.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;
using System;
using System.IO;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public abstract class Downloader
	{
		/// <summary>
		/// Shared by the subclasses and never cleared here, so names listed earlier stay in it
		/// across calls.
		/// </summary>
		protected RemoteFileCollection _collection = new RemoteFileCollection();

		/// <summary>
		/// Получить список файлов
		/// </summary>
		/// <param name="remoteUri">точка обмена</param>
		/// <param name="mask">маска файлов</param>
		/// <returns>список файлов</returns>
		public abstract string[] GetFilesNames(string remoteUri, string mask);
		/// <summary>
		/// Загрузить файл
		/// </summary>
		/// <param name="fileName">имя файла</param>
		/// <param name="localPath">локальный путь</param>
		public abstract void DownloadFile(string fileName, string localPath);


		public static Downloader Create(DownloadManagerUpdateHostClientWrapper2 downloadManager)
		{
			return downloadManager != null ? (Downloader)new DownloadManagerDownloader(downloadManager) : new AccessPointManagerDownoloader();
		}

		public void AddFile(string uri, string remoteFileName, string localFileName, long hash)
		{
			var accessPoint = ACCESS_POINT.CreateFromUriString(uri);
			var file = RemoteFile.Create(accessPoint, remoteFileName, localFileName, hash);
			AddFile(file);
		}

		/// <summary>
		/// Returns every name in the collection, not only those from the latest listing.
		/// </summary>
		public string[] FileListString  => _collection.GetNamesArray();

		public void AddFile(RemoteFile file)
		{
			_collection.Add(file);
		}
	}

	
	public class DownloadManagerDownloader : Downloader
	{
		private DownloadManagerUpdateHostClientWrapper2 _downloadManager;

		public DownloadManagerDownloader(DownloadManagerUpdateHostClientWrapper2 downloadManager)
		{
			_downloadManager = downloadManager;
		}

		/// <summary>
		/// Ties each returned file name to the listed location, so DownloadFile can later rebuild
		/// the URI and remote name from the collection entry.
		/// </summary>
		public override string[] GetFilesNames(string remoteUri, string mask)
		{
			var files = _downloadManager.ListContents(remoteUri, mask);
			var ap = ACCESS_POINT.CreateFromUriString(remoteUri);
			foreach (var f in files)
			{
				var name = Path.GetFileName(f);
				var rFile = RemoteFile.Create(ap, name);
				AddFile(rFile);
			}
			return FileListString;
		}

		public override void DownloadFile(string fileName, string localPath)
		{
			// Looks up the entry by the name that GetFilesNames or AddFile recorded.
			var remFile = _collection[fileName];
			var remName = remFile.RemoteName;
			var remUri = remFile.AccessPoint.GetUriString();
			_downloadManager.Download(remUri, remName, localPath);
			// The file is saved under its remote name. When the name asked for differs beyond
			// letter case, it is moved to that name, replacing any file by that name that
			// already exists.
			if (!remName.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
			{
				var locFileName = Path.Combine(localPath, remName);
				var renFileName = Path.Combine(localPath, fileName);
				if (File.Exists(renFileName))
					File.Delete(renFileName);
				File.Move(locFileName, renFileName);
			}
		}
	}

	public class AccessPointManagerDownoloader : Downloader
	{
		public override string[] GetFilesNames(string remoteUri, string mask)
		{
			// Opens an access point from the URI and lists matching files through its manager.
			var ap = ACCESS_POINT.CreateFromUriString(remoteUri);
			var manager = new AccessPointManager(ap);
			if (manager == null) return null;
			var lst = manager.GetFiles(mask).ToArray();
			foreach (var f in lst)
			{
				var name = Path.GetFileName(f);
				var rFile = new RemoteFile(ap, name);
				AddFile(rFile);
			}
			return FileListString;
		}

		public override void DownloadFile(string fileName, string localPath)
		{
			// The collection entry performs the transfer itself, and no rename follows, unlike the
			// download-manager route.
			_collection[fileName].Download(localPath);
		}
	}

}
