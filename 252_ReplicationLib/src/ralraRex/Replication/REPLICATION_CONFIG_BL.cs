/*
 * Reads, changes and saves replication node configurations through stored procedures. Most methods
 * build an EXEC string, run it through the shared dataService and map the returned DataSet with
 * SqlLoaderEx. Every single-config load goes through LoadInternal, which expects the result sets
 * in a fixed order. Save sends the whole config as one XML document over
 * ReplicationConnection.Connection. GetQueuePrefix reads one option value with Dapper on its own
 * connection.
 */
using System.Collections.Generic;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Replication;
using ReplConfig = ReplicationLib.ReplConfig;

namespace ralraRex.Replication
{
	public class REPLICATION_CONFIG_BL : ServerComponent
	{
		public List<ReplConfig.REPLICATION_CONFIG> List()
		{
			return ListInternal("EXEC REPL_CONFIG_LIST");
		}

		/// <summary>
		/// Получение списка активных узлов репликации (за исключением Самого узла)
		/// </summary>
		/// <param name="repConfGlobalCode">
		/// Код узла для котрого формируем список узлов репликации
		/// </param>
		public List<ReplConfig.REPLICATION_CONFIG> ListActiveAndNotSelf(string repConfGlobalCode)
		{
			// Single quotes in the code are doubled so it stays inside the SQL literal. A null or
			// empty code gives the procedure no argument at all.
			var codeParam = string.IsNullOrEmpty(repConfGlobalCode) ? "" : string.Format("'{0}'", repConfGlobalCode.Replace("'", "''"));
			var sql = string.Format("EXEC REPL_CONFIG_LIST_ACTIVE_8_NOT_SELF {0}", codeParam);
			return ListInternal(sql);			
		}

		/// <summary>
		/// Получение списка активных узлов репликации (за исключением Самого узла)
		/// по обеспечению связи
		/// </summary>
		/// <param name="repConfGlobalCode">
		/// Код узла для котрого формируем список узлов репликации
		/// </param>
		public List<ReplConfig.REPLICATION_CONFIG> ListActiveAndNotSelfNetwork(string repConfGlobalCode)
		{
			var codeParam = string.IsNullOrEmpty(repConfGlobalCode) ? "" : string.Format("'{0}'", repConfGlobalCode.Replace("'", "''"));
			var sql = string.Format("EXEC REPL_CONFIG_LIST_ACTIVE_8_NOT_SELF_NETWORK {0}", codeParam);
			return ListInternal(sql);			
		}

		/// <summary>
		/// Only the first result set is mapped. Any other result sets the procedure returns are
		/// ignored.
		/// </summary>
		private List<ReplConfig.REPLICATION_CONFIG> ListInternal(string aSqlCode)
		{
			System.Data.DataSet ds = dataService.Execute(aSqlCode);
			SqlLoaderEx<ReplConfig.REPLICATION_CONFIG> loader = new SqlLoaderEx<ReplConfig.REPLICATION_CONFIG>();
			return loader.GetList(ds.Tables[0]);
		}
		
		public ReplConfig.REPLICATION_CONFIG LoadCenter()
		{
			var ds = dataService.Execute("EXEC REPL_CONFIG_LOAD_CENTER");
			return LoadInternal(ds);
		}
		public ReplConfig.REPLICATION_CONFIG LoadSelf()
		{
			var ds = dataService.Execute("EXEC REPL_CONFIG_LOAD_SELF");
			return LoadInternal(ds);
		}
		public ReplConfig.REPLICATION_CONFIG LoadByIdReplicationSession(System.Guid aIdReplicationConfig)
		{
			// A Guid's string form has no quotes, so it can go straight into the literal.
			var ds = dataService.Execute(string.Format("EXEC REPL_CONFIG_LOAD_BY_REPLICATION_SESSION '{0}' ", aIdReplicationConfig.ToString()));
			return LoadInternal(ds);
		}
        
