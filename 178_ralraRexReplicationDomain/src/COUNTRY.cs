/*
 * Holds one COUNTRY row as typed properties and supplies a fixed script for a #T temporary table
 * with matching columns, keyed and clustered on ID_COUNTRY_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы COUNTRY
    /// <para/>Доменного уровня
    /// </summary>
    public class COUNTRY : IBaseRepl2Entity
    {
        public Guid ID_COUNTRY_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string MNEMOCODE { get; set; }
        public long COD_CODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public string NAME_SHORT { get; set; }
        public Guid? ID_ES_COUNTRY_GLOBAL { get; set; }

        /// <summary>
        /// The script is fixed text, so a property added to the class needs its column added here
        /// by hand; the # prefix makes #T local to the current SQL Server session.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_COUNTRY_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
    [NAME] [varchar](150) NOT NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[COD_CODE] [bigint] NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[NAME_SHORT] [varchar](64) NULL,
	[ID_ES_COUNTRY_GLOBAL] [uniqueidentifier] NULL
)";
        }
    }
}
