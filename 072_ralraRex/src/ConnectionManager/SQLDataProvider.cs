/*
 * Implements IProviderBase for SQL Server by handing out SqlClient connections, commands, adapters
 * and parameters behind the generic ADO.NET interfaces. Callers can therefore build data access
 * code against the interfaces alone. The provider also releases data objects and writes DataSet
 * changes back through an adapter. It keeps no state, so one instance can serve any number of
 * connection strings.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using System.Data.SqlClient;

namespace ralraRex.ConnectionManager
{
	/// <summary>
	/// провайдер, который осуществляет доступ к базе данных sql server
	/// </summary>
	public class SQLDataProvider : IProviderBase
	{
        #region IProvider Members

        public string ProviderName
        {
            get { return "sql server"; }
        }

        public IDbConnection CreateConnection(string aConnectionString)
        {
            return new SqlConnection(aConnectionString);
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// Создаем объект Command.
        /// </summary>
        /// <returns>объект Command</returns>
        public IDbCommand CreateCommand()
        {
            return new SqlCommand();
        }

        public IDataParameter CreateParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// Создает параметр.
        /// </summary>
        /// <param name="aParamName">имя параметра</param>
        /// <param name="aDbType">тип параметра</param>
        /// <param name="aParamSize">размер адреса параметра</param>
        /// <param name="aParamValue">адрес параметра</param>
        /// <returns>возвращаем параметр</returns>
        public IDataParameter CreateParameter(string aParamName, DbType aDbType, int aParamSize, object aParamValue)
        {
            // The value passes through the constructor first, and the explicit DbType set next
            // overrides the type inferred from it.
            SqlParameter param = new SqlParameter(aParamName, aParamValue);
            if (param != null)
            {
                param.DbType = aDbType;
                // Size is applied only to String and Binary parameters; for any other type
                // aParamSize is ignored.
                if (aDbType == DbType.String || aDbType == DbType.Binary)
                    param.Size = aParamSize;
            }
            return param;
        }

        public void DisposeDataObject(object aDataObject)
        {
            // Null objects and objects that do not implement IDisposable are ignored, so any data
            // object can be passed.
            if (aDataObject != null)
            {
                if (aDataObject is IDisposable)
                    ((IDisposable)aDataObject).Dispose();
            }
        }

        public int AdapterUpdate(IDbDataAdapter anAdapter, DataSet aDataSet)
        {
            // The builder attaches to the adapter and generates its insert, update and delete
            // commands during Update. This requires a SelectCommand that returns key columns. An
            // adapter that is not a SqlDataAdapter fails the cast.
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder((SqlDataAdapter)anAdapter);
            return anAdapter.Update(aDataSet);
        }

        #endregion
    }
}
