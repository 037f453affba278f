/*
 * Reads, saves and soft-deletes price-list types. Every method reads
 * ConnectionStringProvider.Current at call time, so, unlike PListDataManager, this class cannot be
 * given another provider. Save calls a stored procedure without an explicit transaction, and a
 * uniqueness violation on the type code is turned into a readable error.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Models;

namespace ralraRex.PList.Data.Managers
{
    public class PListTypeDataManager
    {
        /// <summary>
        /// QuerySingle throws if the id matches no row or more than one.
        /// </summary>
        public P_LIST_TYPE GetById(Guid id)
        {
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                return conn.QuerySingle<P_LIST_TYPE>("select * from dbo.P_LIST_TYPE where ID_P_LIST_TYPE = @id", new {id});

            }
        }

        public void Save(P_LIST_TYPE listType)
        {
            if (listType == null) throw new ArgumentNullException(nameof(listType));

            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                try
                {
                    conn.Execute("dbo.USP_PListTypeSave",
                        new
                        {
                            IdPListType = listType.ID_P_LIST_TYPE,
                            Name = listType.NAME,
                            Code = listType.CODE,
                            Deleted = listType.DELETED,
                            OnlyWholePackage = listType.ONLY_WHOLE_PACKAGE
                        },
                        commandType : System.Data.CommandType.StoredProcedure);
                }
                catch (System.Data.Common.DbException exception)
                {
                    // A database error whose message mentions the AK_P_LIST_TYPE constraint
                    // becomes an InvalidOperationException saying the Code field must be unique.
                    // The original exception is not attached as an inner exception. Any other
                    // DbException is rethrown as it is.
                    if (exception.Message.Contains("AK_P_LIST_TYPE"))
                        throw new InvalidOperationException("Значение поля 'Код' должно быть уникально.");
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets DELETED to the server time, and Restore sets it back to null. Neither checks that
        /// the row exists, so an unknown id changes nothing.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                conn.Execute("update dbo.P_LIST_TYPE set deleted = getdate() where ID_P_LIST_TYPE = @id", new { id });
            }
        }

        public void Restore(Guid id)
        {
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                conn.Execute("update dbo.P_LIST_TYPE set deleted = null where ID_P_LIST_TYPE = @id", new { id });
            }
        }
    }
}
