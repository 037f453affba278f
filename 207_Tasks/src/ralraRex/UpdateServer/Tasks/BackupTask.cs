/*
 * Runs one database backup job. It finds the connected backup agent named in the settings and
 * streams the archive the agent returns into a temporary session folder. It then moves the archive
 * into the configured backup folder and prunes older archives there by age, count or total size.
 * Progress text is raised through the Progress event, including messages the agent pushes through
 * the listener created in the constructor. The object is a remoting object with an unlimited
 * lease, so Dispose must be called to detach the listener and disconnect it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using ralraRex.Hosts;
using ralraRex.UpdateServer.Common;
using System.Text.RegularExpressions;

namespace ralraRex.UpdateServer.Tasks
{
	/// <summary>
	/// Chooses how Unit is read during pruning: Date keeps files newer than Unit days, Count keeps
	/// the newest Unit files, and Size caps the folder at Unit megabytes.
	/// </summary>
	public enum BackupTaskRoll
	{
		Date,
		Count,
		Size
	}

	public class BackupTask: MarshalByRefObject, ITask, IDisposable
	{
		private readonly IJobContext _context;

		private readonly BackupTaskSettings _settings;

		private readonly MessageListener _listener;

		/// <summary>
		/// Returning null gives the remoting object an unlimited lease, so it stays reachable until
		/// Dispose disconnects it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public BackupTask(IJobContext context, BackupTaskSettings settings)
		{
			_context = context;
			_settings = settings;
			// The listener collects messages the agent sends during the backup, and
			// OnBackupMessage forwards them as progress.
			_listener = context.CreateRemoteClientMessageListener();
			_listener.NewMessage += OnBackupMessage;
		}

		public void Dispose()
		{
			_listener.NewMessage -= OnBackupMessage;
			_listener.Dispose();

			RemotingServices.Disconnect(this);
		}

		public void Execute()
		{
			// A missing agent id or database name ends the task silently, with no error and no
			// progress.
			if (String.IsNullOrEmpty(_settings.BackupAgentId))
			{
				return;
			}

			if (String.IsNullOrEmpty(_settings.DbName))
			{
				return;
			}

			OnProgress("Подключение к агенту");

			BackupAgentUpdateHostClientWrapper2 backupAgentClient = null;

			// Iterates a snapshot array, and the first connected agent wrapper whose ClientId
			// equals the configured id wins; a client whose id throws when read is skipped.
			foreach (HostClientWrapper client in _context.ClientCollection.ToArray())
			{
				if (client.Connected)
				{
					var wrapper = client as BackupAgentUpdateHostClientWrapper2;
					if (wrapper != null)
					{
						try
						{
							if (((UpdateHostClientWrapper2)wrapper).ClientId == _settings.BackupAgentId)
							{
								backupAgentClient = wrapper;
								break;
							}
						}
						catch
						{
						}
					}
				}
			}

			if (backupAgentClient == null)
			{
				throw new Exception(String.Format("Не найден агент с id: {0}. Агент не подключен. Резервное копирование БД не выполнено", _settings.BackupAgentId));
			}

			string fileMask;
			string pathToLocalArchiveWithBackup;

			var localSessionFolder = DirUtils.CreateLocalSessionDir();
			try
			{
				string backupFileName;
				string pathToTempLocalArchiveWithBackup;
				// Returns the backup as a stream along with the archive's file name and the prefix
				// used to recognise older archives; a null stream ends the task without pruning,
				// though the finally block still removes the session folder.
				using (var backupData = backupAgentClient.Backup(_listener, _settings.DbName, out backupFileName, out fileMask))
				{
					if (backupData == null)
					{
						return;
					}
					
					// Only a bare file name is accepted, so combining it with the session and
					// backup folders cannot point outside them.
					if (String.IsNullOrEmpty(backupFileName)
						|| backupFileName != Path.GetFileName(backupFileName)
						|| backupFileName == "."
						|| backupFileName == "..")
					{
						throw new Exception(String.Format("Недопустимое имя файла резервной копии: {0}. Резервное копирование БД не выполнено", backupFileName));
					}

					// Получаем от Агента, пишем во временный локальный каталог сессии
					pathToTempLocalArchiveWithBackup = Path.Combine(localSessionFolder, backupFileName);

					using (var fs = new FileStream(pathToTempLocalArchiveWithBackup, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1024))
					{
						var data = new byte[1024];
						int read;
						// Copies in 1 KB chunks until Read returns 0 at the end of the stream;
						// CreateNew above refuses to overwrite an existing file.
						while ((read = backupData.Read(data, 0, data.Length)) > 0)
						{
							fs.Write(data, 0, read);
						}
					}
				}

				OnProgress("Архив с резервной копией БД принят");

				// Перемещаем из сессии в каталог резерваных копий, указанный в настройках							
				pathToLocalArchiveWithBackup = Path.Combine(_settings.BackupFolder, backupFileName);

				OnProgress("Начинается перенос архива с резервной копией в каталог с резервными копиями");

				// File.Move throws when the destination exists, so an earlier archive with the
				// same name is made writable and removed first.
				if (File.Exists(pathToLocalArchiveWithBackup))
				{
					File.SetAttributes(pathToLocalArchiveWithBackup, FileAttributes.Normal);
					File.Delete(pathToLocalArchiveWithBackup);
				}

				File.Move(pathToTempLocalArchiveWithBackup, pathToLocalArchiveWithBackup);

				OnProgress("Архив с резервной копией перемещен");
			}
			finally
			{
				// Runs on every exit, including the early return and exceptions, so the temporary
				// copy never outlives the call.
				DirUtils.RemoveDir(localSessionFolder);
			}
			
			OnProgress("Начинается очистка каталога с резервными копиями от старых файлов");
			
			// удаляем ненужные файлы
			var rootFolder = new DirectoryInfo(_settings.BackupFolder);
			var files = new List<FileInfo>(rootFolder.GetFiles("*.rar", SearchOption.TopDirectoryOnly));

			// The mask is used as a regex fragment exactly as given; with mask "db_", base names
			// such as "db_42" match, while "db_42a" and "other_42" do not.
			var r = new Regex(String.Format(@"^{0}\d+$", fileMask), RegexOptions.Singleline | RegexOptions.IgnoreCase);

			bool badFile(FileInfo f)
			{
				if (!f.Exists)
				{
					return true;
				}
				var name = Path.GetFileNameWithoutExtension(f.Name);
				return !r.IsMatch(name);
			}

			files.RemoveAll(badFile); // #5516

			var lastBackup = new FileInfo(pathToLocalArchiveWithBackup);

			var deleteLimit = _settings.Unit;
						
			if (files.Count == 0)
			{ // нет файлов - выходим
				return;
			}

			// сортируем файлы по дате создания - по возрастанию
			files.Sort((a, b) =>
				{
					// Files that no longer exist sort after existing ones, which stay ordered
					// oldest first, because Count and Size delete from the front of the list.
					if (!a.Exists)
					{
						return 1;
					}
					if (!b.Exists)
					{
						return -1;
					}
					return a.CreationTime.CompareTo(b.CreationTime);
				});

			var filesToDelete = new List<FileInfo>();

			switch (_settings.Roll)
			{
				case BackupTaskRoll.Date:
				{
					var days = deleteLimit;
					// Compares whole days: with Unit 7, a file created exactly seven days before
					// today is deleted and one from six days ago is kept.
					var minDate = DateTime.Now.Date.AddDays(-days);

					bool filter(FileInfo a)
					{
						if (!a.Exists)
						{
							return true;
						}
						return a.CreationTime.Date <= minDate;
					}

					filesToDelete = files.FindAll(filter);
					break;
				}
				case BackupTaskRoll.Count:
				{
					var count = deleteLimit;
					// Keeps the newest Unit files: with 10 files and Unit 3, indexes 0 to 6 are
					// deleted, and when Unit is at least the file count nothing is deleted.
					for (int i = 0; i < files.Count - count; i++)
					{
						filesToDelete.Add(files[i]);
					}
					break;
				}
				case BackupTaskRoll.Size:
				{
					var minFilesSize = (long)deleteLimit*1024*1024;
					// The new archive's length is added separately only when it is not already
					// among the matching files, so it is counted once.
					long overall = files.Exists(f => String.Equals(f.FullName, lastBackup.FullName, StringComparison.OrdinalIgnoreCase)) ? 0 : lastBackup.Length;
					files.ForEach(f =>
						{
							if (f.Exists)
							{
								overall += f.Length;
							}
						});

					// Oldest files go until the excess is covered: with a 100 MB limit, 130 MB in
					// total and oldest files of 20 MB and 15 MB, both are deleted and needDelete
					// ends at −5 MB.
					var needDelete = overall - minFilesSize;
										
					foreach (var f in files)
					{
						if (needDelete <= 0)
						{
							break;
						}
						if (f.Exists)
						{
							filesToDelete.Add(f);
							needDelete -= f.Length;
						}
					}
					break;
				}
			}
			
			foreach (var f in filesToDelete)
			{
				if (f.Exists)
				{
					// The read-only flag is cleared first, because FileInfo.Delete fails on
					// read-only files.
					f.IsReadOnly = false;
					f.Delete();
				}
			}

			OnProgress("Очистка каталога завершена");
		}

		/// <summary>
		/// Drains every message queued on the listener and republishes each one as progress.
		/// </summary>
		private void OnBackupMessage(EventArgs e)
		{
			var messages = _listener.GetMessages();
			foreach (CustomMessageArgs message in messages)
			{
				OnProgress(message.Message);
			}
		}

		#region ITask Members

		/// <summary>
		/// All overloads funnel into the event-raising one, and with no subscriber the progress
		/// message is simply dropped.
		/// </summary>
		protected virtual void OnProgress(string message)
		{
			OnProgress(message, new object[0]);
		}

		protected virtual void OnProgress(string message, params object[] args)
		{
			OnProgress(new TaskProgressEventArgs(message, args));
		}

		protected virtual void OnProgress(TaskProgressEventArgs e)
		{
			if (Progress != null)
			{
				Progress(e);
			}
		}

		public event Action<TaskProgressEventArgs> Progress;

		#endregion
	}
}
