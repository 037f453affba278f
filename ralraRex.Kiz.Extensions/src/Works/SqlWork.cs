/*
 * Non-generic SqlWork for statements with no result. Deriving from SqlWork<object> makes OnExecute
 * take its ExecuteNonQuery branch.
 */
namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Запрос к базе без результата.
    /// </summary>
    public class SqlWork : SqlWork<object>
    {
        SqlWork(Bases.MSSQLRequest request) : base(request)
        {
        }

        /// <summary>Хранимая процедура без результата.</summary>
        public static new SqlWork Sp(string procedure)
        {
            return new SqlWork(Bases.MSSQLExtensions.SP(Bases.Kz.DB, procedure));
        }

        /// <summary>Текст запроса без результата.</summary>
        public static new SqlWork Op(string sql)
        {
            return new SqlWork(Bases.MSSQLExtensions.Query(Bases.Kz.DB, sql));
        }

        /// <summary>
        /// Redeclared with new so chained calls keep the SqlWork type. ConnectionString is not
        /// redeclared and returns SqlWork&lt;object&gt;, which still executes as a non-query.
        /// </summary>
        public new SqlWork Param(string name, object value, System.Data.SqlDbType type)
        {
            base.Param(name, value, type);
            return this;
        }

        public new SqlWork Param(string name, object value)
        {
            base.Param(name, value);
            return this;
        }
    }
}
