/*
 * Recalculates the price lists affected by a processed interfirm movement acceptance act.
 * GetPriceLists asks the database which live price lists are attached to the act's receiving main
 * store, adds the lists based on them, and loads all of them through the list data manager.
 * UpdatePrices then runs the PList price updater once for each distinct list, feeding it that
 * act's lots.
 */
using System;
using System.Collections.Generic;
using ralraRex.InterfirmMoving.Server;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Models;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.PriceUpdater;
using Dapper;
using System.Threading;

namespace ralraRex.InterfirmMoving.Client
{
	internal class PriceUpdater
	{
		private readonly INTERFIRM_MOVING_ACCEPTANCE_ACT _act;
		private readonly IConnectionStringProvider _connectionStringProvider;
		private readonly IPListDataManager _listDataManager;

		public PriceUpdater(INTERFIRM_MOVING_ACCEPTANCE_ACT act, IPListDataManager listDataManager, IConnectionStringProvider connectionStringProvider)
		{
			if (connectionStringProvider == null) throw new ArgumentNullException("connectionStringProvider");
			if (act == null) throw new ArgumentNullException("act");
			if (listDataManager == null) throw new ArgumentNullException("listDataManager");

			_connectionStringProvider = connectionStringProvider;
			_act = act;
			_listDataManager = listDataManager;
		}

		/// <summary>
		/// The query returns nothing unless the act is in state PROC. Attached lists with no base
		/// list get level 1 and attached derived lists get level 2. Lists based on any attached
		/// list get level 3. UNION drops exact duplicate rows.
		/// </summary>
		private IEnumerable<P_LIST> GetPriceLists()
		{
			#region sql

			const string sql =
				@"
;WITH cte AS (
	SELECT DISTINCT P.ID_P_LIST, 
		CASE WHEN p.ID_BASE_LIST IS NULL THEN 1 ELSE 2 END AS Level
	FROM dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT AS A
		JOIN dbo.STORE AS S ON S.ID_STORE = A.ID_STORE_TO_MAIN
		JOIN dbo.P_LIST_STORE AS PS ON PS.ID_STORE = S.ID_STORE AND PS.IS_DELETED = 0
		JOIN dbo.P_LIST AS P ON P.ID_P_LIST = PS.ID_P_LIST AND P.DELETED IS NULL
	WHERE A.DOCUMENT_STATE = 'PROC'
		AND A.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL = @id
)
SELECT cte.ID_P_LIST, cte.Level
FROM cte
UNION 
SELECT p.ID_P_LIST, 3 AS Level
FROM dbo.P_LIST p
	JOIN cte ON p.ID_BASE_LIST = cte.ID_P_LIST
ORDER BY Level, ID_P_LIST
";

			#endregion

			Guid[] pListIds;

			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				// Dapper maps only the first column, ID_P_LIST, to Guid. Level serves only the
				// ORDER BY.
				pListIds = connection.Query<Guid>(sql, new { id = _act.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL }).ToArray();
				return _listDataManager.GetLists(pListIds);
			}
		}

		public void UpdatePrices()
		{
			// One list can come back at two levels, for example at level 2 as attached and again
			// at level 3 as based on another attached list. The set makes sure each list is
			// updated only once.
			var pListsIds = new HashSet<Guid>();

		    foreach (P_LIST pList in GetPriceLists())
		    {
		        if (!pListsIds.Contains(pList.ID_P_LIST))
		        {
                    // Each list gets its own lot enumerator, limited to this list and this act and
                    // created with a three-minute TimeSpan. Its connection string comes from
                    // ConnectionStringProvider.Current, not from the injected provider. The
                    // enumerator and the updater are both disposed before the next list.
                    using (var lotsEnumerator = new InterfirmMovingLotEnumerator(ConnectionStringProvider.Current, TimeSpan.FromMinutes(3), pList.ID_P_LIST, _act.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL))					
                    using (var updater = new ralraRex.PList.Data.PriceUpdater.PriceUpdater(pList, null, lotsEnumerator))
		            {
		                updater.Update(CancellationToken.None);
		            }

                    // The id is recorded only after Update returns. If Update throws, the loop
                    // stops and the exception propagates.
                    pListsIds.Add(pList.ID_P_LIST);
                }
		    }
		}
	}
}
