/*
 * Holds one PRODUCER row, including a required ID_COUNTRY_GLOBAL, and scripts a matching #T table
 * keyed on ID_PRODUCER_GLOBAL.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы PRODUCER
    /// <para/>Доменного уровня
    /// </summary>
    public class PRODUCER : IBaseRepl2Entity
    {
        public Guid ID_PRODUCER_GLOBAL { get; set; }
        public Guid ID_COUNTRY_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string MNEMOCODE { get; set; }
        public string COMMENT { get; set; }
        public long? COD_CODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public Guid? ID_ES_PRODUCER_GLOBAL { get; set; }

        /// <summary>
        /// Column order differs from property order here, with MNEMOCODE before NAME, and NAME may
        /// be NULL in #T. New properties need a matching column written in by hand.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
	[ID_PRODUCER_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
	[ID_COUNTRY_GLOBAL] [uniqueidentifier] NOT NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[NAME] [varchar](150) NULL,
	[COMMENT] [varchar](1000) NULL,
	[COD_CODE] [bigint] NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[ID_ES_PRODUCER_GLOBAL] [uniqueidentifier] NULL
)";
        }
    }
}
