/*
 * Accesses movement-reason records through Dapper, calling stored procedures with anonymous
 * parameter objects. Their property names become the procedure parameter names, such as @filter,
 * @itemId, @deleting, @userId and @xmlData. Each method opens its own connection and passes a null
 * transaction, buffered true, no timeout and StoredProcedure as positional arguments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.BusinessObjects;
using ralraRex.Common;
using System.Linq;
using ralraRex.Interfaces;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Server.MovementReason
{
	public class MOVEMENT_REASON_DALC : DALCBase
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public MOVEMENT_REASON_DALC() : base(typeof(Dictionary.BusinessObjects.MOVEMENT_REASON), "MOVEMENT_REASON", "MV_MOVEMENT_REASON")
		{
            mapper = new LowerMapper();
		}

        public IList List(string filter)
        {
            IList result;

            using (var connection = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // Buffered results are read in full before ToList copies them, so the list is
                // complete before the connection is disposed.
                result = connection.Query<Dictionary.BusinessObjects.MOVEMENT_REASON>(
                    "dbo.PL_MOVEMENT_REASON",
                    new { filter }, null, true, null, CommandType.StoredProcedure).ToList();

            }

            return result;
        }

        public Dictionary.BusinessObjects.MOVEMENT_REASON Load(long itemId)
        {
            Dictionary.BusinessObjects.MOVEMENT_REASON result;

            using (var connection = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // SingleOrDefault returns null when no row comes back and throws when more than
                // one row does.
                result = connection.Query<Dictionary.BusinessObjects.MOVEMENT_REASON>(
                    "dbo.USP_MOVEMENT_REASON_LOAD", new { itemId }, null, true, null,
                    CommandType.StoredProcedure).SingleOrDefault();
            }

            return result;
        }
        
        public void Delete(long itemId, bool deleting)
        {
            using (var connection = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                connection.OpenConnection();

                // Query only runs the procedure here; any rows it returns are discarded.
                connection.Query("dbo.USP_MOVEMENT_REASON_DEL",
                    new { itemId, deleting }, null, true, null, CommandType.StoredProcedure);

            }
        }

        public long Save(long userId, Dictionary.BusinessObjects.MOVEMENT_REASON item)
        {
            long result;

            using (var connection = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                connection.OpenConnection();
                // The item is serialized by its own ToXml. The result is the first column of the
                // single returned row read as long, or 0 when no row is returned.
                result = connection.Query<long>("dbo.USP_MOVEMENT_REASON_SAVE", new { userId, xmlData = item.ToXml() },
                    null, true, null, CommandType.StoredProcedure).SingleOrDefault();

            }

            return result;
        }
	}
}
