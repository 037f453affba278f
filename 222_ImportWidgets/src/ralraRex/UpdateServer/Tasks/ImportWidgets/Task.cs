/*
 * Imports widget assemblies from a remote location into the database. Execute lists every .dll at
 * the configured URL and downloads each one, plus a matching .pdb when there is one, into a
 * temporary session directory. Process then loads the bytes and finds every type assignable to
 * IWidget. It saves each such type through the widgets_save stored procedure with its name, the
 * raw bytes, the optional pdb and an MD5 hex hash. The session directory is removed in the finally
 * block even when a download or save throws. Progress messages go to subscribers of the Progress
 * event.
 */
using ralraRex.CommonEx.Widgets;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace ralraRex.UpdateServer.Tasks.ImportWidgets
{
    class Task : ITask
    {
		private readonly IJobContext _context;
		private readonly TaskSettings _taskSettings;
		public Task(IJobContext context, TaskSettings taskSettings)
		{
			_context = context;
			_taskSettings = taskSettings;
		}

		public void Dispose()
		{
		}

		public void Execute()
		{
			// Fails before the session directory is created, so there is nothing to clean up.
			DownloadManagerUpdateHostClientWrapper2 downloadManager = _context.ClientCollection.DownloadManager;
			if (downloadManager == null)
			{
				throw new Exception("Не найден менеджер загрузок");
			}

			string localSessionDir = DirUtils.CreateLocalSessionDir();

			try
			{
				var fileNames = downloadManager.ListContents(_taskSettings.Url, "*.dll");
				foreach (var fileName in fileNames)
				{
					// Strips any directory part from the listed entry so the download is requested
					// by name alone.
					string fileNameShort = Path.GetFileName(fileName);
					string file = Download(downloadManager, _taskSettings.Url, fileNameShort, localSessionDir);
					Process(file);
				}
			}
			finally
			{
				DirUtils.RemoveDir(localSessionDir);
			}
		}

		private string Download(DownloadManagerUpdateHostClientWrapper2 downloadManager, string from, string fileName, string to)
		{
			OnProgress(new TaskProgressEventArgs("Загрузка файла {0}", fileName));
			string file =  downloadManager.Download(from, fileName, to);
			string fileNamePdb = Path.ChangeExtension(fileName, "pdb");
			var contents = downloadManager.ListContents(from, fileNamePdb);
			// The pdb is fetched only when exactly one match is listed; zero or several are
			// skipped.
			if (contents.Length == 1)
			{
				downloadManager.Download(from, Path.GetFileName(contents[0]), to);
			}
			
			return file;
		}

		private void Process(string file)
		{
			string fileName = Path.GetFileName(file);
			OnProgress(new TaskProgressEventArgs("Обработка файла {0}", fileName));

			byte[] bytes = File.ReadAllBytes(file);
			byte[] pdbBytes = null;

			string filePdb = Path.ChangeExtension(file, "pdb");
			// Process finds the pdb next to the dll by the same base name, so a skipped pdb leaves
			// @pdb null.
			if (File.Exists(filePdb))
			{
				pdbBytes = File.ReadAllBytes(filePdb);
			}

			// Loading from a byte array leaves no handle on the session file, so the finally block
			// can delete it.
			var assembly = Assembly.Load(bytes);
			Type[] types = assembly.GetTypes();
			foreach (var type in types)
			{
				if (typeof(IWidget).IsAssignableFrom(type))
				{
					string typeName = type.FullName;
					// Every widget type from one dll gets the same hash of the whole file: 16 MD5
					// bytes become 32 hex characters.
					string hash = GetHash(bytes);
					string name = WidgetNameAttribute.GetWidgetNameFromType(type);
					
					const string commandText = "widgets_save";
					SqlParameter[] parameters = new[]
					{
						CustomDataService.CreateSqlParameter("@typename", SqlDbType.VarChar, typeName),
						CustomDataService.CreateSqlParameter("@name", SqlDbType.VarChar, name),
						CustomDataService.CreateSqlParameter("@data", SqlDbType.Image, bytes),
						CustomDataService.CreateNullableSqlParameter("@pdb", SqlDbType.Image, pdbBytes),
						CustomDataService.CreateSqlParameter("@hash", SqlDbType.VarChar, hash)
					};
					CustomDataService.ExecStoredProc(commandText, parameters).AsNonQuery();
				}
			}
		}

		private string GetHash(byte[] bytes)
		{
			using (MD5 md5 = new MD5CryptoServiceProvider())
			{
				byte[] data = md5.ComputeHash(bytes);
				StringBuilder sBuilder = new StringBuilder();

				// Loop through each byte of the hashed data 
				// and format each one as a hexadecimal string.
				foreach (byte b in data)
				{
					sBuilder.Append(b.ToString("x2"));
				}

				return sBuilder.ToString();
			}
		}

		private event Action<TaskProgressEventArgs> OnProgressEvent;

		private void OnProgress(TaskProgressEventArgs e)
		{
			// The handler is copied first so that a handler removed after the null check is not
			// invoked as null.
			var handler = OnProgressEvent;
			if (handler != null)
			{
				handler(e);
			}
		}

		/// <summary>
		/// Callers can only subscribe or unsubscribe; the task itself raises the event through
		/// OnProgress.
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress
		{
			add { OnProgressEvent += value; }
			remove { OnProgressEvent -= value; }
		}
	}
}
