using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using WrClientLib.localhost;

namespace WrClientLib
{
	/// <summary>
	/// One exchange with the unified reference book's replication service, run on a background
	/// worker: the service opens a session (CreateSession: the packed session description lists
	/// the tables, each with its direction and the row version the service last got or gave);
	/// an export sends the pharmacy's changed rows of each EXPORT table (ImportData), an import
	/// takes the service's rows of each IMPORT table (ExportData) into the database, packet by
	/// packet, each packet's row version confirmed by SaveLastRv. The local side is the database's:
	/// USP_ES_REPLICATION_EXPORT gives the rows changed after a row version (with their version in
	/// RV), USP_ES_REPLICATION_IMPORT takes a packet's rows as XML. ReplicationHelperEvent reports
	/// each table (Description) and each packet (Rows); ReplicationCompleted reports the end,
	/// a cancel (Cancel, checked between packets) or the error, which is also sent to the
	/// service's LogError.
	/// </summary>
	public class ReplicationHelper
	{
		public class ReplicationHelperEventArgs : EventArgs
		{
			public ReplicationHelperEventArgs(string description, int rows)
			{
				Description = description;
				Rows = rows;
			}

			/// <summary>
			/// The table that starts; null in a packet's event.
			/// </summary>
			public string Description { get; private set; }

			public int Rows { get; private set; }
		}

		/// <summary>
		/// A table of the session.
		/// </summary>
		public class SessionTable
		{
			public Guid Id;
			public string Name;
			public string Description;
			public bool Export;
			public long LastRv;
		}

		private readonly string _globalCode;
		private readonly IRepService _service;
		private readonly string _connectionString;
		private readonly string _repCode;
		private readonly string _clientVersion;
		private readonly BackgroundWorker _worker = new BackgroundWorker();
		private bool _export;

		public event EventHandler<ReplicationHelperEventArgs> ReplicationHelperEvent;

		public event RunWorkerCompletedEventHandler ReplicationCompleted;

		/// <summary>
		/// A helper with its own SOAP client of the service at url (an empty url is set later
		/// through Service.Url).
		/// </summary>
		public ReplicationHelper(string globalCode, string url, string connectionString, string repCode, string clientVersion)
			: this(globalCode, CreateService(url), connectionString, repCode, clientVersion)
		{
		}

		public ReplicationHelper(string globalCode, IRepService service, string connectionString, string repCode, string clientVersion)
		{
			_globalCode = globalCode;
			_service = service;
			_connectionString = connectionString;
			_repCode = repCode;
			_clientVersion = clientVersion;
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += (sender, e) => Run(_export, e);
			_worker.RunWorkerCompleted += (sender, e) =>
			{
				RunWorkerCompletedEventHandler handler = ReplicationCompleted;
				if (handler != null)
					handler(this, e);
			};
		}

		private static IRepService CreateService(string url)
		{
			RepService service = new RepService();
			if (!string.IsNullOrEmpty(url))
				service.Url = url;
			return service;
		}

		public IRepService Service
		{
			get { return _service; }
		}

		public bool IsBusy
		{
			get { return _worker.IsBusy; }
		}

		public void StartReplicationExport()
		{
			Start(true);
		}

		public void StartReplicationImport()
		{
			Start(false);
		}

		public void Cancel()
		{
			if (_worker.IsBusy)
				_worker.CancelAsync();
		}

		private void Start(bool export)
		{
			_export = export;
			_worker.RunWorkerAsync();
		}

		private void Run(bool export, DoWorkEventArgs e)
		{
			Guid sessionId = Guid.Empty;
			try
			{
				UserInfo user = new UserInfo { GlobalCode = _globalCode, RepCode = _repCode, ClientVersion = _clientVersion };
				List<SessionTable> tables = ReadSession(Unpack(_service.CreateSession(user)), out sessionId);
				foreach (SessionTable table in tables)
				{
					if (table.Export != export)
						continue;
					OnEvent(table.Description ?? table.Name, 0);
					int rows = export ? ExportTable(sessionId, table, e) : ImportTable(sessionId, table, e);
					_service.WriteLog(sessionId, table.Id, string.Format(export ? "Выгружено строк: {0}" : "Загружено строк: {0}", rows));
					if (e.Cancel)
						break;
				}
				_service.DropTempTables(sessionId);
			}
			catch (Exception ex)
			{
				try
				{
					_service.LogError(_globalCode, Pack(string.Format("{0}\r\n{1}", sessionId, ex)));
				}
				catch (Exception)
				{
					// the service that failed may not take the error either: the exchange's error stands
				}
				throw;
			}
		}

		/// <summary>
		/// Sends the rows changed after the table's last row version, a packet a call, until the
		/// database gives none.
		/// </summary>
		private int ExportTable(Guid sessionId, SessionTable table, DoWorkEventArgs e)
		{
			int total = 0;
			long lastRv = table.LastRv;
			while (!CancelRequested(e))
			{
				DataTable rows = ReadChanges(table.Name, lastRv);
				if (rows.Rows.Count == 0)
					break;
				_service.ImportData(sessionId, table.Id, Pack(rows));
				lastRv = MaxRv(rows, lastRv);
				_service.SaveLastRv(sessionId, table.Id, lastRv);
				total += rows.Rows.Count;
				OnEvent(null, rows.Rows.Count);
			}
			return total;
		}

