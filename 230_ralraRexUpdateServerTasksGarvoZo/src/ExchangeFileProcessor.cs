/*
 * Runs one exchange import. Process lists the remote location, keeps the entries whose file name
 * equals FileName, downloads each into the session folder and hands it to Update. Update creates a
 * temp table from T's DataReaderProperty attributes, streams the file's rows through Transform
 * into it with a bulk write, then runs UpdateProc and commits, all inside one transaction. Any
 * failure rolls back and is rethrown. Subclasses supply only the names and Transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using System.Data;
using System.IO;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	internal abstract class ExchangeFileProcessor<T> where T : class, new()
	{
		/// <summary>
		/// Raised once for the whole step and again at each stage of every file; without
		/// subscribers OnProgress does nothing.
		/// </summary>
		public event Action<TaskProgressEventArgs> Progress;

		private void OnProgress(TaskProgressEventArgs e)
		{
			if (Progress != null)
				Progress(e);
		}

		private readonly string _url;
		private readonly string _sessionFolder;

		protected ExchangeFileProcessor(string url, string sessionFolder)
		{
			_url = url;
			_sessionFolder = sessionFolder;
		}

		protected abstract T Transform(T t);

		protected abstract string TempTableName { get; }

		private IEnumerable<string> Filter(string[] files)
		{
			// Compares only the file-name part and ignores case, so "goods.TXT" under any path
			// matches "Goods.txt".
			return files.Where(file =>
			{
				var fileName = System.IO.Path.GetFileName(file);
				return FileName.Equals(fileName, StringComparison.InvariantCultureIgnoreCase);
			});
		}

		protected abstract string UpdateProc { get; }

		protected abstract string FileName { get; }

		protected abstract string ProcessName { get; }

		public void Process(DownloadManagerUpdateHostClientWrapper2 downloadManager)
		{
			var allFiles = downloadManager.ListContents(_url, FileName);
			var files = Filter(allFiles).ToArray();

			// The step title is reported only when at least one matching file was found.
			if (files.Any())
			{
				OnProgress(new TaskProgressEventArgs(ProcessName));
			}

			foreach (var file in files)
			{
				var fileName = System.IO.Path.GetFileName(file);

				OnProgress(new TaskProgressEventArgs("{0}: загрузка", fileName));

				var localFile = downloadManager.Download(_url, fileName, _sessionFolder);

				Update(fileName, localFile);
			}
		}

		/// <summary>
		/// For Goods this gives "create table #goods(code varchar(max) not null,...)" with columns
		/// in GetProps order, the same order as the reader's field ordinals.
		/// </summary>
		private string GenerateTempTableScript()
		{
			return string.Format("create table {0}(", TempTableName) +
				string.Join(",",
					DataReaderPropertyAttribute.GetProps(typeof(T)).Select(x => x.Item1.Name + " " + x.Item1.TypeDef))
				+ ")";
		}

		private void Update(string fileName, string localFile)
		{
			using (var session = new CustomDataService())
			{
				session.OpenConnection();
				session.BeginTransaction();

				try
				{
					OnProgress(new TaskProgressEventArgs("{0}: чтение данных", fileName));

					var script = GenerateTempTableScript();

					CustomDataService.ExecText(script).AsNonQuery();

					var reader = new CsvReader<T>();

					// Rows are read lazily: the file is parsed while the bulk write pulls from the
					// reader, and both are disposed once the write ends.
					using (var enumerableDataReader = new EnumerableDataReader<T>(reader.Read(localFile
					).Select(Transform)))
					using (var bulk = session.Bulk())
					{
						bulk.DestinationTableName = TempTableName;
						bulk.WriteToServer(enumerableDataReader);
					}

					OnProgress(new TaskProgressEventArgs("{0}: обновление справочников", fileName));

					// Runs only after every row has been written to the temp table.
					var cmd = CustomDataService.ExecStoredProc(UpdateProc);

					cmd.AsNonQuery();

					session.Commit();
				}
				catch
				{
					// A rollback that fails is ignored so that the original exception is the one
					// rethrown.
					try
					{
						session.Rollback();
					}
					catch
					{
					}

					throw;
				}
			}
		}
	}
}
