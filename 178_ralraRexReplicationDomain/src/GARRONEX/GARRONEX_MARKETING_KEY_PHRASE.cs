/*
 * Holds a replicated marketing key phrase row with code, name, type, description, deletion flag,
 * modification date and a course quantity. GetTempTableScript gives the SQL for the #T staging
 * table that these rows are loaded into.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Таблица KP. Экземпляр описывает запись [GARRONEX_MARKETING_KEY_PHRASE].
    /// </summary>
    public class GARRONEX_MARKETING_KEY_PHRASE : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }

        public int ID_KEY_PHRASE_TYPE { get; set; }

        public string DESCRIPTION { get; set; }

        public bool DELETED { get; set; }

        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public int COURSE_QUANTITY { get; set; }

        /// <summary>
        /// The DDL sizes CODE at nvarchar(50) and NAME and DESCRIPTION at nvarchar(255), all NOT
        /// NULL. DATE_MODIFIED is the only nullable column, matching the Nullable&lt;DateTime&gt;
        /// property; a staged row with a null CODE, NAME or DESCRIPTION is rejected by #T.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
                    [ID] [int] NOT NULL,
	                [CODE] [nvarchar](50) NOT NULL,
	                [NAME] [nvarchar](255) NOT NULL,
                    [ID_KEY_PHRASE_TYPE] [int] NOT NULL,
                    [DESCRIPTION] [nvarchar](255) NOT NULL,
                    [DELETED] [bit] NOT NULL,
	                [DATE_MODIFIED] [datetime] NULL,
                    [COURSE_QUANTITY] [int] NOT NULL
                )";
        }
    }
}
