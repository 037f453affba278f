/*
 * Runs the report update. After a license-support check, it fetches report files or numbered
 * archives from RemoteUrl into an "ExternalReports" folder under the configured updates directory.
 * It unpacks new archives there, then hands the folder to ReportUpdater to load the reports. The
 * update type decides which fetch path runs. Archive runs store the highest unpacked version in
 * the settings, so later runs skip archives up to that number. Downloading must come before
 * unpacking, because unpacking scans the local folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ralraRex.MetaData;
using ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	internal class ReportUpdateTask : ITask
	{
		private readonly IJobContext _context;
		private readonly ReportUpdateTaskSettings _settings;
		private readonly MetaExternReport_BL _bl;

		public ReportUpdateTask(IJobContext context, ReportUpdateTaskSettings settings)
		{
			_context = context;
			_settings = settings;
			_bl = new MetaExternReport_BL();
		}

		public void Dispose()
		{
		}
		

		/// <summary>
		/// Computed on each read; throws when the updates directory is not configured.
		/// </summary>
		public string LocalUrl
		{
			get
			{
				var dir = _context.Environment.UpdateServerConfig.UpdatesDir;
				if (string.IsNullOrEmpty(dir)) throw new Exception("Не задана папка для обновлений");
				return Path.Combine(dir, "ExternalReports");
			}
		}


		/// <summary>
		/// Item1 true means support has expired: nothing is fetched, and the thrown exception
		/// carries Item2 as its message. File mode skips the archive steps, and every allowed run
		/// ends by refreshing the local folder.
		/// </summary>
		public void Execute()
		{
			//Даты обновления ключа аутентификации
			var isKeyExpired = LicenseChecker.IsLicenseSupportExpired(DateTime.Now, false, false);
			if (!isKeyExpired.Item1)
			{
				switch (_settings.ReportUpdateType)
				{
					case ReportUpdateTaskType.File:
						DownloadReports();
						break;

					case ReportUpdateTaskType.Base:
					case ReportUpdateTaskType.Custom:
						DownloadReportsArchive();
						ProcessReportsArchive();
						break;
				}
				RefreshReports();
				return;
			}

			throw new Exception(isKeyExpired.Item2);
		}

		/// <summary>
		/// Takes the number after the last underscore. "C_15" gives 15 and passes for Base, which
		/// needs exactly two parts. "R_A_7" gives 7 and passes only for Custom, which needs at
		/// least two parts. In File mode it is always false.
		/// </summary>
		private bool GetArchiveVersion(string fileNameWoEx, out int version)
		{
			var pp = fileNameWoEx.Split(new[]{'_'}, StringSplitOptions.RemoveEmptyEntries);
			return Int32.TryParse(pp[pp.Length - 1], out version) && ((_settings.ReportUpdateType == ReportUpdateTaskType.Base && pp.Length == 2) || (_settings.ReportUpdateType == ReportUpdateTaskType.Custom && pp.Length > 1)); 
		}

		/// <summary>
		/// Drops names without a valid version, then sorts the rest by version, so "C_10" comes
		/// after "C_9" rather than before it as in text order.
		/// </summary>
		private string[] UpdateFiles(string[] files)
		{
			var fileList = new List<string>(files);

			// Удаляем ненужные
			fileList.RemoveAll(s =>
			{
				var fileNameWoEx = Path.GetFileNameWithoutExtension(s);
				int version;
				return !GetArchiveVersion(fileNameWoEx, out version);
			});

			// Сортируем по возрастанию
			fileList.Sort((x, y) =>
				{
					var xNameWoEx = Path.GetFileNameWithoutExtension(x);
					var yNameWoEx = Path.GetFileNameWithoutExtension(y);
					int xVersion;
					if (!GetArchiveVersion(xNameWoEx, out xVersion))
						return 0;
					int yVersion;
					if (!GetArchiveVersion(yNameWoEx, out yVersion))
						return 0;

					return xVersion.CompareTo(yVersion);
				});

			return fileList.ToArray();

		}


		/// <summary>
		/// Загружаем ахивы с отчётами
		/// </summary>
		private void DownloadReportsArchive()
		{
			if (string.IsNullOrEmpty(_settings.ArchiveMask))
				return;
			if (string.IsNullOrEmpty(_settings.RemoteUrl))
				return;

			var dmc = _context.ClientCollection.DownloadManager;
			if (dmc == null)
				throw new Exception("Не найден менеждер загрузок");
			var list = dmc.ListContents(_settings.RemoteUrl, _settings.ArchiveMask);
			var files = UpdateFiles(list);

			var lst = new List<string>(files);
			foreach (string f in lst)
			{
				var fileName = Path.GetFileName(f);
				var shortFileName = Path.GetFileNameWithoutExtension(f);
				int version;
				if (GetArchiveVersion(shortFileName, out version))
				{
					// Archives at or below the stored number were unpacked in an earlier run and
					// are not fetched again.
					if (version <= _settings.LatestReportArchiveNumber)
						continue;
					OnProgress(new TaskProgressEventArgs("Загружается архив: {0}", fileName));
					dmc.Download(_settings.RemoteUrl, fileName, DirUtils.GetDir(LocalUrl));
				}
			}
		}

		/// <summary>
		/// Разрхивация архива с отчетами
		/// </summary>
		private void ProcessReportsArchive()
		{
			if (string.IsNullOrEmpty(_settings.ArchiveMask))
				return;

			var files = UpdateFiles(Directory.GetFiles(DirUtils.GetDir(LocalUrl), _settings.ArchiveMask, SearchOption.TopDirectoryOnly));
			var lst = new List<string>(files);

			// Tracks the highest version unpacked in this pass. Files are handled in ascending
			// version order, so a later archive is always extracted after an earlier one.
			var lastVer = _settings.LatestReportArchiveNumber;

			foreach (string f in lst)
			{
				var fileName = Path.GetFileName(f);
				var shortFileName = Path.GetFileNameWithoutExtension(f);
				int version;
				if (GetArchiveVersion(shortFileName, out version))
				{
					if (version <= _settings.LatestReportArchiveNumber)
						continue;
					OnProgress(new TaskProgressEventArgs("Обрабатывается архив: {0}", fileName));
					Rar.Extract(f, DirUtils.GetDir(LocalUrl));
					if (version > lastVer)
						lastVer = version;
				}
			}
			// The stored number is written only when it grows. For Base it lands in the shared
			// environment; for Custom it lands in the settings, which then need saving.
			if (lastVer > _settings.LatestReportArchiveNumber)
				_settings.LatestReportArchiveNumber = lastVer;
		}

		/// <summary>
		/// Загружаем отчёты
		/// </summary>
		private void DownloadReports()
		{
			if (string.IsNullOrEmpty(_settings.RemoteUrl))
				return;
			var dmc = _context.ClientCollection.DownloadManager;
			if (dmc == null)
				throw new Exception("Не найден менеждер загрузок");
			// Every remote file is listed, but only those the business layer sees as report files
			// and that are newer than any local copy are fetched.
			var list = new List<string>(dmc.ListContents(_settings.RemoteUrl, "*.*"));
			foreach (string f in list)
			{
				var fileName = Path.GetFileName(f);
				if (!_bl.IsReportFile(fileName) || !IsRemoteFileNewer(fileName))
					continue;
				var ext = Path.GetExtension(fileName) ?? String.Empty;
				// Only DLL downloads are announced in progress.
				if (ext.EndsWith("dll", StringComparison.InvariantCultureIgnoreCase))
					OnProgress(new TaskProgressEventArgs("Загрузка файла {0}", fileName));
				var newFile = dmc.Download(_settings.RemoteUrl, fileName, DirUtils.GetDir(LocalUrl));
				ext = Path.GetExtension(newFile) ?? String.Empty;
				// A downloaded file whose extension ends in "ert" gets its extension changed by
				// copy and delete. The equality check keeps the file from being deleted when the
				// new name matches the old one.
				if (ext.EndsWith("ert", StringComparison.InvariantCultureIgnoreCase))
				{
					var oldFile = newFile;
					var newFileName = Path.ChangeExtension(oldFile, "сert");
					if (!oldFile.Equals(newFileName, StringComparison.InvariantCultureIgnoreCase))
					{
						File.Copy(oldFile, newFileName, true);
						File.Delete(oldFile);
					}
				}
			}
		}

		/// <summary>
		/// Returns false as soon as a local file with the same extension and base name has an equal
		/// or higher version. For example, remote version 3 against local 3 or 4 is not newer; with
		/// no local match it is newer. Throws for a name that is not a report file.
		/// </summary>
		private bool IsRemoteFileNewer(string remoteFile)
		{
			if (!_bl.IsReportFile(remoteFile))
				throw new ArgumentException("remoteFile");
			var remoteFileBase = _bl.ReportFileBase(remoteFile);
			var remoteFileVersion = _bl.ReportFileVersion(remoteFile);
			var remoteFileExt = Path.GetExtension(remoteFile) ?? String.Empty;
			// The prefix pattern can also match other bases that start the same way, hence the
			// base comparison below.
			var localReports = Directory.GetFiles(DirUtils.GetDir(LocalUrl), string.Format("{0}*.*", remoteFileBase), SearchOption.TopDirectoryOnly);
			foreach (var localReport in localReports)
			{
				var fileName = Path.GetFileName(localReport);
				var fileExt = Path.GetExtension(fileName);
				if (!remoteFileExt.Equals(fileExt, StringComparison.InvariantCultureIgnoreCase))
					continue;
				if (!_bl.IsReportFile(fileName))
					continue;
				var localFileBase = _bl.ReportFileBase(fileName);
				if (!remoteFileBase.Equals(localFileBase, StringComparison.InvariantCultureIgnoreCase))
					continue;
				var localFileVersion = _bl.ReportFileVersion(fileName);
				if (localFileVersion >= remoteFileVersion)
					return false;
			}
			return true;
		}

		private void RefreshReports()
		{
			OnProgress(new TaskProgressEventArgs("Обновление отчётов"));
			var updater = new ReportUpdater();
			// Forwards the updater's messages through this task's own event for the duration of
			// the refresh.
			updater.Progress += RefreshReportProgress;
			updater.RefreshReports(DirUtils.GetDir(LocalUrl));
			updater.Progress -= RefreshReportProgress;
		}

		private void RefreshReportProgress(TaskProgressEventArgs e)
		{
			OnProgress(e);
		}

		#region Progress
		public event Action<TaskProgressEventArgs> Progress;

		protected virtual void OnProgress(TaskProgressEventArgs e)
		{
			if (Progress != null) Progress(e);
		}
		#endregion
	}

}
