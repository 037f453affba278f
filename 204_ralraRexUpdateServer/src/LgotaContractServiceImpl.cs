/*
 * Server-side implementation of ILgotaContractService, exposed through .NET Remoting. Most members
 * are thin wrappers that run one stored procedure through CustomDataService. The two import
 * methods that take a goods mapping instead open their own connection, fill a session temp table
 * and then call the procedure on that same connection. Two watermarks, ORDER_TIMESTAMP and
 * DOCUMENT_CRC_TIMESTAMP, are kept as string values in the lgota_recipe_settings key store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Remoting = System.Runtime.Remoting;

namespace ralraRex.UpdateServer {
	internal class LgotaContractServiceImpl : MarshalByRefObject, ILgotaContractService {
		/// <summary>
		/// Returning null gives the remoted object an infinite lease, so the remoting runtime does
		/// not expire it while the host is running.
		/// </summary>
		public override object InitializeLifetimeService() {
			return null;
		}

		public void ImportGosContract(string s) {
			CustomDataService.ExecStoredProc("lgota_contract_import_gos_contract", CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, s)).AsNonQuery();
		}

		/// <summary>
		/// #ES_TO_ID_GOODS exists only in this connection's session. Creating it, inserting into it
		/// and calling the procedure must therefore stay on this one connection, in this order, for
		/// the table to be visible to the procedure.
		/// </summary>
		public void ImportContract(string s, Dictionary<Guid, long> esToIdGoods) {
			using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString)) {
				conn.OpenConnection();
				// Any existing table of that name is dropped first, so re-creating it on the same
				// session does not fail.
				conn.Execute(@"
IF (NOT OBJECT_ID('tempdb..#ES_TO_ID_GOODS') IS NULL)
    DROP TABLE #ES_TO_ID_GOODS
CREATE TABLE #ES_TO_ID_GOODS
(
	[C_ES] UNIQUEIDENTIFIER,
	[ID_GOODS] BIGINT,	
)");
				// Dapper runs this insert once per dictionary entry, binding each KeyValuePair's
				// Key and Value to @Key and @Value. An empty dictionary inserts nothing.
				conn.Execute(@"
INSERT INTO #ES_TO_ID_GOODS (
	 C_ES
	,ID_GOODS)
VALUES (
	 @Key
	,@Value)", esToIdGoods);
				conn.Execute("dbo.lgota_contract_import_contract", new { s = s }, commandType: CommandType.StoredProcedure);
			}	
		}

		public void ImportProgram(string s) {
			CustomDataService.ExecStoredProc("lgota_contract_import_program", CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, s)).AsNonQuery();
		}

		/// <summary>
		/// Uses the same temp-table sequence as ImportContract, and also passes the order's global
		/// id to the procedure.
		/// </summary>
		public void ImportOrder(Guid idOrderGlobal, string s, Dictionary<Guid, long> esToIdGoods) {
			using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString)) {
				conn.OpenConnection();
				conn.Execute(@"
IF (NOT OBJECT_ID('tempdb..#ES_TO_ID_GOODS') IS NULL)
    DROP TABLE #ES_TO_ID_GOODS
CREATE TABLE #ES_TO_ID_GOODS
(
	[C_ES] UNIQUEIDENTIFIER,
	[ID_GOODS] BIGINT,	
)");
				conn.Execute(@"
INSERT INTO #ES_TO_ID_GOODS (
	 C_ES
	,ID_GOODS)
VALUES (
	 @Key
	,@Value)", esToIdGoods);
				conn.Execute("dbo.lgota_contract_import_order", new { s = s, id_order_global = idOrderGlobal }, commandType: CommandType.StoredProcedure);
			}
		}

		public void ReserveOrder(Guid idOrderGlobal) {
			CustomDataService.ExecStoredProc("lgota_contract_reserve_order", CustomDataService.CreateSqlParameter("@id_order_global", SqlDbType.UniqueIdentifier, idOrderGlobal)).AsNonQuery();
		}

		/// <summary>
		/// The value is stored as text under a settings key. The setter formats it with "#", so
		/// 12345 is written as "12345", and the getter converts the scalar back with Utils.GetLong.
		/// </summary>
		public long OrderTimestamp {
			get {
				var prmValue = CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "ORDER_TIMESTAMP");
				object value = CustomDataService.ExecStoredProc("lgota_recipe_settings_get", prmValue).AsScalar();
				return Utils.GetLong(value);
			}
			set {
				string val = value.ToString("#");
				var prmKey = CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "ORDER_TIMESTAMP");
				var prmVal = CustomDataService.CreateNullableSqlParameter("@value", SqlDbType.VarChar, val);
				CustomDataService.ExecStoredProc("lgota_recipe_settings_set", prmKey, prmVal).AsNonQuery();
			}
		}

		/// <summary>
		/// The received ids are serialized to XML as ID_ORDER_GLOBAL elements and sent as NText.
		/// The result rows are loaded into LgotaOrderInfo objects and returned as an array.
		/// </summary>
		public LgotaOrderInfo[] GetOrderInfo(Guid[] received, long timestamp) {
			var prmReceived = CustomDataService.CreateSqlParameter("@received", SqlDbType.NText, ObjectXmlSerializer.ToXml(received, "ID_ORDER_GLOBAL").InnerXml);
			var prmTimestamp = CustomDataService.CreateNullableSqlParameter("@timestamp", SqlDbType.BigInt, timestamp);

			var dataLoader = CustomDataService.ExecStoredProc("lgota_contract_get_order_info", prmReceived, prmTimestamp).AsCustomDataServiceReader<GenericCollectionDataLoader<LgotaOrderInfo>>();
			return dataLoader.Collection.ToArray();
		}

		public long DocumentCrcTimestamp {
			get {
				var prmValue = CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "DOCUMENT_CRC_TIMESTAMP");
				object value = CustomDataService.ExecStoredProc("lgota_recipe_settings_get", prmValue).AsScalar();
				return Utils.GetLong(value);
			}
			set {
				string val = value.ToString("#");
				var prmKey = CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "DOCUMENT_CRC_TIMESTAMP");
				var prmVal = CustomDataService.CreateNullableSqlParameter("@value", SqlDbType.VarChar, val);
				CustomDataService.ExecStoredProc("lgota_recipe_settings_set", prmKey, prmVal).AsNonQuery();
			}
		}

		public LgotaContractServiceDocumentHash[] LoadDocumentHashes(long timeStamp) {
			var prmTimestamp = CustomDataService.CreateNullableSqlParameter("@timestamp", SqlDbType.BigInt, timeStamp);

			var dataLoader = CustomDataService.ExecStoredProc("lgota_document_crc_load", prmTimestamp).AsCustomDataServiceReader<GenericCollectionDataLoader<LgotaContractServiceDocumentHash>>();
			return dataLoader.Collection.ToArray();
		}

		/// <summary>
		/// All hashes go out as a single XML parameter of DOCUMENT_HASH elements, so the whole
		/// array is saved in one procedure call.
		/// </summary>
		public void SaveDocumentHashes(LgotaContractServiceDocumentHash[] documentHashes) {
			var prmDocumentHashes = CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, ObjectXmlSerializer.ToXml(documentHashes, "DOCUMENT_HASH").InnerXml);
			CustomDataService.ExecStoredProc("lgota_document_crc_save", prmDocumentHashes).AsNonQuery();
		}

		public void CalculateDocumentHashes() {
			CustomDataService.ExecStoredProc("lgota_document_crc_calculate").AsNonQuery();
		}
	}
}
