/*
 * Runs SQL text against SQL Server and turns the results into domain objects, tables or scalars.
 * Each query method either opens its own connection from the configured connection string and
 * disposes it in finally, or, when given a transaction, borrows that transaction's connection,
 * enlists the command in it and leaves the connection open. The GetTypedObjectList and GetObject
 * overloads all end in the five-argument GetTypedObjectList. That method can run a preparation
 * statement first and then builds one object per result row through DomainObject.CreateNew.
 * AddWhereClause assembles a WHERE clause from flagged fragments, which callers splice into their
 * queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Server.Core
{
    public class SqlHelper
    {
        public SqlHelper()
        {
        }

        /// <summary>
        /// Each element of conditions must itself be an object array of {bool include, fragment}.
        /// Fragments whose flag is true are appended in order: the first is preceded by " WHERE "
        /// and later ones are joined with " AND ". Example: sql "" with {true,"A=1"},
        /// {false,"B=2"}, {true,"C=3"} yields " WHERE A=1 AND C=3". If no flag is true, sql comes
        /// back unchanged.
        /// </summary>
        public static string AddWhereClause(string sql, object[] conditions)
        {
            try
            {
                StringBuilder clause = new StringBuilder(sql);
                bool addWhere = false;
                bool addConjunction = false;
                for (int i = 0; i < conditions.Length; i++)
                {
                    // An element of the wrong shape throws inside the loop and is rewrapped by the
                    // catch below, with the inner exception kept. That covers an element that is
                    // not an object[], a first item that is not a bool, and a null fragment.
                    if ((bool) ((object[]) conditions[i])[0])
                    {
                        if (!addWhere)
                        {
                            clause.Append(" WHERE ");
                            addWhere = true;
                        }
                        if(addConjunction)
                            clause.Append(" AND ");
                    
                        clause.Append(((object[]) conditions[i])[1].ToString());
                        
                        // Set only after a fragment is appended, so skipped conditions never
                        // produce a leading or doubled AND.
                        addConjunction = true;
                    }
                }
                return clause.ToString();
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка в AddWhereClause. Вероятно запутались в передаче параметров...", e);
            }
        }

        public static System.Collections.IList GetTypedObjectList(IDbTransaction trx, Type domainObjectType, string sqlQuery, string prepareSQL)
        {
            return GetTypedObjectList(trx, domainObjectType, sqlQuery, prepareSQL, false);
        }

        /// <summary>
        /// useDataRow chooses how each row reaches DomainObject.CreateNew: as a DataRow from a
        /// filled DataTable, or as the live IDataReader positioned on that row. When the query
        /// yields no rows the result is an empty list, not null.
        /// </summary>
        public static System.Collections.IList GetTypedObjectList(IDbTransaction trx, Type domainObjectType, string sqlQuery, string prepareSQL, bool useDataRow)
        {
            // Despite its name, ownTrx is true only when no transaction was passed, that is when
            // this call owns the connection; only then is the connection disposed in finally.
            bool ownTrx = true;
            if (trx != null) ownTrx = false;
            IDbConnection con = null;
            if (trx == null)
            {
                con = new SqlConnection(ConfigSystem.Configuration.ConnectionString);
                con.Open();
            }
            else
                con = trx.Connection;
            try
            {
                IList DomainObjects = new ArrayList();
                IDbCommand cmd = con.CreateCommand();
                if (trx != null)
                    cmd.Transaction = trx;
                // prepareSQL runs on the same command, connection and transaction just before the
                // main query, so any session state it sets is visible to sqlQuery.
                if (prepareSQL != null)
                {
                    cmd.CommandText = prepareSQL;
                    cmd.ExecuteNonQuery();
                }
                cmd.CommandText = sqlQuery;
                if (useDataRow) // По DataRow
                {
                    // The cast to SqlCommand requires the connection, whether opened here or
                    // borrowed from trx, to be a SqlConnection.
                    SqlDataAdapter adapter = new SqlDataAdapter((SqlCommand)cmd);
                    DataTable dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        DomainObject domainObject = (DomainObject)DomainObject.CreateNew(domainObjectType, new object[] { dataTable.Rows[i] });
                        DomainObjects.Add(domainObject);
                    }
                }
                else //По DataReader
                {					
                    IDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // The reader itself is passed, so whatever the new object reads must be
                        // taken during this call; the next Read moves the reader to another row.
                        DomainObject domainObject = (DomainObject)DomainObject.CreateNew(domainObjectType, new object[] {reader});
                        DomainObjects.Add(domainObject);
                    }
                    reader.Close();
                }
                return DomainObjects;
            }
            catch (Exception exc)
            {
                // The failure is wrapped with the domain type's name, logged once and thrown.
                // Errors from the preparation statement, the query and object construction all end
                // up here.
                exc = new Exception("Ошибка в GetTypedObjectList присоздании экземпляра класса "+domainObjectType.ToString(), exc);
                Logger.Error(exc);
                throw exc;
            }
            finally
            {
                // A borrowed connection stays open so the transaction's owner can still commit or
                // roll back.
                if(ownTrx)
                    con.Dispose();
            }
        }

        public static System.Collections.IList GetTypedObjectList(Type domainObjectType, string sqlQuery, string prepareSQL)
        {
            return GetTypedObjectList(null, domainObjectType, sqlQuery, prepareSQL);
        }

        public static System.Collections.IList GetTypedObjectList(Type domainObjectType, string sqlQuery)
        {
            return GetTypedObjectList(null, domainObjectType, sqlQuery, null);
        }

        /// <summary>
        /// Rows are handed to CreateNew as DataRow objects rather than as a reader, with no
        /// transaction and no preparation statement.
        /// </summary>
        public static System.Collections.IList GetTypedObjectListViaDataRow(Type domainObjectType, string sqlQuery)
        {
            return GetTypedObjectList(null, domainObjectType, sqlQuery, null, true);
        }

        public static System.Collections.IList GetTypedObjectList(IDbTransaction trx, Type domainObjectType, string sqlQuery)
        {
            return GetTypedObjectList(trx, domainObjectType, sqlQuery, null);
        }

        /// <summary>
        /// Loads the whole result list and returns only its first element, or null when there are
        /// no rows. Which row comes first depends on the query's own ORDER BY.
        /// </summary>
        public static DomainObject GetObject(Type domainObjectType, string sqlQuery)
        {
            IList res = GetTypedObjectList(domainObjectType, sqlQuery);
            if (res != null && res.Count > 0)
                return (DomainObject)res[0];
            else
                return null;
        }

        /// <summary>
        /// Same as the overload above, but it runs inside the caller's transaction and on its
        /// connection.
        /// </summary>
        public static DomainObject GetObject(IDbTransaction trx, Type domainObjectType, string sqlQuery)
        {
            IList res = GetTypedObjectList(trx, domainObjectType, sqlQuery);
            if (res != null && res.Count > 0)
                return (DomainObject)res[0];
            else
                return null;
        }

        /// <summary>
        /// Deletes every row of tableName on a fresh connection. The using block disposes the
        /// connection even when the delete throws. The wrapped message names DeleteTable.
        /// </summary>
        public static void ClearTable(string tableName)
        {
            using (IDbConnection dbConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                try
                {
                    IDbCommand dbCommand = dbConnection.CreateCommand();
                    dbCommand.CommandText = "DELETE FROM " + tableName;
                    dbConnection.Open();
                    dbCommand.ExecuteNonQuery();
                    dbConnection.Close();
                }
                catch (Exception exc)
                {
                    throw new Exception("Ошибка в DeleteTable", exc);
                }
            }
        }

        public static void ExecuteNonQuery(string sqlQuery)
        {
            ExecuteNonQuery(null, sqlQuery);
        }

        /// <summary>
        /// Uses the same ownership rule as GetTypedObjectList. The error is logged and rethrown
        /// with a plain throw, so callers get the original exception and stack trace unwrapped.
        /// </summary>
        public static void ExecuteNonQuery(IDbTransaction trx, string sqlQuery)
        {
            bool ownTrx = true;
            if (trx != null) ownTrx = false;
            IDbConnection dbConnection = null;
            if (trx == null)
            {
                dbConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString);
                dbConnection.Open();
            }
            else
                dbConnection = trx.Connection;
            try
            {
                IDbCommand dbCommand = (IDbCommand) dbConnection.CreateCommand();
                if (trx != null)
                    dbCommand.Transaction = trx;
                dbCommand.CommandText = sqlQuery;
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                throw;
            }
            finally
            {
                if (ownTrx)
                    dbConnection.Dispose();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, as IDbCommand.ExecuteScalar does. The result
        /// is null when there are no rows and DBNull when that value is SQL NULL.
        /// </summary>
        public static object ExecuteScalar(IDbTransaction trx, string sqlQuery)
        {
            bool ownTrx = true;
            if (trx != null) ownTrx = false;
            IDbConnection dbConnection = null;
            if (trx == null)
            {
                dbConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString);
                dbConnection.Open();
            }
            else
                dbConnection = trx.Connection;
            try
            {
                IDbCommand dbCommand = dbConnection.CreateCommand();
                if (trx != null)
                    dbCommand.Transaction = trx;
                dbCommand.CommandText = sqlQuery;
                object res = dbCommand.ExecuteScalar();
                return res;
            }
            catch (Exception exc)
            {
                exc = new Exception("Ошибка при выполнении ExecuteScalar", exc);
                Logger.Error(exc);
                throw exc;
            }
            finally
            {
                if (ownTrx)
                    dbConnection.Dispose();
            }
        }

        public static object ExecuteScalar(string sqlQuery)
        {
            return ExecuteScalar(null, sqlQuery);
        }

        /// <summary>
        /// The connection is never opened here; SqlDataAdapter.Fill opens a closed connection and
        /// closes it again itself. Each result set of the batch becomes one table in the DataSet.
        /// </summary>
        public static DataSet ExecuteDataSet(string sqlQuery)
        {
            using (IDbConnection dbConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                try
                {
                    IDbCommand dbCommand = (IDbCommand) dbConnection.CreateCommand();
                    dbCommand.CommandText = sqlQuery;
                    DataSet dataset = new DataSet();
                    SqlDataAdapter adapter = new SqlDataAdapter((SqlCommand) dbCommand);
                    adapter.Fill(dataset);
                    return dataset;
                }
                catch (Exception exc)
                {
                    throw new Exception("Ошибка при выполнении ExecuteDataSet",
                        exc);
                }
            }
        }

        /// <summary>
        /// Only the first result set is returned; if the query produced no result set, the return
        /// value is null.
        /// </summary>
        public static DataTable ExecuteDataTable(string sqlQuery)
        {
            DataSet dataSet = ExecuteDataSet(sqlQuery);
            if (dataSet != null && dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }
    }
}