		public ReplConfig.REPLICATION_CONFIG LoadByContractor(System.Guid contractorId)
		{
			var ds = dataService.Execute(string.Format("EXEC REPL_CONFIG_LOAD_BY_CONTRACTOR '{0}' ", contractorId.ToString()));
			return LoadInternal(ds);
		}

		public ReplConfig.REPLICATION_CONFIG LoadByGlobalCode(string aGlobalCode)
		{
			// A null code is sent as an empty string rather than SQL NULL.
			var ds = dataService.Execute(string.Format("EXEC REPL_CONFIG_LOAD_BY_GLOBAL_CODE '{0}' ", (aGlobalCode ?? string.Empty).Replace("'", "''")));
			return LoadInternal(ds);
		}

		public ReplConfig.REPLICATION_CONFIG Load(System.Guid itemGuid, bool forConfigForm=false)
		{
			// The flag is passed as 1 or 0 in the procedure's second position.
			var sqlCode = string.Format("EXEC REPL_CONFIG_LOAD '{0}', {1}", itemGuid, forConfigForm ? 1 : 0);
            var ds = dataService.Execute(sqlCode);
			return LoadInternal(ds);
		}

		public ReplConfig.REPLICATION_CONFIG LoadDefaultForNetwork()
		{
			var ds = dataService.Execute(string.Format("EXEC REPL_CONFIG_DEFAULT_FOR_NETWORK"));
			return LoadInternal(ds);
		}

		/// <summary>
		/// The result sets are read in this order: 0 is the config row, 1 the document tables, 2
		/// the dictionary tables, 3 the manual-export tables, 4 the rest nodes and 5 the error
		/// settings. Sets 0 and 1 must be present, and sets 2 to 5 are optional, in that order.
		/// </summary>
		private static ReplConfig.REPLICATION_CONFIG LoadInternal(System.Data.DataSet ds)
		{
			SqlLoaderEx<ReplConfig.REPLICATION_CONFIG> loader = new SqlLoaderEx<ReplConfig.REPLICATION_CONFIG>();
			ReplConfig.REPLICATION_CONFIG item = loader.LoadItem(ds.Tables[0]);
			// When no config row comes back, a new default config is filled in instead, so the
			// tables can still be attached.
			if (null == item) 
			{
				item = new ReplConfig.REPLICATION_CONFIG();
			}
			SqlLoaderEx<REPLICATION_CONFIG_TABLE> loaderTables = new SqlLoaderEx<REPLICATION_CONFIG_TABLE>();
			item.Documents = loaderTables.GetList(ds.Tables[1]);
			
			if (ds.Tables.Count>2) 
			{
				SqlLoaderEx<REPLICATION_CONFIG_TABLE> loaderTablesDct = new SqlLoaderEx<REPLICATION_CONFIG_TABLE>();
				item.Dictionaries = loaderTablesDct.GetList(ds.Tables[2]);
			}
            
			// Elements gets the documents first and then the dictionaries. When set 2 is absent,
			// the dictionaries come from whatever the new item already holds.
			foreach (var el in item.Documents) item.Elements.Add(el);
			foreach (var el in item.Dictionaries) item.Elements.Add(el);
			

			if (ds.Tables.Count>3) 
			{
				SqlLoaderEx<REPLICATION_CONFIG_TABLE> loaderTablesManualExport = new SqlLoaderEx<REPLICATION_CONFIG_TABLE>();
				item.ElementsManualExport = loaderTablesManualExport.GetList(ds.Tables[3]);
			}
			
			if (ds.Tables.Count>4) 
			{
				var loaderNodes = new SqlLoaderEx<REPLICATION_CONFIG_NODE>();
				item.Rest = loaderNodes.GetList(ds.Tables[4]);
			}
            
			if (ds.Tables.Count>5) 
			{
				var loaderNodes = new SqlLoader<ReplConfig.REPLICATION_ERROR_SETTINGS>();
				List<ReplConfig.REPLICATION_ERROR_SETTINGS> list = loaderNodes.GetList(ds.Tables[5]);
				// Error settings are copied only when exactly one row is returned. Zero or several
				// rows leave the defaults in place.
				if (list.Count==1) item.ErrorSettings.FromObj(list[0]);
			}
			
			return item;
		}

