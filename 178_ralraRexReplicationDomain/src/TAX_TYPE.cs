/*
 * Holds one TAX_TYPE row and scripts a matching #T table keyed on ID_TAX_TYPE_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы TAX_TYPE
    /// <para/>Доменного уровня
    /// </summary>
    public class TAX_TYPE : IBaseRepl2Entity
    {
        public Guid ID_TAX_TYPE_GLOBAL { get; set; }
        public string NAME { get; set; }
        public decimal TAX_RATE { get; set; }
        public string MNEMOCODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// TAX_RATE becomes money, NOT NULL, matching its non-nullable decimal property.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_TAX_TYPE_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[NAME] [varchar](100) NULL,
	[TAX_RATE] [money] NOT NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }
    }
}
