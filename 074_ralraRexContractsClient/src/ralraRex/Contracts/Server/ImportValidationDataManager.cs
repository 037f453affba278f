/*
 * Checks imported codes against the database using Dapper queries, with the connection string
 * supplied by an IConnectionStringProvider. The two ES methods load the input pairs into the
 * session temp table #INPUTDATA and then query against it. Creating, filling and querying that
 * table must therefore all happen on the same open connection. The other methods look up
 * contractors, state-contract goods and task programs by lists of keys, and return only rows not
 * marked deleted.
 */
using Dapper;

using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;


namespace ralraRex.Contracts.Server
{
	public class ImportValidationDataManager : IImportValidationDataManager
	{
		private readonly IConnectionStringProvider connectionStringProvider;

		/// <summary>
		/// Any leftover #INPUTDATA in the session is dropped before being recreated, so this script
		/// can run more than once on one connection.
		/// </summary>
		private const string QueryCreate = @"
IF (NOT OBJECT_ID('tempdb..#INPUTDATA') IS NULL)
    DROP TABLE #INPUTDATA
CREATE TABLE #INPUTDATA
(
	[C_ES] UNIQUEIDENTIFIER,
	[CODE] VARCHAR(16)
)";

		private const string QueryInsert = @"
INSERT INTO #INPUTDATA (
	 C_ES
	,CODE)
VALUES (
	 @IdEs
	,@Code)";

		private class EsToGoodsProjection
		{
			public Guid ID_ES { get; set; }

			public string CODE { get; set; }

			public long ID_GOODS { get; set; }
		}

		/// <summary>
		/// Without an argument, the process-wide ConnectionStringProvider.Current is used.
		/// </summary>
		public ImportValidationDataManager(IConnectionStringProvider connectionStringProvider = null)
		{
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}
		public Dictionary<EsToGoods, long> GetIdGoodsByEs(List<EsToGoods> esToGoods)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				connection.Execute(QueryCreate);
				// Dapper runs the insert once per list element, binding each element's IdEs and
				// Code properties to the parameters.
				connection.Execute(QueryInsert, esToGoods);

				// For each input ES, rows are ranked to prefer a link that is not deleted, then
				// goods whose CODE equals the input code, then goods not excluded, and only rank 1
				// is kept. Deleted links take part only when the
				// LGOTA_ALLOW_CREATION_DELETED_ITEMS option is '1'.
				const string QueryGetGoodByEs = @"
;WITH TMP AS
(
	SELECT 
		ID_ES = EEG.C_ES,
		ID_GOODS = G.ID_GOODS,
		CODE = G.CODE,
		ROWNUM = ROW_NUMBER() OVER (PARTITION BY I.C_ES ORDER BY 
			CASE 
				WHEN EEG.DELETED IS NULL THEN 1
				ELSE 0 
			END DESC,
			CASE 
				WHEN G.CODE = I.CODE THEN 1
				ELSE 0 
			END DESC, 
			CASE 
				WHEN G.DATE_EXCLUDED IS NULL THEN 1 
				ELSE 0 
			END DESC
			)
	FROM ES_ES_2_GOODS AS EEG
	INNER JOIN GOODS AS G ON G.ID_GOODS_GLOBAL = EEG.ID_GOODS_GLOBAL
	INNER JOIN #INPUTDATA AS I ON I.C_ES = EEG.C_ES
	WHERE EEG.DELETED IS NULL OR dbo.FN_SYS_OPTION_VALUE('LGOTA_ALLOW_CREATION_DELETED_ITEMS') = '1'
)

SELECT 
	ID_ES,
	CODE,
	ID_GOODS
FROM TMP
WHERE TMP.ROWNUM = 1";

				var goods = connection.Query<EsToGoodsProjection>(QueryGetGoodByEs);

				// The key's CODE is the goods code from GOODS, which can differ from the code that
				// was sent in.
				return goods.ToDictionary(p => new EsToGoods(p.ID_ES, p.CODE), p => p.ID_GOODS);
			}
		}

		public List<Guid> GetMissingGoodsByEs(List<EsToGoods> esToGoods)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				connection.Execute(QueryCreate);
				connection.Execute(QueryInsert, esToGoods);

				// The left joins keep every input ES, and those with no linked goods are returned.
				// An ES listed twice in the input appears twice in the result.
				const string QueryGetInvalidEs = @"
SELECT 
    i.C_ES
FROM #INPUTDATA i 
    LEFT JOIN dbo.ES_ES_2_GOODS eeg ON eeg.C_ES = i.C_ES 
    LEFT JOIN dbo.GOODS g ON g.ID_GOODS_GLOBAL = eeg.ID_GOODS_GLOBAL
WHERE g.ID_GOODS_GLOBAL IS NULL";

				return connection.Query<Guid>(QueryGetInvalidEs).ToList();
			}
		}

		public Dictionary<Guid, string> GetContractorByMcod(List<string> mcod)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				// Dapper expands IN @Mcod into one parameter per list element, and the KEY and
				// VALUE aliases let it build the KeyValuePair results.
				const string QueryGetContractor = @"
SELECT
	 C.ID_CONTRACTOR_GLOBAL AS [KEY]
	,C.MCOD AS [VALUE]
FROM CONTRACTOR AS C
WHERE C.MCOD IN @Mcod
    AND DATE_DELETED IS NULL";
				var contractors = connection.Query<KeyValuePair<Guid, string>>(QueryGetContractor, new { Mcod = mcod });

				return contractors.ToDictionary(item => item.Key, item => item.Value);
			}
		}

		public List<Guid> GetGosContractGoodsById(List<Guid> idList)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				const string QueryGetGosContract = @"
SELECT
	 ID_GOS_CONTRACT_GOODS
FROM GOS_CONTRACT_GOODS
WHERE ID_GOS_CONTRACT_GOODS IN @idList
    AND DATE_DELETED IS NULL";
				// Only ids that exist and are not deleted are returned, so comparing the result
				// with idList shows which ids are invalid.
				return connection.Query<Guid>(QueryGetGosContract, new { idList }).ToList();
			}
		}

		public List<Guid> GetTaskProgramById(List<Guid> idList)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				const string QueryGetTaskProgram = @"
SELECT
	 ID_TASK_PROGRAM_GLOBAL
FROM TASK_PROGRAM
WHERE ID_TASK_PROGRAM_GLOBAL IN @idList
    AND DATE_DELETED IS NULL";
				return connection.Query<Guid>(QueryGetTaskProgram, new { idList }).ToList();
			}
		}
	}
}
