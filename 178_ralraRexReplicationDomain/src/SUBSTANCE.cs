/*
 * Holds one SUBSTANCE row and scripts a matching #T table keyed on ID_SUBSTANCE_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы SUBSTANCE
    /// <para/>Доменного уровня
    /// </summary>
    public class SUBSTANCE : IBaseRepl2Entity
    {
        public Guid ID_SUBSTANCE_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string MNEMOCODE { get; set; }
        public string FEDERAL_CODE { get; set; }
        public string COD_CODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public DateTime? DATE_INSERT { get; set; }
        public string NAME_LAT { get; set; }

        /// <summary>
        /// #T has a TIMESTAMP column with no matching property; SQL Server fills such a column
        /// itself, so inserts must leave it out. COD_CODE is text in the class but bigint here, so
        /// only numeric text fits.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_SUBSTANCE_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[NAME] [varchar](255) NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[FEDERAL_CODE] [varchar](40) NULL,
	[COD_CODE] [bigint] NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[DATE_INSERT] [datetime] NULL,
	[NAME_LAT] [varchar](255) NULL,
	[TIMESTAMP] [timestamp] NOT NULL
)";
        }
    }
}
