/*
 * Reads, in one Dapper query, every store linked to a task program, together with the
 * state-contract type set on each link, and returns them as StoreToGosContractType objects.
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
	/// <summary>
	/// Читает склады целевой программы (TASK_PROGRAM_TO_STORE) с типом госконтракта каждого.
	/// </summary>
	public class StoreToGosContractDataManager : IStoreToGosContractDataManager
	{
		private readonly IConnectionStringProvider connectionStringProvider;

		public StoreToGosContractDataManager(IConnectionStringProvider connectionStringProvider = null)
		{
			// Without an explicit provider, the process-wide ConnectionStringProvider.Current is
			// used.
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}

		/// <summary>
		/// A link without a contract type reads as an empty Guid (any type).
		/// </summary>
		public List<StoreToGosContractType> GetByTaskProgram(Guid idTaskProgramGlobal)
		{
			using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();

				// The inner join drops links whose store row is missing. The left join keeps links
				// without a type, and their type name comes back null. There is no ORDER BY, so
				// SQL Server decides the row order.
				const string QueryGetStores = @"
SELECT
	 StoreIdGlobal = S.ID_STORE_GLOBAL
	,StoreId = S.ID_STORE
	,StoreName = S.NAME
	,GosContractTypeIdGlobal = ISNULL(TPTS.ID_GOS_CONTRACT_TYPE_GLOBAL, CAST(0x0 AS UNIQUEIDENTIFIER))
	,GosContractTypeName = GCT.NAME
FROM dbo.TASK_PROGRAM_TO_STORE AS TPTS
	INNER JOIN dbo.STORE AS S ON S.ID_STORE_GLOBAL = TPTS.ID_STORE_GLOBAL
	LEFT JOIN dbo.GOS_CONTRACT_TYPE AS GCT ON GCT.ID_GOS_CONTRACT_TYPE_GLOBAL = TPTS.ID_GOS_CONTRACT_TYPE_GLOBAL
WHERE TPTS.ID_TASK_PROGRAM_GLOBAL = @idTaskProgramGlobal";

				// The column aliases match the result type's property names, which Dapper maps by
				// name. ToList loads all rows before the connection is disposed.
				return connection.Query<StoreToGosContractType>(QueryGetStores, new { idTaskProgramGlobal }).ToList();
			}
		}
	}
}
