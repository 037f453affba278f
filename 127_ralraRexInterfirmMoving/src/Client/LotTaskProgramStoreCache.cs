/*
 * Caches, per lot, the store IDs tied to the task program of the lot's contract, for the
 * task-program store check on document lines. The on/off switch is the
 * TASK_PROGRAM_STORE_FROM_STORE_TO system option, read once in the constructor. When it is off,
 * the indexer returns a new empty list every time and never queries the database. When it is on,
 * the first request for a lot runs one SQL query, and the result is kept for the life of the
 * instance. A cache shared by all lines of a document therefore queries each lot only once.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    internal class LotTaskProgramStoreCache
    {
        private readonly bool _enable;

        private readonly IConnectionStringProvider _connectionStringProvider;

        /// <summary>
        /// Entries are never removed, and empty results are stored too, so a lot with no linked
        /// stores is not queried again. The stored list itself is handed to callers, so they must
        /// not modify it.
        /// </summary>
        private readonly Dictionary<long, List<long>> _cache = new Dictionary<long, List<long>>();

        public LotTaskProgramStoreCache(IConnectionStringProvider connectionStringProvider = null)
        {
            // A null provider falls back to ConnectionStringProvider.Current.
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
            _enable = Utils.GetBool(SysOption.GetValue("TASK_PROGRAM_STORE_FROM_STORE_TO"));
        }

        public List<long> this[long idLot]
        {
            get
            {
                if (!_enable)
                {
                    return new List<long>();
                }

                if (!_cache.ContainsKey(idLot))
                {
                    _cache.Add(idLot, LoadTaskProgramStoreForLot(idLot));
                }
                return _cache[idLot];
            }
        }

        /// <summary>
        /// Загрузим значения из базы
        /// </summary>
        private List<long> LoadTaskProgramStoreForLot(long idLot)
        {
            // Each uncached lot opens its own connection. Dapper opens it for the query, and the
            // using block disposes it.
            using (var cnn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                // Selects stores mapped to any task program whose global ID equals ID_TASK_PROGRAM
                // of the contract owning the lot's contract goods line.
                return cnn.Query<long>(@"
                SELECT
                    s.ID_STORE
                FROM dbo.TASK_PROGRAM tp
                    JOIN dbo.TASK_PROGRAM_TO_STORE tpts ON tpts.ID_TASK_PROGRAM_GLOBAL = tp.ID_TASK_PROGRAM_GLOBAL
                    JOIN dbo.STORE s ON s.ID_STORE_GLOBAL = tpts.ID_STORE_GLOBAL
                WHERE EXISTS (
                    SELECT 1 
                    FROM dbo.GOS_CONTRACT_GOODS gcg
                        JOIN dbo.GOS_CONTRACT gc ON gc.ID_GOS_CONTRACT = gcg.ID_GOS_CONTRACT
                        JOIN dbo.LOT l ON l.ID_GOS_CONTRACT_GOODS = gcg.ID_GOS_CONTRACT_GOODS
                    WHERE
                        l.ID_LOT = @idLot AND 
                        gc.ID_TASK_PROGRAM = tp.ID_TASK_PROGRAM_GLOBAL)", new {idLot}).ToList();
            }
        }
    }
}