		public void Delete(System.Guid itemGuid)
		{
			string sqlCode = string.Format("EXEC REPL_CONFIG_DELETE '{0}'", itemGuid);
			dataService.Execute(sqlCode);
		}

		public void IsActiveInvert(System.Guid itemGuid)
		{
			string sqlCode = string.Format("EXEC REPL_CONFIG_INVERT '{0}'", itemGuid);
			dataService.Execute(sqlCode);
		}

		public void SetSelf(System.Guid itemGuid)
		{
			string sqlCode = string.Format("EXEC REPL_CONFIG_SET_SELF '{0}'", itemGuid);
			dataService.Execute(sqlCode);
		}

		public void Save(ReplConfig.REPLICATION_CONFIG item)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			System.Xml.XmlNode top = Utils.AddNode(doc, "XML", null);
			System.Xml.XmlNode node = Utils.AddNode(top, "REPLICATION_CONFIG", null);
			item.ToXml(node);
			
			// Unlike the other methods, this call goes straight to ReplicationConnection instead
			// of dataService and passes typed parameters.
			SqlCommandEx command = new SqlCommandEx("REPL_CONFIG_SAVE", ReplicationConnection.Connection);
			command.CommandType = System.Data.CommandType.StoredProcedure;
			command.AddParameterIn("@ID_REPLICATION_CONFIG", System.Data.SqlDbType.UniqueIdentifier, item.ID_REPLICATION_CONFIG);
			// The XML looks like <XML><REPLICATION_CONFIG>…</REPLICATION_CONFIG></XML>, with the
			// content written by item.ToXml.
			command.AddParameterIn("@XML_DATA", System.Data.SqlDbType.NText, doc.InnerXml);
			command.ExecuteNonQuery();
		}

		public DataRowItem LoadContractor(System.Guid itemGuid)
		{
			return LoadContractor(itemGuid, null);
		}

		public DataRowItem LoadContractor(string mnemocode)
		{
			return LoadContractor(System.Guid.Empty, mnemocode);
		}

		/// <summary>
		/// The public overloads each supply one key. Guid.Empty or a null or empty mnemocode is
		/// sent as SQL NULL, so the procedure gets exactly one non-null argument.
		/// </summary>
		private DataRowItem LoadContractor(System.Guid itemGuid, string mnemocode)
		{
			mnemocode = string.IsNullOrEmpty(mnemocode) ? "NULL" : string.Format("'{0}'", mnemocode.Replace("'", "''"));
			string guidCode = itemGuid == System.Guid.Empty ? "NULL" : string.Format("'{0}'", itemGuid);
			string sqlCode = string.Format("EXEC REPL_CONTRACTOR_LOAD {0}, {1}", guidCode, mnemocode);
			System.Data.DataSet ds = dataService.Execute(sqlCode);
			SqlLoaderEx<DataRowItem> loader = new SqlLoaderEx<DataRowItem>();
			return loader.LoadItem(ds.Tables[0]);
		}

		/// <summary>
		/// A single instance serves every query in this object, and GetQueuePrefix borrows its
		/// connection string.
		/// </summary>
		private readonly DataService_BL dataService = new DataService_BL();

		public string GetQueuePrefix()
		{
			const string sql = "SELECT VALUE FROM DBO.SYS_OPTION WHERE CODE = 'REPL_QUEUE_PREFIX'";
			// The connection is disposed when the using block ends. Dapper's ExecuteScalar opens
			// it if needed and returns the first column of the first row.
			using (var connection = new System.Data.SqlClient.SqlConnection(dataService.ConnectionString)) 
			{
				return connection.ExecuteScalar<string>(sql);
			}
		}
	}
}
