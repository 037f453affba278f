/*
 * Pulls incremental contract data from the remote service and stores it in the database. Import
 * reads the last exchange timestamps, requests changes newer than them and makes sure goods exist
 * for every product's unified identifier, creating missing ones. It then maps those identifiers to
 * goods ids, validates the response, and hands the XML form plus the mapping to a stored
 * procedure. The temp table and the procedure call share one connection, so the procedure runs in
 * the session that holds the table. Validation results go back to the remote service after saving.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Interfaces;
using ralraRex.Contracts.Server;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.DownloadManager.Common.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using Dapper;

namespace ralraRex.DownloadManager.Common
{
	internal class GosContractImport
	{
		private readonly RemoteLgotaContractService _remote;
		private readonly IImportValidationDataManager _importValidationDataManager = new ImportValidationDataManager();

		public GosContractImport(RemoteLgotaContractService remote)
		{
			if (remote == null) throw new ArgumentNullException("remote");

			_remote = remote;
		}

		public string Import(string clientId)
		{
			if (clientId == null) throw new ArgumentNullException("clientId");

			var timestamps = LoadLastTimestamps();
			var response = Invoke(clientId, timestamps);
			// With no response or no contracts nothing is validated, saved or reported back, and
			// the caller gets null.
			if (response == null || response.Contracts == null) return null;

			Dictionary<Guid, long> esToIdGoods = null;
			if (response.Products != null)
			{
				// Guid.Parse throws FormatException for a non-GUID IdUnify, which aborts the
				// import before anything is saved.
				var es = response.Products.Select(product => new EsToGoods(Guid.Parse(product.IdUnify), product.Code)).ToList();

				var missingGoodsByEs = _importValidationDataManager.GetMissingGoodsByEs(es);
				if (missingGoodsByEs.Count > 0)
				{
					// Missing goods are created first so that the lookup below also returns ids
					// for them.
					ES_BL.Instance.CreateGoodsByEs(missingGoodsByEs.ToArray(), true, false);
				}
				
				// ToDictionary throws ArgumentException if two returned entries share the same
				// IdEs.
				esToIdGoods = _importValidationDataManager.GetIdGoodsByEs(es).ToDictionary(item => item.Key.IdEs, item => item.Value);
			}

			var validation = new LgotaGosContractsValidation();
            // The response is passed by ref, so what gets saved is whatever the validator leaves
            // in it.
            validation.ValidateObject(ref response, timestamps);
			SaveResponse(response, esToIdGoods);

			_remote.GosContractResponse(validation.Result.ToArray());

			return validation.Message;
		}

		private ContractTimestamps LoadLastTimestamps()
		{
			const string sql = @"
select
TsContract = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_CONTRACT'),
TsContractType = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_CONTRACTTYPE'),
TsContractor = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_CONTRACTOR'),
TsProduct = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_PRODUCT'),
TsProgram = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_PROGRAM'),
TsProgramType = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_PROGRAMTYPE'),
TsService = (SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_SERVICE')";

			using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				connection.OpenConnection();

				// The select of scalar subqueries always yields exactly one row, and a code with
				// no state row gives a null column.
				return connection.QuerySingle<ContractTimestamps>(sql);
			}
		}

		private ContractBody3 Invoke(string clientId, ContractTimestamps timestamps)
		{
		    // Only TsContract is defaulted to 0 when null; the other timestamps are passed through
		    // as they are.
		    return _remote.GosContractRequest3(clientId,
		        timestamps.TsContract ?? 0,
		        timestamps.TsContractType,
		        timestamps.TsContractor,
		        timestamps.TsProduct,
		        timestamps.TsProgram,
		        timestamps.TsProgramType,
		        timestamps.TsService);
		}

		private void SaveResponse(ContractBody3 response, Dictionary<Guid, long> esToIdGoods)
		{
			var xml = ToXml(response);

			using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				connection.OpenConnection();
				// Dropping any existing table of that name in this session keeps CREATE from
				// failing.
				connection.Execute(@"
IF (NOT OBJECT_ID('tempdb..#ES_TO_ID_GOODS') IS NULL)
    DROP TABLE #ES_TO_ID_GOODS
CREATE TABLE #ES_TO_ID_GOODS
(
	[C_ES] UNIQUEIDENTIFIER,
	[ID_GOODS] BIGINT,	
)");

				if (esToIdGoods != null)
				{
					// Dapper runs this insert once per dictionary entry, binding each
					// KeyValuePair's Key and Value.
					connection.Execute(@"
INSERT INTO #ES_TO_ID_GOODS (
	 C_ES
	,ID_GOODS)
VALUES (
	 @Key
	,@Value)", esToIdGoods);
				}

				connection.Execute("dbo.LGOTA_EXCHANGE_GOS_CONTRACT", new { Xml = xml }, commandType: System.Data.CommandType.StoredProcedure);
			}
		}

		private string ToXml(ContractBody3 response)
		{
			var xml = XmlExtensions.SerializeAsStoredProcParameter(response);

			return xml;
		}
	}
}
