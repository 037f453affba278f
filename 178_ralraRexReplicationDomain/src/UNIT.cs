/*
 * Holds one UNIT row and scripts a matching #T table keyed on ID_UNIT_GLOBAL.
 */
using System;


namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы UNIT
    /// <para/>Доменного уровня
    /// </summary>
    public class UNIT : IBaseRepl2Entity
    {
        public Guid ID_UNIT_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }
        public string MNEMOCODE { get; set; }
        public string SHORT_NAME { get; set; }
        public string OKEI_CODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// Fixed text; SHORT_NAME is NOT NULL here even though its property is a plain string, so
        /// each row needs one. Columns added to the class must be added here too.
        /// </summary>
        public static string GetTempTableScript()
        {
            return
                @"CREATE TABLE #T
(
    [ID_UNIT_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
    [NAME] [varchar](100) NULL,
	[DESCRIPTION] [varchar](500) NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[SHORT_NAME] [varchar](40) NOT NULL,
	[OKEI_CODE] [varchar](40) NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }
    }
}
