/*
 * Entry points for Kz.AsyncDB: each method wraps the procedure name or SQL text in a new
 * MSSQLAsyncRequest with the matching CommandType. The caller then chains Param or ReturnTypes and
 * awaits an Execute method.
 */
using System.Data;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Запросы службы Kz.AsyncDB.
    /// </summary>
    public static class MSSQLAsyncExtensions
    {
        /// <summary>Хранимая процедура.</summary>
        public static MSSQLAsyncRequest SP(this Kz.IAsyncDBExpander db, string procedure)
        {
            return new MSSQLAsyncRequest(procedure, CommandType.StoredProcedure);
        }

        /// <summary>Текст запроса.</summary>
        public static MSSQLAsyncRequest Query(this Kz.IAsyncDBExpander db, string sql)
        {
            // The text runs as CommandType.Text, so values added with Param reach SQL as named
            // parameters, not as parts of the text.
            return new MSSQLAsyncRequest(sql, CommandType.Text);
        }
    }
}
