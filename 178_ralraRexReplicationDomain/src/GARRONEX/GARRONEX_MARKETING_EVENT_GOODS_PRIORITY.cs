/*
 * Holds one replicated row of goods priority for a marketing event: three ints. GetTempTableScript
 * supplies the SQL that creates a matching staging table #T for those rows.
 */
using ralraRex.Replication.Domain;

namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Таблица [GARRONEX_MARKETING_EVENT_GOODS_PRIORITY] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class GARRONEX_MARKETING_EVENT_GOODS_PRIORITY : IBaseRepl2Entity
    {
        public int ID_GOODS_PRIORITY { get; set; }

        public int ID_EVENT { get; set; }

        public int PRIORITY { get; set; }

        /// <summary>
        /// Returns fixed DDL for a session temp table #T. Its three int NOT NULL columns have the
        /// same names and order as the properties, so every staged row must carry all three values.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
    [ID_GOODS_PRIORITY] [int] NOT NULL,
	[ID_EVENT] [int] NOT NULL,
    [PRIORITY] [int] NOT NULL
)";
        }
    }
}
