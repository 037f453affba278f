/*
 * Replication record for a marketing key phrase type with code, name, description, deleted flag
 * and optional modification date, plus a static method returning a T-SQL script for temporary
 * table #T with the same columns.
 */
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_KEY_PHRASE_TYPE : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }

        public string DESCRIPTION { get; set; }

        public bool DELETED { get; set; }

        /// <summary>
        /// Nullable, in step with the NULL DATE_MODIFIED column.
        /// </summary>
        public DateTime? DATE_MODIFIED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
                (
	                [ID] [int] NOT NULL,
	                [CODE] [nvarchar](50) NOT NULL,
	                [NAME] [nvarchar](255) NOT NULL,
	                [DESCRIPTION] [nvarchar](255) NOT NULL,
	                [DELETED] [bit] NOT NULL,
	                [DATE_MODIFIED] [datetime] NULL
                )";

            return qqq;
        }
    }
}
