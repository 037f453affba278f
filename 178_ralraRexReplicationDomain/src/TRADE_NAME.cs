/*
 * Holds one TRADE_NAME row with Russian and Latin names and scripts a matching #T table keyed on
 * ID_TRADE_NAME_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы TRADE_NAME
    /// <para/>Доменного уровня
    /// </summary>
    public class TRADE_NAME : IBaseRepl2Entity
    {
        public Guid ID_TRADE_NAME_GLOBAL { get; set; }
        public string NAME_RUS { get; set; }
        public string NAME_LAT { get; set; }
        public string MNEMOCODE { get; set; }
        public string FEDERAL_CODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public DateTime? DATE_INSERTED { get; set; }

        /// <summary>
        /// FEDERAL_CODE is a string in the class but an int NOT NULL column, so each row needs
        /// numeric text there. NAME_RUS and NAME_LAT must both be present.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_TRADE_NAME_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[NAME_RUS] [varchar](100) NOT NULL,
	[NAME_LAT] [varchar](100) NOT NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[FEDERAL_CODE] [int] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_INSERTED] [datetime] NULL
)";
        }
    }
}