		/// <summary>
		/// Takes the service's packets after the table's last row version into the database until
		/// an empty one.
		/// </summary>
		private int ImportTable(Guid sessionId, SessionTable table, DoWorkEventArgs e)
		{
			int total = 0;
			long lastRv = table.LastRv;
			while (!CancelRequested(e))
			{
				DataInfo packet = _service.ExportData(sessionId, table.Id, lastRv);
				if (packet == null || packet.Rows <= 0 || packet.Data == null)
					break;
				WriteRows(table.Name, Unpack(packet.Data));
				lastRv = packet.LastRv;
				_service.SaveLastRv(sessionId, table.Id, lastRv);
				total += packet.Rows;
				OnEvent(null, packet.Rows);
			}
			return total;
		}

		private bool CancelRequested(DoWorkEventArgs e)
		{
			if (_worker.CancellationPending)
				e.Cancel = true;
			return e.Cancel;
		}

		private DataTable ReadChanges(string tableName, long lastRv)
		{
			using (SqlConnection connection = new SqlConnection(_connectionString))
			using (SqlCommand command = new SqlCommand("USP_ES_REPLICATION_EXPORT", connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.CommandTimeout = 0;
				command.Parameters.Add("@TABLE_NAME", SqlDbType.VarChar, 128).Value = tableName;
				command.Parameters.Add("@LAST_RV", SqlDbType.BigInt).Value = lastRv;
				DataTable table = new DataTable(tableName);
				new SqlDataAdapter(command).Fill(table);
				return table;
			}
		}

		private void WriteRows(string tableName, string xml)
		{
			using (SqlConnection connection = new SqlConnection(_connectionString))
			using (SqlCommand command = new SqlCommand("USP_ES_REPLICATION_IMPORT", connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.CommandTimeout = 0;
				command.Parameters.Add("@TABLE_NAME", SqlDbType.VarChar, 128).Value = tableName;
				command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xml;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The greatest row version of the rows (column RV: a number or a rowversion's 8 bytes).
		/// </summary>
		public static long MaxRv(DataTable rows, long lastRv)
		{
			if (!rows.Columns.Contains("RV"))
				return lastRv;
			long result = lastRv;
			foreach (DataRow row in rows.Rows)
			{
				object value = row["RV"];
				long rv;
				byte[] bytes = value as byte[];
				if (bytes != null)
				{
					rv = 0;
					foreach (byte b in bytes)
						rv = (rv << 8) | b;
				}
				else if (value == DBNull.Value)
					continue;
				else
					rv = Convert.ToInt64(value);
				if (rv > result)
					result = rv;
			}
			return result;
		}

		/// <summary>
		/// The session description: &lt;SESSION ID=".."&gt;&lt;TABLE ID=".." NAME=".."
		/// DESCRIPTION=".." DIRECTION="EXPORT|IMPORT" LAST_RV=".."/&gt;...&lt;/SESSION&gt;, the
		/// tables in the order they are exchanged.
		/// </summary>
		public static List<SessionTable> ReadSession(string xml, out Guid sessionId)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;
			sessionId = new Guid(root.GetAttribute("ID"));
			List<SessionTable> tables = new List<SessionTable>();
			foreach (XmlElement node in root.SelectNodes("TABLE"))
			{
				string lastRv = node.GetAttribute("LAST_RV");
				tables.Add(new SessionTable
				{
					Id = new Guid(node.GetAttribute("ID")),
					Name = node.GetAttribute("NAME"),
					Description = node.HasAttribute("DESCRIPTION") ? node.GetAttribute("DESCRIPTION") : null,
					Export = string.Equals(node.GetAttribute("DIRECTION"), "EXPORT", StringComparison.OrdinalIgnoreCase),
					LastRv = string.IsNullOrEmpty(lastRv) ? 0 : long.Parse(lastRv)
				});
			}
			return tables;
		}

		/// <summary>
		/// The rows as the XML of their DataTable (with its schema), gzip-packed.
		/// </summary>
		public static byte[] Pack(DataTable rows)
		{
			using (StringWriter writer = new StringWriter())
			{
				rows.WriteXml(writer, XmlWriteMode.WriteSchema);
				return Pack(writer.ToString());
			}
		}

		public static byte[] Pack(string text)
		{
			using (MemoryStream result = new MemoryStream())
			{
				using (GZipStream zip = new GZipStream(result, CompressionMode.Compress))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					zip.Write(bytes, 0, bytes.Length);
				}
				return result.ToArray();
			}
		}

		public static string Unpack(byte[] packed)
		{
			using (GZipStream zip = new GZipStream(new MemoryStream(packed), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
				return reader.ReadToEnd();
		}

		private void OnEvent(string description, int rows)
		{
			EventHandler<ReplicationHelperEventArgs> handler = ReplicationHelperEvent;
			if (handler != null)
				handler(this, new ReplicationHelperEventArgs(description, rows));
		}
	}
}
