/*
 * Downloads update archives into the updates folder and extracts each one into its own prepared
 * folder, checking the license support dates of the assemblies inside. Execute validates the
 * folders, locks or unlocks the prepared folder, then calls Download and ExtractLocal. Both are
 * virtual, as are GetRemoteFiles and CheckUpdateDir, so a subclass can change the file list, the
 * download and the skip rule. Downloader and AccessPointManager are created lazily and reused for
 * the task's life. Assembly metadata is read in a temporary AppDomain that is unloaded after each
 * read, and Progress carries every status message to subscribers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using System.Reflection;
using System.Linq;
using ralraRex.MetaData;
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Задача сервиса обновления для проверки наличия обновлений для клиентов
	/// </summary>
	internal class QueryUpdateTask : ITask
	{
		private readonly IJobContext _context;
		private readonly QueryUpdateTaskSettings _settings;

		public QueryUpdateTask(IJobContext context, QueryUpdateTaskSettings settings)
		{
			_context = context;
			_settings = settings;
		}

		ralraRex.CommonEx.AccessPoint.AccessPointManager _accessPointManager;
		protected ralraRex.CommonEx.AccessPoint.AccessPointManager GetAccessPointManager()
		{
			// Returns null when no RemoteUrl is set; otherwise the manager is built once from the
			// URL and cached.
			if (string.IsNullOrEmpty(_settings.RemoteUrl))
				return null;
			if (_accessPointManager != null)
				return _accessPointManager;
			_accessPointManager = new ralraRex.CommonEx.AccessPoint.AccessPointManager(ralraRex.CommonEx.AccessPoint.ACCESS_POINT.CreateFromUriString(_settings.RemoteUrl));
			return _accessPointManager;
		}

		protected void DownloadFile(string fileName, string localPath)
		{
			string localFile = Path.Combine(localPath, fileName);
			this.OnProgress(new TaskProgressEventArgs("Загрузка файла {0}", fileName));
			try
			{
				this.Downloader.DownloadFile(fileName, localPath);
			}
			catch (Exception)
			{
				// A failed download deletes any partial local file before rethrowing. Otherwise
				// Download's existence check would treat a broken file as already downloaded.
				if (File.Exists(localFile))
					File.Delete(localFile);
				throw;
			}
			this.OnProgress(new TaskProgressEventArgs("Файл {0} загружен", fileName));
		}

		protected virtual string[] GetRemoteFiles()
		{
			// Returns null when no RemoteUrl is set, and Download then does nothing.
			if (string.IsNullOrEmpty(_settings.RemoteUrl))
				return null;
			return this.Downloader.GetFilesNames(_settings.RemoteUrl, _settings.Mask);
		}

		private Downloader _downloader;
		protected Downloader Downloader
		{
			get {
				// Created on first use from the job's download manager. GetRemoteFiles overrides
				// queue files on this same instance before the download.
				if (_downloader == null)
				{
					_downloader = Downloader.Create(_context.ClientCollection.DownloadManager);
				}
				return _downloader;
			}
		}

		#region Implementation of ITask

		public event Action<TaskProgressEventArgs> Progress;

		protected void OnProgress(string message)
		{
			TaskProgressEventArgs e = new TaskProgressEventArgs(message);
			OnProgress(e);
		}

		protected void OnProgress(string message, params string[] args)
		{
			OnProgress(string.Format(message, args));
		}

		protected void OnProgress(TaskProgressEventArgs e)
		{
			if (Progress != null)
				Progress(e);
		}

		#endregion

		public void Dispose()
		{
		}

		/// <summary>
		/// Serializable, so its values are copied by value out of the temporary AppDomain to the
		/// caller.
		/// </summary>
		[Serializable]
		private class AssemblyInformation
		{
			private readonly string _product;
			private readonly DateTime _assemblyDate;
			private readonly string _version;

			public string Product { get { return _product; } }
			public DateTime AssemblyDate { get { return _assemblyDate; } }
			public string Version { get { return _version; } }

			public AssemblyInformation(string product, DateTime assemblyDate, string version)
			{
				_product = product;
				_assemblyDate = assemblyDate;
				_version = version;
			}
		}

		/// <summary>
		/// Derives from MarshalByRefObject, so it runs inside the temporary domain and
		/// Assembly.Load happens there. Returning null from InitializeLifetimeService gives the
		/// proxy no lease expiry.
		/// </summary>
		private class AssemblyLoader : MarshalByRefObject
		{
			public override object InitializeLifetimeService()
			{
				return null;
			}

			public AssemblyInformation Get(string path)
			{
				// Loading from a byte array does not keep the file open.
				var bytes = File.ReadAllBytes(path);
				var assembly = Assembly.Load(bytes);

				string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
				DateTime assemblyDate = GetAssemblyDate(assembly);
				string version = assembly.GetName().Version.ToString();

				return new AssemblyInformation(product, assemblyDate, version);
			}

			DateTime GetAssemblyDate(Assembly assembly)
			{
				object[] attrs = assembly.GetCustomAttributes(false);
				if (attrs == null || attrs.Length <= 0)
					return DateTime.MinValue;

				object assemblyDateAttr = null;

				foreach (object attr in attrs)
				{
					// The attribute is matched by type name and its AssemblyDate property is read
					// through reflection. A missing attribute yields DateTime.MinValue, which
					// callers treat as "no date".
					if (attr != null && attr is Attribute && ((Attribute)attr).GetType().Name == "AssemblyDateAttribute")
					{
						assemblyDateAttr = attr;
						break;
					}
				}

				if (assemblyDateAttr == null)
					return DateTime.MinValue;

				var pi = assemblyDateAttr.GetType().GetProperty("AssemblyDate");
				return (DateTime)pi.GetValue(assemblyDateAttr, null);
			}
		}

		private AssemblyInformation GetAssemblyInformation(string path)
		{
			// The domain reuses the current setup so CreateInstanceAndUnwrap can load this
			// assembly there. The finally block unloads it even when the read throws.
			var appDomain = AppDomain.CreateDomain("Temp", null, AppDomain.CurrentDomain.SetupInformation);

			try
			{
				var t = typeof(AssemblyLoader);
				var assemblyLoader = (AssemblyLoader)appDomain.CreateInstanceAndUnwrap(t.Assembly.FullName, t.FullName);
				return assemblyLoader.Get(path);
			}
			finally { AppDomain.Unload(appDomain); }
		}

		private void CheckLicenseExpired(VersionedPath updateDir, VersionedPathType type)
		{
			// Common updates are judged by the update server's build date and patches by their
			// ralraRex.* assemblies; any other type throws.
			switch (type)
			{
				case VersionedPathType.Common:
					CheckLicenseExpired(updateDir);
					break;
				case VersionedPathType.Patch:
					CheckLicenseExpiredForPatch(updateDir);
					break;
				default: throw new ArgumentOutOfRangeException("type");
			}
		}

		private void CheckLicenseExpiredForPatch(VersionedPath updateDir)
		{
			var skipFiles = new[] { "ralraRex.Hosts.dll", "ralraRex.Updater.exe" };

			// Undated files are skipped, and the first dated file decides the result: if it is not
			// expired the loop stops, if it is expired the method throws. Example: with A undated
			// and B not expired, C is never examined.
			foreach (var filePath in Directory.EnumerateFiles(updateDir.Path, "ralraRex.*", SearchOption.AllDirectories))
			{
				var fileName = Path.GetFileName(filePath);
				if (skipFiles.Contains(fileName))
					continue;
				var assemblyInformation = GetAssemblyInformation(filePath);
				var assemblyDate = assemblyInformation.AssemblyDate;
				if (assemblyDate == DateTime.MinValue)
					continue;
				var result = LicenseChecker.IsLicenseSupportExpired(assemblyDate);
				if (!result.Item1)
					break;
				throw new ralraRex.CommonEx.ProductLicenseException("Срок лицензионной поддержки истёк");
			}
		}

		private void CheckLicenseExpired(VersionedPath updateDir)
		{
			// A common update must contain the update server under its Common folder, with a build
			// date. If either is missing, UpdatePackageException is thrown before the license
			// check.
			var commoDir = Path.Combine(updateDir.Path, UpdateDir.Common.ToString());
			var serverPath = Path.Combine(commoDir, "ralraRex.UpdateServer.exe");
			if (!File.Exists(serverPath))
				throw new UpdatePackageException("В обновлении не найден сервер обновлений");
			var assemblyInfomation = GetAssemblyInformation(serverPath);
			var assemblyDate = assemblyInfomation.AssemblyDate;
			if (assemblyDate == DateTime.MinValue)
				throw new UpdatePackageException("В обновлении не найдена дата сборки");
			var result = LicenseChecker.IsLicenseSupportExpired(assemblyDate);
			if (result.Item1)
				throw new ralraRex.CommonEx.ProductLicenseException("Срок лицензионной поддержки истёк");
		}

		/// <summary>
		/// The module license is checked once, when the task is constructed.
		/// </summary>
		private bool isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);

		public virtual void Execute()
		{
			var updateServerConfig = _context.Environment.UpdateServerConfig;

			string updatesDir = updateServerConfig.UpdatesDir;
			// The updates folder must be configured and must exist; otherwise the run stops before
			// the prepared folder is touched.
			if (String.IsNullOrEmpty(updatesDir))
				throw new EnvironmentException("Не задана папка для загрузки обновлений");
			if (!Directory.Exists(updatesDir))
				throw new EnvironmentException("Не найдена папка для загрузки обновлений");

			VersionFile serverVersionFile = _context.Environment.VersionFile;

			string preparedUpdatesDir = DirUtils.GetDir(updateServerConfig.PreparedUpdatesDir);

			// The prepared folder is locked during processing unless the Gardelia module is
			// licensed, and the finally block always unlocks it.
			if (isGardelia)
				DirUtils.UnlockDir(preparedUpdatesDir);
			else
				DirUtils.LockDir(preparedUpdatesDir);

			try
			{
				// Any exception from download or extraction is logged and rethrown wrapped in
				// DownloadException, which AutoUpdateTask handles separately. Per-archive
				// extraction errors are collected in a dictionary rather than thrown. The outer
				// finally unlocks the prepared folder in every case.
				try
				{
					//Загружаем файлы обновлений
					Download(serverVersionFile, updatesDir);

					//Извлекаем их из rar-файлов
					Dictionary<string, Exception> errors;
					ExtractLocal(serverVersionFile, updatesDir, preparedUpdatesDir, out errors);
				}
				catch (Exception ex)
				{
					Logger.ErrorException(ex);
					throw new DownloadException(ex);
				}
			}
			finally
			{
				DirUtils.UnlockDir(preparedUpdatesDir);
			}
		}

		/// <summary>
		/// Fetches only files whose version is at least the current server version and that are not
		/// already in the updates folder. Example: with the server at 3.2 and remote files for 3.1
		/// and 3.3, only 3.3 is fetched, and only if it is absent locally.
		/// </summary>
		protected virtual void Download(VersionFile serverVersionFile, string updatesDir)
		{
			string[] names = GetRemoteFiles();
			if (names == null || names.Length == 0)
				return;
			VersionNumber2 clientVersion = serverVersionFile.Version.VersionNumber;
			VersionedPath[] paths = VersionedPath.ConvertAny(names, VersionedPathEntry.FileName);
			if (paths.Length == 0)
				return;
			foreach (var vp in paths)
			{
				if (vp.Version >= clientVersion)
				{
					string name = Path.GetFileName(vp.Path);
					if (string.IsNullOrEmpty(name))
						continue;
					string localUpdatesFile = Path.Combine(updatesDir, name);
					if (!File.Exists(localUpdatesFile))
						DownloadFile(name, updatesDir);
				}
			}
		}

		protected virtual bool CheckUpdateDir(string path)
		{
			// Base rule: an existing prepared folder means that version is already extracted, so
			// it is skipped.
			return (Directory.Exists(path));
		}

		protected virtual void ExtractLocal(VersionFile serverVersionFile, string updatesDir, string preparedUpdatesDir,
			out Dictionary<string, Exception> errors)
		{
			//Получим список ВСЕХ локальных файлов
			errors = new Dictionary<string, Exception>();
			// Every local archive matching the mask is considered, not only those downloaded in
			// this run.
			string[] names = Directory.GetFiles(updatesDir, _settings.Mask, SearchOption.TopDirectoryOnly);
			VersionedPath[] paths = VersionedPath.ConvertAny(names, VersionedPathEntry.FileName);

			DatedVersionNumber2 serverVersion = serverVersionFile.Version;
			VersionNumber2 problematicVersion = null;

			foreach (VersionedPath vp in paths)
			{
				// Versions equal to the current server version are still processed; only older
				// ones are skipped.
				if (vp.Version < serverVersion.VersionNumber) //пропускаем старые обновления
					continue;

				//Если текущая обрабатываемая версия обновления известна как проблемная, то дальнейшая 
				//обработка невозможна, следовательно можно бы она иначе будет нанята одна и та же ошибка
				if (problematicVersion != null)
				{
					// Once a version fails its license check, the remaining archives of that same
					// version are skipped, so the error is not recorded again.
					if (problematicVersion.VersionEquals(vp.Version))
						continue;
				}

				string clearFileName = Path.GetFileNameWithoutExtension(vp.Path);
				string versionDirName = Path.Combine(preparedUpdatesDir, clearFileName);
				VersionedPath versionDir = VersionedPath.CreateFrom(versionDirName, VersionedPathEntry.DirPath);

				// The prepared folder is named after the archive file name without extension; a
				// true result skips the archive.
				if (CheckUpdateDir(versionDirName))
					continue;

				OnProgress(new TaskProgressEventArgs("Обработка {0} {1}", vp.Type == VersionedPathType.Patch ? "патча" : "обновления", vp.Version.ToString()));

				//Создаем папку для обновления данной версии
				System.IO.Directory.CreateDirectory(versionDir.Path);

				try
				{
					// The steps run in order: extract, check the license, then write a version
					// file. For each UpdateDir value, the version file is copied into that
					// subfolder, which is archived as "<dir>_<version>.rar" in the version folder
					// and then deleted. Patches also replace their dependency entry.
					Rar.Extract(vp.Path, versionDir.Path);
					try
					{
						CheckLicenseExpired(versionDir, vp.Type);
					}
					catch (Exception)
					{
						problematicVersion = vp.Version;
						throw;
					}
					//Создаем файл версии обновления
					string versionFileName = VersionFileStore.GenerateUpdateVersionFile(versionDir, DateTime.Now);
					Array enumValues = Enum.GetValues(typeof (UpdateDir));
					foreach (UpdateDir enumValue in enumValues)
					{
						string destDir = DirUtils.GetDir(Path.Combine(versionDir.Path, enumValue.ToString()));
						File.Copy(versionFileName, Path.Combine(destDir, Path.GetFileName(versionFileName)), true);
						//Архивируем папку обновления
						string destFile = Path.Combine(versionDir.Path,
							string.Format("{0}_{1}.rar", enumValue, vp.Version));
						Rar.Archive(destDir, destFile);
						DirUtils.RemoveDir(destDir);
					}
					if (vp.Type == VersionedPathType.Patch)
					{
						DependencyEntry dependencyEntry = DependencyFileStore.ReadEntryFromPatch(versionDir);
						_context.Environment.DependencyFileReplaceEntry(dependencyEntry);
					}
				}
				catch (Exception ex)
				{
					// Any failure deletes the whole version folder so it is not skipped on a later
					// run. The error is recorded under the archive path, and processing continues
					// with the next archive.
					DirUtils.RemoveDir(versionDir.Path);
					OnProgress(new TaskProgressEventArgs("Ошибка при обработке {0} {1}: {2}", vp.Type == VersionedPathType.Patch ? "патча" : "обновления", vp.Version.ToString(), ex.Message));
					Logger.InfoException(ex);
					errors.Add(vp.Path, ex);
					continue;
				}

				OnProgress(new TaskProgressEventArgs("Обработка {0} {1} завершена", vp.Type == VersionedPathType.Patch ? "патча" : "обновления", vp.Version.ToString()));
			}
		}
	}
}
