/*
 * Extension methods on the Kz database expander start a fluent MSSQLRequest, either for a stored
 * procedure or for raw SQL text.
 */
using System.Data;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Запросы службы Kz.DB.
    /// </summary>
    public static class MSSQLExtensions
    {
        /// <summary>Хранимая процедура.</summary>
        public static MSSQLRequest SP(this Kz.IDBExpander db, string procedure)
        {
            // The procedure name becomes the command text; the command type tells SQL Server how
            // to read it.
            return new MSSQLRequest(procedure, CommandType.StoredProcedure);
        }

        /// <summary>Текст запроса.</summary>
        public static MSSQLRequest Query(this Kz.IDBExpander db, string sql)
        {
            return new MSSQLRequest(sql, CommandType.Text);
        }
    }
}
