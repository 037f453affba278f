/*
 * Holds one system-option row, with its category, code, value and flags, and scripts a matching #T
 * table for it.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы SYSSYS_OPTION_TABLE
    /// <para/>Доменного уровня
    /// </summary>
    public class SYS_OPTION : IBaseRepl2Entity
    {
        public string CATEGORY { get; set; }
        public string NAME { get; set; }
        public string CODE { get; set; }
        public string VALUE { get; set; }
        public string DISPLAY_VALUE { get; set; }
        public string DESCRIPTION { get; set; }
        public string XML_DATA { get; set; }
        /// <summary>
        /// Both flags are nullable, so null is a third state besides true and false.
        /// </summary>
        public Boolean? IS_READONLY { get; set; }
        public Boolean? IS_ENCRIPTED { get; set; }
        public Guid ID_SYS_OPTION_GLOBAL { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public string VISIBLE_BY { get; set; }

        /// <summary>
        /// Unlike the other entity scripts this one declares no primary key, so #T accepts repeated
        /// ID_SYS_OPTION_GLOBAL values. VALUE is unbounded, while CATEGORY allows only 10
        /// characters and CODE allows 100.
        /// </summary>
        public static string GetTempTableScript()
        {
            return 
@"CREATE TABLE #T
                (
                    [CATEGORY] [varchar](10) NOT NULL,
                    [NAME] [varchar](100) NOT NULL,
                    [CODE] [varchar](100) NOT NULL,
                    [VALUE] [varchar](Max) NULL,
                    [DISPLAY_VALUE] [varchar](256) NULL,
                    [DESCRIPTION] [varchar](4000) NULL,
                    [XML_DATA] [varchar](1024) NULL,
                    [IS_READONLY] [bit] NULL,
                    [IS_ENCRIPTED] [bit] NULL,
                    [ID_SYS_OPTION_GLOBAL] [uniqueidentifier] NOT NULL,
                    --[FOR_REPLICATION] [bit] NOT NULL,
                    [DATE_MODIFIED] [datetime] NULL,
                    [VISIBLE_BY] [varchar](300) NULL
                )";
        }
    }
}
