/*
 * Wraps an MSSQLRequest as a Work. Sp or Op build it from Kz.DB, Param and ConnectionString
 * configure it fluently on the same request, and OnExecute runs it each time the work executes.
 */
using System;
using System.Data;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Запрос к базе как работа: результат - значение первого столбца (простой тип) или первая строка,
    /// разобранная в объект <typeparamref name="T"/>.
    /// </summary>
    public class SqlWork<T> : Work<T>
    {
        readonly MSSQLRequest _request;

        protected SqlWork(MSSQLRequest request)
        {
            _request = request;
        }

        /// <summary>Хранимая процедура.</summary>
        public static SqlWork<T> Sp(string procedure)
        {
            return new SqlWork<T>(Kz.DB.SP(procedure));
        }

        /// <summary>Текст запроса.</summary>
        public static SqlWork<T> Op(string sql)
        {
            return new SqlWork<T>(Kz.DB.Query(sql));
        }

        public SqlWork<T> Param(string name, object value, SqlDbType type)
        {
            _request.Param(name, value, type);
            return this;
        }

        public SqlWork<T> Param(string name, object value)
        {
            _request.Param(name, value);
            return this;
        }

        public SqlWork<T> ConnectionString(string connectionString)
        {
            _request.ConnectionString(connectionString);
            return this;
        }

        protected override void OnExecute()
        {
            // Reset first, so a run that returns no usable row never keeps a value from an earlier
            // run.
            Result = default(T);
            // T of object means no result is wanted, so the statement runs without reading rows
            // and Result stays null.
            if (typeof(T) == typeof(object))
            {
                _request.ExecuteNonQuery();
                return;
            }

            // Only the first row of result set 0 is used; later rows and result sets are ignored.
            var row = _request.ReturnTypes(typeof(T)).Execute().FirstOrDefault(x => x.ResultIndex == 0);
            // A type mismatch leaves the default. For T int, an entity that is a boxed long fails
            // the is check and Result stays 0, just as when no row comes back.
            if (row != null && row.Entity is T)
                Result = (T)row.Entity;
        }
    }
}
