/*
 * Reads and writes price-list headers and their items with Dapper, opening a fresh SqlConnection
 * for each call from the manager's connection string provider. Reads map rows by column name into
 * P_LIST and P_LIST_ITEM. Save hands the list and its stores to a stored procedure inside a
 * transaction. Delete and Restore set or clear the DELETED timestamp rather than removing rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Models;
using System.Linq;
using ralraRex.MetaData;

namespace ralraRex.PList.Data.Managers
{
    /// <summary>
    /// CRUD-операции менеджера прайс-листов.
    /// </summary>
    public partial class PListDataManager
    {
        /// <summary>
        /// Dapper's QuerySingle throws InvalidOperationException when no row or more than one row
        /// matches, so an unknown id raises an error rather than returning null.
        /// </summary>
        public P_LIST GetById(Guid id)
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                return conn.QuerySingle<P_LIST>("select * from dbo.P_LIST where ID_P_LIST = @id", new { id });
            }
        }

        public List<P_LIST> GetAllList()
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                return conn.Query<P_LIST>("select * from dbo.P_LIST").ToList();
            }
        }

		/// <summary>
		/// Returns the lists whose ID_BASE_LIST points at the given list, one level deep only. The
		/// result is an empty list when there are none.
		/// </summary>
		public List<P_LIST> GetChildLists(Guid idBaseList)
		{
			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				return conn.Query<P_LIST>("select * from dbo.P_LIST where ID_BASE_LIST = @idBaseList", new { idBaseList }).ToList();
			}
		}

		/// <summary>
		/// Runs one query per id, in the order given. A duplicate id is fetched twice, and any
		/// unknown id throws through GetById.
		/// </summary>
		public List<P_LIST> GetLists(params Guid[] ids)
		{
			return ids.Select(GetById).ToList();
		}

		public List<P_LIST_ITEM> GetItems(Guid idPriceList)
		{
			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				return conn.Query<P_LIST_ITEM>("select * from dbo.P_LIST_ITEM where ID_P_LIST = @idPriceList", new { idPriceList }).ToList();
			}
		}

		/// <summary>
		/// Everything goes through one call to USP_PListSave, with the stores serialized into a
		/// single parameter and a 300-second command timeout.
		/// </summary>
		public void Save(P_LIST list, IList<P_LIST_STORE> stores)
        {
			if (list == null) throw new ArgumentNullException(nameof(list));

			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				conn.OpenConnection();
				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						conn.Execute("dbo.USP_PListSave",
							new
							{
								ID_P_LIST = list.ID_P_LIST,
								ID_P_LIST_TYPE = list.ID_P_LIST_TYPE,
								ID_PRICING_PRICING_MODEL = list.ID_PRICING_PRICING_MODEL,
								ID_BASE_LIST = list.ID_BASE_LIST,
								Name = list.NAME,
								Description = list.DESCRIPTION,
								IsActive = list.IS_ACTIVE,
								IsDefault = list.IS_DEFAULT,
								Deleted = list.DELETED,
								Stores = stores.SerializeAsStoredProcParameter()
							},
							transaction,
							commandTimeout: 300,
							commandType: System.Data.CommandType.StoredProcedure
						);
						// The commit happens only after the procedure returns. On any exception
						// the transaction is rolled back and the original exception is rethrown
						// unchanged.
						transaction.Commit();
					}
					catch
					{
						transaction.Rollback();
						throw;
					}
				}
			}
        }

        /// <summary>
        /// This soft delete also clears IS_DEFAULT, so a deleted list stops being the default.
        /// Restore clears only DELETED, so the default flag does not come back.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.Execute("update dbo.P_LIST set deleted = getdate(), is_default = 0 where ID_P_LIST = @id", new { id });
            }
        }

        public void Restore(Guid id)
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.Execute("update dbo.P_LIST set deleted = null where ID_P_LIST = @id", new { id });
            }
        }
    }
}
