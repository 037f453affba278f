/*
 * Runs one import pass over a folder. It lists the files that match the configured mask and hands
 * each one to a single shared loader, which saves the file's acts of return to the database. It
 * then archives the file and writes the loader's report both to a log file in the same folder and
 * to Progress subscribers. The loader clears its counters at the start of each load, so archiving
 * and ReportToString must follow that call and come before the next file. An exception for one
 * file sends that file to the error archive and logs the message, and the loop goes on with the
 * next file.
 */
using System;
using System.IO;
using System.Text;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	public class LoadActReturnFromBuyerTask : ITask
	{
		#region [ Private Fields  ]

		private readonly LoadActReturnFromBuyerTaskSettings _loadActReturnFromBuyerTaskSettings;
		private Action<TaskProgressEventArgs> _progress;

		#endregion

		#region [ Public Constructors ]

		public LoadActReturnFromBuyerTask(LoadActReturnFromBuyerTaskSettings loadActReturnFromBuyerTaskSettings)
		{
			_loadActReturnFromBuyerTaskSettings = loadActReturnFromBuyerTaskSettings;
		}

		#endregion

		#region [ implementation ITask.Members ]

		public void Dispose()
		{
			// Method intentionally left empty
		}

		public void Execute()
		{
			var fileFolder = _loadActReturnFromBuyerTaskSettings.FileFolderPath;
			var fileMask = _loadActReturnFromBuyerTaskSettings.FileMask;
			var exactPositionMatching = _loadActReturnFromBuyerTaskSettings.ExactPositionMatching;

			if (!Directory.Exists(fileFolder))
			{
				// A missing folder ends the run with no log entry and no progress event.
				return;
			}

			var files = Directory.GetFiles(fileFolder, fileMask, SearchOption.TopDirectoryOnly);
			if (files.Length <= 0)
			{
				return;
			}

			// One loader object serves every file, and its HasError, HasErrorTimeOut and report
			// always describe the file loaded most recently.
			var loader = new LoaderActReturnFromBuyerFromXmlFile();

			foreach (var file in files)
			{
				try
				{
					// A file that no longer exists when its turn comes is skipped without any
					// message.
					if (File.Exists(file))
					{
						var startReportStr = string.Format("Загрузка файла: {0}", file);
						OnProgress(new TaskProgressEventArgs(startReportStr));

						loader.StoreActReturnFromBuyerToDb(file, true, exactPositionMatching); // true - создавть номер накладной

						// Archiving decides the folder from the loader's flags, so it must run
						// before the next file resets them.
						StoreFileToArchive(file, loader);

						var finishReportStr = loader.ReportToString();
						WriteToLog(finishReportStr);
						OnProgress(new TaskProgressEventArgs(finishReportStr));
					}
				}
				catch (Exception ex)
				{
					StoreFileToArchiveWithError(file);

					var message = string.Format("Error   При загрузке файла ({0}) возникло исключение:\n{1}", file, ex.Message);
					WriteToLog(message);
					OnProgress(new TaskProgressEventArgs(message));
				}
			}
		}

		/// <summary>
		/// Handlers are kept in _progress, which OnProgress invokes.
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress
		{
			add { _progress += value; }
			remove { _progress -= value; }
		}

		#endregion

		#region [ Private Methods  ]

		private static void StoreFileToArchiveWithError(string path)
		{
			StoreFileToArchive(path, true, false);
		}

		private static void StoreFileToArchive(string path, LoaderActReturnFromBuyerFromXmlFile loader)
		{
			StoreFileToArchive(path, loader.HasError, loader.HasErrorTimeOut);
		}

		private static void StoreFileToArchive(string path, bool hasError, bool hasErrorTimeOut)
		{
			if (path == null)
			{
				return;
			}

			// If any act timed out, the file is left in the import folder unarchived, so a later
			// run that lists the folder picks it up again.
			if (hasErrorTimeOut)
			{
				return;
			}

			var dir = Path.GetDirectoryName(path);
			if (string.IsNullOrEmpty(dir))
			{
				return;
			}

			var fileName = Path.GetFileName(path);
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}

			// Files where the loader counted any error go to Archive\WithError under the source
			// folder, and all other files go to Archive.
			var archDir = Path.Combine(dir, hasError ? "Archive\\WithError\\" : "Archive\\");
			if (!Directory.Exists(archDir))
			{
				Directory.CreateDirectory(archDir);
			}

			var archFile = Path.Combine(archDir, fileName);

			// An archive file with the same name is never overwritten; the newer file is
			// archived under a name with a time stamp added.
			if (File.Exists(archFile))
			{
				// For example, if Archive already holds ACT_RETURN_TO_BUYER_1.XML, the new copy is
				// named ACT_RETURN_TO_BUYER_1_ followed by a 17-digit timestamp and then .XML.
				archFile = Path.Combine(archDir, Path.GetFileNameWithoutExtension(fileName) + DateTime.Now.ToString("_yyyyMMddHHmmssfff") + Path.GetExtension(fileName));
			}

			if (!File.Exists(archFile))
			{
				File.Copy(path, archFile);
			}

			// The source is deleted only once a file exists at the archive path, so if the copy
			// produced no file, the source is kept.
			if (File.Exists(archFile))
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Appends one timestamped line to a fixed-name log in the import folder, opening the file
		/// in code page 1251 on each call and closing it right after.
		/// </summary>
		private void WriteToLog(string message, params object[] args)
		{
			var path = Path.Combine(_loadActReturnFromBuyerTaskSettings.FileFolderPath, "ActReturnToBuyer_#Report.LOG");

			using (var streamWriter = new StreamWriter(path, true, Encoding.GetEncoding(1251)))
			{
				// The message is used as a format string only when arguments are given, so braces
				// in plain text (for example from exception text) are written as they are.
				streamWriter.WriteLine("[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, args != null && args.Length > 0 ? string.Format(message, args) : message);
			}
		}

		/// <summary>
		/// Raises Progress only when at least one handler is attached.
		/// </summary>
		private void OnProgress(TaskProgressEventArgs e)
		{
			if (_progress != null)
			{
				_progress(e);
			}
		}

		#endregion
	}
}
